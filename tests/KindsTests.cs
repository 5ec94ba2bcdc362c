/*
 * Walks the parsed unit with a visitor that gathers the kind of each declaration it reaches, along
 * with the kinds of its attributes, its value type, its function parameters and enum initializer
 * expressions. The test then checks that a fixed list of kinds from the shared headers was met,
 * and that the format attribute on legacy comes back as its own FormatAttr class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Clang.Ast;
using Xunit;

namespace Clang.Tests
{
    public class KindsTests : TestBase
    {
        /// <summary>Collects the kind of every node the walk reaches, with attributes, types and initializers.</summary>
        class KindCollector : AstVisitor
        {
            /// <summary>
            /// Boxed enums of different types never compare equal, so DeclKind, AttrKind, TypeKind
            /// and StmtKind values can share one set without clashing.
            /// </summary>
            public readonly HashSet<Enum> Kinds = new HashSet<Enum>();

            public override void VisitNode(Node node)
            {
                // Only declarations are inspected; other nodes reached by the walk add nothing.
                if (!(node is Decl decl))
                    return;
                Kinds.Add(decl.Kind);
                foreach (var attr in decl.Attrs)
                    Kinds.Add(attr.Kind);
                // The null check skips value declarations whose QualType carries no Type.
                if (decl is ValueDecl value && value.QualType.Type != null)
                    Kinds.Add(value.QualType.Type.Kind);
                if (decl is FunctionDecl function)
                    foreach (var parameter in function.Parameters)
                        Kinds.UnionWith(new Enum[] { parameter.Kind, parameter.QualType.Type.Kind });
                if (decl is EnumConstantDecl constant && constant.InitExpr != null)
                    Kinds.Add(constant.InitExpr.Kind);
            }
        }

        [Fact]
        public void WalkMeetsEveryKindWithItsClass()
        {
            var collector = new KindCollector();
            Parsed.Current.Accept(collector);
            var expected = new Enum[] {
                DeclKind.Typedef, DeclKind.Enum, DeclKind.EnumConstant, DeclKind.Record, DeclKind.Field,
                DeclKind.Function, DeclKind.ParmVar, AttrKind.Deprecated, AttrKind.Format, AttrKind.NoThrow,
                AttrKind.Aligned, AttrKind.Packed, TypeKind.FunctionProto, TypeKind.Builtin, TypeKind.Pointer,
                StmtKind.BinaryOperator, StmtKind.IntegerLiteral,
            };
            // Comparing against an empty string makes a failure print the names of the missing
            // kinds.
            Assert.Equal("", string.Join(" ", expected.Except(collector.Kinds)));
            var legacy = (FunctionDecl)Parsed.Current.Lookup("legacy");
            Assert.IsType<FormatAttr>(legacy.Attrs.Single(a => a.Kind == AttrKind.Format));
        }
    }
}
