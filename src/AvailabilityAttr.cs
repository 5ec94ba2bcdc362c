/*
 * Wraps a native availability attribute. The message, platform, unavailable flag and the
 * introduced, deprecated and obsoleted versions are each read from native code on every access.
 */
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    [AttrAttribute(AttrKind.Availability)]
    public class AvailabilityAttr : InheritableAttr
    {
        static AvailabilityAttr() => InternalCallRegistrar.EnsureRegistered();

        public string Message => GetMessage();

        /// <summary>
        /// Unlike Message, which the native call returns directly as a string, the platform arrives
        /// as a handle and is mapped to an IdentifierInfo wrapper.
        /// </summary>
        public IdentifierInfo Platform => NativeObject.Get<IdentifierInfo>(GetPlatform());

        public bool Unavailable => GetUnavailable();

        public VersionTuple Introduced => GetIntroduced();

        public VersionTuple Deprecated => GetDeprecated();

        public VersionTuple Obsoleted => GetObsoleted();

        internal AvailabilityAttr(System.IntPtr handle)
           : base(handle)
        { }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string GetMessage();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern System.IntPtr GetPlatform();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool GetUnavailable();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern VersionTuple GetIntroduced();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern VersionTuple GetDeprecated();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern VersionTuple GetObsoleted();
    }
}
