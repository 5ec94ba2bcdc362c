/*
 * Has the example program parse an Objective-C header in a child process, loads the AST file it
 * writes back through AstReader, and checks interfaces, categories, protocols, properties, object
 * pointer types, attributes, selectors and availability on the loaded declarations. The unit and
 * the example's listing sit in static fields, so every test shares one load. VersionTupleTests
 * checks VersionTuple parsing, ordering and equality on their own.
 */
using System;
using System.Linq;
using Clang.Ast;
using Xunit;

namespace Clang.Tests
{
    public class ObjCTests : TestBase
    {
        /// <summary>
        /// The tests look up declarations by the names and spellings in this text, and
        /// ExampleListsTheHeader depends on its line and column layout.
        /// </summary>
        const string Header = @"__attribute__((objc_root_class))
@interface Root
- (instancetype)init;
@end
@protocol Named
@property (nonatomic, readonly) const char *name;
@end
__attribute__((objc_runtime_name(""RTSized"")))
@protocol Sized
- (int)sizeWithScale:(float)scale offset:(int)offset;
@end
@interface Shape : Root <Named>
@property (nonatomic, getter=isVisible) int visible;
@property (atomic, retain) Root *owner;
- (void)moveToX:(int)x y:(int)y __attribute__((availability(macos,introduced=10.9.1,deprecated=10.12,obsoleted=11,message=""use move"")));
@end
@interface Shape (Sizing) <Sized>
- (id)makeThing __attribute__((objc_method_family(new)));
@property (nonatomic, strong) Root<Named> *named;
@property (nonatomic, strong) __kindof Root *kind;
@end
extern Root *__weak shared;
";

        static TranslationUnitDecl tu;
        static string listing;

        /// <summary>
        /// The ??= makes only the first access run the child process. The listing field is set as a
        /// side effect of that call, so it is empty until Unit has been read. ARC is turned on so
        /// that __weak and the strong property are accepted.
        /// </summary>
        static TranslationUnitDecl Unit => tu ??= Parsed.Load(Parsed.Write("shapes.h", Header), out listing, "-x", "objective-c", "-fobjc-arc", "-fobjc-runtime=macosx-10.14");

        /// <summary>
        /// Single throws when the name is missing or appears more than once. Only the direct Decls
        /// of the given context are searched, so properties and methods must be looked up in their
        /// interface, category or protocol.
        /// </summary>
        static T Find<T>(IDeclContext context, string name) where T : NamedDecl => context.Decls.OfType<T>().Single(d => d.Name == name);

        [Fact]
        public void InterfaceCategoryAndProtocols()
        {
            var shape = Find<ObjCInterfaceDecl>(Unit, "Shape");
            Assert.Equal("Root", shape.SuperClass.Name);
            // Only Named appears, the protocol written on Shape itself; Sized is adopted through
            // the Sizing category.
            Assert.Equal(new[] { "Named" }, shape.Protocols.Select(p => p.Name));
            var sizing = Find<ObjCCategoryDecl>(Unit, "Sizing");
            // Assert.Same requires the category's ClassInterface to be the same wrapper instance
            // that the unit's Decls returned for Shape.
            Assert.Same(shape, sizing.ClassInterface);
            Assert.Equal(new[] { "Sized" }, sizing.Protocols.Select(p => p.Name));
            Assert.True(Find<ObjCProtocolDecl>(Unit, "Sized").IsDefinition);
            Assert.Empty(Find<ObjCProtocolDecl>(Unit, "Named").Protocols);
        }

