/*
 * Describes a compiler module, its place in the module tree and its availability, and lets tools
 * attach their own objects to it. Parent, SubModules and TopLevelModule navigate the tree through
 * native calls on each access. Annotations are delegated to AnnotatableImpl, which keeps them in
 * the AnnotationStorage slot that only the interface can reach.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
	public sealed class Module : IAnnotatableNativeObject
	{
		static Module() => InternalCallRegistrar.EnsureRegistered();

		public IntPtr Handle { get; private set; }

		internal Module (IntPtr handle)
		{
			Handle = handle;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool GetIsAvailable();
		public bool IsAvailable => GetIsAvailable();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool GetIsSubmodule();
		public bool IsSubmodule => GetIsSubmodule();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool GetIsPartOfFramework();
		public bool IsPartOfFramework => GetIsPartOfFramework();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern bool GetIsSubFramework();
		public bool IsSubFramework => GetIsSubFramework();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void GetSubModules(ref NativeEnumerator iter);
		public IEnumerable<Module> SubModules => NativeEnumerator.Enumerate<Module> (GetSubModules);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetParent();
		public Module Parent => NativeObject.Get<Module> (GetParent ());

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern string GetName();
		/// <summary>
		/// Name is the module's own name, while FullName joins it to its ancestors. A submodule B
		/// of module A has Name "B" and FullName "A.B".
		/// </summary>
		public string Name => GetName ();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern string GetFullModuleName();
		public string FullName => GetFullModuleName ();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetTopLevelModule();
		public Module TopLevelModule => NativeObject.Get<Module> (GetTopLevelModule());

		#region Annotatable

		object IAnnotatable.AnnotationStorage { get; set; }

		public void AddAnnotation (object annotation)
		{
			AnnotatableImpl.AddAnnotation (this, annotation);
		}

		public T Annotation<T> ()
		{
			return AnnotatableImpl.Annotation<T> (this);
		}

		public IEnumerable<object> Annotations => AnnotatableImpl.GetAnnotations (this);

		#endregion
	}
}
