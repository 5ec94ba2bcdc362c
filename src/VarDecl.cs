/*
 * Wraps a native variable declaration and reports extern "C" linkage through a native call. Its
 * visit goes to the visitor's variable hook without descending into any children.
 */
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    [Decl(DeclKind.Var)]
    public class VarDecl : DeclaratorDecl
    {
        static VarDecl() => InternalCallRegistrar.EnsureRegistered();

        public bool IsExternC => GetIsExternC();

        internal VarDecl(System.IntPtr handle)
            : base(handle)
        { }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitVarDecl(this);
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool GetIsExternC();
    }
}
