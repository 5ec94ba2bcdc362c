/*
 * Wraps a native fixed-size array type. The element count is returned from native code as an LLVM
 * arbitrary-precision integer, not as a fixed-width machine integer.
 */
using Llvm;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    [TypeAttribute(TypeKind.ConstantArray)]
    public class ConstantArrayType : ArrayType
    {
        static ConstantArrayType() => InternalCallRegistrar.EnsureRegistered();

        public APInt Size => GetSize();

        internal ConstantArrayType(System.IntPtr handle)
           : base(handle)
        { }

        public override void Accept(AstVisitor visitor) => visitor.VisitConstantArrayType(this);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern APInt GetSize();
    }
}
