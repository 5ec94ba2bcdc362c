/*
 * Packs C qualifiers and Objective-C qualifiers into one 32-bit mask. Bits 0 to 2 hold const,
 * restrict and volatile, bits 3 and 4 hold the GC attribute, bits 5 to 7 hold the lifetime, and
 * bits 8 and up are reserved for an address space. Each property setter clears its own bits before
 * OR-ing in the new value, so the fields do not overwrite each other. ToString renders the
 * qualifiers that are set as source keywords.
 */
using System.Text;

namespace Clang.Ast
{
    using System;

    public struct Qualifiers
    {
        const uint GCAttrMask       = 0x18;
        const int GCAttrShift       = 3;
        const uint LifetimeMask     = 0xE0;
        const int LifetimeShift     = 5;
        const uint AddressSpaceMask = ~(uint) 0xFF; // All bits above.
        const uint AddressSpaceShift = 8;

        const uint Const    = 0x1;
        const uint Restrict = 0x2;
        const uint Volatile = 0x4;
        /// <summary>
        /// CVRMask is 0x7, covering the three low bits.
        /// </summary>
        const uint CVRMask  = Const | Volatile | Restrict;

        uint mask;

        public Qualifiers(uint mask)
        {
            this.mask = mask;
        }

        /// <summary>
        /// Starts from an empty mask and applies each argument through the property setters, so
        /// with all defaults the mask stays 0. For example, passing const and volatile gives 0x1 |
        /// 0x4 = 0x5.
        /// </summary>
        public Qualifiers(bool @const = false, bool @volatile = false, bool restrict = false, ObjCGC objCGC = ObjCGC.None, ObjCLifetime objCLifetime = ObjCLifetime.None)
        {
            mask = 0;

            HasConst = @const;
            HasVolatile = @volatile;
            HasRestrict = restrict;
            ObjCGC = objCGC;
            ObjCLifetime = objCLifetime;
        }

        /// <summary>
        /// Both explicit conversions pass the raw mask through unchanged, so a value round-trips
        /// through uint exactly.
        /// </summary>
        public static explicit operator Qualifiers(uint mask)
        {
            return new Qualifiers(mask);
        }

        public static explicit operator uint(Qualifiers qualifiers)
        {
            return qualifiers.mask;
        }

        public bool HasCVRQualifiers => (mask & CVRMask) != 0;
        public bool HasObjCGCQualifier => (mask & GCAttrMask) != 0;
        public bool HasObjCLifetimeQualifier => (mask & LifetimeMask) != 0;

        public bool HasConst
        {
            get => (mask & Const) != 0;
            // Clears the Const bit, then sets it only when value is true. For example, mask 0x5
            // with value false becomes 0x4.
            set => mask = (mask & ~Const) | (value ? Const : 0);
        }

        public bool HasRestrict
        {
            get => (mask & Restrict) != 0;
            set => mask = (mask & ~Restrict) | (value ? Restrict : 0);
        }

        public bool HasVolatile
        {
            get => (mask & Volatile) != 0;
            set => mask = (mask & ~Volatile) | (value ? Volatile : 0);
        }

        public ObjCGC ObjCGC
        {
            // Extracts bits 3 and 4. For example, mask 0x10 gives (0x10 & 0x18) >> 3 = 2.
            get => (ObjCGC) ((mask & GCAttrMask) >> GCAttrShift);
            // The shifted value is not masked again, so callers must pass a value that fits in two
            // bits.
            set => mask = (mask & ~GCAttrMask) | ((uint) value << GCAttrShift);
        }

        public ObjCLifetime ObjCLifetime
        {
            // Extracts bits 5 to 7. For example, mask 0x60 gives (0x60 & 0xE0) >> 5 = 3.
            get => (ObjCLifetime) ((mask & LifetimeMask) >> LifetimeShift);
            // The shifted value is not masked again, so callers must pass a value that fits in
            // three bits.
            set => mask = (mask & ~LifetimeMask) | ((uint) value << LifetimeShift);
        }

        /// <summary>
        /// Emits keywords in a fixed order: const, volatile, restrict, then GC, then lifetime, each
        /// followed by a space. Address-space bits are not printed. When nothing is set, it returns
        /// null rather than an empty string.
        /// </summary>
        public override string ToString()
        {
            var result = new StringBuilder();

            if (HasConst) result.Append("const ");

            if (HasVolatile) result.Append("volatile ");

            if (HasRestrict) result.Append("restrict ");

            if (HasObjCGCQualifier)
            {
                switch (ObjCGC)
                {
                    case ObjCGC.None:
                        throw new Exception("should not be reached");

                    case ObjCGC.Weak:
                        result.Append("__weak ");
                        break;

                    case ObjCGC.Strong:
                        result.Append("__strong ");
                        break;
                }
            }

            if (HasObjCLifetimeQualifier)
            {
                switch (ObjCLifetime)
                {
                    case ObjCLifetime.None:
                        throw new Exception("should not be reached");

                    case ObjCLifetime.ExplicitNone:
                        result.Append("__unsafe_unretained ");
                        break;

                    case ObjCLifetime.Strong:
                        result.Append("__strong ");
                        break;

                    case ObjCLifetime.Weak:
                        result.Append("__weak ");
                        break;

                    case ObjCLifetime.Autoreleasing:
                        result.Append("__autoreleasing ");
                        break;
                }
            }

            if (result.Length == 0)
                return null;

            // Drops the trailing space left by the last keyword, so "const volatile " becomes
            // "const volatile".
            result.Length--;

            return result.ToString();
        }
    }
}
