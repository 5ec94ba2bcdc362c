/*
 * Abstract base for wrapped native attributes. The kind is read from a raw handle through a static
 * native call, and the printed form needs an AstContext.
 */
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    using System;

    public abstract class Attr : Node
    {
        static Attr() => InternalCallRegistrar.EnsureRegistered();

        public AttrKind Kind => GetKind(Handle);

        internal Attr(IntPtr handle)
           : base(handle)
        { }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string ToStringInternal(AstContext astContext);

        public string ToString(AstContext astContext) => ToStringInternal(astContext);

        [MethodImpl(MethodImplOptions.InternalCall)]
        internal static extern AttrKind GetKind(IntPtr handle);
    }
}
