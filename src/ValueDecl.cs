/*
 * Abstract base for declarations that carry a value. The qualified type and the weak flag are both
 * read from native code on every property access.
 */
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    using System;

    public abstract class ValueDecl : NamedDecl
    {
        static ValueDecl() => InternalCallRegistrar.EnsureRegistered();

        /// <summary>
        /// GetType here is the native call declared below, not object.GetType.
        /// </summary>
        public QualType QualType => GetType();

        public bool IsWeak => GetIsWeak();

        internal ValueDecl(IntPtr handle)
          : base(handle)
        { }

        public override void Accept(AstVisitor visitor) => visitor.VisitValueDecl(this);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern QualType GetType();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool GetIsWeak();
    }
}