        [Fact]
        public void PropertiesWithAttributesAndCustomGetter()
        {
            var shape = Find<ObjCInterfaceDecl>(Unit, "Shape");
            var visible = Find<ObjCPropertyDecl>(shape, "visible");
            // getter=isVisible renames only the getter, so the setter keeps its default selector,
            // setVisible:.
            Assert.Equal("isVisible", visible.Getter.Selector.ToString());
            Assert.Equal("setVisible:", visible.Setter.Selector.ToString());
            Assert.True(visible.AttributesAsWritten.HasFlag(ObjCPropertyAttributeKind.Getter));
            Assert.True(visible.Attributes.HasFlag(ObjCPropertyAttributeKind.Nonatomic));
            // An int property with no ownership attribute gets the Assign setter kind.
            Assert.Equal(ObjCPropertySetterKind.Assign, visible.SetterKind);

            var owner = Find<ObjCPropertyDecl>(shape, "owner");
            Assert.Equal(ObjCPropertySetterKind.Retain, owner.SetterKind);
            Assert.True(owner.AttributesAsWritten.HasFlag(ObjCPropertyAttributeKind.Atomic));
            // The owner property's type is an ObjCObjectPointerType whose InterfaceDecl resolves
            // to Root.
            var pointer = Assert.IsType<ObjCObjectPointerType>(owner.QualType.Type);
            Assert.Equal("Root", pointer.InterfaceDecl.Name);
            Assert.Equal("Root *", owner.QualType.ToString());
        }

        [Fact]
        public void ObjectTypesProtocolsKindofAndLifetime()
        {
            var sizing = Find<ObjCCategoryDecl>(Unit, "Sizing");
            var named = Assert.IsType<ObjCObjectPointerType>(Find<ObjCPropertyDecl>(sizing, "named").QualType.Type);
            // The protocol qualifier in Root<Named> appears both on the pointer and on its object
            // type, with a count of 1. There are no type arguments, so TypeArgs is empty.
            Assert.Equal(new[] { "Named" }, named.Protocols.Select(p => p.Name));
            Assert.Equal(1u, named.ObjectType.ProtocolCount);
            Assert.Equal("Root", named.ObjectType.Interface.Name);
            Assert.Empty(named.TypeArgs);
            var kind = Assert.IsType<ObjCObjectPointerType>(Find<ObjCPropertyDecl>(sizing, "kind").QualType.Type);
            // The printed pointee keeps __kindof, and stripping it through the AstContext leaves a
            // plain Root.
            Assert.Equal("__kindof Root", kind.PointeeQualType.ToString());
            Assert.Equal("Root", kind.ObjectType.StripObjCKindOfType(Unit.AstContext).ToString());

            var shared = Find<VarDecl>(Unit, "shared");
            // __weak is a lifetime qualifier, not const. It qualifies the pointer itself, which is
            // why it prints after the star.
            Assert.Equal(ObjCLifetime.Weak, shared.QualType.Qualifiers.ObjCLifetime);
            Assert.False(shared.QualType.Qualifiers.HasConst);
            Assert.Equal("Root *__weak", shared.QualType.ToString());
        }

        [Fact]
        public void ObjCAttributes()
        {
            var makeThing = Find<ObjCMethodDecl>(Find<ObjCCategoryDecl>(Unit, "Sizing"), "makeThing");
            // objc_method_family(new) comes back as FamilyKind.New on a typed
            // ObjCMethodFamilyAttr.
            Assert.Equal(ObjCMethodFamilyAttr.FamilyKind.New, makeThing.Attrs.OfType<ObjCMethodFamilyAttr>().Single().Family);
            var sized = Find<ObjCProtocolDecl>(Unit, "Sized");
            // MetadataName holds the string given to objc_runtime_name.
            Assert.Equal("RTSized", sized.Attrs.OfType<ObjCRuntimeNameAttr>().Single().MetadataName);
        }

        [Fact]
        public void MethodSelectorsAndEncodings()
        {
            var method = Find<ObjCMethodDecl>(Find<ObjCProtocolDecl>(Unit, "Sized"), "sizeWithScale:offset:");
            // A two-part selector has ArgumentCount 2 with slots 0 and 1, so slot 1 names the part
            // after the first colon, "offset".
            Assert.Equal(2u, method.Selector.ArgumentCount);
            Assert.Equal("sizeWithScale:offset:", method.Selector.ToString());
            Assert.Equal("offset", method.Selector.GetNameForSlot(1));
            Assert.Equal("int", method.ReturnQualType.ToString());
            var context = Unit.AstContext;
            Assert.Equal("id", context.ObjCIdDecl.Name);
            Assert.Equal("SEL", context.ObjCSelDecl.Name);
            // The string is compared with what the context produces for this method's type
            // encoding when false is passed as the second argument.
            Assert.Equal("i24@0:8f16i20", context.GetObjCEncoding(method, false));
        }

