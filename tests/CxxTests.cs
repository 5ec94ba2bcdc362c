using System.Linq;
using Clang.Ast;
using Xunit;

namespace Clang.Tests
{
    public class CxxTests : TestBase
    {
        const string Header = @"namespace outer {
inline namespace v1 { struct Item { int id; }; }
namespace inner { typedef int Id; }
}
outer::Item make(outer::inner::Id id);
bool ready(bool flag);
";

        [Fact]
        public void NamespacesAndNestedNameSpecifiers()
        {
            var tu = Parsed.Load(Parsed.Write("names.hpp", Header), out _, "-x", "c++");
            var outer = tu.Decls.OfType<NamespaceDecl>().Single(n => n.Name == "outer");
            Assert.False(outer.IsInline);
            Assert.True(outer.Decls.OfType<NamespaceDecl>().Single(n => n.Name == "v1").IsInline);

            var make = (FunctionDecl)tu.Lookup("make");
            Assert.Equal(LanguageLinkage.CXXLanguageLinkage, make.LanguageLinkage);
            Assert.False(make.IsExternC);
            var returned = Assert.IsType<ElaboratedType>(make.ReturnQualType.Type);
            Assert.Equal(ElaboratedTypeKeyword.None, returned.Keyword);
            Assert.Equal("outer::Item", make.ReturnQualType.ToString());
            Assert.Equal(SpecifierKind.Namespace, returned.Qualifier.Kind);
            Assert.Same(outer, returned.Qualifier.Namespace);
            Assert.Null(returned.Qualifier.Prefix);
            Assert.Equal("Item", Assert.IsType<RecordType>(returned.NamedQualType.Type).Decl.Name);

            var parameter = Assert.IsType<ElaboratedType>(make.Parameters.Single().QualType.Type);
            Assert.Equal("inner", parameter.Qualifier.Namespace.Name);
            Assert.Same(outer, parameter.Qualifier.Prefix.Namespace);
            Assert.False(parameter.Qualifier.IsDependent);

            // The context's printing policy is C++'s; the plain text uses Clang's default policy.
            var flag = ((FunctionDecl)tu.Lookup("ready")).Parameters.Single().QualType;
            Assert.Equal("bool", flag.ToString(tu.AstContext));
            Assert.Equal("_Bool", flag.ToString());
        }
    }
}
