/*
 * Wraps a native selector handle in a value type. The argument count and each slot name come from
 * native calls, and ToString joins the slot names, each followed by a colon; a selector without
 * arguments is its one name alone.
 */
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    using System;

    public struct Selector
    {
        static Selector() => InternalCallRegistrar.EnsureRegistered();

        /// <summary>
        /// Empty is the default value, which holds a zero handle.
        /// </summary>
        public static readonly Selector Empty;

        IntPtr handle;

        public uint ArgumentCount => GetNumArgs();

        /// <summary>
        /// With zero arguments the one name is returned, without a colon. With two slots named a
        /// and b, the result is "a:b:".
        /// </summary>
        public override string ToString()
        {
            string name = null;
            for (uint i = 0, c = ArgumentCount; i < Math.Max(c, 1); i++)
            {
                name += GetNameForSlot(i);
                if (c > 0)
                    name += ":";
            }
            return name;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern uint GetNumArgs();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string GetNameForSlotInternal(uint argIndex);

        public string GetNameForSlot(uint argIndex) => GetNameForSlotInternal(argIndex);
    }
}
