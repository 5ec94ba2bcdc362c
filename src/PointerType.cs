/*
 * Wraps a native pointer type. The pointee comes back from a native call as a QualType value, so
 * the pointee's qualifiers come with its type.
 */
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    using System;

    [TypeAttribute(TypeKind.Pointer)]
    public class PointerType : Type
    {
        static PointerType() => InternalCallRegistrar.EnsureRegistered();

        public QualType PointeeQualType => GetPointeeType();

        internal PointerType(IntPtr handle)
           : base(handle)
        { }

        public override void Accept(AstVisitor visitor) => visitor.VisitPointerType(this);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern QualType GetPointeeType();
    }
}
