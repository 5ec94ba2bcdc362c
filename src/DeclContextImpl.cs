/*
 * Shared implementation behind declaration-context members: it resolves the parent context, lists
 * child declarations through a filter, and visits each child that `declContext.Decls` yields.
 */
namespace Clang.Ast
{
    using System.Collections.Generic;
    using System.Linq;

    internal static class DeclContextImpl
    {
        public static IDeclContext Parent(IDeclContext declContext)
        {
            return NativeObject.Get<Decl>(((Decl) declContext).DeclContext_GetParent()) as IDeclContext;
        }

        public static IEnumerable<Decl> Decls(IDeclContext declContext)
        {
            // A declaration is dropped if it is blacklisted or its translation unit's filter
            // returns false. A missing translation unit or filter keeps the declaration.
            return NativeEnumerator.Enumerate<Decl>(((Decl) declContext).DeclContext_GetDecls)
                                   .Where(d => !Blacklist.Contains(d) &&
                                               (d.TranslationUnit?.DeclFilter?.Invoke(d) ?? true));
        }

        public static void Accept(IDeclContext declContext, AstVisitor visitor)
        {
            foreach (var d in declContext.Decls)
            {
                d.Accept(visitor);
            }
        }
    }
}
