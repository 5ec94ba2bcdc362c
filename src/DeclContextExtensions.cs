/*
 * Extension methods that list a context's declarations, either all of them or only those of a
 * requested type, which `OfType` selects.
 */
namespace Clang.Ast
{
    using System.Collections.Generic;
    using System.Linq;

    public static class DeclContextExtensions
    {
        public static IEnumerable<Decl> Decls(this IDeclContext declContext)
        {
            return declContext.Decls;
        }

        public static IEnumerable<TDecl> Decls<TDecl>(this IDeclContext declContext)
        {
            return declContext.Decls.OfType<TDecl>();
        }
    }
}
