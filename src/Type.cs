/*
 * Abstract base for wrapped native type nodes. The kind, the printed form, nullability and the
 * desugared type all come from native calls. Subclasses override GetDefinitionDecl to point at the
 * declaration behind the type.
 */
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    using System;

    public abstract class Type : Node
    {
        static Type() => InternalCallRegistrar.EnsureRegistered();

        public TypeKind Kind => GetTypeClass(Handle);

        /// <summary>
        /// Turns the native try-style call into a plain value. When the native side reports no
        /// nullability, Unspecified is returned.
        /// </summary>
        public NullabilityKind GetNullability(AstContext astContext)
        {
            NullabilityKind kind;
            if (GetNullability(astContext, out kind))
                return kind;

            return NullabilityKind.Unspecified;
        }

        public bool CanHaveNullability => GetCanHaveNullability();

        public Type UnqualifiedDesugaredType => NativeObject.Get<Type>(GetUnqualifiedDesugaredType());

        /// <summary>
        /// Defaults to null. The typedef, tag, Objective-C object pointer and Objective-C object
        /// types override it to return their declaration.
        /// </summary>
        public virtual Decl GetDefinitionDecl(AstContext context)
        {
            return null;
        }

        internal Type(IntPtr handle)
          : base(handle)
        { }

        public override void Accept(AstVisitor visitor) => visitor.VisitType(this);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string ToStringInternal();

        public override string ToString() => ToStringInternal();

        /// <summary>
        /// Static and handle-based, so the kind can be read from a raw handle without a wrapper
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        internal static extern TypeKind GetTypeClass(IntPtr handle);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool GetNullabilityInternal(AstContext astContext, out NullabilityKind kind);

        public bool GetNullability(AstContext astContext, out NullabilityKind kind) => GetNullabilityInternal(astContext, out kind);

        [MethodImpl(MethodImplOptions.InternalCall)]
        private extern bool GetCanHaveNullability();

        [MethodImpl(MethodImplOptions.InternalCall)]
        private extern IntPtr GetUnqualifiedDesugaredType();
    }
}
