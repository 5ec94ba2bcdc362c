/*
 * Value type holding one native handle for a qualified type. Its members ask the runtime for the
 * canonical form, the underlying type object, the qualifiers and the printed text. `Accept`
 * reports the qualified type to the visitor first. Then, if there is an underlying type, it
 * descends into it.
 */
namespace Clang.Ast
{
    using System;
    using System.Runtime.CompilerServices;

    public struct QualType : IBlittableStruct<QualType>
    {
        static QualType() => InternalCallRegistrar.EnsureRegistered();

        /// <summary>
        /// Default value, whose handle is zero.
        /// </summary>
        public static readonly QualType Empty = new QualType();

        private readonly nint handle;

        internal QualType(nint handle)
        {
            this.handle = handle;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        private extern QualType GetCanonicalType();

        public QualType CanonicalQualType => this.GetCanonicalType();

        [MethodImpl(MethodImplOptions.InternalCall)]
        private extern nint GetType();

        public Type Type => NativeObject.Get<Type>(this.GetType());

        [MethodImpl(MethodImplOptions.InternalCall)]
        private extern Qualifiers GetQualifiers();

        public Qualifiers Qualifiers => this.GetQualifiers();

        [MethodImpl(MethodImplOptions.InternalCall)]
        private extern Qualifiers GetLocalQualifiers();

        public Qualifiers LocalQualifiers => this.GetLocalQualifiers();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string ToStringInternal();

        public override string ToString() => ToStringInternal();

        public string ToString(AstContext astContext)
        {
            // Null is rejected here, before the native call, with the parameter name in the
            // exception.
            if (astContext == null)
            {
                throw new ArgumentNullException(nameof(astContext));
            }

            return this.ToStringWithPrintingPolicyFromASTContext(astContext);
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        private extern string ToStringWithPrintingPolicyFromASTContext(AstContext astContext);

        public void Accept(AstVisitor visitor)
        {
            visitor.VisitQualType(this);
            // The null-conditional call skips the descent when `Type` yields null.
            this.Type?.Accept(visitor);
        }
    }
}
