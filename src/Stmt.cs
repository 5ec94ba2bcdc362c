/*
 * Base for statement wrappers, plus the attribute that tags each wrapper class with the StmtKind
 * it wraps.
 */
using System;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
	[AttributeUsage (AttributeTargets.Class)]
	class StmtAttribute : Attribute
	{
		public StmtKind Kind { get; private set; }

		public StmtAttribute (StmtKind kind)
		{
			Kind = kind;
		}
	}

	public abstract class Stmt : Node
	{
		static Stmt() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern internal static StmtKind GetStmtClass(IntPtr handle);

		public StmtKind Kind => GetStmtClass (Handle);

		internal Stmt (IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitStmt (this);
		}
	}
}
