/*
 * Wraps expression nodes: integer, character and floating literals, unary and binary operators,
 * parentheses, casts, declaration references and sizeof-style traits. Each child accessor makes a
 * native call and wraps the handle through NativeObject.Get. Reading `(1 << 4)` therefore means
 * following ParenExpr.SubExpression to a BinaryOperator, then its two IntegerLiteral sides. Accept
 * methods here call only the matching visitor method and never visit child expressions, so a
 * visitor that needs operands must follow those accessors itself.
 */
using System;
using System.Runtime.CompilerServices;
using Llvm;

namespace Clang.Ast
{
	[Stmt(StmtKind.IntegerLiteral)]
	public class IntegerLiteral : Expr, IAPIntStorage
	{
		static IntegerLiteral() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern APInt GetValue();
		public APInt IntValue => GetValue ();

		internal IntegerLiteral(IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitIntegerLiteral(this);
		}
	}

	[Stmt(StmtKind.CharacterLiteral)]
	public class CharacterLiteral : Expr
	{
		static CharacterLiteral() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern CharacterKind GetKind();
		public CharacterKind CharacterKind => GetKind ();

		/// <summary>
		/// Value is the character's code as an unsigned number, e.g. 65 for 'A'. CharacterKind
		/// tells whether it came from a plain, wide or Unicode literal.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern uint GetValue();
		public uint Value => GetValue ();

		internal CharacterLiteral (IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitCharacterLiteral (this);
		}
	}

	[Stmt(StmtKind.BinaryOperator)]
	public class BinaryOperator : Expr
	{
		static BinaryOperator() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern BinaryOperatorKind GetOpcode();

		public BinaryOperatorKind OperatorKind => GetOpcode();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetLHS();
		public Expr LeftHandSide => NativeObject.Get<Expr> (GetLHS());

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetRHS();
		public Expr RightHandSide => NativeObject.Get<Expr> (GetRHS());

		internal BinaryOperator(IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitBinaryOperator(this);
		}
	}

	[Stmt(StmtKind.ParenExpr)]
	public class ParenExpr : Expr
	{
		static ParenExpr() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetSubExpr();
		public Expr SubExpression => NativeObject.Get<Expr> (GetSubExpr());

		internal ParenExpr (IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitParenExpr(this);
		}
	}

	[Stmt(StmtKind.UnaryOperator)]
	public class UnaryOperator : Expr
	{
		static UnaryOperator() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern UnaryOperatorKind GetOpcode();

		public UnaryOperatorKind OperatorKind => GetOpcode();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetSubExpr();
		public Expr SubExpression => NativeObject.Get<Expr>(GetSubExpr());

		internal UnaryOperator(IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitUnaryOperator(this);
		}
	}

	/// <summary>
	/// Overrides CastExpr's Accept, so explicit casts reach VisitExplicitCastExpr and not
	/// VisitCastExpr. QualTypeAsWritten is the type spelled inside the cast, e.g. unsigned in
	/// `(unsigned)-1`.
	/// </summary>
	public abstract class ExplicitCastExpr : CastExpr
	{
		static ExplicitCastExpr() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern QualType GetTypeAsWritten();
		public QualType QualTypeAsWritten => GetTypeAsWritten();

		internal ExplicitCastExpr(IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitExplicitCastExpr(this);
		}
	}

	public abstract class CastExpr : Expr
	{
		static CastExpr() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern CastKind GetCastKind();

		public CastKind CastKind => GetCastKind();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetSubExpr();
		public Expr SubExpression => NativeObject.Get<Expr>(GetSubExpr());

		/// <summary>
		/// SubExpression is the operand the cast applies to directly. SubExpressionAsWritten skips
		/// implicit casts the compiler added in between, giving the operand as written.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetSubExprAsWritten();
		public Expr SubExpressionAsWritten => NativeObject.Get<Expr>(GetSubExprAsWritten());

		internal CastExpr(IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitCastExpr(this);
		}
	}

	[Stmt(StmtKind.FloatingLiteral)]
	public class FloatingLiteral : Expr, IAPFloatStorage
	{
		static FloatingLiteral() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern APFloat GetValue();
		public APFloat Value => GetValue();

		/// <summary>
		/// Lets a floating literal be read through IAPNumericStorage's integer view by returning
		/// Value.BitcastValue instead of a converted number.
		/// </summary>
		APInt IAPNumericStorage.IntValue => Value.BitcastValue;

		internal FloatingLiteral(IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitFloatingLiteral(this);
		}
	}

	[Stmt(StmtKind.DeclRefExpr)]
	public class DeclRefExpr : Expr
	{
		static DeclRefExpr() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetDecl();
		public ValueDecl Decl => NativeObject.Get<ValueDecl> (GetDecl ());

		internal DeclRefExpr(IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitDeclRefExpr(this);
		}
	}

	/// <summary>
	/// Covers sizeof, alignof and similar operators. When IsArgumentType is true the operand is a
	/// type in ArgumentQualType; otherwise it is an expression in ArgumentExpr. QualTypeOfArgument
	/// gives the operand's type either way, e.g. int for both `sizeof(int)` and `sizeof x` with int
	/// x.
	/// </summary>
	[Stmt (StmtKind.UnaryExprOrTypeTraitExpr)]
	public class UnaryExprOrTypeTraitExpr : Expr
	{
		static UnaryExprOrTypeTraitExpr() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl (MethodImplOptions.InternalCall)]
		extern UnaryExprOrTypeTraitKind GetKind ();
		public UnaryExprOrTypeTraitKind UnaryExprOrTypeTraitKind => GetKind ();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetArgumentExpr ();
		public Expr ArgumentExpr  => NativeObject.Get<Expr>(GetArgumentExpr ());

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool GetIsArgumentType();
		public bool IsArgumentType  => GetIsArgumentType();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern QualType GetArgumentType();
		public QualType ArgumentQualType => GetArgumentType();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern QualType GetTypeOfArgument();
		public QualType QualTypeOfArgument => GetTypeOfArgument();

		internal UnaryExprOrTypeTraitExpr(IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitUnaryExprOrTypeTraitExpr (this);
		}
	}
}
