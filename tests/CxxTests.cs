/*
 * Parses small C++ headers, written with Parsed.Write and loaded with "-x c++", and checks the
 * order of visits around C++ contexts, the parent and member links of an extern "C" block,
 * namespace and nested-name-specifier wrappers, and type printing with and without the context's
 * policy. Visit strings come from a Recorder and read "Enter Kind name", "Leave Kind name" or
 * "Kind name", with a trailing space when the name is empty.
 */
using System.Collections.Generic;
using System.Linq;
using Clang.Ast;
using Xunit;

namespace Clang.Tests
{
    public class CxxTests : TestBase
    {
        /// <summary>
        /// The inline namespace v1 lets outer::Item name a struct declared one level deeper.
        /// </summary>
        const string Header = @"namespace outer {
inline namespace v1 { struct Item { int id; }; }
namespace inner { typedef int Id; }
}
outer::Item make(outer::inner::Id id);
bool ready(bool flag);
";

        [Fact]
        public void ExternCBlocksAndCxxContextsAreWalked()
        {
            var tu = Parsed.Load(Parsed.Write("contexts.hpp", @"extern ""C"" {
int c_fn(int x);
struct CStruct { int y; };
}
template <typename T> struct Box;
template <> struct Box<int> { int special; };
struct S { void method(int z); };
"), out _, "-x", "c++");
            var visits = new List<string>();
            tu.Accept(new Recorder(visits));
            // A declaration's parameters are not in its context; a definition's would be.
            var linkage = visits.IndexOf("Enter LinkageSpecDecl ");
            // Starts just after the block's Enter: c_fn's pair comes first, then the struct.
            Assert.Equal(new[] { "Enter FunctionDecl c_fn", "Leave FunctionDecl c_fn", "Enter CXXRecordDecl CStruct" },
                         visits.Skip(linkage + 1).Take(3));
            // The two entries between CStruct's Enter and its field are skipped without being
            // checked.
            Assert.Equal(new[] { "FieldDecl y", "Leave CXXRecordDecl CStruct", "Leave LinkageSpecDecl " }, visits.Skip(linkage + 6).Take(3));
            var box = visits.IndexOf("Enter ClassTemplateSpecializationDecl Box");
            // Likewise, two entries after the specialization's Enter go unchecked.
            Assert.Equal(new[] { "FieldDecl special", "Leave ClassTemplateSpecializationDecl Box" }, visits.Skip(box + 3).Take(2));
            Assert.Equal("Leave CXXMethodDecl method", visits[visits.IndexOf("Enter CXXMethodDecl method") + 1]);

            Assert.IsType<FunctionDecl>(tu.Lookup("c_fn"));
            var block = Assert.IsType<LinkageSpecDecl>(((IDeclContext)tu.Lookup("CStruct")).Parent);
            Assert.Same(tu, block.Parent);
            Assert.Equal(new[] { "c_fn", "CStruct" }, block.Decls<NamedDecl>().Select(d => d.Name));
        }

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
            // outer:: is the first specifier of the chain, so it has no prefix.
            Assert.Null(returned.Qualifier.Prefix);
            Assert.Equal("Item", Assert.IsType<RecordType>(returned.NamedQualType.Type).Decl.Name);

            var parameter = Assert.IsType<ElaboratedType>(make.Parameters.Single().QualType.Type);
            Assert.Equal("inner", parameter.Qualifier.Namespace.Name);
            // In outer::inner::Id the qualifier names inner and its prefix names outer.
            Assert.Same(outer, parameter.Qualifier.Prefix.Namespace);
            Assert.False(parameter.Qualifier.IsDependent);

            // The context's printing policy is C++'s; the plain text uses Clang's default policy.
            var flag = ((FunctionDecl)tu.Lookup("ready")).Parameters.Single().QualType;
            Assert.Equal("bool", flag.ToString(tu.AstContext));
            Assert.Equal("_Bool", flag.ToString());
        }
    }
}
