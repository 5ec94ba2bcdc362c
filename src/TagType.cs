/*
 * Abstract base for wrapped native tag types. The declaration comes from a native handle mapped
 * through NativeObject, and GetDefinitionDecl returns it whatever context is passed.
 */
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    using System;

    public abstract class TagType : Type
    {
        static TagType() => InternalCallRegistrar.EnsureRegistered();

        public TagDecl Decl => NativeObject.Get<TagDecl>(GetDecl());

        public override Decl GetDefinitionDecl(AstContext context)
        {
            return this.Decl;
        }

        internal TagType(IntPtr handle)
          : base(handle)
        { }

        public override void Accept(AstVisitor visitor) => visitor.VisitTagType(this);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern IntPtr GetDecl();
    }
}
