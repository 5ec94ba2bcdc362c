/*
 * Wraps a native function declaration that is also a declaration context, so it can hold
 * parameters and nested declarations. Flags, linkage, storage class and return type are each read
 * from native code on every property access. Parameters come through NativeEnumerator, and child
 * declarations and the parent come through DeclContextImpl. Accept brackets the child traversal
 * with Enter and Leave visits.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    [DeclAttribute(DeclKind.Function)]
    public class FunctionDecl : DeclaratorDecl, IInvocableDecl, IDeclContext
    {
        static FunctionDecl() => InternalCallRegistrar.EnsureRegistered();

        /// <summary>
        /// Asks whether this particular declaration is the definition, which can differ between
        /// redeclarations of the same function.
        /// </summary>
        public bool IsDefinition => IsThisDeclarationADefinition();

        public bool IsVariadic => GetIsVariadic();

        public bool IsExternC => GetIsExternC();

        public bool IsDeleted => GetIsDeleted();

        /// <summary>
        /// HasPrototype covers both a written prototype and an inherited one; the next two flags
        /// tell these cases apart.
        /// </summary>
        public bool HasPrototype => GetHasPrototype();

        public bool HasWrittenPrototype => GetHasWrittenPrototype();

        public bool HasInheritedPrototype => GetHasInheritedPrototype();

        public uint BuiltinId => GetBuiltinId();

        /// <summary>
        /// Derived rather than native: any nonzero builtin ID marks a builtin, so ID 0 means an
        /// ordinary function.
        /// </summary>
        public bool IsBuiltin => BuiltinId != 0;

        public LanguageLinkage LanguageLinkage => GetLanguageLinkage();

        public StorageClass StorageClass => GetStorageClass();

        public QualType ReturnQualType => GetReturnType();

        /// <summary>
        /// Each read starts a new native enumeration of the parameters.
        /// </summary>
        public IEnumerable<ParmVarDecl> Parameters => NativeEnumerator.Enumerate<ParmVarDecl>(GetParameters);

        public IEnumerable<Decl> Decls => DeclContextImpl.Decls(this);

        /// <summary>
        /// The parent lookup is shared with the other declaration contexts through DeclContextImpl.
        /// </summary>
        public IDeclContext Parent => DeclContextImpl.Parent(this);

        internal FunctionDecl(System.IntPtr handle)
            : base(handle)
        { }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitFunctionDecl(this, VisitKind.Enter);
            // The Leave visit comes only after every nested declaration has been visited.
            DeclContextImpl.Accept(this, visitor);
            visitor.VisitFunctionDecl(this, VisitKind.Leave);
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool IsThisDeclarationADefinition();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool GetIsVariadic();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool GetIsExternC();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool GetIsDeleted();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool GetHasPrototype();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool GetHasWrittenPrototype();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool GetHasInheritedPrototype();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern uint GetBuiltinId();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern LanguageLinkage GetLanguageLinkage();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern StorageClass GetStorageClass();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern QualType GetReturnType();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void GetParameters(ref NativeEnumerator iter);
    }
}
