/*
 * Gives access to a parsed unit's shared compiler context: its source manager, the translation
 * unit root, and the built-in types and Objective-C declarations the compiler creates for the
 * unit. The handle is fixed at construction. Each property makes a fresh native call and wraps the
 * result through NativeObject.Get, so nothing is cached here.
 */
using System;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
	public sealed class AstContext : INativeObject
	{
		static AstContext() => InternalCallRegistrar.EnsureRegistered();

		public IntPtr Handle { get; private set; }

		internal AstContext (IntPtr handle)
		{
			this.Handle = handle;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetSourceManager();

		public SourceManager SourceManager => NativeObject.Get<SourceManager> (GetSourceManager ());

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetTranslationUnitDecl();

		public TranslationUnitDecl TranslationUnit => NativeObject.Get<TranslationUnitDecl> (GetTranslationUnitDecl ());

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern string GetObjCEncodingInternal (ObjCMethodDecl decl, bool extended);

		/// <summary>
		/// Public over a native call, it returns the Objective-C type encoding string for the method. The
		/// extended flag asks for the longer form, which carries extra type detail.
		/// </summary>
		public string GetObjCEncoding (ObjCMethodDecl decl, bool extended) => GetObjCEncodingInternal (decl, extended);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetObjCInstanceType();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetObjCNSStringType();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetIntPtrType();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetUIntPtrType();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetPointerDiffType();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetSizeType();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetProcessIDType();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetIntMaxType();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetUIntMaxType();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetWideCharType();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetObjCIdDecl();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetObjCSelDecl();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetObjCClassDecl();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetObjCProtocolDecl();

		/// <summary>
		/// Each built-in type below is read as a raw handle and wrapped as a Type rather than a
		/// QualType. Callers get the type node for size_t, intptr_t, wchar_t and the like.
		/// </summary>
		public Type ObjCInstanceQualType => NativeObject.Get<Type> (GetObjCInstanceType());

		public Type ObjCNSStringType => NativeObject.Get<Type> (GetObjCNSStringType());

		public Type IntPtrType => NativeObject.Get<Type> (GetIntPtrType());

		public Type UIntPtrType => NativeObject.Get<Type> (GetUIntPtrType ());

		public Type PointerDiffType => NativeObject.Get<Type> (GetPointerDiffType ());

		public Type SizeType => NativeObject.Get<Type> (GetSizeType ());

		public Type ProcessIDType => NativeObject.Get<Type> (GetProcessIDType ());

		public Type IntMaxType => NativeObject.Get<Type> (GetIntMaxType ());

		public Type UIntMaxType => NativeObject.Get<Type> (GetUIntMaxType ());

		public Type WideCharType => NativeObject.Get<Type> (GetWideCharType ());

		/// <summary>
		/// The Objective-C built-ins id, SEL and Class are exposed as their typedef declarations.
		/// </summary>
		public TypedefDecl ObjCIdDecl => NativeObject.Get<TypedefDecl> (GetObjCIdDecl ());

		public TypedefDecl ObjCSelDecl => NativeObject.Get<TypedefDecl> (GetObjCSelDecl ());

		public TypedefDecl ObjCClassDecl => NativeObject.Get<TypedefDecl> (GetObjCClassDecl ());

		public ObjCInterfaceDecl ObjCProtocolDecl => NativeObject.Get<ObjCInterfaceDecl> (GetObjCProtocolDecl ());
	}
}
