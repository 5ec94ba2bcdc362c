/*
 * Wraps the compiler's type nodes for records, elaborated and parenthesized types, block pointers
 * and function types. Each property calls an InternalCall method, implemented by the hosting
 * runtime, on every access, so nothing is cached here. Returned handles become wrappers through
 * NativeObject.Get, and qualified types come back as QualType values. Concrete classes carry a
 * Type attribute naming their TypeKind; the abstract bases TypeWithKeyword and FunctionType do
 * not. Accept calls only the visitor method for the object's own class and does not descend into
 * inner types.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
	[Type(TypeKind.Record)]
	public class RecordType : TagType
	{
		static RecordType() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetDecl();
		public RecordDecl Decl => NativeObject.Get<RecordDecl> (GetDecl ());

		internal RecordType(IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitRecordType (this);
		}
	}

	/// <summary>
	/// For C's `struct S s;` the keyword is struct and NamedQualType is the written S.
	/// DesugaredQualType strips that sugar down to the underlying type.
	/// </summary>
	[Type(TypeKind.Elaborated)]
	public class ElaboratedType : TypeWithKeyword
	{
		static ElaboratedType() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern QualType GetNamedType();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetQualifier();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern QualType Desugar();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool GetIsSugared();

		public QualType NamedQualType => GetNamedType();

		public NestedNameSpecifier Qualifier => NativeObject.Get<NestedNameSpecifier> (GetQualifier ());

		public QualType DesugaredQualType => Desugar();

		public bool IsSugared => GetIsSugared ();

		internal ElaboratedType(IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitElaboratedType (this);
		}
	}

	public abstract class TypeWithKeyword : Type
	{
		static TypeWithKeyword() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern ElaboratedTypeKeyword GetKeyword();

		public ElaboratedTypeKeyword Keyword => GetKeyword ();

		internal TypeWithKeyword (IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitTypeWithKeyword (this);
		}
	}

	[Type(TypeKind.BlockPointer)]
	public class BlockPointerType : Type
	{
		static BlockPointerType() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern QualType GetPointeeType();

		public QualType PointeeQualType => GetPointeeType ();

		/// <summary>
		/// The function type under the pointee's sugar (parentheses, typedefs); the cast throws
		/// InvalidCastException if that is not a function type. A null pointee type casts to null.
		/// </summary>
		public FunctionType PointeeType => (FunctionType)PointeeQualType.Type?.UnqualifiedDesugaredType;

		/// <summary>
		/// Returns null when PointeeType is null; otherwise it defers to the function type's own
		/// lookup with the same context.
		/// </summary>
		public override Decl GetDefinitionDecl(AstContext context)
		{
			return PointeeType?.GetDefinitionDecl (context);
		}

		internal BlockPointerType (IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitBlockPointerType (this);
		}
	}

	/// <summary>
	/// Records parentheses written around a type, as in the declarator `int (*fp)(void)`.
	/// InnerQualType is the type inside them.
	/// </summary>
	[Type(TypeKind.Paren)]
	public class ParenType : Type
	{
		static ParenType() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern QualType GetInnerType();

		public QualType InnerQualType => GetInnerType ();

		internal ParenType (IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitParenType (this);
		}
	}

	public abstract class FunctionType : Type
	{
		static FunctionType() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern QualType GetReturnType();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern CallingConvention GetCallingConvention();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool GetIsConst();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool GetIsVolatile();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool GetIsRestrict();

		public QualType ReturnQualType => GetReturnType ();

		public CallingConvention CallingConvention => GetCallingConvention ();

		public bool IsConst => GetIsConst ();

		public bool IsVolatile => GetIsVolatile ();

		public bool IsRestrict => GetIsRestrict ();

		internal FunctionType (IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitFunctionType (this);
		}
	}

	[Type(TypeKind.FunctionProto)]
	public class FunctionProtoType : FunctionType
	{
		static FunctionProtoType() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern uint GetNumParams();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void GetParameterTypes(ref NativeEnumerator iter);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool GetIsVariadic();

		public uint ParameterCount => GetNumParams ();
		/// <summary>
		/// ParameterCount and this enumeration each make their own native call. The lambda turns
		/// each raw handle the enumerator yields into a QualType.
		/// </summary>
		public IEnumerable<QualType> ParameterQualTypes => NativeEnumerator.Enumerate<QualType> (GetParameterTypes, handle => new QualType (handle));
		public bool IsVariadic => GetIsVariadic ();

		internal FunctionProtoType (IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitFunctionProtoType (this);
		}
	}
}
