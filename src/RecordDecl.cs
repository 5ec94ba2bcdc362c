/*
 * Wraps a native record declaration. Fields is its contained declarations filtered to FieldDecl.
 */
using System.Collections.Generic;

namespace Clang.Ast
{
    [Decl(DeclKind.Record)]
    public class RecordDecl : TagDecl
    {
        public IEnumerable<FieldDecl> Fields => DeclContextExtensions.Decls<FieldDecl>(this);

        internal RecordDecl(System.IntPtr handle)
          : base(handle)
        { }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitRecordDecl(this, VisitKind.Enter);
            // Child traversal sits between the Enter and Leave visits, so a visitor sees the
            // record both before and after its members.
            DeclContextImpl.Accept(this, visitor);
            visitor.VisitRecordDecl(this, VisitKind.Leave);
        }
    }
}