        [Fact]
        public void AvailabilityAttributeWithVersionsAndMessage()
        {
            var move = Find<ObjCMethodDecl>(Find<ObjCInterfaceDecl>(Unit, "Shape"), "moveToX:y:");
            var availability = move.Attrs.OfType<AvailabilityAttr>().Single();
            // The platform is kept as an identifier token named macos.
            Assert.Equal("macos", availability.Platform.Name);
            Assert.Equal(Lex.TokenKind.identifier, availability.Platform.TokenKind);
            // 10.9.1 keeps all three components. obsoleted=11 has no minor part, so Minor is null
            // rather than 0.
            Assert.Equal("10.9.1", availability.Introduced.ToString());
            Assert.Equal(12u, availability.Deprecated.Minor);
            Assert.Null(availability.Obsoleted.Minor);
            // Unavailable is false because the attribute does not spell it.
            Assert.False(availability.Unavailable);
            Assert.Equal("use move", availability.Message);
            Assert.Contains("availability(macos, introduced=10.9.1", availability.ToString(Unit.AstContext));
        }

        [Fact]
        public void ExampleListsTheHeader()
        {
            Assert.NotNull(Unit);
            var lines = listing.Split('\n');
            Assert.Contains(lines, l => l.StartsWith("ObjCInterfaceDecl Shape ") && l.EndsWith("shapes.h:12:12"));
            Assert.Contains(lines, l => l.StartsWith("  ObjCPropertyDecl owner ") && l.EndsWith(" : Root *"));
            Assert.Contains("    availability macos introduced 10.9.1 deprecated 10.12 obsoleted 11 use move", lines);
            // Running the example again on the shapes.ast that Load wrote must print exactly the
            // same listing.
            Assert.Equal(listing, Parsed.RunExample(out var exitCode, System.IO.Path.Combine(Parsed.Dir, "shapes.ast")));
            Assert.Equal(0, exitCode);
        }
    }

    public class VersionTupleTests : TestBase
    {
        [Fact]
        public void ParsingOrderingEqualityAndText()
        {
            // The string converts implicitly to a VersionTuple.
            VersionTuple version = "10.9.1";
            Assert.Equal(10u, version.Major);
            Assert.Equal(9u, version.Minor);
            Assert.Equal(1u, version.Subminor);
            Assert.Null(version.Build);
            // "11" parses to a major part only and leaves Minor null.
            Assert.Null(VersionTuple.Parse("11").Minor);
            Assert.Equal("10.9.1", version.ToString());
            // Components compare as numbers, so 10.9 is less than 10.10 because 9 < 10.
            Assert.True(VersionTuple.Parse("10.9") < VersionTuple.Parse("10.10"));
            Assert.True(version >= VersionTuple.Parse("10.9"));
            Assert.Equal(VersionTuple.Parse("10.9.1"), version);
            Assert.True(version != VersionTuple.Parse("10.9.2"));
            // For "2" against "1.9", the major parts 2 > 1 decide the result, so CompareTo returns
            // 1 even though the first has no minor part.
            Assert.Equal(1, VersionTuple.Parse("2").CompareTo(VersionTuple.Parse("1.9")));
            Assert.True(VersionTuple.Empty.IsEmpty);
            Assert.False(version.IsEmpty);
        }

        [Fact]
        public void BadTextFailsToParse()
        {
            // TryParse reports bad text by returning false, while Parse throws FormatException for
            // the same kind of input.
            Assert.False(VersionTuple.TryParse("ten", out _));
            Assert.Throws<FormatException>(() => VersionTuple.Parse("1.x"));
        }
    }
}
