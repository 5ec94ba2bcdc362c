/*
 * Builds a two-way map between native kind enum values and the managed wrapper classes tagged with
 * a Decl, Type, Attr or Stmt attribute. It fills both dictionaries by scanning this assembly once,
 * in the static constructor. GetType is the lookup from a kind to its wrapper class.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Clang.Ast
{
    static class KindMap
    {
        /// <summary>
        /// Keys are boxed values of several enum types. Enum equality also compares the enum type,
        /// so equal numbers from different kind enums stay distinct keys.
        /// </summary>
        static readonly Dictionary<Enum, System.Type> kindToType = new Dictionary<Enum, System.Type>();
        static readonly Dictionary<System.Type, Enum> typeToKind = new Dictionary<System.Type, Enum>();

        static KindMap()
        {
            foreach (var type in typeof(KindMap).Assembly.GetTypes())
            {
                // Attributes are read with inherit set to false, so a subclass of a tagged class
                // is registered only if it carries its own tag. A class is registered under the
                // first tag found, checked in the order Decl, Type, Attr, Stmt.
                var declAttribute = type.GetCustomAttribute<DeclAttribute>(false);
                if (declAttribute != null)
                {
                    // Dictionary.Add throws on a duplicate key. If two classes are tagged with the
                    // same kind, the static constructor fails, and every later use of KindMap
                    // throws TypeInitializationException.
                    kindToType.Add(declAttribute.Kind, type);
                    typeToKind.Add(type, declAttribute.Kind);
                    continue;
                }

                var typeAttribute = type.GetCustomAttribute<TypeAttribute>(false);
                if (typeAttribute != null)
                {
                    kindToType.Add(typeAttribute.Kind, type);
                    typeToKind.Add(type, typeAttribute.Kind);
                    continue;
                }


                var attrAttribute = type.GetCustomAttribute<AttrAttribute>(false);
                if (attrAttribute != null)
                {
                    kindToType.Add(attrAttribute.Kind, type);
                    typeToKind.Add(type, attrAttribute.Kind);
                    continue;
                }

                var stmtAttribute = type.GetCustomAttribute<StmtAttribute>(false);
                if (stmtAttribute != null)
                {
                    kindToType.Add(stmtAttribute.Kind, type);
                    typeToKind.Add(type, stmtAttribute.Kind);
                    continue;
                }
            }
        }

        public static System.Type GetType(Enum kind)
        {
            System.Type type;
            // An unregistered kind throws an exception whose message gives the enum's full type
            // name and the value.
            if (!kindToType.TryGetValue(kind, out type))
                throw new Exception($"No type registered for kind {kind.GetType().FullName}.{kind}");
            return type;
        }
    }
}
