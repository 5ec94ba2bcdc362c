/*
 * Looks up declarations from the shared C headers by name in the current unit and checks how the
 * wrappers expose them. The checks cover function signatures and linkage, type sugar (typedefs,
 * decayed arrays, parens, block pointers), record fields with qualifiers and nullability, and enum
 * constant initializers with their evaluated values.
 */
using System.Linq;
using Clang.Ast;
using Llvm;
using Xunit;

namespace Clang.Tests
{
    public class TypesTests : TestBase
    {
        /// <summary>
        /// The cast throws InvalidCastException when the name resolves to another kind of
        /// declaration, and gives null when Lookup returns null.
        /// </summary>
        static T Find<T>(string name) where T : Decl => (T)Parsed.Current.Lookup(name);

        [Fact]
        public void FunctionParameterTypesReadBackAsClangPrintsThem()
        {
            var describe = Find<FunctionDecl>("describe");
            // describe is declared with a trailing ... in C mode, so it is variadic with C linkage
            // and no storage class.
            Assert.True(describe.IsVariadic);
            Assert.True(describe.IsExternC);
            Assert.Equal(LanguageLinkage.CLanguageLinkage, describe.LanguageLinkage);
            Assert.Equal(StorageClass.None, describe.StorageClass);
            Assert.Equal("int", describe.ReturnQualType.ToString());
            var parameters = describe.Parameters.ToList();
            Assert.Equal(new[] { "name", "values", "callback", "count" }, parameters.Select(p => p.Name));
            // values is written as int[4] but prints as int * because array parameters decay.
            // Callback and Count stay sugared in the printed text.
            Assert.Equal(new[] { "const char *", "int *", "Callback", "Count" }, parameters.Select(p => p.QualType.ToString()));

            var name = (PointerType)parameters[0].QualType.Type;
            Assert.True(name.PointeeQualType.Qualifiers.HasConst);
            Assert.False(name.PointeeQualType.Qualifiers.HasVolatile);
            // The DecayedType still holds the type as written, int[4].
            var values = (DecayedType)parameters[1].QualType.Type;
            Assert.Equal("int[4]", values.OriginalQualType.ToString());
            // The canonical form spells out the pointer that the Callback typedef names.
            Assert.Equal("void (*)(int, const char *)", parameters[2].QualType.CanonicalQualType.ToString());
            var callback = (TypedefType)parameters[2].QualType.Type;
            Assert.IsType<PointerType>(callback.UnqualifiedDesugaredType);
            Assert.Equal("Callback", callback.Decl.Name);
            var count = (TypedefType)parameters[3].QualType.Type;
            // Count is traced through its typedef's underlying type to the Int builtin.
            Assert.Equal(BuiltinTypeKind.Int, ((BuiltinType)count.Decl.UnderlyingQualType.Type).BuiltinKind);

            var prototype = (FunctionProtoType)describe.QualType.Type;
            Assert.True(prototype.IsVariadic);
            Assert.Equal(CallingConvention.C, prototype.CallingConvention);
            // ParameterCount is 4: the variadic tail is not counted, only the four named
            // parameters.
            Assert.Equal(4u, prototype.ParameterCount);
            Assert.Equal("const char *", prototype.ParameterQualTypes.First().ToString());
        }

        [Fact]
        public void BlockPointerPointeesUnderSugar()
        {
            var handler = (BlockPointerType)Find<TypedefDecl>("Handler").UnderlyingQualType.Type;
            // The parentheses around ^Handler make its written pointee a ParenType, while
            // PointeeType yields the FunctionProtoType beneath it.
            Assert.IsType<ParenType>(handler.PointeeQualType.Type);
            Assert.Equal(1u, Assert.IsType<FunctionProtoType>(handler.PointeeType).ParameterCount);
            var plain = (BlockPointerType)Find<TypedefDecl>("PlainHandler").UnderlyingQualType.Type;
            // For PlainHandler the written pointee is the Plain typedef, and PointeeType still
            // yields the FunctionProtoType.
            Assert.IsType<TypedefType>(plain.PointeeQualType.Type);
            Assert.IsType<FunctionProtoType>(plain.PointeeType);
            Assert.Null(plain.GetDefinitionDecl(Parsed.Current.AstContext));
        }

