// The one driver run a process allows: the tests' C headers, parsed together through a generated
// wrapper header, with the AST also written to a file that AstReader reads back.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Clang;
using Clang.Ast;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Clang.Tests
{
    public static class Parsed
    {
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "clang-mono-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string AstPath = Path.Combine(Dir, "c.ast");
        public static TranslationUnitDecl C { get; private set; }

        /// <summary>
        /// The wrapper the cache holds now for the driver's unit: an AstReader load clears the
        /// cache, and declarations then reach a new wrapper with its own DeclFilter and names.
        /// </summary>
        public static TranslationUnitDecl Current => NativeObject.Get<TranslationUnitDecl>(C.Handle);
        public static readonly int Status;
        public static readonly Exception MissingFileError;
        public static readonly List<string> Visits = new List<string>();

        static Parsed()
        {
            Directory.CreateDirectory(Dir);
            try {
                new Driver().Run(Path.Combine(Dir, "missing.h"));
            } catch (Exception e) {
                MissingFileError = e;
            }
            var headers = new[] {
                Write("a.h", "struct Point { int x; int y; };\nint add(int a, int b);\n"),
                Write("b.h", "typedef struct Point PointT;\nenum Color { Red, Green = 1 << 3 };\n"),
                Write("types.h", @"typedef int Count;
typedef void (*Callback)(int code, const char *message);
int describe(const char *name, int values[4], Callback callback, Count count, ...);
struct Pair { const char *_Nonnull name; volatile unsigned long long big; int values[4]; };
enum Literals { Letter = 'A', Truncated = (int)2.5, Sum = (40 + 2), Negative = -5, Size = (int)sizeof(int), LongSize = sizeof(long) };
typedef void (^Handler)(int code);
typedef void Plain(int code);
typedef Plain ^PlainHandler;
enum Big { BigValue = 0xFFFFFFFFu };
"),
                Write("measure.h", "#include <Shapes/box.h>\nWidth measure(void);\n"),
                Write("attrs.h", @"__attribute__((deprecated(""old""))) int legacy(const char *format, ...) __attribute__((format(printf, 1, 2), nothrow));
typedef struct __attribute__((aligned(8))) Tagged { int value __attribute__((packed)); } Tagged;
enum Mode { ModeA = 1 << 4, ModeB = ModeA * 2 };
"),
            };
            var driver = new Driver { GenerateTopLevelWrapperHeader = true, AstOutputPath = AstPath };
            driver.TranslationUnitParsed = tu => {
                C = tu;
                tu.Accept(new Recorder(Visits));
            };
            // Width comes from a module; an AST file that imports modules does not load back
            // (Clang's reader fails on it), so AstReader reads files the example writes.
            Directory.CreateDirectory(Path.Combine(Dir, "mods", "Shapes"));
            Write("mods/Shapes/module.modulemap", "module Shapes {\n  module Box { header \"box.h\" export * }\n}\n");
            Write("mods/Shapes/box.h", "typedef int Width;\n");
            Status = driver.Run(headers, new[] { "-x", "c", "-fblocks", "-fmodules", "-fmodules-cache-path=" + Path.Combine(Dir, "cache"), "-I", Path.Combine(Dir, "mods") });
        }

        /// <summary>
        /// Parses a header in a child process (the example program, with --ast-out) and reads the
        /// AST file back here; returns the loaded translation unit and the example's listing.
        /// </summary>
        public static TranslationUnitDecl Load(string header, out string listing, params string[] clangArgs)
        {
            var ast = Path.ChangeExtension(header, "ast");
            listing = RunExample(out var exitCode, new[] { "--ast-out", ast, header, "--" }.Concat(clangArgs).ToArray());
            Assert.Equal(0, exitCode);
            TranslationUnitDecl loaded = null;
            Assert.True(new AstReader { TranslationUnitParsed = tu => loaded = tu }.Load(ast));
            return loaded;
        }

        public static string RunExample(out int exitCode, params string[] args) => RunProgram("Example.exe", out exitCode, args);

        public static string RunProgram(string program, out int exitCode, params string[] args)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program);
            var arguments = string.Join(" ", new[] { path }.Concat(args).Select(a => "\"" + a + "\""));
            var start = new ProcessStartInfo("mono", arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(start)) {
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                exitCode = process.ExitCode;
                return output;
            }
        }

        public static string Write(string name, string text)
        {
            var path = Path.Combine(Dir, name);
            File.WriteAllText(path, text);
            return path;
        }
    }

    /// <summary>Records each visit as "Class Name" with its Enter/Leave mark for contexts.</summary>
    public class Recorder : AstVisitor
    {
        readonly List<string> visits;

        public Recorder(List<string> visits) => this.visits = visits;

        public override void VisitNode(Node node) => visits.Add(Describe(node));

        public override void VisitNode(Node node, VisitKind kind) => visits.Add(kind + " " + Describe(node));

        static string Describe(Node node) => node.GetType().Name + " " + (node as NamedDecl)?.Name;
    }

    public abstract class TestBase
    {
        protected TestBase()
        {
            // The driver run also registers the internal calls before any test body is compiled.
            Assert.NotNull(Parsed.C);
        }
    }
}
