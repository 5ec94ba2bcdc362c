#!/usr/bin/env python3
"""Writes the kind enums and the node classes that src/ does not hold by hand.

Reads Clang 14's own X-macro lists through the C preprocessor, so every enum value equals Clang's.
Usage: kinds.py <src dir> <output dir>
"""
import os
import re
import subprocess
import sys

INCLUDE = os.environ.get("CLANG_INCLUDE", "/usr/lib/llvm-14/include")


def expand(text):
    """Runs cpp over text; each entry it prints ends with ';' and holds space-separated words."""
    out = subprocess.run(["cpp", "-P", "-I", INCLUDE, "-"], input=text, capture_output=True,
                         text=True, check=True).stdout
    return [e.split() for e in out.replace("\n", " ").split(";") if e.strip()]


def names(defines, include):
    return [e[0] for e in expand(defines + '\n#include "%s"\n' % include)]


def nodes(defines, include):
    """Returns (name, base, abstract) for each node in the list's order."""
    result = []
    for e in expand(defines + '\n#include "%s"\n' % include):
        abstract = e[0] == "ABSTRACT"
        if abstract:
            e = e[1:]
        result.append((e[0], e[1], abstract))
    return result


def enum(name, members, first=0, namespace="Clang.Ast"):
    body = "".join("        %s = %d,\n" % (m, i) for i, m in enumerate(members, first))
    return "namespace %s\n{\n    public enum %s\n    {\n%s    }\n}\n" % (namespace, name, body)


