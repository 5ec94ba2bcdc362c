/*
 * Wraps a native typedef type, mapping its declaration handle through NativeObject.
 * GetDefinitionDecl returns that typedef declaration itself, not a declaration of the type it
 * names, and it ignores the context argument.
 */
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    using System;

    [TypeAttribute(TypeKind.Typedef)]
    public class TypedefType : Type
    {
        static TypedefType() => InternalCallRegistrar.EnsureRegistered();

        public TypedefNameDecl Decl => NativeObject.Get<TypedefNameDecl>(GetDecl());

        public override Decl GetDefinitionDecl(AstContext context)
        {
            return this.Decl;
        }

        internal TypedefType(IntPtr handle)
           : base(handle)
        { }

        public override void Accept(AstVisitor visitor) => visitor.VisitTypedefType(this);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern IntPtr GetDecl();
    }
}
