/*
 * Abstract base for array type wrappers; ElementType is the type of one element, e.g. int for
 * `int[3]`.
 */
using System;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
	public abstract class ArrayType : Type
	{
		static ArrayType() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern QualType GetElementType();
		public QualType ElementType => GetElementType();

		internal ArrayType (IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitArrayType (this);
		}
	}
}
