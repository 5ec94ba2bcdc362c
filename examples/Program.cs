// Lists a header's declarations: Example [--ast-out file.ast] header... [-- clang arguments],
// or Example file.ast to read a saved AST. Each declaration with a source location prints its
// class, name, location and type, indented by the declaration contexts around it.
using System;
using System.Collections.Generic;
using System.Linq;
using Clang;
using Clang.Ast;

/// <summary>
/// Prints one line per declaration with a presumed location, indented under the enclosing contexts
/// that printed a line themselves.
/// </summary>
class Printer : AstVisitor
{
    /// <summary>
    /// One entry per entered context, true when that context printed, so the depth equals the
    /// number of contexts entered and not yet left.
    /// </summary>
    readonly Stack<bool> printed = new Stack<bool>();

    public override void VisitNode(Node node) => Print(node);

    /// <summary>
    /// The base is not called, so a context prints once, on Enter; each Leave pops what its Enter
    /// pushed.
    /// </summary>
    public override void VisitNode(Node node, VisitKind kind)
    {
        if (kind == VisitKind.Enter)
            printed.Push(Print(node));
        else
            printed.Pop();
    }

    bool Print(Node node)
    {
        var decl = node as Decl;
        if (decl == null || !decl.TryGetPresumedLoc(out var location))
            return false;
        // With the stack [false, true], the count is 1 and the indent two spaces.
        var indent = new string(' ', 2 * printed.Count(p => p));
        // Values, typedefs and Objective-C properties show a type; other declarations get no type
        // suffix.
        var type = (decl as ValueDecl)?.QualType ?? (decl as TypedefNameDecl)?.UnderlyingQualType ??
                   (decl as ObjCPropertyDecl)?.QualType;
        Console.WriteLine($"{indent}{decl.GetType().Name} {(decl as NamedDecl)?.Name} {location}{(type != null ? " : " + type : "")}");
        foreach (var availability in decl.Attrs.OfType<AvailabilityAttr>()) {
            var versions = new[] { ("introduced", availability.Introduced), ("deprecated", availability.Deprecated),
                                   ("obsoleted", availability.Obsoleted) }.Where(v => !v.Item2.IsEmpty);
            Console.WriteLine($"{indent}  availability {availability.Platform}{string.Concat(versions.Select(v => $" {v.Item1} {v.Item2}"))}" +
                              $"{(availability.Unavailable ? " unavailable" : "")} {availability.Message}");
        }
        return true;
    }
}

static class Program
{
    static int Main(string[] args)
    {
        var split = Array.IndexOf(args, "--");
        var inputs = (split < 0 ? args : args.Take(split)).ToList();
        var clangArgs = split < 0 ? new string[0] : args.Skip(split + 1).ToArray();
        string astOut = null;
        // The path after the option is removed with it, so it is not read as a header.
        var option = inputs.IndexOf("--ast-out");
        if (option >= 0) {
            astOut = inputs[option + 1];
            inputs.RemoveRange(option, 2);
        }
        // A lone input ending in ".ast" (case-sensitive) is read back instead of parsed, and
        // --ast-out is then ignored.
        if (inputs.Count == 1 && inputs[0].EndsWith(".ast", StringComparison.Ordinal)) {
            var reader = new AstReader { TranslationUnitParsed = tu => tu.Accept(new Printer()) };
            return reader.Load(inputs[0]) ? 0 : 1;
        }
        var driver = new Driver { AstOutputPath = astOut, GenerateTopLevelWrapperHeader = true };
        driver.TranslationUnitParsed = tu => tu.Accept(new Printer());
        return driver.Run(inputs.ToArray(), clangArgs);
    }
}
