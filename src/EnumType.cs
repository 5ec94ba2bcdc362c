/*
 * Wraps an enum type node, exposing its EnumDecl and dispatching to the visitor's enum-type
 * method.
 */
using System;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
	[Type(TypeKind.Enum)]
	public class EnumType : TagType
	{
		static EnumType() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetDecl();
		public EnumDecl Decl => NativeObject.Get<EnumDecl> (GetDecl ());

		internal EnumType(IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitEnumType (this);
		}
	}
}
