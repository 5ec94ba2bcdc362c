/*
 * Wraps one link of a C++ qualifier such as `A::B::`. Kind tells which single accessor holds the
 * link's own meaning: identifier, namespace, namespace alias, record or type. The other accessors
 * belong to other kinds. Every accessor calls native code on each read and wraps the returned
 * handle through NativeObject.Get.
 */
using System;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
	public sealed class NestedNameSpecifier : INativeObject
	{
		static NestedNameSpecifier() => InternalCallRegistrar.EnsureRegistered();

		public IntPtr Handle { get; private set; }

		internal NestedNameSpecifier (IntPtr handle)
		{
			this.Handle = handle;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern SpecifierKind GetKind();
		public SpecifierKind Kind => GetKind ();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetPrefix();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetAsIdentifier();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetAsNamespace();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetAsNamespaceAlias();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetAsRecord();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetAsType();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool GetIsDependent();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool GetIsInstantiationDependent();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool GetContainsUnexpandedParameterPack();

		/// <summary>
		/// For `A::B::`, the link for B has the link for A as its Prefix. The outermost link has no
		/// prefix of its own.
		/// </summary>
		public NestedNameSpecifier Prefix => NativeObject.Get<NestedNameSpecifier> (GetPrefix());

		public IdentifierInfo Identifier => NativeObject.Get<IdentifierInfo> (GetAsIdentifier());

		public NamespaceDecl Namespace => NativeObject.Get<NamespaceDecl> (GetAsNamespace());

		public NamespaceAliasDecl NamespaceAlias => NativeObject.Get<NamespaceAliasDecl> (GetAsNamespaceAlias());

		public CXXRecordDecl Record => NativeObject.Get<CXXRecordDecl> (GetAsRecord());

		public Type Type => NativeObject.Get<Type> (GetAsType());

		public bool IsDependent => GetIsDependent ();

		public bool IsInstantiationDependent => GetIsInstantiationDependent ();

		public bool ContainsUnexpandedParameterPack => GetContainsUnexpandedParameterPack ();
	}
}
