/*
 * Checks the driver and AST reader against a shared fixture, Parsed, that has already parsed
 * headers including a.h and keeps the run's status, visit strings, saved AST path and translation
 * units. The tests cover visit order, saving and reloading an AST, presumed locations and
 * source-manager queries, module ownership, lookup with a declaration filter, allowed directories
 * and error handling. Some run the example program through Parsed.RunExample and check its listing
 * and exit status. Shared state a test changes, such as DeclFilter and AllowedDirectories, is
 * reset in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Clang.Ast;
using Xunit;

namespace Clang.Tests
{
    public class DriverTests : TestBase
    {
        [Fact]
        public void RunWalksBothHeadersWithEnterAndLeave()
        {
            Assert.Equal(0, Parsed.Status);
            var visits = Parsed.Visits;
            // The translation unit's name is empty, so its entries end in a space, and its pair
            // brackets the whole walk.
            Assert.Equal("Enter TranslationUnitDecl ", visits.First());
            Assert.Equal("Leave TranslationUnitDecl ", visits.Last());
            int enter = visits.IndexOf("Enter RecordDecl Point");
            Assert.True(enter >= 0);
            // In C a struct's fields follow its Enter directly.
            Assert.Equal(new[] { "FieldDecl x", "FieldDecl y", "Leave RecordDecl Point" }, visits.Skip(enter + 1).Take(3));
            Assert.Contains("Enter FunctionDecl add", visits);
            Assert.Contains("TypedefDecl PointT", visits);
            Assert.Contains("EnumConstantDecl Green", visits);
        }

        [Fact]
        public void AstFileLoadsUnitBeforeTranslationUnit()
        {
            Assert.True(new FileInfo(Parsed.AstPath).Length > 0);
            // Copies a.h into again.h and loads it as C, which leaves again.ast beside the header
            // for the reader below.
            Parsed.Load(Parsed.Write("again.h", File.ReadAllText(Path.Combine(Parsed.Dir, "a.h"))), out var listing, "-x", "c");
            var events = new System.Collections.Generic.List<string>();
            TranslationUnitDecl loaded = null;
            var reader = new AstReader {
                AstUnitParsed = unit => events.Add("unit " + (unit.AstContext != null && unit.Preprocessor != null)),
                TranslationUnitParsed = tu => { events.Add("tu"); loaded = tu; },
            };
            Assert.True(reader.Load(Path.Combine(Parsed.Dir, "again.ast")));
            // The unit callback fires before the translation unit callback, with its context and
            // preprocessor already set.
            Assert.Equal(new[] { "unit True", "tu" }, events);
            // Declarations without a presumed location are dropped, leaving only the header's two.
            var names = loaded.Decls.Where(d => d.TryGetPresumedLoc(out _)).Select(d => ((NamedDecl)d).Name);
            Assert.Equal(new[] { "Point", "add" }, names);
            // The listing's first line follows the example's format; column 8 is where Point
            // starts after "struct ".
            Assert.StartsWith("RecordDecl Point " + Path.Combine(Parsed.Dir, "again.h") + ":1:8", listing);
        }

        [Fact]
        public void NoPresumedLocationOnceTheHeaderIsGone()
        {
            var header = Parsed.Write("gone.h", "int gone(void);\n");
            Parsed.RunExample(out var status, "--ast-out", Path.ChangeExtension(header, "ast"), header, "--", "-x", "c");
            Assert.Equal(0, status);
            File.Delete(header);
            TranslationUnitDecl loaded = null;
            Assert.True(new AstReader { TranslationUnitParsed = tu => loaded = tu }.Load(Path.ChangeExtension(header, "ast")));
            var gone = loaded.Lookup("gone");
            // Runs on a task with a ten-second limit so a hang fails the test; the result is false
            // only when no location is found and the out value is invalid.
            var found = Task.Run(() => gone.TryGetPresumedLoc(out var loc) || loc.IsValid);
            Assert.True(found.Wait(10000));
            Assert.False(found.Result);
        }

        [Fact]
        public void OwningModuleOfADeclarationFromAModule()
        {
            var measure = (FunctionDecl)Parsed.Current.Lookup("measure");
            Assert.Null(measure.OwningModule);
            var width = ((TypedefType)measure.ReturnQualType.Type).Decl;
            // The return type is a typedef from submodule Box of module Shapes.
            var box = width.OwningModule;
            Assert.Equal("Box", box.Name);
            Assert.Equal("Shapes.Box", box.FullName);
            Assert.True(box.IsSubmodule);
            Assert.True(box.IsAvailable);
            Assert.False(box.IsPartOfFramework);
            var shapes = box.Parent;
            Assert.Same(shapes, box.TopLevelModule);
            Assert.False(shapes.IsSubmodule);
            Assert.Equal(new[] { box }, shapes.SubModules);
        }

        [Fact]
        public void LookupAndDeclFilter()
        {
            var tu = Parsed.Current;
            Assert.IsType<FunctionDecl>(tu.Lookup("add"));
            Assert.IsType<RecordDecl>(tu.Lookup("Point"));
            Assert.Null(tu.Lookup("nothing"));
            try {
                tu.DeclFilter = d => !(d is FunctionDecl);
                Assert.DoesNotContain(tu.Decls, d => d is FunctionDecl);
                Assert.Contains(tu.Decls, d => d is RecordDecl);
            } finally {
                // Reset in finally because Parsed.Current is shared by the other tests.
                tu.DeclFilter = null;
            }
            Assert.Contains(tu.Decls, d => d is FunctionDecl);
        }

        [Fact]
        public void PresumedLocationAndAllowedDirectories()
        {
            var add = Parsed.C.Lookup("add");
            Assert.True(add.TryGetPresumedLoc(out var loc));
            Assert.Equal(Path.Combine(Parsed.Dir, "a.h"), loc.FileName);
            Assert.Equal(2u, loc.Line);
            Assert.Equal(5u, loc.Column);

            var sourceManager = add.TranslationUnit.AstContext.SourceManager;
            var full = add.FullSourceLoc;
            Assert.False(full.IsInSystemHeader);
            Assert.False(sourceManager.IsInSystemHeader(add.Location));
            Assert.Equal(full.FileID, full.SpellingLoc.FileID);
            Assert.Equal(full.FileID, full.ExpansionLoc.FileID);
            Assert.NotEqual(full.FileID, sourceManager.MainFileID);
            Assert.Equal(add.Location, sourceManager.TranslateLineCol(full.FileID, 2, 5));
            // The range begins at column 1, where the declaration starts, while Location points at
            // the name in column 5.
            Assert.Equal(sourceManager.TranslateLineCol(full.FileID, 2, 1), add.SourceRange.Begin);
            Assert.Equal(36u, sourceManager.GetFileOffset(add.Location));
            // Given a location, GetBuffer returns the buffer text from that point on.
            Assert.Equal("add(int a, int b);\n", sourceManager.GetBuffer(full.FileID, add.Location));
            Assert.StartsWith("struct Point", sourceManager.GetBuffer(full.FileID));
            try {
                // A declaration under an allowed directory is kept; replacing the only entry with
                // a directory that holds no part of the header makes add blacklisted and drops it
                // from Decls.
                Blacklist.AllowedDirectories.Add(Parsed.Dir);
                Assert.False(Blacklist.Contains(add));
                Blacklist.AllowedDirectories[0] = "/nowhere/";
                Assert.True(Blacklist.Contains(add));
                Assert.DoesNotContain(Parsed.C.Decls, d => d == add);
            } finally {
                // Cleared because the list is static and shared with the other tests.
                Blacklist.AllowedDirectories.Clear();
            }
        }

        [Fact]
        public void ErrorPaths()
        {
            var driver = new Driver();
            Assert.Throws<ArgumentNullException>(() => driver.Run((string)null));
            Assert.Throws<ArgumentException>(() => driver.Run(new string[0]));
            Assert.IsType<FileNotFoundException>(Parsed.MissingFileError);
            Assert.Throws<InvalidOperationException>(() => driver.Run(Path.Combine(Parsed.Dir, "a.h")));
            var garbage = Parsed.Write("garbage.ast", "not an AST file");
            // Load reports a non-AST file or a missing file by returning false, not by throwing.
            Assert.False(new AstReader().Load(garbage));
            Assert.False(new AstReader().Load(Path.Combine(Parsed.Dir, "missing.ast")));

            // A header with an error still gives its declarations, and the run reports the error.
            var listing = Parsed.RunExample(out var status, Parsed.Write("broken.h", "int fine(void);\nint broken(;\n"), "--", "-x", "c");
            Assert.NotEqual(0, status);
            Assert.StartsWith("FunctionDecl fine ", listing);
        }
    }
}
