/*
 * Each of three class attributes tags a managed wrapper class with the native kind it stands for:
 * a declaration kind, a type kind or an attribute kind. KindMap scans the assembly for these tags
 * when it is first used and builds its kind-to-class tables from them.
 */
using System;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    [AttributeUsage(AttributeTargets.Class)]
    class DeclAttribute : Attribute
    {
        public DeclKind Kind { get; private set; }

        public DeclAttribute(DeclKind kind)
        {
            Kind = kind;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    class TypeAttribute : Attribute
    {
        public TypeKind Kind { get; private set; }

        public TypeAttribute(TypeKind kind)
        {
            Kind = kind;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    class AttrAttribute : Attribute
    {
        public AttrKind Kind { get; private set; }

        public AttrAttribute(AttrKind kind)
        {
            Kind = kind;
        }
    }
}
