/*
 * Walks the syntax tree by double dispatch: every node's Accept calls its own VisitX, and each VisitX
 * falls back to VisitNode, so a subclass overrides only what it needs. Declaration contexts are
 * visited twice, with Enter before their children and Leave after them; the Enter visit also
 * reaches VisitNode(Node), so a visitor that overrides only that sees every node once.
 * Kinds without a hand-written class get their VisitX in the generated part of this class.
 */
namespace Clang.Ast
{
    /// <summary>
    /// Tells a two-argument visit whether it comes before a context's children (Enter) or after
    /// them (Leave); eleven VisitX methods below take it, and the context Accept methods call them
    /// once with each kind, in that order.
    /// </summary>
    public enum VisitKind
    {
        Enter,
        /// <summary>
        /// The default does nothing on Leave, so a visitor that tracks nesting has to override the
        /// two-argument VisitNode or the context's own VisitX.
        /// </summary>
        Leave
    }

    public partial class AstVisitor
    {
        /// <summary>
        /// Empty default and the end point of every VisitX fallback, so a visitor that overrides
        /// nothing does nothing.
        /// </summary>
        public virtual void VisitNode(Node node)
        {
        }

        /// <summary>
        /// Forwarding only on Enter means an override of VisitNode(Node) sees each context once
        /// rather than twice.
        /// </summary>
        public virtual void VisitNode(Node node, VisitKind kind)
        {
            if (kind == VisitKind.Enter)
                VisitNode(node);
        }

