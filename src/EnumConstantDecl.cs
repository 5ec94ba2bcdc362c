/*
 * Wraps a native enumerator-constant declaration. Each read of InitExpr fetches the initializer
 * handle from native code and maps it to a managed Expr through NativeObject.
 */
using System;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    [Decl(DeclKind.EnumConstant)]
    public class EnumConstantDecl : ValueDecl
    {
        static EnumConstantDecl() => InternalCallRegistrar.EnsureRegistered();

        public Expr InitExpr => NativeObject.Get<Expr>(GetInitExpr());

        public Llvm.APSInt Value => GetInitVal();

        internal EnumConstantDecl(IntPtr handle)
           : base(handle)
        { }

        public override void Accept(AstVisitor visitor) => visitor.VisitEnumConstantDecl(this);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern IntPtr GetInitExpr();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern Llvm.APSInt GetInitVal();
    }
}