def main():
    src, out = sys.argv[1], sys.argv[2]
    os.makedirs(out, exist_ok=True)
    hand = ""
    for root, _, files in os.walk(src):
        if os.sep + "obj" in root or os.sep + "bin" in root:
            continue
        for f in files:
            if f.endswith(".cs"):
                with open(os.path.join(root, f)) as fh:
                    hand += fh.read()
    classes = set(re.findall(r"\b(?:class|struct|interface)\s+(\w+)", hand))
    tagged = set(re.findall(r"\[(?:Decl|Type|Stmt|Attr)(?:Attribute)?\s*\(\s*(\w+Kind\.\w+)\s*\)", hand))
    visits = set(re.findall(r"virtual\s+void\s+(Visit\w+)\s*\(", hand))

    decls = nodes("#define DECL(T, B) T B;\n#define ABSTRACT_DECL(D) ABSTRACT D",
                  "clang/AST/DeclNodes.inc")
    types = nodes("#define TYPE(T, B) T B;\n#define ABSTRACT_TYPE(T, B) ABSTRACT T B;",
                  "clang/AST/TypeNodes.inc")
    stmts = nodes("#define STMT(T, B) T B;\n#define ABSTRACT_STMT(S) ABSTRACT S",
                  "clang/AST/StmtNodes.inc")
    attr_bases = {"ATTR": "Attr", "TYPE_ATTR": "TypeAttr", "STMT_ATTR": "StmtAttr",
                  "INHERITABLE_ATTR": "InheritableAttr", "DECL_OR_STMT_ATTR": "DeclOrStmtAttr",
                  "DECL_OR_TYPE_ATTR": "DeclOrTypeAttr",
                  "INHERITABLE_PARAM_ATTR": "InheritableParamAttr",
                  "PARAMETER_ABI_ATTR": "ParameterABIAttr"}
    attrs = nodes("".join("#define %s(N) N %s;\n" % kv for kv in attr_bases.items()) +
                  "#define PRAGMA_SPELLING_ATTR(N)\n#define ATTR_RANGE(C, F, L)",
                  "clang/Basic/AttrList.inc")
    attrs += [("TypeAttr", "Attr", True), ("StmtAttr", "Attr", True),
              ("InheritableAttr", "Attr", True), ("DeclOrStmtAttr", "InheritableAttr", True),
              ("DeclOrTypeAttr", "InheritableAttr", True),
              ("InheritableParamAttr", "InheritableAttr", True),
              ("ParameterABIAttr", "InheritableParamAttr", True)]

    # (enum, kind names, class of a kind, base class of a node, tag, visited?)
    families = [
        ("DeclKind", decls, lambda n: n + "Decl", lambda b: b, "Decl", 0),
        ("TypeKind", types, lambda n: n + "Type", lambda b: b, "Type", 0),
        ("StmtKind", stmts, lambda n: n, lambda b: b, "Stmt", 1),
        ("AttrKind", attrs, lambda n: n + "Attr", lambda b: b, "Attr", 0),
    ]
    # Clang's declaration contexts and the kinds below them; a generated class below a hand-written
    # context keeps that class's walk, the others walk their declarations between Enter and Leave.
    contexts = {n + "Decl" for n in names("#define DECL(T, B)\n#define ABSTRACT_DECL(D)\n#define DECL_CONTEXT(D) D;",
                                          "clang/AST/DeclNodes.inc")}
    decl_base = {n + "Decl": b for n, b, _ in decls}

    def ancestors(c):
        while c:
            yield c
            c = decl_base.get(c)

    def is_context(c):
        return any(a in contexts for a in ancestors(c))

    hand_classes = set(classes)
    files = {}
    code, visitor = [], []
    for kind_enum, entries, cls, base, tag, first in families:
        concrete = [n for n, b, a in entries if not a]
        members = (["NoStmt"] if kind_enum == "StmtKind" else []) + concrete
        files[kind_enum] = enum(kind_enum, members)
        for name, b, abstract in entries:
            # Abstract attribute entries already carry class names; the others are kind names.
            c = name if abstract and tag == "Attr" else (cls(name) if not abstract or tag == "Decl" else name)
            if tag in ("Decl", "Type") and abstract:
                c = name + tag if name != tag else name
            if c in classes or (not abstract and "%s.%s" % (kind_enum, name) in tagged) or c == tag:
                continue
            classes.add(c)
            parent = base(b)
            context = tag == "Decl" and is_context(c)
            keeps_walk = context and any(a in hand_classes and is_context(a) for a in ancestors(parent))
            new_context = context and not is_context(parent)
            lines = []
            if abstract:
                lines.append("    public abstract class %s : %s%s\n    {\n" % (c, parent, ", IDeclContext" * new_context))
            else:
                lines.append("    [%s(%s.%s)]\n    public class %s : %s%s\n    {\n" % (tag, kind_enum, name, c, parent,
                                                                           ", IDeclContext" * new_context))
            if new_context:
                lines.append("        public System.Collections.Generic.IEnumerable<Decl> Decls => DeclContextImpl.Decls(this);\n\n"
                             "        public IDeclContext Parent => DeclContextImpl.Parent(this);\n\n")
            lines.append("        internal %s(System.IntPtr handle) : base(handle)\n        {\n        }\n" % c)
            if not abstract and context and not keeps_walk:
                lines.append("\n        public override void Accept(AstVisitor visitor)\n        {\n"
                             "            visitor.Visit%s(this, VisitKind.Enter);\n"
                             "            DeclContextImpl.Accept(this, visitor);\n"
                             "            visitor.Visit%s(this, VisitKind.Leave);\n        }\n" % (c, c))
                if "Visit" + c not in visits:
                    visitor.append("        public virtual void Visit%s(%s node, VisitKind kind) => VisitNode(node, kind);\n" % (c, c))
            elif not abstract and tag != "Attr" and not keeps_walk:
                lines.append("\n        public override void Accept(AstVisitor visitor)\n        {\n"
                             "            visitor.Visit%s(this);\n        }\n" % c)
                if "Visit" + c not in visits:
                    visitor.append("        public virtual void Visit%s(%s node) => VisitNode(node);\n" % (c, c))
            lines.append("    }\n")
            code.append("".join(lines))
    files["Nodes"] = ("namespace Clang.Ast\n{\n" + "\n".join(code) + "}\n\nnamespace Clang.Ast\n{\n"
                      "    public partial class AstVisitor\n    {\n" + "".join(visitor) + "    }\n}\n")

    builtin = names("".join("#define %s %s;\n" % (m, i) for m, i in [
        ("IMAGE_TYPE(ImgType, Id, SingletonId, Access, Suffix)", "Id"),
        ("EXT_OPAQUE_TYPE(ExtType, Id, Ext)", "Id"), ("SVE_TYPE(Name, Id, SingletonId)", "Id"),
        ("PPC_VECTOR_TYPE(Name, Id, Size)", "Id"), ("RVV_TYPE(Name, Id, SingletonId)", "Id")]) +
        '#include "clang/Basic/OpenCLImageTypes.def"\n#include "clang/Basic/OpenCLExtensionTypes.def"\n'
        '#include "clang/Basic/AArch64SVEACLETypes.def"\n#include "clang/Basic/PPCTypes.def"\n'
        '#include "clang/Basic/RISCVVTypes.def"\n#define BUILTIN_TYPE(Id, SingletonId) Id;',
        "clang/AST/BuiltinTypes.def")
    files["BuiltinTypeKind"] = enum("BuiltinTypeKind", builtin)
    ops = "clang/AST/OperationKinds.def"
    files["CastKind"] = enum("CastKind", names("#define CAST_OPERATION(N) N;", ops))
    files["BinaryOperatorKind"] = enum("BinaryOperatorKind", names("#define BINARY_OPERATION(N, S) N;", ops))
    files["UnaryOperatorKind"] = enum("UnaryOperatorKind", names("#define UNARY_OPERATION(N, S) N;", ops))
    toks = "clang/Basic/TokenKinds.def"
    files["TokenKind"] = enum("TokenKind", names("#define TOK(X) X;", toks), namespace="Clang.Lex")
    files["PPKeywordKind"] = enum("PPKeywordKind", names("#define PPKEYWORD(X) pp_##X;", toks),
                                  namespace="Clang.Lex")
    files["ObjCKeywordKind"] = enum("ObjCKeywordKind", names("#define OBJC_AT_KEYWORD(X) objc_##X;", toks),
                                    namespace="Clang.Lex")
    for name, text in files.items():
        path = os.path.join(out, name + ".g.cs")
        text = "// Generated by gen/kinds.py from Clang 14's lists; do not edit.\n" + text
        old = open(path).read() if os.path.exists(path) else None
        if old != text:
            with open(path, "w") as fh:
                fh.write(text)


main()
