using System;
using System.Linq;
using Clang.Ast;
using Xunit;

namespace Clang.Tests
{
    public class FirstUseTests : TestBase
    {
        /// <summary>
        /// A fresh process whose first calls are VersionTuple's, then a walk of the unit and a public
        /// member's native call after the run, in the method that made the Driver: Mono compiles
        /// that method before anything registers the internal calls.
        /// </summary>
        [Fact]
        public void ReadingTheUnitOutsideACallback()
        {
            var lines = Parsed.RunProgram("Tests.exe", out var status, System.IO.Path.Combine(Parsed.Dir, "a.h"), "10.9.1").Split('\n');
            Assert.Equal(0, status);
            Assert.Equal(new[] { "10 9 True", "Record Point", "Function add", "int (int, int)" }, lines.Where(l => !l.StartsWith("Typedef")).Take(4));
        }

        public static void Main(string[] args)
        {
            VersionTuple.TryParse(args[1], out var version);
            VersionTuple converted = "10.10";
            Console.WriteLine($"{version.Major} {version.Minor} {version < converted}");
            TranslationUnitDecl tu = null;
            var driver = new Driver { TranslationUnitParsed = t => tu = t };
            driver.Run(args[0], new[] { "-x", "c" });
            foreach (var decl in tu.Decls)
                Console.WriteLine($"{decl.Kind} {(decl as NamedDecl)?.Name}");
            Console.WriteLine(tu.Decls.OfType<FunctionDecl>().First().QualType.ToString());
        }
    }
}