        /// <summary>
        /// Every single-visit method forwards straight to VisitNode, never to the VisitX of a base
        /// kind.
        /// </summary>
        public virtual void VisitAdjustedType(AdjustedType node) => VisitNode(node);
        public virtual void VisitArrayType(ArrayType node) => VisitNode(node);
        public virtual void VisitBinaryOperator(BinaryOperator node) => VisitNode(node);
        public virtual void VisitBlockPointerType(BlockPointerType node) => VisitNode(node);
        public virtual void VisitBuiltinType(BuiltinType node) => VisitNode(node);
        public virtual void VisitCastExpr(CastExpr node) => VisitNode(node);
        public virtual void VisitCharacterLiteral(CharacterLiteral node) => VisitNode(node);
        /// <summary>
        /// For example, a node dispatched here does not reach an override of VisitArrayType;
        /// override both if both kinds matter.
        /// </summary>
        public virtual void VisitConstantArrayType(ConstantArrayType node) => VisitNode(node);
        public virtual void VisitDecayedType(DecayedType node) => VisitNode(node);
        public virtual void VisitDeclRefExpr(DeclRefExpr node) => VisitNode(node);
        public virtual void VisitElaboratedType(ElaboratedType node) => VisitNode(node);
        /// <summary>
        /// Enum constants are single visits that arrive between their enum's Enter and Leave.
        /// </summary>
        public virtual void VisitEnumConstantDecl(EnumConstantDecl node) => VisitNode(node);
        /// <summary>
        /// Called twice by EnumDecl.Accept, once with each kind, around the enum's members.
        /// </summary>
        public virtual void VisitEnumDecl(EnumDecl node, VisitKind kind) => VisitNode(node, kind);
        public virtual void VisitEnumType(EnumType node) => VisitNode(node);
        public virtual void VisitExplicitCastExpr(ExplicitCastExpr node) => VisitNode(node);
        /// <summary>
        /// Fields are single visits; the tests expect them directly after their record's Enter in
        /// C.
        /// </summary>
        public virtual void VisitFieldDecl(FieldDecl node) => VisitNode(node);
        public virtual void VisitFloatingLiteral(FloatingLiteral node) => VisitNode(node);
        /// <summary>
        /// Functions are contexts, so a function without a body still gives an Enter and a Leave,
        /// back to back.
        /// </summary>
        public virtual void VisitFunctionDecl(FunctionDecl node, VisitKind kind) => VisitNode(node, kind);
        public virtual void VisitFunctionProtoType(FunctionProtoType node) => VisitNode(node);
        public virtual void VisitFunctionType(FunctionType node) => VisitNode(node);
        public virtual void VisitIntegerLiteral(IntegerLiteral node) => VisitNode(node);
        public virtual void VisitMSAsmStmt(MSAsmStmt node) => VisitNode(node);
        public virtual void VisitMSDependentExistsStmt(MSDependentExistsStmt node) => VisitNode(node);
        public virtual void VisitMSPropertyDecl(MSPropertyDecl node) => VisitNode(node);
        public virtual void VisitMSPropertyRefExpr(MSPropertyRefExpr node) => VisitNode(node);
        public virtual void VisitMemberPointerType(MemberPointerType node) => VisitNode(node);
        /// <summary>
        /// An alias gets one visit, unlike the namespace it names.
        /// </summary>
        public virtual void VisitNamespaceAliasDecl(NamespaceAliasDecl node) => VisitNode(node);
        /// <summary>
        /// Namespaces are contexts, visited with Enter and Leave around their members.
        /// </summary>
        public virtual void VisitNamespaceDecl(NamespaceDecl node, VisitKind kind) => VisitNode(node, kind);
        public virtual void VisitNoInitExpr(NoInitExpr node) => VisitNode(node);
        public virtual void VisitNonTypeTemplateParmDecl(NonTypeTemplateParmDecl node) => VisitNode(node);
        public virtual void VisitNullStmt(NullStmt node) => VisitNode(node);
        public virtual void VisitOMPAtomicDirective(OMPAtomicDirective node) => VisitNode(node);
        public virtual void VisitOMPBarrierDirective(OMPBarrierDirective node) => VisitNode(node);
        public virtual void VisitOMPCriticalDirective(OMPCriticalDirective node) => VisitNode(node);
        /// <summary>
        /// This general directive method, like VisitOMPLoopDirective, is not reached from the
        /// specific directive methods, which also go straight to VisitNode.
        /// </summary>
        public virtual void VisitOMPExecutableDirective(OMPExecutableDirective node) => VisitNode(node);
        public virtual void VisitOMPFlushDirective(OMPFlushDirective node) => VisitNode(node);
        public virtual void VisitOMPForDirective(OMPForDirective node) => VisitNode(node);
        public virtual void VisitOMPForSimdDirective(OMPForSimdDirective node) => VisitNode(node);
        public virtual void VisitOMPLoopDirective(OMPLoopDirective node) => VisitNode(node);
        public virtual void VisitOMPMasterDirective(OMPMasterDirective node) => VisitNode(node);
        public virtual void VisitOMPOrderedDirective(OMPOrderedDirective node) => VisitNode(node);
        public virtual void VisitOMPParallelDirective(OMPParallelDirective node) => VisitNode(node);
        public virtual void VisitOMPParallelForDirective(OMPParallelForDirective node) => VisitNode(node);
        public virtual void VisitOMPParallelForSimdDirective(OMPParallelForSimdDirective node) => VisitNode(node);
        public virtual void VisitOMPParallelSectionsDirective(OMPParallelSectionsDirective node) => VisitNode(node);
        public virtual void VisitOMPSectionDirective(OMPSectionDirective node) => VisitNode(node);
        public virtual void VisitOMPSectionsDirective(OMPSectionsDirective node) => VisitNode(node);
        public virtual void VisitOMPSimdDirective(OMPSimdDirective node) => VisitNode(node);
        public virtual void VisitOMPSingleDirective(OMPSingleDirective node) => VisitNode(node);
        public virtual void VisitOMPTargetDirective(OMPTargetDirective node) => VisitNode(node);
        public virtual void VisitOMPTaskDirective(OMPTaskDirective node) => VisitNode(node);
        public virtual void VisitOMPTaskwaitDirective(OMPTaskwaitDirective node) => VisitNode(node);
        public virtual void VisitOMPTaskyieldDirective(OMPTaskyieldDirective node) => VisitNode(node);
        public virtual void VisitOMPTeamsDirective(OMPTeamsDirective node) => VisitNode(node);
        public virtual void VisitObjCArrayLiteral(ObjCArrayLiteral node) => VisitNode(node);
        public virtual void VisitObjCAtCatchStmt(ObjCAtCatchStmt node) => VisitNode(node);
        public virtual void VisitObjCAtDefsFieldDecl(ObjCAtDefsFieldDecl node) => VisitNode(node);
        public virtual void VisitObjCAtFinallyStmt(ObjCAtFinallyStmt node) => VisitNode(node);
        public virtual void VisitObjCAtSynchronizedStmt(ObjCAtSynchronizedStmt node) => VisitNode(node);
        public virtual void VisitObjCAtThrowStmt(ObjCAtThrowStmt node) => VisitNode(node);
        public virtual void VisitObjCAtTryStmt(ObjCAtTryStmt node) => VisitNode(node);
        public virtual void VisitObjCAutoreleasePoolStmt(ObjCAutoreleasePoolStmt node) => VisitNode(node);
        public virtual void VisitObjCBoolLiteralExpr(ObjCBoolLiteralExpr node) => VisitNode(node);
        public virtual void VisitObjCBoxedExpr(ObjCBoxedExpr node) => VisitNode(node);
        public virtual void VisitObjCBridgedCastExpr(ObjCBridgedCastExpr node) => VisitNode(node);
        /// <summary>
        /// Categories, category implementations, implementations, interfaces and protocols are the
        /// Objective-C kinds with Enter and Leave; every other Objective-C kind here gets a single
        /// visit.
        /// </summary>
        public virtual void VisitObjCCategoryDecl(ObjCCategoryDecl node, VisitKind kind) => VisitNode(node, kind);
        public virtual void VisitObjCCategoryImplDecl(ObjCCategoryImplDecl node, VisitKind kind) => VisitNode(node, kind);
        public virtual void VisitObjCCompatibleAliasDecl(ObjCCompatibleAliasDecl node) => VisitNode(node);
        public virtual void VisitObjCDictionaryLiteral(ObjCDictionaryLiteral node) => VisitNode(node);
        public virtual void VisitObjCEncodeExpr(ObjCEncodeExpr node) => VisitNode(node);
        public virtual void VisitObjCForCollectionStmt(ObjCForCollectionStmt node) => VisitNode(node);
        public virtual void VisitObjCImplDecl(ObjCImplDecl node, VisitKind kind) => VisitNode(node, kind);
        public virtual void VisitObjCImplementationDecl(ObjCImplementationDecl node, VisitKind kind) => VisitNode(node, kind);
        public virtual void VisitObjCIndirectCopyRestoreExpr(ObjCIndirectCopyRestoreExpr node) => VisitNode(node);
        /// <summary>
        /// Called by ObjCInterfaceDecl.Accept with Enter, then for the interface's members, then
        /// with Leave.
        /// </summary>
        public virtual void VisitObjCInterfaceDecl(ObjCInterfaceDecl node, VisitKind kind) => VisitNode(node, kind);
        public virtual void VisitObjCInterfaceType(ObjCInterfaceType node) => VisitNode(node);
        public virtual void VisitObjCIsaExpr(ObjCIsaExpr node) => VisitNode(node);
        public virtual void VisitObjCIvarDecl(ObjCIvarDecl node) => VisitNode(node);
        public virtual void VisitObjCIvarRefExpr(ObjCIvarRefExpr node) => VisitNode(node);
        public virtual void VisitObjCMessageExpr(ObjCMessageExpr node) => VisitNode(node);
        /// <summary>
        /// Methods are single visits, so a stack-keeping visitor like the example's pushes nothing
        /// for them.
        /// </summary>
        public virtual void VisitObjCMethodDecl(ObjCMethodDecl node) => VisitNode(node);
        public virtual void VisitObjCObjectPointerType(ObjCObjectPointerType node) => VisitNode(node);
        public virtual void VisitObjCObjectType(ObjCObjectType node) => VisitNode(node);
        public virtual void VisitObjCPropertyDecl(ObjCPropertyDecl node) => VisitNode(node);
        public virtual void VisitObjCPropertyImplDecl(ObjCPropertyImplDecl node) => VisitNode(node);
        public virtual void VisitObjCPropertyRefExpr(ObjCPropertyRefExpr node) => VisitNode(node);
        public virtual void VisitObjCProtocolDecl(ObjCProtocolDecl node, VisitKind kind) => VisitNode(node, kind);
        public virtual void VisitObjCProtocolExpr(ObjCProtocolExpr node) => VisitNode(node);
        public virtual void VisitObjCSelectorExpr(ObjCSelectorExpr node) => VisitNode(node);
        public virtual void VisitObjCStringLiteral(ObjCStringLiteral node) => VisitNode(node);
        public virtual void VisitObjCSubscriptRefExpr(ObjCSubscriptRefExpr node) => VisitNode(node);
        public virtual void VisitOffsetOfExpr(OffsetOfExpr node) => VisitNode(node);
        public virtual void VisitOpaqueValueExpr(OpaqueValueExpr node) => VisitNode(node);
        public virtual void VisitParenExpr(ParenExpr node) => VisitNode(node);
        public virtual void VisitParenType(ParenType node) => VisitNode(node);
        public virtual void VisitPointerType(PointerType node) => VisitNode(node);
        /// <summary>
        /// The only method that does not forward to VisitNode: qualified types are ignored unless
        /// this is overridden.
        /// </summary>
        public virtual void VisitQualType(QualType qualType)
        {
        }
        /// <summary>
        /// Records are contexts; their fields fall between Enter and Leave.
        /// </summary>
        public virtual void VisitRecordDecl(RecordDecl node, VisitKind kind) => VisitNode(node, kind);
        public virtual void VisitRecordType(RecordType node) => VisitNode(node);
        /// <summary>
        /// Though general, this and VisitType still go straight to VisitNode, so overriding them
        /// does not catch more specific kinds that have their own VisitX.
        /// </summary>
        public virtual void VisitStmt(Stmt node) => VisitNode(node);
        public virtual void VisitTagType(TagType node) => VisitNode(node);
        /// <summary>
        /// The outermost pair; the tests expect its Enter first and its Leave last in a whole walk.
        /// </summary>
        public virtual void VisitTranslationUnitDecl(TranslationUnitDecl node, VisitKind kind) => VisitNode(node, kind);
        public virtual void VisitType(Type node) => VisitNode(node);
        public virtual void VisitTypeWithKeyword(TypeWithKeyword node) => VisitNode(node);
        public virtual void VisitTypedefType(TypedefType node) => VisitNode(node);
        public virtual void VisitUnaryExprOrTypeTraitExpr(UnaryExprOrTypeTraitExpr node) => VisitNode(node);
        public virtual void VisitUnaryOperator(UnaryOperator node) => VisitNode(node);
        public virtual void VisitValueDecl(ValueDecl node) => VisitNode(node);
        /// <summary>
        /// Variables do not pass through VisitValueDecl, so covering all value declarations needs
        /// both overrides.
        /// </summary>
        public virtual void VisitVarDecl(VarDecl node) => VisitNode(node);
    }
}
