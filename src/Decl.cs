/*
 * The declaration side of the tree: the Decl base with its kind, location, attributes, owning
 * module and translation unit, the declaration-context interface, and the declaration bases that
 * the hand-written classes derive from. Concrete kinds without a class of their own are generated.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    /// <summary>
    /// Implemented by declarations that hold others; TagDecl and ObjCContainerDecl forward both
    /// members to DeclContextImpl.
    /// </summary>
    public interface IDeclContext
    {
        /// <summary>
        /// The declarations directly inside; in the tests a struct's fields are not among the
        /// translation unit's Decls.
        /// </summary>
        IEnumerable<Decl> Decls { get; }

        /// <summary>
        /// In the tests a struct inside an extern "C" block has the LinkageSpecDecl as parent, and
        /// the block has the translation unit.
        /// </summary>
        IDeclContext Parent { get; }
    }

    public interface IInvocableDecl
    {
    }

    public interface ITemplateParmPosition
    {
    }

    /// <summary>
    /// Every property calls native code on each read; the wrapper caches nothing.
    /// </summary>
    public abstract class Decl : Node
    {
        /// <summary>
        /// Makes sure the internal calls are registered before any extern here runs; each subclass
        /// below that declares externs has the same static constructor.
        /// </summary>
        static Decl() => InternalCallRegistrar.EnsureRegistered();

        /// <summary>
        /// The only extern that takes the handle as an argument; being static and internal, it
        /// reads the kind from a bare handle without a wrapper.
        /// </summary>
        public DeclKind Kind => GetKind(Handle);

        /// <summary>
        /// Turns the native pointer into its wrapper; the tests compare wrappers with Assert.Same
        /// and expect one object per native declaration.
        /// </summary>
        public TranslationUnitDecl TranslationUnit => NativeObject.Get<TranslationUnitDecl>(GetTranslationUnitDecl());

        public SourceLocation Location => GetLocation();

        public SourceRange SourceRange => GetSourceRange();

        public FullSourceLoc FullSourceLoc => GetFullSourceLoc();

        /// <summary>
        /// Null for a declaration that does not come from a module, as the tests check for a
        /// function in the main header.
        /// </summary>
        public Module OwningModule => NativeObject.Get<Module>(GetOwningModule());

        public IEnumerable<Attr> Attrs => NativeEnumerator.Enumerate<Attr>(GetAttrs);

        internal Decl(IntPtr handle)
            : base(handle)
        { }

        /// <summary>
        /// Resolves the location through the translation unit's source manager, following macro
        /// expansions to the file location.
        /// </summary>
        public bool TryGetPresumedLoc(out PresumedLoc presumedLoc)
        {
            // Gives false when the location can't be resolved; the tests see this once the header
            // a saved AST was built from is deleted, and the example then skips the declaration.
            return TranslationUnit.AstContext.SourceManager.TryRecursiveGetPresumedLoc(Location, out presumedLoc);
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        internal static extern DeclKind GetKind(IntPtr handle);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern IntPtr GetTranslationUnitDecl();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern SourceLocation GetLocation();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern SourceRange GetSourceRange();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern FullSourceLoc GetFullSourceLoc();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern IntPtr GetOwningModule();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void GetAttrs(ref NativeEnumerator iter);

        /// <summary>
        /// Declared on Decl and internal so the context helpers can reach them for any subclass
        /// that is a context.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        internal extern IntPtr DeclContext_GetParent();

        [MethodImpl(MethodImplOptions.InternalCall)]
        internal extern void DeclContext_GetDecls(ref NativeEnumerator iter);
    }

    public abstract class NamedDecl : Decl
    {
        static NamedDecl() => InternalCallRegistrar.EnsureRegistered();

        /// <summary>
        /// Null for a declaration without a name, such as an anonymous struct.
        /// </summary>
        public string Name => GetName();

        internal NamedDecl(IntPtr handle)
            : base(handle)
        { }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string GetName();
    }

    /// <summary>
    /// No static constructor, because it declares no externs.
    /// </summary>
    public abstract class DeclaratorDecl : ValueDecl
    {
        internal DeclaratorDecl(IntPtr handle)
            : base(handle)
        { }
    }

    /// <summary>
    /// The attribute ties the class to its native declaration kind.
    /// </summary>
    [Decl(DeclKind.Field)]
    public class FieldDecl : DeclaratorDecl
    {
        internal FieldDecl(IntPtr handle)
            : base(handle)
        { }

        public override void Accept(AstVisitor visitor) => visitor.VisitFieldDecl(this);
    }

    [Decl(DeclKind.ParmVar)]
    public class ParmVarDecl : VarDecl
    {
        internal ParmVarDecl(IntPtr handle)
            : base(handle)
        { }
    }

    public abstract class TypedefNameDecl : TypeDecl
    {
        static TypedefNameDecl() => InternalCallRegistrar.EnsureRegistered();

        /// <summary>
        /// The example prints this as a typedef's type.
        /// </summary>
        public QualType UnderlyingQualType => GetUnderlyingType();

        internal TypedefNameDecl(IntPtr handle)
            : base(handle)
        { }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern QualType GetUnderlyingType();
    }

    [Decl(DeclKind.Typedef)]
    public class TypedefDecl : TypedefNameDecl
    {
        internal TypedefDecl(IntPtr handle)
            : base(handle)
        { }
    }

    /// <summary>
    /// Declares no Accept, so each tag subclass chooses how it is visited; EnumDecl below does
    /// Enter, members, Leave.
    /// </summary>
    public abstract class TagDecl : TypeDecl, IDeclContext
    {
        public IEnumerable<Decl> Decls => DeclContextImpl.Decls(this);

        public IDeclContext Parent => DeclContextImpl.Parent(this);

        internal TagDecl(IntPtr handle)
            : base(handle)
        { }
    }

    [Decl(DeclKind.Enum)]
    public class EnumDecl : TagDecl
    {
        static EnumDecl() => InternalCallRegistrar.EnsureRegistered();

        public QualType IntegerQualType => GetIntegerType();

        internal EnumDecl(IntPtr handle)
            : base(handle)
        { }

        /// <summary>
        /// The order matters: a visitor keeping a stack, like the example's, pushes on Enter and
        /// pops on Leave, so the members see the enum as enclosing them.
        /// </summary>
        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitEnumDecl(this, VisitKind.Enter);
            DeclContextImpl.Accept(this, visitor);
            visitor.VisitEnumDecl(this, VisitKind.Leave);
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern QualType GetIntegerType();
    }

    [Decl(DeclKind.CXXRecord)]
    public class CXXRecordDecl : RecordDecl
    {
        internal CXXRecordDecl(IntPtr handle)
            : base(handle)
        { }
    }

    /// <summary>
    /// Forwards its context members to DeclContextImpl like TagDecl and leaves Accept to its
    /// subclasses.
    /// </summary>
    public abstract class ObjCContainerDecl : NamedDecl, IDeclContext
    {
        public IEnumerable<Decl> Decls => DeclContextImpl.Decls(this);

        public IDeclContext Parent => DeclContextImpl.Parent(this);

        /// <summary>
        /// The protocols a container adopts; a container that adopts none gives an empty list.
        /// </summary>
        public virtual IEnumerable<ObjCProtocolDecl> Protocols => new ObjCProtocolDecl[0];

        internal ObjCContainerDecl(IntPtr handle)
            : base(handle)
        { }
    }

    [Decl(DeclKind.ObjCInterface)]
    public class ObjCInterfaceDecl : ObjCContainerDecl
    {
        static ObjCInterfaceDecl() => InternalCallRegistrar.EnsureRegistered();

        /// <summary>
        /// Replaces the base's empty list, which is a new empty array on each read.
        /// </summary>
        public override IEnumerable<ObjCProtocolDecl> Protocols => NativeEnumerator.Enumerate<ObjCProtocolDecl>(GetProtocols);

        public ObjCInterfaceDecl SuperClass => NativeObject.Get<ObjCInterfaceDecl>(GetSuperClass());

        internal ObjCInterfaceDecl(IntPtr handle)
            : base(handle)
        { }

        /// <summary>
        /// Same Enter, members, Leave order as EnumDecl.Accept.
        /// </summary>
        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCInterfaceDecl(this, VisitKind.Enter);
            DeclContextImpl.Accept(this, visitor);
            visitor.VisitObjCInterfaceDecl(this, VisitKind.Leave);
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void GetProtocols(ref NativeEnumerator iter);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern IntPtr GetSuperClass();
    }

    [Decl(DeclKind.ObjCMethod)]
    public class ObjCMethodDecl : NamedDecl
    {
        static ObjCMethodDecl() => InternalCallRegistrar.EnsureRegistered();

        public Selector Selector => GetSelector();

        public QualType ReturnQualType => GetReturnType();

        internal ObjCMethodDecl(IntPtr handle)
            : base(handle)
        { }

        /// <summary>
        /// A single visit: this Accept walks nothing inside the method.
        /// </summary>
        public override void Accept(AstVisitor visitor) => visitor.VisitObjCMethodDecl(this);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern Selector GetSelector();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern QualType GetReturnType();
    }
}
