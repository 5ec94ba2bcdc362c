/*
 * Wraps a native builtin type and reads its builtin kind through a native call on each access.
 * ObjCObjectType compares this kind to recognise id and Class.
 */
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    [TypeAttribute(TypeKind.Builtin)]
    public class BuiltinType : Type
    {
        static BuiltinType() => InternalCallRegistrar.EnsureRegistered();

        public BuiltinTypeKind BuiltinKind => GetKind();

        internal BuiltinType(System.IntPtr handle)
            : base(handle)
        { }

        public override void Accept(AstVisitor visitor) => visitor.VisitBuiltinType(this);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern BuiltinTypeKind GetKind();
    }
}