        [Fact]
        public void RecordFieldsAndTheirTypes()
        {
            var pair = Find<RecordDecl>("Pair");
            var fields = pair.Fields.ToList();
            Assert.Equal(new[] { "name", "big", "values" }, fields.Select(f => f.Name));
            var context = Parsed.Current.AstContext;
            // These assertions fix size_t as unsigned long and ptrdiff_t as long for the target
            // the headers are parsed for.
            Assert.Equal(BuiltinTypeKind.ULong, ((BuiltinType)context.SizeType).BuiltinKind);
            Assert.Equal(BuiltinTypeKind.Long, ((BuiltinType)context.PointerDiffType).BuiltinKind);
            // _Nonnull on the pointer field gives NonNull. The integer field cannot carry
            // nullability, so it reports Unspecified and CanHaveNullability is false.
            Assert.Equal(NullabilityKind.NonNull, fields[0].QualType.Type.GetNullability(context));
            Assert.Equal(NullabilityKind.Unspecified, fields[1].QualType.Type.GetNullability(context));
            Assert.True(fields[0].QualType.Type.CanHaveNullability);
            Assert.False(fields[1].QualType.Type.CanHaveNullability);
            Assert.Equal("volatile unsigned long long", fields[1].QualType.ToString());
            Assert.True(fields[1].QualType.Qualifiers.HasVolatile);
            Assert.Equal(BuiltinTypeKind.ULongLong, ((BuiltinType)fields[1].QualType.Type).BuiltinKind);
            var array = (ConstantArrayType)fields[2].QualType.Type;
            // The array size is read as a zero-extended 4.
            Assert.Equal(4ul, array.Size.ZExtValue);
            Assert.Equal("int", array.ElementType.ToString());
        }

        [Fact]
        public void EnumConstantsAndLiteralsGiveTheirValues()
        {
            // Every declaration inside an enum is expected to be an EnumConstantDecl, keyed here
            // by name.
            var literals = Find<EnumDecl>("Literals").Decls.Cast<EnumConstantDecl>().ToDictionary(c => c.Name);

            var letter = Assert.IsType<CharacterLiteral>(literals["Letter"].InitExpr);
            // 'A' has the value 65 in ASCII.
            Assert.Equal(65u, letter.Value);
            Assert.Equal(CharacterKind.Ascii, letter.CharacterKind);

            // (int)2.5 is an explicit FloatingToIntegral cast over a double literal, and the
            // constant's value truncates to 2.
            var cast = Assert.IsAssignableFrom<ExplicitCastExpr>(literals["Truncated"].InitExpr);
            Assert.Equal(CastKind.FloatingToIntegral, cast.CastKind);
            Assert.Equal("int", cast.QualTypeAsWritten.ToString());
            var floating = Assert.IsType<FloatingLiteral>(cast.SubExpressionAsWritten);
            Assert.Equal(2.5, floating.Value.DoubleValue);
            Assert.Equal(APFloatSemantics.IEEEDouble, floating.Value.Semantics);
            Assert.Equal("2.5", floating.Value.ToString(0, 3));
            Assert.Equal(2L, literals["Truncated"].Value.SExtValue);

            // (40 + 2) keeps its parentheses as a ParenExpr around the addition, whose value is
            // 42.
            var sum = Assert.IsType<BinaryOperator>(Assert.IsType<ParenExpr>(literals["Sum"].InitExpr).SubExpression);
            Assert.Equal(BinaryOperatorKind.Add, sum.OperatorKind);
            Assert.Equal(40ul, Assert.IsType<IntegerLiteral>(sum.LeftHandSide).IntValue.ZExtValue);
            Assert.Equal(42L, literals["Sum"].Value.SExtValue);

            // -5 is a unary minus applied to a literal, and its value is signed.
            var negative = Assert.IsType<UnaryOperator>(literals["Negative"].InitExpr);
            Assert.Equal(UnaryOperatorKind.Minus, negative.OperatorKind);
            Assert.Equal(-5L, literals["Negative"].Value.SExtValue);
            Assert.False(literals["Negative"].Value.IsUnsigned);

            // The explicit (int) cast wraps the sizeof expression directly.
            var implicitCast = Assert.IsAssignableFrom<CastExpr>(literals["Size"].InitExpr);
            var size = Assert.IsType<UnaryExprOrTypeTraitExpr>(implicitCast.SubExpression);
            Assert.Equal(UnaryExprOrTypeTraitKind.SizeOf, size.UnaryExprOrTypeTraitKind);
            Assert.Equal("int", size.ArgumentQualType.ToString());
            // Clang 14's ConstantExpr under the implicit conversion to int is passed over.
            var longSize = Assert.IsType<ImplicitCastExpr>(literals["LongSize"].InitExpr);
            Assert.Equal("long", Assert.IsType<UnaryExprOrTypeTraitExpr>(longSize.SubExpression).ArgumentQualType.ToString());

            var big = Find<EnumDecl>("Big");
            // 0xFFFFFFFFu does not fit in int, so the enum's integer type is unsigned int. Its
            // value is a 32-bit unsigned 4294967295.
            Assert.Equal("unsigned int", big.IntegerQualType.ToString());
            var bigValue = big.Decls.Cast<EnumConstantDecl>().Single().Value;
            Assert.True(bigValue.IsUnsigned);
            Assert.Equal(0xFFFFFFFFul, bigValue.ZExtValue);
            Assert.Equal(32u, bigValue.BitWidth);
        }
    }
}
