using System;
using System.Linq;
using Clang.Ast;
using Xunit;

namespace Clang.Tests
{
    public class FirstUseTests : TestBase
    {
        /// <summary>
        /// A fresh process whose first calls are VersionTuple's, then a walk of the unit after the
        /// run, in the method that made the Driver: Mono compiles that method before anything
        /// registers the internal calls.
        /// </summary>
        [Fact]
        public void ReadingTheUnitOutsideACallback()
        {
            var lines = Parsed.RunProgram("Tests.exe", out var status, System.IO.Path.Combine(Parsed.Dir, "a.h"), "10.9.1").Split('\n');
            Assert.Equal(0, status);
            Assert.Equal(new[] { "10 9", "Record Point", "Function add" }, lines.Where(l => !l.StartsWith("Typedef")).Take(3));
        }

        public static void Main(string[] args)
        {
            var version = VersionTuple.Parse(args[1]);
            VersionTuple converted = args[1];
            Console.WriteLine($"{version.Major} {converted.Minor}");
            TranslationUnitDecl tu = null;
            var driver = new Driver { TranslationUnitParsed = t => tu = t };
            driver.Run(args[0], new[] { "-x", "c" });
            foreach (var decl in tu.Decls)
                Console.WriteLine($"{decl.Kind} {(decl as NamedDecl)?.Name}");
        }
    }
}
