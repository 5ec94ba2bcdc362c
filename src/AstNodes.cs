/*
 * Maps native compiler syntax-tree nodes onto managed classes. Each class has an internal
 * constructor that takes a native handle and passes it straight to its base, and a kind attribute
 * ties each concrete class to one attribute, statement, declaration or type kind. Visiting uses
 * double dispatch: each overriding Accept calls the single visitor method named for its own class.
 * Nodes that hold declarations (namespaces and Objective-C implementation declarations) call their
 * visitor method with Enter, let DeclContextImpl walk their contents, then call it again with
 * Leave, and that order must be kept. The few extra properties fetch their values from the runtime
 * through internal calls each time they are read.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    /// <summary>
    /// Tags the class with TypeKind.MemberPointer. Every concrete class in this file carries one
    /// such kind attribute, while the abstract bases ObjCImplDecl, OMPExecutableDirective and
    /// OMPLoopDirective carry none.
    /// </summary>
    [TypeAttribute(TypeKind.MemberPointer)]
    public class MemberPointerType : Type
    {
        /// <summary>
        /// Because the constructor is internal, only code in this assembly can create the wrapper.
        /// The handle goes unchanged to the Type constructor, and this class declares no fields of
        /// its own.
        /// </summary>
        internal MemberPointerType(System.IntPtr handle)
        : base(handle)
        {
        }

        /// <summary>
        /// Calls only VisitMemberPointerType and never base.Accept, so no Type-level dispatch runs
        /// for a member-pointer type.
        /// </summary>
        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitMemberPointerType(this);
        }

    }

    /// <summary>
    /// Declares no Accept override, like every attribute class in this file, so visiting one runs
    /// whatever Accept InheritableAttr or its bases provide.
    /// </summary>
    [AttrAttribute(AttrKind.MinSize)]
    public class MinSizeAttr : InheritableAttr
    {
        internal MinSizeAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.Mips16)]
    public class Mips16Attr : InheritableAttr
    {
        internal Mips16Attr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    /// <summary>
    /// Derives straight from Attr rather than InheritableAttr, so a type test for InheritableAttr
    /// does not match ModeAttr. ObjCDesignatedInitializerAttr, ObjCRuntimeNameAttr and
    /// OverloadableAttr are in the same position.
    /// </summary>
    [AttrAttribute(AttrKind.Mode)]
    public class ModeAttr : Attr
    {
        internal ModeAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.MSABI)]
    public class MSABIAttr : InheritableAttr
    {
        internal MSABIAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    /// <summary>
    /// Extends AsmStmt, but still carries its own StmtKind, separate from any kind on the base.
    /// </summary>
    [StmtAttribute(StmtKind.MSAsmStmt)]
    public class MSAsmStmt : AsmStmt
    {
        internal MSAsmStmt(System.IntPtr handle)
        : base(handle)
        {
        }

        /// <summary>
        /// Does not call base.Accept, so a visitor sees only VisitMSAsmStmt for this node and no
        /// AsmStmt-level visit.
        /// </summary>
        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitMSAsmStmt(this);
        }

    }

    [StmtAttribute(StmtKind.MSDependentExistsStmt)]
    public class MSDependentExistsStmt : Stmt
    {
        internal MSDependentExistsStmt(System.IntPtr handle)
        : base(handle)
        {
        }

        /// <summary>
        /// Reports the node alone; nothing in this override visits child statements.
        /// </summary>
        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitMSDependentExistsStmt(this);
        }

    }

    [AttrAttribute(AttrKind.MSInheritance)]
    public class MSInheritanceAttr : InheritableAttr
    {
        internal MSInheritanceAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.MSNoVTable)]
    public class MSNoVTableAttr : InheritableAttr
    {
        internal MSNoVTableAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.MSP430Interrupt)]
    public class MSP430InterruptAttr : InheritableAttr
    {
        internal MSP430InterruptAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    /// <summary>
    /// A DeclaratorDecl with a one-call Accept, so unlike NamespaceDecl it produces no Enter/Leave
    /// pair and no walk of nested declarations.
    /// </summary>
    [DeclAttribute(DeclKind.MSProperty)]
    public class MSPropertyDecl : DeclaratorDecl
    {
        internal MSPropertyDecl(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitMSPropertyDecl(this);
        }

    }

    [StmtAttribute(StmtKind.MSPropertyRefExpr)]
    public class MSPropertyRefExpr : Expr
    {
        internal MSPropertyRefExpr(System.IntPtr handle)
        : base(handle)
        {
        }

        /// <summary>
        /// Like the other expression wrappers here, it adds no properties; only its kind and its
        /// visitor method set it apart from Expr.
        /// </summary>
        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitMSPropertyRefExpr(this);
        }

    }

    [AttrAttribute(AttrKind.MSStruct)]
    public class MSStructAttr : InheritableAttr
    {
        internal MSStructAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.MSVtorDisp)]
    public class MSVtorDispAttr : InheritableAttr
    {
        internal MSVtorDispAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.Naked)]
    public class NakedAttr : InheritableAttr
    {
        internal NakedAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    /// <summary>
    /// An alias is a NamedDecl that does not implement IDeclContext, so its Accept visits it once
    /// and walks no contents, unlike NamespaceDecl below.
    /// </summary>
    [DeclAttribute(DeclKind.NamespaceAlias)]
    public class NamespaceAliasDecl : NamedDecl
    {
        internal NamespaceAliasDecl(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitNamespaceAliasDecl(this);
        }

    }

    /// <summary>
    /// Implements IDeclContext so it can be handed to DeclContextImpl, which supplies its contents,
    /// its parent and the walk over them. The class keeps no list of declarations itself.
    /// </summary>
    [DeclAttribute(DeclKind.Namespace)]
    public class NamespaceDecl : NamedDecl, IDeclContext
    {
        static NamespaceDecl() => InternalCallRegistrar.EnsureRegistered();

        /// <summary>
        /// Implemented inside the runtime through InternalCall, so it is declared extern with no
        /// managed body. It is reached only through IsInline.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool GetIsInline();

        /// <summary>
        /// Expression-bodied, so each read calls DeclContextImpl.Decls again rather than returning
        /// a stored value.
        /// </summary>
        public IEnumerable<Decl> Decls => DeclContextImpl.Decls(this);

        /// <summary>
        /// Also computed again on every read. The result is typed as IDeclContext, so the enclosing
        /// scope may be any context type, not only another NamespaceDecl.
        /// </summary>
        public IDeclContext Parent => DeclContextImpl.Parent(this);

        internal NamespaceDecl(System.IntPtr handle)
        : base(handle)
        {
        }

        /// <summary>
        /// Brackets the namespace. For namespace N holding declarations a and b, the visitor gets
        /// VisitNamespaceDecl(N, Enter), then whatever DeclContextImpl reports for a and b, then
        /// VisitNamespaceDecl(N, Leave). A visitor can therefore push a scope on Enter and pop it
        /// on Leave.
        /// </summary>
        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitNamespaceDecl(this, VisitKind.Enter);
            // Must stay between the two notifications. Moved after Leave, the contents would be
            // reported outside their scope; moved before Enter, they would arrive before the scope
            // opens.
            DeclContextImpl.Accept(this, visitor);
            // Runs only if the walk returns normally. There is no try/finally, so an exception
            // from DeclContextImpl.Accept skips Leave and leaves any visitor scope stack
            // unbalanced.
            visitor.VisitNamespaceDecl(this, VisitKind.Leave);
        }

        /// <summary>
        /// Not cached: each read makes a fresh runtime call through GetIsInline.
        /// </summary>
        public bool IsInline => GetIsInline();
    }

    [AttrAttribute(AttrKind.NoCommon)]
    public class NoCommonAttr : InheritableAttr
    {
        internal NoCommonAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.NoDebug)]
    public class NoDebugAttr : InheritableAttr
    {
        internal NoDebugAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.NoDuplicate)]
    public class NoDuplicateAttr : InheritableAttr
    {
        internal NoDuplicateAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [StmtAttribute(StmtKind.NoInitExpr)]
    public class NoInitExpr : Expr
    {
        internal NoInitExpr(System.IntPtr handle)
        : base(handle)
        {
        }

        /// <summary>
        /// Reports only VisitNoInitExpr; nothing here looks at child nodes.
        /// </summary>
        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitNoInitExpr(this);
        }

    }

    /// <summary>
    /// Derives from DeclOrStmtAttr rather than from InheritableAttr, which most attribute classes
    /// in this file use.
    /// </summary>
    [AttrAttribute(AttrKind.NoInline)]
    public class NoInlineAttr : DeclOrStmtAttr
    {
        internal NoInlineAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.NoInstrumentFunction)]
    public class NoInstrumentFunctionAttr : InheritableAttr
    {
        internal NoInstrumentFunctionAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.NoMips16)]
    public class NoMips16Attr : InheritableAttr
    {
        internal NoMips16Attr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    /// <summary>
    /// NonNullAttr and NSConsumedAttr both derive from InheritableParamAttr, so a type test for
    /// that base matches either.
    /// </summary>
    [AttrAttribute(AttrKind.NonNull)]
    public class NonNullAttr : InheritableParamAttr
    {
        internal NonNullAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    /// <summary>
    /// Also implements ITemplateParmPosition but adds no members here, so anything that interface
    /// requires is met by DeclaratorDecl or its bases.
    /// </summary>
    [DeclAttribute(DeclKind.NonTypeTemplateParm)]
    public class NonTypeTemplateParmDecl : DeclaratorDecl, ITemplateParmPosition
    {
        internal NonTypeTemplateParmDecl(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitNonTypeTemplateParmDecl(this);
        }

    }

    [AttrAttribute(AttrKind.NoReturn)]
    public class NoReturnAttr : InheritableAttr
    {
        internal NoReturnAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.NoSanitize)]
    public class NoSanitizeAttr : InheritableAttr
    {
        internal NoSanitizeAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.NoSplitStack)]
    public class NoSplitStackAttr : InheritableAttr
    {
        internal NoSplitStackAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.NoThreadSafetyAnalysis)]
    public class NoThreadSafetyAnalysisAttr : InheritableAttr
    {
        internal NoThreadSafetyAnalysisAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.NoThrow)]
    public class NoThrowAttr : InheritableAttr
    {
        internal NoThrowAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.NSConsumed)]
    public class NSConsumedAttr : InheritableParamAttr
    {
        internal NSConsumedAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.NSConsumesSelf)]
    public class NSConsumesSelfAttr : InheritableAttr
    {
        internal NSConsumesSelfAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.NSReturnsAutoreleased)]
    public class NSReturnsAutoreleasedAttr : InheritableAttr
    {
        internal NSReturnsAutoreleasedAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.NSReturnsNotRetained)]
    public class NSReturnsNotRetainedAttr : InheritableAttr
    {
        internal NSReturnsNotRetainedAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.NSReturnsRetained)]
    public class NSReturnsRetainedAttr : InheritableAttr
    {
        internal NSReturnsRetainedAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [StmtAttribute(StmtKind.NullStmt)]
    public class NullStmt : Stmt
    {
        internal NullStmt(System.IntPtr handle)
        : base(handle)
        {
        }

        /// <summary>
        /// The statement wrapper with the least content: the handle is all it holds, and Accept
        /// makes the one visitor call.
        /// </summary>
        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitNullStmt(this);
        }

    }

    [StmtAttribute(StmtKind.ObjCArrayLiteral)]
    public class ObjCArrayLiteral : Expr
    {
        internal ObjCArrayLiteral(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCArrayLiteral(this);
        }

    }

    [StmtAttribute(StmtKind.ObjCAtCatchStmt)]
    public class ObjCAtCatchStmt : Stmt
    {
        internal ObjCAtCatchStmt(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCAtCatchStmt(this);
        }

    }

    /// <summary>
    /// A FieldDecl subclass whose Accept does not call base.Accept, so FieldDecl's own dispatch is
    /// skipped and the visitor gets only VisitObjCAtDefsFieldDecl.
    /// </summary>
    [DeclAttribute(DeclKind.ObjCAtDefsField)]
    public class ObjCAtDefsFieldDecl : FieldDecl
    {
        internal ObjCAtDefsFieldDecl(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCAtDefsFieldDecl(this);
        }

    }

    [StmtAttribute(StmtKind.ObjCAtFinallyStmt)]
    public class ObjCAtFinallyStmt : Stmt
    {
        internal ObjCAtFinallyStmt(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCAtFinallyStmt(this);
        }

    }

    [StmtAttribute(StmtKind.ObjCAtSynchronizedStmt)]
    public class ObjCAtSynchronizedStmt : Stmt
    {
        internal ObjCAtSynchronizedStmt(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCAtSynchronizedStmt(this);
        }

    }

    [StmtAttribute(StmtKind.ObjCAtThrowStmt)]
    public class ObjCAtThrowStmt : Stmt
    {
        internal ObjCAtThrowStmt(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCAtThrowStmt(this);
        }

    }

    /// <summary>
    /// Accept reports the try statement alone. Its catch and finally parts, which have their own
    /// wrappers above, are not visited from here.
    /// </summary>
    [StmtAttribute(StmtKind.ObjCAtTryStmt)]
    public class ObjCAtTryStmt : Stmt
    {
        internal ObjCAtTryStmt(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCAtTryStmt(this);
        }

    }

    [StmtAttribute(StmtKind.ObjCAutoreleasePoolStmt)]
    public class ObjCAutoreleasePoolStmt : Stmt
    {
        internal ObjCAutoreleasePoolStmt(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCAutoreleasePoolStmt(this);
        }

    }

    [StmtAttribute(StmtKind.ObjCBoolLiteralExpr)]
    public class ObjCBoolLiteralExpr : Expr
    {
        internal ObjCBoolLiteralExpr(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCBoolLiteralExpr(this);
        }

    }

    [StmtAttribute(StmtKind.ObjCBoxedExpr)]
    public class ObjCBoxedExpr : Expr
    {
        internal ObjCBoxedExpr(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCBoxedExpr(this);
        }

    }

    [AttrAttribute(AttrKind.ObjCBridge)]
    public class ObjCBridgeAttr : InheritableAttr
    {
        internal ObjCBridgeAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    /// <summary>
    /// A cast wrapper over ExplicitCastExpr. Its Accept reports only VisitObjCBridgedCastExpr and
    /// does not call base.Accept, so no ExplicitCastExpr-level dispatch runs.
    /// </summary>
    [StmtAttribute(StmtKind.ObjCBridgedCastExpr)]
    public class ObjCBridgedCastExpr : ExplicitCastExpr
    {
        internal ObjCBridgedCastExpr(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCBridgedCastExpr(this);
        }

    }

    [AttrAttribute(AttrKind.ObjCBridgeMutable)]
    public class ObjCBridgeMutableAttr : InheritableAttr
    {
        internal ObjCBridgeMutableAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.ObjCBridgeRelated)]
    public class ObjCBridgeRelatedAttr : InheritableAttr
    {
        internal ObjCBridgeRelatedAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    /// <summary>
    /// Concrete ObjCImplDecl subclass; it inherits its container behavior and adds only its kind
    /// and its visitor calls.
    /// </summary>
    [DeclAttribute(DeclKind.ObjCCategoryImpl)]
    public class ObjCCategoryImplDecl : ObjCImplDecl
    {
        internal ObjCCategoryImplDecl(System.IntPtr handle)
        : base(handle)
        {
        }

        /// <summary>
        /// Overrides ObjCImplDecl.Accept without calling it, so VisitObjCImplDecl is never called
        /// for a category implementation. The contents are walked once, between this class's own
        /// Enter and Leave notifications.
        /// </summary>
        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCCategoryImplDecl(this, VisitKind.Enter);
            // Must stay between the two VisitObjCCategoryImplDecl calls for the Enter/Leave
            // bracket to hold.
            DeclContextImpl.Accept(this, visitor);
            visitor.VisitObjCCategoryImplDecl(this, VisitKind.Leave);
        }

    }

    [DeclAttribute(DeclKind.ObjCCompatibleAlias)]
    public class ObjCCompatibleAliasDecl : NamedDecl
    {
        internal ObjCCompatibleAliasDecl(System.IntPtr handle)
        : base(handle)
        {
        }

        /// <summary>
        /// An alias with no IDeclContext, so no bracket and no walk of contents, matching
        /// NamespaceAliasDecl.
        /// </summary>
        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCCompatibleAliasDecl(this);
        }

    }

    [AttrAttribute(AttrKind.ObjCDesignatedInitializer)]
    public class ObjCDesignatedInitializerAttr : Attr
    {
        internal ObjCDesignatedInitializerAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [StmtAttribute(StmtKind.ObjCDictionaryLiteral)]
    public class ObjCDictionaryLiteral : Expr
    {
        internal ObjCDictionaryLiteral(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCDictionaryLiteral(this);
        }

    }

    [StmtAttribute(StmtKind.ObjCEncodeExpr)]
    public class ObjCEncodeExpr : Expr
    {
        internal ObjCEncodeExpr(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCEncodeExpr(this);
        }

    }

    [AttrAttribute(AttrKind.ObjCException)]
    public class ObjCExceptionAttr : InheritableAttr
    {
        internal ObjCExceptionAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.ObjCExplicitProtocolImpl)]
    public class ObjCExplicitProtocolImplAttr : InheritableAttr
    {
        internal ObjCExplicitProtocolImplAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [StmtAttribute(StmtKind.ObjCForCollectionStmt)]
    public class ObjCForCollectionStmt : Stmt
    {
        internal ObjCForCollectionStmt(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCForCollectionStmt(this);
        }

    }

    /// <summary>
    /// Abstract base with no kind attribute. Both of its subclasses in this file replace its
    /// Accept, so this version runs only for a subclass that does not override it.
    /// </summary>
    public abstract class ObjCImplDecl : ObjCContainerDecl
    {
        internal ObjCImplDecl(System.IntPtr handle)
        : base(handle)
        {
        }

        /// <summary>
        /// Same Enter, contents, Leave shape as NamespaceDecl, with VisitObjCImplDecl receiving
        /// both notifications.
        /// </summary>
        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCImplDecl(this, VisitKind.Enter);
            DeclContextImpl.Accept(this, visitor);
            visitor.VisitObjCImplDecl(this, VisitKind.Leave);
        }

    }

    /// <summary>
    /// Sibling of ObjCCategoryImplDecl under ObjCImplDecl, differing only in its kind and the
    /// visitor method it calls.
    /// </summary>
    [DeclAttribute(DeclKind.ObjCImplementation)]
    public class ObjCImplementationDecl : ObjCImplDecl
    {
        internal ObjCImplementationDecl(System.IntPtr handle)
        : base(handle)
        {
        }

        /// <summary>
        /// Skips the base Accept, so the contents are walked here exactly once and the visitor sees
        /// only VisitObjCImplementationDecl for the bracket.
        /// </summary>
        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCImplementationDecl(this, VisitKind.Enter);
            DeclContextImpl.Accept(this, visitor);
            visitor.VisitObjCImplementationDecl(this, VisitKind.Leave);
        }

    }

    [AttrAttribute(AttrKind.ObjCIndependentClass)]
    public class ObjCIndependentClassAttr : InheritableAttr
    {
        internal ObjCIndependentClassAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [StmtAttribute(StmtKind.ObjCIndirectCopyRestoreExpr)]
    public class ObjCIndirectCopyRestoreExpr : Expr
    {
        internal ObjCIndirectCopyRestoreExpr(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCIndirectCopyRestoreExpr(this);
        }

    }

    /// <summary>
    /// Extends ObjCObjectType. Its Accept calls only VisitObjCInterfaceType, so no
    /// ObjCObjectType-level visit fires.
    /// </summary>
    [TypeAttribute(TypeKind.ObjCInterface)]
    public class ObjCInterfaceType : ObjCObjectType
    {
        internal ObjCInterfaceType(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCInterfaceType(this);
        }

    }

    [StmtAttribute(StmtKind.ObjCIsaExpr)]
    public class ObjCIsaExpr : Expr
    {
        internal ObjCIsaExpr(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCIsaExpr(this);
        }

    }

    /// <summary>
    /// Another FieldDecl subclass. Like ObjCAtDefsFieldDecl, its Accept replaces FieldDecl's and
    /// reports only its own visit.
    /// </summary>
    [DeclAttribute(DeclKind.ObjCIvar)]
    public class ObjCIvarDecl : FieldDecl
    {
        internal ObjCIvarDecl(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCIvarDecl(this);
        }

    }

    [StmtAttribute(StmtKind.ObjCIvarRefExpr)]
    public class ObjCIvarRefExpr : Expr
    {
        internal ObjCIvarRefExpr(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCIvarRefExpr(this);
        }

    }

    [StmtAttribute(StmtKind.ObjCMessageExpr)]
    public class ObjCMessageExpr : Expr
    {
        internal ObjCMessageExpr(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCMessageExpr(this);
        }

    }

    /// <summary>
    /// The only attribute class here with an enum-valued property: Family reads an integer from the
    /// runtime and maps it onto FamilyKind.
    /// </summary>
    [AttrAttribute(AttrKind.ObjCMethodFamily)]
    public class ObjCMethodFamilyAttr : InheritableAttr
    {
        static ObjCMethodFamilyAttr() => InternalCallRegistrar.EnsureRegistered();


        /// <summary>
        /// Members take the default values 0 through 5 in declaration order: None = 0, Alloc = 1,
        /// Copy = 2, Init = 3, MutableCopy = 4, New = 5. Family relies on this order matching the
        /// integers GetFamily returns, so inserting or reordering members would shift every
        /// mapping.
        /// </summary>
        public enum FamilyKind
        {
            None,
            Alloc,
            Copy,
            Init,
            MutableCopy,
            New,
        }

        /// <summary>
        /// Runtime-implemented through InternalCall; it returns the family as a plain int, which
        /// Family then converts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int GetFamily();

        /// <summary>
        /// The constructor does not call GetFamily, so the family is fetched only when Family is
        /// read.
        /// </summary>
        internal ObjCMethodFamilyAttr(System.IntPtr handle)
        : base(handle)
        {
        }

        /// <summary>
        /// Casts without a range check. A return of 3 gives FamilyKind.Init, while a value such as
        /// 9 still converts and yields a FamilyKind with no named member, so a switch over Family
        /// should keep a default branch.
        /// </summary>
        public FamilyKind Family => (FamilyKind)GetFamily();
    }

    [AttrAttribute(AttrKind.ObjCNSObject)]
    public class ObjCNSObjectAttr : InheritableAttr
    {
        internal ObjCNSObjectAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.ObjCPreciseLifetime)]
    public class ObjCPreciseLifetimeAttr : InheritableAttr
    {
        internal ObjCPreciseLifetimeAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    /// <summary>
    /// Derives directly from Decl rather than from NamedDecl, so it has no name members through
    /// this hierarchy.
    /// </summary>
    [DeclAttribute(DeclKind.ObjCPropertyImpl)]
    public class ObjCPropertyImplDecl : Decl
    {
        internal ObjCPropertyImplDecl(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCPropertyImplDecl(this);
        }

    }

    [StmtAttribute(StmtKind.ObjCPropertyRefExpr)]
    public class ObjCPropertyRefExpr : Expr
    {
        internal ObjCPropertyRefExpr(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCPropertyRefExpr(this);
        }

    }

    [StmtAttribute(StmtKind.ObjCProtocolExpr)]
    public class ObjCProtocolExpr : Expr
    {
        internal ObjCProtocolExpr(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCProtocolExpr(this);
        }

    }

    [AttrAttribute(AttrKind.ObjCRequiresPropertyDefs)]
    public class ObjCRequiresPropertyDefsAttr : InheritableAttr
    {
        internal ObjCRequiresPropertyDefsAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.ObjCRequiresSuper)]
    public class ObjCRequiresSuperAttr : InheritableAttr
    {
        internal ObjCRequiresSuperAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.ObjCReturnsInnerPointer)]
    public class ObjCReturnsInnerPointerAttr : InheritableAttr
    {
        internal ObjCReturnsInnerPointerAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.ObjCRootClass)]
    public class ObjCRootClassAttr : InheritableAttr
    {
        internal ObjCRootClassAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    /// <summary>
    /// Derives from Attr, not InheritableAttr, and adds one string property read from the runtime.
    /// </summary>
    [AttrAttribute(AttrKind.ObjCRuntimeName)]
    public class ObjCRuntimeNameAttr : Attr
    {
        static ObjCRuntimeNameAttr() => InternalCallRegistrar.EnsureRegistered();

        /// <summary>
        /// Runtime-implemented; it returns a managed string built from native data.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string GetMetadataName();

        internal ObjCRuntimeNameAttr(System.IntPtr handle)
        : base(handle)
        {
        }

        /// <summary>
        /// Each read calls into the runtime again and returns whatever string it produces. No null
        /// or empty check is made here.
        /// </summary>
        public string MetadataName => GetMetadataName();
    }

    [StmtAttribute(StmtKind.ObjCSelectorExpr)]
    public class ObjCSelectorExpr : Expr
    {
        internal ObjCSelectorExpr(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCSelectorExpr(this);
        }

    }

    [StmtAttribute(StmtKind.ObjCStringLiteral)]
    public class ObjCStringLiteral : Expr
    {
        internal ObjCStringLiteral(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCStringLiteral(this);
        }

    }

    [StmtAttribute(StmtKind.ObjCSubscriptRefExpr)]
    public class ObjCSubscriptRefExpr : Expr
    {
        internal ObjCSubscriptRefExpr(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCSubscriptRefExpr(this);
        }

    }

    [StmtAttribute(StmtKind.OffsetOfExpr)]
    public class OffsetOfExpr : Expr
    {
        internal OffsetOfExpr(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOffsetOfExpr(this);
        }

    }

    /// <summary>
    /// OpenMP directives fall into two groups here: those extending OMPExecutableDirective
    /// directly, and loop forms extending OMPLoopDirective. Every concrete directive class in this
    /// file overrides Accept with its own visitor method.
    /// </summary>
    [StmtAttribute(StmtKind.OMPAtomicDirective)]
    public class OMPAtomicDirective : OMPExecutableDirective
    {
        internal OMPAtomicDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        /// <summary>
        /// Does not call base.Accept, so VisitOMPExecutableDirective is not reached for an atomic
        /// directive.
        /// </summary>
        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPAtomicDirective(this);
        }

    }

    [StmtAttribute(StmtKind.OMPBarrierDirective)]
    public class OMPBarrierDirective : OMPExecutableDirective
    {
        internal OMPBarrierDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPBarrierDirective(this);
        }

    }

    [StmtAttribute(StmtKind.OMPCriticalDirective)]
    public class OMPCriticalDirective : OMPExecutableDirective
    {
        internal OMPCriticalDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPCriticalDirective(this);
        }

    }

    /// <summary>
    /// Abstract base with no kind attribute. No concrete directive shown calls base.Accept, so this
    /// method reaches VisitOMPExecutableDirective only for a directive class that does not override
    /// Accept.
    /// </summary>
    public abstract class OMPExecutableDirective : Stmt
    {
        internal OMPExecutableDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPExecutableDirective(this);
        }

    }

    [StmtAttribute(StmtKind.OMPFlushDirective)]
    public class OMPFlushDirective : OMPExecutableDirective
    {
        internal OMPFlushDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPFlushDirective(this);
        }

    }

    /// <summary>
    /// A loop form: it extends OMPLoopDirective rather than OMPExecutableDirective directly.
    /// </summary>
    [StmtAttribute(StmtKind.OMPForDirective)]
    public class OMPForDirective : OMPLoopDirective
    {
        internal OMPForDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPForDirective(this);
        }

    }

    [StmtAttribute(StmtKind.OMPForSimdDirective)]
    public class OMPForSimdDirective : OMPLoopDirective
    {
        internal OMPForSimdDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPForSimdDirective(this);
        }

    }

    /// <summary>
    /// Sits on OMPLoopBasedDirective. Its Accept is bypassed by For, ForSimd, ParallelFor,
    /// ParallelForSimd and Simd, each of which reports only its own visitor method.
    /// </summary>
    public abstract class OMPLoopDirective : OMPLoopBasedDirective
    {
        internal OMPLoopDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPLoopDirective(this);
        }

    }

    [StmtAttribute(StmtKind.OMPMasterDirective)]
    public class OMPMasterDirective : OMPExecutableDirective
    {
        internal OMPMasterDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPMasterDirective(this);
        }

    }

    [StmtAttribute(StmtKind.OMPOrderedDirective)]
    public class OMPOrderedDirective : OMPExecutableDirective
    {
        internal OMPOrderedDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPOrderedDirective(this);
        }

    }

    /// <summary>
    /// The plain parallel directive extends OMPExecutableDirective, while ParallelFor below is a
    /// loop directive, so a test for OMPLoopDirective separates the two.
    /// </summary>
    [StmtAttribute(StmtKind.OMPParallelDirective)]
    public class OMPParallelDirective : OMPExecutableDirective
    {
        internal OMPParallelDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPParallelDirective(this);
        }

    }

    [StmtAttribute(StmtKind.OMPParallelForDirective)]
    public class OMPParallelForDirective : OMPLoopDirective
    {
        internal OMPParallelForDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPParallelForDirective(this);
        }

    }

    [StmtAttribute(StmtKind.OMPParallelForSimdDirective)]
    public class OMPParallelForSimdDirective : OMPLoopDirective
    {
        internal OMPParallelForSimdDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPParallelForSimdDirective(this);
        }

    }

    /// <summary>
    /// Extends OMPExecutableDirective rather than OMPLoopDirective, so a type test for loop
    /// directives does not match it even though its name begins with Parallel.
    /// </summary>
    [StmtAttribute(StmtKind.OMPParallelSectionsDirective)]
    public class OMPParallelSectionsDirective : OMPExecutableDirective
    {
        internal OMPParallelSectionsDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPParallelSectionsDirective(this);
        }

    }

    /// <summary>
    /// A single section extends OMPExecutableDirective like its enclosing OMPSectionsDirective. The
    /// visitor gets separate VisitOMPSectionDirective and VisitOMPSectionsDirective calls, and
    /// nothing here links the two.
    /// </summary>
    [StmtAttribute(StmtKind.OMPSectionDirective)]
    public class OMPSectionDirective : OMPExecutableDirective
    {
        internal OMPSectionDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPSectionDirective(this);
        }

    }

    [StmtAttribute(StmtKind.OMPSectionsDirective)]
    public class OMPSectionsDirective : OMPExecutableDirective
    {
        internal OMPSectionsDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPSectionsDirective(this);
        }

    }

    /// <summary>
    /// The simd directive is a loop directive, as are ForSimd and ParallelForSimd, while the task
    /// and team forms below are not.
    /// </summary>
    [StmtAttribute(StmtKind.OMPSimdDirective)]
    public class OMPSimdDirective : OMPLoopDirective
    {
        internal OMPSimdDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPSimdDirective(this);
        }

    }

    [StmtAttribute(StmtKind.OMPSingleDirective)]
    public class OMPSingleDirective : OMPExecutableDirective
    {
        internal OMPSingleDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPSingleDirective(this);
        }

    }

    [StmtAttribute(StmtKind.OMPTargetDirective)]
    public class OMPTargetDirective : OMPExecutableDirective
    {
        internal OMPTargetDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPTargetDirective(this);
        }

    }

    [StmtAttribute(StmtKind.OMPTaskDirective)]
    public class OMPTaskDirective : OMPExecutableDirective
    {
        internal OMPTaskDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPTaskDirective(this);
        }

    }

    [StmtAttribute(StmtKind.OMPTaskwaitDirective)]
    public class OMPTaskwaitDirective : OMPExecutableDirective
    {
        internal OMPTaskwaitDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPTaskwaitDirective(this);
        }

    }

    [StmtAttribute(StmtKind.OMPTaskyieldDirective)]
    public class OMPTaskyieldDirective : OMPExecutableDirective
    {
        internal OMPTaskyieldDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPTaskyieldDirective(this);
        }

    }

    [StmtAttribute(StmtKind.OMPTeamsDirective)]
    public class OMPTeamsDirective : OMPExecutableDirective
    {
        internal OMPTeamsDirective(System.IntPtr handle)
        : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOMPTeamsDirective(this);
        }

    }

    /// <summary>
    /// The class name ends in Attr while its kind value is OMPThreadPrivateDecl. The AttrAttribute
    /// argument, not the class name, names the kind.
    /// </summary>
    [AttrAttribute(AttrKind.OMPThreadPrivateDecl)]
    public class OMPThreadPrivateDeclAttr : InheritableAttr
    {
        internal OMPThreadPrivateDeclAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [StmtAttribute(StmtKind.OpaqueValueExpr)]
    public class OpaqueValueExpr : Expr
    {
        internal OpaqueValueExpr(System.IntPtr handle)
        : base(handle)
        {
        }

        /// <summary>
        /// Reports only VisitOpaqueValueExpr; nothing in this override visits a wrapped expression.
        /// </summary>
        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitOpaqueValueExpr(this);
        }

    }

    [AttrAttribute(AttrKind.OpenCLKernel)]
    public class OpenCLKernelAttr : InheritableAttr
    {
        internal OpenCLKernelAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    [AttrAttribute(AttrKind.OptimizeNone)]
    public class OptimizeNoneAttr : InheritableAttr
    {
        internal OptimizeNoneAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }

    /// <summary>
    /// Like ModeAttr, it extends Attr directly, so a type test for InheritableAttr does not include
    /// it.
    /// </summary>
    [AttrAttribute(AttrKind.Overloadable)]
    public class OverloadableAttr : Attr
    {
        internal OverloadableAttr(System.IntPtr handle)
        : base(handle)
        {
        }

    }
}
