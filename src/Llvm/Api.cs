/*
 * Exposes a native C-family compiler front end to managed code and runs it over header files.
 * Driver.Run checks the inputs and may write a temporary header that includes all of them. It then
 * builds one argument array and makes a single native run per process; a parsed translation unit
 * handle passed to HandleTranslationUnit is wrapped and raised through TranslationUnitParsed.
 * NativeObject keeps one shared, locked dictionary from native handles to managed wrappers, so a
 * handle maps to the same object until Clear; for AST base types it asks native code for the kind
 * and picks the concrete class. The value structs mirror native layouts and forward most work to
 * InternalCall methods, which the Driver constructor prepares by calling the native registration
 * entry point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Llvm {
/// <summary>
/// Opaque 32-byte mirror of a native floating value with no managed fields; every member reads it
/// through InternalCall methods.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 32)]
public struct APFloat
{
    static APFloat() => Clang.InternalCallRegistrar.EnsureRegistered();

    [MethodImpl(MethodImplOptions.InternalCall)]
    static extern IntPtr GetIEEEhalf();
    [MethodImpl(MethodImplOptions.InternalCall)]
    static extern IntPtr GetIEEEsingle();
    [MethodImpl(MethodImplOptions.InternalCall)]
    static extern IntPtr GetIEEEdouble();
    [MethodImpl(MethodImplOptions.InternalCall)]
    static extern IntPtr GetIEEEquad();
    [MethodImpl(MethodImplOptions.InternalCall)]
    static extern IntPtr GetPPCDoubleDouble();
    [MethodImpl(MethodImplOptions.InternalCall)]
    static extern IntPtr Getx87DoubleExtended();
    [MethodImpl(MethodImplOptions.InternalCall)]
    static extern IntPtr GetBogus();

    /// <summary>
    /// Returns the address of the semantics descriptor this value uses, which Semantics compares
    /// against the static descriptors.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern IntPtr GetSemantics();

    /// <summary>
    /// Identifies the format by pointer identity with each known descriptor in turn; any address
    /// that matches none of the six checked ones, including the one GetBogus returns, is reported
    /// as Bogus.
    /// </summary>
    public APFloatSemantics Semantics
    {
        get
        {
            var semantics = GetSemantics();
            if (semantics == GetIEEEhalf()) return APFloatSemantics.IEEEHalf;
            if (semantics == GetIEEEsingle()) return APFloatSemantics.IEEESingle;
            if (semantics == GetIEEEdouble()) return APFloatSemantics.IEEEDouble;
            if (semantics == GetIEEEquad()) return APFloatSemantics.IEEEQuad;
            if (semantics == GetPPCDoubleDouble()) return APFloatSemantics.PPCDoubleDouble;
            if (semantics == Getx87DoubleExtended()) return APFloatSemantics.X87DoubleExtended;
            return APFloatSemantics.Bogus;
        }
    }
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern APFloatCategory GetCategory();

    public APFloatCategory Category => GetCategory();

    [MethodImpl(MethodImplOptions.InternalCall)]
    extern String ToStringInternal(uint formatPrecision, uint formatMaxPadding);

    public String ToString(uint formatPrecision, uint formatMaxPadding) => ToStringInternal(formatPrecision, formatMaxPadding);

    public override String ToString() => ToString(0, 3);

    [MethodImpl(MethodImplOptions.InternalCall)]
    extern double ConvertToDouble();

    public double DoubleValue => ConvertToDouble();

    [MethodImpl(MethodImplOptions.InternalCall)]
    extern float ConvertToFloat();

    public float FloatValue => ConvertToFloat();

    [MethodImpl(MethodImplOptions.InternalCall)]
    extern APInt BitcastToAPInt();

    public APInt BitcastValue => BitcastToAPInt();
}

/// <summary>
/// Explicit layout with bitWidth at offset 0 and two fields overlapping at offset 4, so the same
/// bytes read either as an inline word or as a pointer; managed code reads neither and leaves that
/// choice to the native accessors.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
public struct APInt
{
    static APInt() => Clang.InternalCallRegistrar.EnsureRegistered();

    [FieldOffset(0)]
    readonly uint bitWidth;

    [FieldOffset(4)]
    readonly ulong value;

    [FieldOffset(4)]
    readonly unsafe ulong* valuePtr;

    [MethodImpl(MethodImplOptions.InternalCall)]
    extern ulong GetLimitedValueInternal(ulong limit);
    /// <summary>
    /// The default limit of ulong.MaxValue passes the full 64-bit range to the native call.
    /// </summary>
    public ulong GetLimitedValue(ulong limit = ulong.MaxValue) => GetLimitedValueInternal(limit);
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern ulong GetZExtValue();
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern long GetSExtValue();
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern uint GetActiveBits();
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern uint GetActiveWords();
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern uint GetBitWidth();
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern uint GetNumWords();

    public ulong ZExtValue => GetZExtValue();
    public long SExtValue => GetSExtValue();
    public uint ActiveBits => GetActiveBits();
    public uint ActiveWords => GetActiveWords();
    public uint BitWidth => GetBitWidth();
    public uint NumWords => GetNumWords();
}

/// <summary>
/// Pairs an APInt with a signedness flag; every numeric member forwards to apInt, and the flag is
/// only reported, so ZExtValue and SExtValue do not depend on it.
/// </summary>
public struct APSInt
{
    readonly APInt apInt;
    readonly bool isUnsigned;

    public ulong GetLimitedValue(ulong limit = ulong.MaxValue) => apInt.GetLimitedValue(limit);

    public bool IsUnsigned => isUnsigned;
    public ulong ZExtValue => apInt.ZExtValue;
    public long SExtValue => apInt.SExtValue;
    public uint ActiveBits => apInt.ActiveBits;
    public uint ActiveWords => apInt.ActiveWords;
    public uint BitWidth => apInt.BitWidth;
    public uint NumWords => apInt.NumWords;
}

/// <summary>
/// Pointer and element count of a native buffer; size is pointer-sized, and Array&lt;T&gt; narrows
/// it to int.
/// </summary>
struct ArrayStorage
{
    public IntPtr data;
    public IntPtr size;

    /// <summary>
    /// With no inflator, Array&lt;T&gt; copies each element straight from memory with
    /// PtrToStructure.
    /// </summary>
    public Array<T> ToArrayOfBlittableStruct<T>()
        where T : struct, Clang.IBlittableStruct<T>
    {
        return ToArrayOfBlittableStruct<T>(null);
    }

    public Array<T> ToArrayOfBlittableStruct<T>(Func<IntPtr, T> elementInflator)
        where T : struct, Clang.IBlittableStruct<T>
    {
        return new Array<T>(this, Marshal.SizeOf<T>(), elementInflator);
    }

    /// <summary>
    /// Native object arrays hold pointers, so the stride is IntPtr.Size, and each slot goes through
    /// the NativeObject cache so repeated reads return the same wrapper.
    /// </summary>
    public Array<T> ToArrayOfNativeObject<T>()
        where T : Clang.INativeObject
    {
        return new Array<T>(this, IntPtr.Size, Clang.NativeObject.Get<T>);
    }
}

/// <summary>
/// Read-only view over native memory that copies nothing up front; every indexer access reads from
/// storage.data, so results depend on that memory staying allocated.
/// </summary>
public sealed class Array<T> : IReadOnlyList<T>
{
    ArrayStorage storage;
    Func<IntPtr, T> elementInflator;
    int elementSize;

    internal Array(ArrayStorage storage, int elementSize, Func<IntPtr, T> elementInflator)
    {
        this.storage = storage;
        this.elementSize = elementSize;
        this.elementInflator = elementInflator;
    }

    public int Count => (int)storage.size;
    public T this[int index]
    {
        get
        {
            // Checked against the int-cast count, so a negative index or one at or past Count
            // throws before any memory is read.
            if (index < 0 || index >= (int)storage.size) {
                throw new IndexOutOfRangeException("Array index is out of range.");
            }
            // Byte address of the element; for example, index 3 with an 8-byte element reads at
            // data + 24.
            var ptr = storage.data + index * elementSize;
            // Without an inflator the slot holds the struct itself; with one, the slot is read as
            // a pointer and that pointer is handed to the inflator.
            if (elementInflator == null)
                return Marshal.PtrToStructure<T>(ptr);
            return elementInflator(Marshal.ReadIntPtr(ptr));
        }
    }

    public IEnumerator<T> GetEnumerator()
    {
        // Count is read once, so the loop covers the size seen when enumeration starts.
        var count = Count;
        for (var i = 0; i < count; ++i)
        {
            yield return this[i];
        }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
}
}

namespace Clang {
public class Driver
{
    static Driver() => InternalCallRegistrar.EnsureRegistered();

    /// <summary>
    /// Static, so it is shared by every Driver instance; once set, every later Run call in the
    /// process throws.
    /// </summary>
    private static volatile bool driverHasRun = false;

	public string ToolName { get; set; } = "sharpie-tool";
	public bool AddClangResourceDir { get; set; } = true;

	/// <summary>
	/// Native entry point that receives the fully assembled argument array, the optional AST output
	/// path and the diagnostic consumer.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	extern int RunInternal(String[] args, String astOutputPath, Frontend.DiagnosticConsumer diagnosticsConsumer);

	/// <summary>
	/// Registers the InternalCall bindings before any native method on this type can be reached.
	/// </summary>
	public Driver()
	{
		InternalCallRegistrar.EnsureRegistered();
	}

	public String AstOutputPath { get; set; }
	public bool GenerateTopLevelWrapperHeader { get; set; }

    /// <summary>
    /// Wraps the single path in an array so the multi-file overload does all validation and the run
    /// itself.
    /// </summary>
    public int Run(String inputFile, String[] clangArgs = null, Frontend.DiagnosticConsumer diagnosticConsumer = null)
    {
        if (inputFile == null) throw new ArgumentNullException(nameof(inputFile));
        return Run(new[] { inputFile }, clangArgs, diagnosticConsumer);
    }

	public int Run(String[] inputFiles, String[] clangArgs = null, Frontend.DiagnosticConsumer diagnosticConsumer = null)
	{
		if (inputFiles == null) throw new ArgumentNullException(nameof(inputFiles));
        if (inputFiles.Length == 0) throw new ArgumentException("at least one input file must be specified", nameof(inputFiles));

        // Checked after argument validation, so a bad argument still throws its own exception even
        // after a run has happened.
        if (driverHasRun)
        {
            throw new InvalidOperationException("Only a single driver run may be performed in a given process");
        }

        // Each input must exist before anything is written or the native side is entered.
        foreach (var inputFile in inputFiles)
        {
            if (!File.Exists(inputFile))
                throw new FileNotFoundException("input file does not exist", inputFile);
        }

        bool cleanupInputFiles = false;
        string tempFileName = null;
        // A wrapper header is generated only for two or more inputs; a single input is passed
        // directly even if GenerateTopLevelWrapperHeader is set.
        if (this.GenerateTopLevelWrapperHeader && inputFiles.Length > 1) {
            cleanupInputFiles = true;

            // GetTempFileName creates its file, which the finally block deletes with the wrapper.
            tempFileName = Path.GetTempFileName();
            var headerName = Path.ChangeExtension(tempFileName, "h");

            using (var inputHeader = new StreamWriter(headerName)) {
                foreach (var inputFile in inputFiles) {
                    // realpath turns each input into an absolute path, so the include resolves
                    // from the temporary directory where the wrapper lives.
                    inputHeader.WriteLine("#include \"{0}\"", realpath(inputFile, IntPtr.Zero));
                }
            }

            // From here on the wrapper is the only input, which is why the finally block deletes
            // inputFiles[0].
            inputFiles = new string[] { headerName };
        }

		// Example: Run("a.h", new[] { "-x", "objective-c" }) yields sharpie-tool, a.h, --, clang,
		// -x, objective-c, then -resource-dir with a clang-resources path next to the assembly
		// when AddClangResourceDir is true.
		clangArgs = new[] { ToolName }
			.Concat(inputFiles)
			.Concat(new[] { "--", "clang" })
			.Concat(clangArgs ?? new String[0])
			.Concat(this.AddClangResourceDir ? new String[] { "-resource-dir", Path.Combine(GetFrameworkCurrentDir(Path.GetDirectoryName(typeof(Driver).Assembly.Location)), "clang-resources") } : new string[0])
			.ToArray();

        // Set before the native call, so even a run that throws blocks any later run; the finally
        // block removes the temporary wrapper and its temporary file on both success and failure.
        driverHasRun = true;
        try
        {
    		return RunInternal(clangArgs, AstOutputPath, diagnosticConsumer);
        }
        finally {
            if (cleanupInputFiles) {
                File.Delete(inputFiles[0]);
                File.Delete(tempFileName);
            }
        }
	}

	/// <summary>
	/// Maps the raw handle through the NativeObject cache to a TranslationUnitDecl and hands it to
	/// the virtual overload.
	/// </summary>
	private void HandleTranslationUnit(IntPtr translationUnit)
	{
		HandleTranslationUnit(Clang.NativeObject.Get<Ast.TranslationUnitDecl>(translationUnit));
	}

	/// <summary>
	/// Subclasses can override this instead of assigning the delegate; the base version does
	/// nothing when TranslationUnitParsed is null.
	/// </summary>
	protected virtual void HandleTranslationUnit(Ast.TranslationUnitDecl translationUnit)
	{
		TranslationUnitParsed?.Invoke(translationUnit);
	}

	/// <summary>
	/// A plain public field rather than an event, so assigning to it replaces any handler set
	/// before.
	/// </summary>
	public Action<Ast.TranslationUnitDecl> TranslationUnitParsed;

	/// <summary>
	/// With a null buffer, POSIX realpath allocates the result itself; a failing path gives back
	/// null.
	/// </summary>
	[DllImport("libc", EntryPoint = "realpath")]
	static extern string realpath(string path, IntPtr resolvedPath);
	/// <summary>
	/// Walks up from dirName to its nearest .framework ancestor. If that bundle's Versions/Current
	/// resolves to the same real path as dirName, the Current path is returned. For example, a
	/// directory Foo.framework/Versions/A, when Current points to A, becomes
	/// Foo.framework/Versions/Current. Otherwise dirName is returned unchanged. The filesystem root
	/// itself is never tested, because the loop stops once Parent is null.
	/// </summary>
	static string GetFrameworkCurrentDir(string dirName)
	{
		var current = new DirectoryInfo(dirName);
		var dir = current;
		while (dir.Parent != null) {
			if (dir.Extension == ".framework") {
				var versionsCurrent = new DirectoryInfo(Path.Combine(dir.FullName, "Versions", "Current"));
				if (versionsCurrent.Exists && realpath(versionsCurrent.FullName, IntPtr.Zero) == realpath(current.FullName, IntPtr.Zero)) {
					return versionsCurrent.FullName;
				}
				// Only the first .framework ancestor is considered; a mismatch there ends the
				// search.
				return dirName;
			}
			dir = dir.Parent;
		}
		return dirName;
	}
}
}
namespace Clang {
	/// <summary>
	/// Process-wide cache from native handle to managed wrapper, guarded by locking the dictionary
	/// itself.
	/// </summary>
	public static class NativeObject
	{
		static readonly Dictionary<IntPtr, INativeObject> map = new Dictionary<IntPtr, INativeObject>();

		/// <summary>
		/// After clearing, later lookups build new wrappers, so references obtained earlier are no
		/// longer the same objects as ones returned afterwards.
		/// </summary>
		public static void Clear ()
		{
			lock (map)
				map.Clear ();
		}

		/// <summary>
		/// Resolves the wrapper type from its name and forwards to Get with the raw pointer wrapped
		/// as an IntPtr.
		/// </summary>
		unsafe static INativeObject GetInternal (string typeName, void* handle)
		{
			return Get(Type.GetType(typeName), new IntPtr(handle));
		}

		/// <summary>
		/// A zero handle gives null. A cached wrapper is returned whatever type is requested.
		/// Otherwise, for the four AST base hierarchies, native code reports the handle's kind so
		/// the most derived class is built rather than the requested base.
		/// </summary>
		public static INativeObject Get (Type type, IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return null;
			// C# lock is reentrant, so LookupOrInflate taking the same lock again on this thread
			// does not block.
			lock (map) {
				if (map.TryGetValue (handle, out var value))
					return value;
                if (typeof (Ast.Type).IsAssignableFrom(type))
                    return Get(type, Ast.Type.GetTypeClass(handle), handle);
                if (typeof(Ast.Decl).IsAssignableFrom(type))
                    return Get(type, Ast.Decl.GetKind(handle), handle);
                if (typeof(Ast.Stmt).IsAssignableFrom(type))
                    return Get(type, Ast.Stmt.GetStmtClass(handle), handle);
                if (typeof(Ast.Attr).IsAssignableFrom(type))
                    return Get(type, Ast.Attr.GetKind(handle), handle);
                return LookupOrInflate(type, handle);
	        }
		}

		public static T Get<T> (IntPtr handle)
			where T : INativeObject
		{
			return (T) Get (typeof(T), handle);
		}

		/// <summary>
		/// KindMap turns the native kind into a managed class, which must derive from the requested
		/// one; asking for a Decl on a handle whose kind maps to a Stmt subclass throws here.
		/// </summary>
		static INativeObject Get (Type baseType, Enum concreteTypeKind, IntPtr handle)
		{
			var concreteType = Ast.KindMap.GetType (concreteTypeKind);
			if (!baseType.IsAssignableFrom (concreteType))
				throw new Exception ("actual type " + concreteType + " for kind " + concreteTypeKind + " does not match requested type " + baseType.FullName);
			return LookupOrInflate (concreteType, handle);
		}

		/// <summary>
		/// Creates a wrapper through a non-public instance constructor taking one IntPtr, as
		/// SourceManager and IdentifierInfo declare, and stores it so later lookups of the same
		/// handle reuse it.
		/// </summary>
		static INativeObject LookupOrInflate (Type type, IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return null;

			lock (map)
			{
				if (!typeof(INativeObject).IsAssignableFrom(type))
					throw new Exception (type + " does not implement " + nameof (INativeObject));
				// Rechecked inside the lock so that when two callers race on one handle, only the
				// first creates and stores a wrapper.
				if (!map.TryGetValue (handle, out var value)) {
					var constructor = type.GetConstructor (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new [] { typeof(IntPtr) }, null);
                    value = (INativeObject)constructor.Invoke(new object[] { handle });
					map.Add (handle, value);
				}
				return value;
			}
		}
	}

    /// <summary>
    /// Two words of opaque storage mirroring a native version value; parsing, formatting and every
    /// comparison run in native code.
    /// </summary>
    public struct VersionTuple : IEquatable<VersionTuple>, IComparable<VersionTuple>
    {
        static VersionTuple() => InternalCallRegistrar.EnsureRegistered();

        public static readonly VersionTuple Empty;

        readonly long storage1;
        readonly long storage2;

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool GetIsEmpty();

        public bool IsEmpty => GetIsEmpty();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern uint GetMajor();

        public uint Major => GetMajor();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool GetMinor(out uint minor);

        /// <summary>
        /// Null when native code reports the component as absent, which keeps absent apart from an
        /// explicit zero.
        /// </summary>
        public uint? Minor { get { return GetMinor(out var minor) ? (uint?)minor : null; } }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool GetSubminor(out uint subminor);

        public uint? Subminor { get { return GetSubminor(out var subminor) ? (uint?)subminor : null; } }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool GetBuild(out uint build);

        public uint? Build { get { return GetBuild(out var build) ? (uint?)build : null; } }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern String ToStringInternal();

        public override String ToString() => ToStringInternal();

        [MethodImpl(MethodImplOptions.InternalCall)]
        static extern bool TryParseInternal(String versionString, out VersionTuple version);

        public static bool TryParse(String versionString, out VersionTuple version) => TryParseRegistered(versionString, out version);

        /// <summary>
        /// TryParse (or Parse through it) may be the type's first use, which Mono compiles before the
        /// static constructor has registered the internal calls; this runs after it.
        /// </summary>
        static bool TryParseRegistered(String versionString, out VersionTuple version) => TryParseInternal(versionString, out version);

        /// <summary>
        /// XOR of the two storage words, truncated to int.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)(storage1 ^ storage2);
        }

        public override bool Equals(object obj)
        {
            return obj is VersionTuple && this == (VersionTuple)obj;
        }

        public bool Equals(VersionTuple other)
        {
            return this == other;
        }

        /// <summary>
        /// Built from the native &lt; and &gt; operators; 0 is returned when neither holds.
        /// </summary>
        public int CompareTo(VersionTuple other)
        {
            if (this < other) return -1;
            if (this > other) return 1;
            return 0;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        static extern bool EqualityInternal(VersionTuple x, VersionTuple y);
        [MethodImpl(MethodImplOptions.InternalCall)]
        static extern bool InequalityInternal(VersionTuple x, VersionTuple y);
        [MethodImpl(MethodImplOptions.InternalCall)]
        static extern bool LessThanInternal(VersionTuple x, VersionTuple y);
        [MethodImpl(MethodImplOptions.InternalCall)]
        static extern bool GreaterThanInternal(VersionTuple x, VersionTuple y);
        [MethodImpl(MethodImplOptions.InternalCall)]
        static extern bool LessThanOrEqualInternal(VersionTuple x, VersionTuple y);
        [MethodImpl(MethodImplOptions.InternalCall)]
        static extern bool GreaterThanOrEqualInternal(VersionTuple x, VersionTuple y);

        public static bool operator ==(VersionTuple x, VersionTuple y) => EqualityInternal(x, y);
        public static bool operator !=(VersionTuple x, VersionTuple y) => InequalityInternal(x, y);
        public static bool operator <(VersionTuple x, VersionTuple y) => LessThanInternal(x, y);
        public static bool operator >(VersionTuple x, VersionTuple y) => GreaterThanInternal(x, y);
        public static bool operator <=(VersionTuple x, VersionTuple y) => LessThanOrEqualInternal(x, y);
        public static bool operator >=(VersionTuple x, VersionTuple y) => GreaterThanOrEqualInternal(x, y);

        /// <summary>
        /// The null check runs before native parsing; a string native code rejects raises
        /// FormatException with the text in its message.
        /// </summary>
        public static VersionTuple Parse(string versionString)
        {
            if (versionString == null) throw new ArgumentNullException(nameof(versionString));
            if (!TryParse(versionString, out var result)) throw new FormatException("Could not parse version " + versionString);
            return result;
        }

        /// <summary>
        /// Lets a string be used where a version is expected, for example VersionTuple v = "10.9";
        /// invalid text throws FormatException at that assignment.
        /// </summary>
        public static implicit operator VersionTuple(string versionString)
        {
            return VersionTuple.Parse(versionString);
        }
    }

	/// <summary>
	/// The flag is set only after the native call returns, so a failed load is attempted again on
	/// the next call.
	/// </summary>
	internal static class InternalCallRegistrar
	{
		static volatile bool registered = false;
		[DllImport("clang-mono", EntryPoint = "libclang_mono_register_icalls")]
		extern static void libclang_mono_register_icalls();

		public static void EnsureRegistered()
		{
			if (registered)
				return;
			try {
				libclang_mono_register_icalls();
			} catch (DllNotFoundException e) {
				// A library that cannot be found in a process with 4-byte pointers gets a message
				// about the 64-bit requirement; otherwise a generic wrapper exception is thrown.
				if (IntPtr.Size != 8)
					throw new Exception("Unable to load libclang-mono. The hosting Mono runtime must a 64 bit process.", e);
				throw new Exception("Unable to load libclang-mono", e);
			}
			registered = true;
		}
	}

    /// <summary>
    /// Wraps a native file index where 0 is invalid (Empty) and -1 is a separate Sentinel value.
    /// </summary>
    public struct FileID : IEquatable<FileID>, IComparable<FileID>
    {
        readonly int id;

        FileID(int id)
        {
            this.id = id;
        }

        public static readonly FileID Empty = new FileID();
        public static readonly FileID Sentinel = new FileID(-1);

        public bool IsInvalid => id == 0;

        public int CompareTo(FileID other)
        {
            // Plain integer ordering: 5 against 3 gives 1, 3 against 3 gives 0, and -1 against 0
            // gives -1.
            return id >= other.id ? (id > other.id ? 1 : 0) : -1;
        }

        public bool Equals(FileID other)
        {
            return id == other.id;
        }

        public override bool Equals(object obj)
        {
            return obj is FileID && Equals((FileID)obj);
        }

        public override int GetHashCode()
        {
            return id;
        }
    }

    /// <summary>
    /// The four pointer fields are filled by the initializer callback: current and end bound the
    /// range, and next and getValue are native function pointers that advance and read it.
    /// </summary>
    internal struct NativeEnumerator : IEnumerable<IntPtr>
	{
        public delegate void InitializeHandler(ref NativeEnumerator iter);
        delegate bool IterNext(ref NativeEnumerator iter);
        delegate IntPtr IterGetValue(ref NativeEnumerator iter);

        readonly IntPtr current;
        readonly IntPtr end;
        readonly IntPtr next;
        readonly IntPtr getValue;

        NativeEnumerator(InitializeHandler initializer)
        {
            if (initializer == null) throw new ArgumentNullException(nameof(initializer));

            // A struct constructor must assign every field before this can be passed by reference
            // to the initializer.
            current = IntPtr.Zero;
            end = IntPtr.Zero;
            next = IntPtr.Zero;
            getValue = IntPtr.Zero;

            initializer(ref this);
        }

        /// <summary>
        /// The iterator works on its own copy of the struct, so advancing through the native
        /// functions does not change the original value. It yields nothing when current equals end;
        /// otherwise it reads the value first and then advances until next returns false.
        /// </summary>
        public IEnumerator<IntPtr> GetEnumerator()
		{
			if (current == end) {
				yield break;
			}
			var nextFn = Marshal.GetDelegateForFunctionPointer<IterNext>(next);
			var getValueFn = Marshal.GetDelegateForFunctionPointer<IterGetValue>(getValue);
			do {
				yield return getValueFn(ref this);
			} while (nextFn(ref this));
		}

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// These null checks sit in an iterator, so they run only when enumeration starts, as does
        /// the initializer, which runs again each time the result is enumerated.
        /// </summary>
        public static IEnumerable<T> Enumerate<T>(InitializeHandler initializer, Func<IntPtr, T> inflater)
        {
            if (initializer == null) throw new ArgumentNullException(nameof(initializer));
            if (inflater == null) throw new ArgumentNullException(nameof(inflater));

            foreach (var ptr in new NativeEnumerator(initializer))
            {
                yield return inflater(ptr);
            }
        }

        /// <summary>
        /// Each pointer goes through the NativeObject cache, so repeated enumerations yield the
        /// same wrappers.
        /// </summary>
        public static IEnumerable<T> Enumerate<T>(InitializeHandler initializer)
            where T : INativeObject
        {
            return Enumerate<T>(initializer, NativeObject.Get<T>);
        }
    }

    public struct SourceLocation : IEquatable<SourceLocation>
    {
        /// <summary>
        /// Top bit of the id marks a macro location; for example 0x8000_0005 is a macro ID and 0x5
        /// a file ID.
        /// </summary>
        const uint MacroIDBit = 0x8000_0000u;

        readonly uint id;

        public bool IsFileID => (id & MacroIDBit) == 0;

        public bool IsMacroID => (id & MacroIDBit) != 0;

        /// <summary>
        /// An id of 0 is invalid, so default(SourceLocation) is invalid.
        /// </summary>
        public bool IsValid => id != 0;

        public bool IsInvalid => id == 0;

        public bool Equals(SourceLocation other)
        {
            return id == other.id;
        }

        public override bool Equals(object obj)
        {
            return obj is SourceLocation && Equals((SourceLocation)obj);
        }

        public override int GetHashCode()
        {
            return (int)id;
        }

        public static bool operator == (SourceLocation lhs, SourceLocation rhs)
        {
            return lhs.id == rhs.id;
        }

        public static bool operator != (SourceLocation lhs, SourceLocation rhs)
        {
            return lhs.id != rhs.id;
        }
    }

    /// <summary>
    /// Wraps a native handle; it is created through NativeObject by its internal IntPtr
    /// constructor, so each handle gets one instance.
    /// </summary>
    public sealed class SourceManager : INativeObject
    {
        static SourceManager() => InternalCallRegistrar.EnsureRegistered();

        public IntPtr Handle { get; private set; }

        internal SourceManager(IntPtr handle)
        {
            Handle = handle;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern PresumedLoc GetPresumedLocInternal(SourceLocation loc);

        public PresumedLoc GetPresumedLoc(SourceLocation loc) => GetPresumedLocInternal(loc);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern SourceLocation GetExpansionLocInternal(SourceLocation loc);

        public SourceLocation GetExpansionLoc(SourceLocation loc) => GetExpansionLocInternal(loc);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool IsInSystemHeaderInternal(SourceLocation loc);

        public bool IsInSystemHeader(SourceLocation loc) => IsInSystemHeaderInternal(loc);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern uint GetFileOffsetInternal(SourceLocation loc);

        public uint GetFileOffset(SourceLocation loc) => GetFileOffsetInternal(loc);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern FileID GetMainFileID();

        public FileID MainFileID { get { return GetMainFileID(); } }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern SourceLocation TranslateLineColInternal(FileID fileID, uint line, uint col);

        public SourceLocation TranslateLineCol(FileID fileID, uint line, uint col) => TranslateLineColInternal(fileID, line, col);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string GetBufferInternal(FileID fileID);

        public string GetBuffer(FileID fileID) => GetBufferInternal(fileID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string GetBufferAtSourceLocation(FileID fileID, SourceLocation loc);

        public string GetBuffer(FileID fileID, SourceLocation loc)
        {
            return GetBufferAtSourceLocation(fileID, loc);
        }

        /// <summary>
        /// Macro locations are replaced by their expansion location until a file location appears,
        /// whose presumed location is returned when valid; once the location becomes invalid, the
        /// out value is default and the method returns false.
        /// </summary>
        public bool TryRecursiveGetPresumedLoc(SourceLocation loc, out PresumedLoc presumedLoc)
        {
            do {
                if (!loc.IsFileID) {
                    loc = GetExpansionLoc(loc);
                } else {
                    presumedLoc = GetPresumedLoc(loc);
                    if (presumedLoc.IsValid) {
                        return true;
                    }
                    break;
                }
            } while (loc.IsValid);
            presumedLoc = default(PresumedLoc);
            return false;
        }
    }

    /// <summary>
    /// Has no constructor or setters, so its values come only from native results;
    /// default(SourceRange) has both ends invalid.
    /// </summary>
    public struct SourceRange
    {
        SourceLocation begin;
        SourceLocation end;

        public SourceLocation Begin => begin;

        public SourceLocation End => end;
    }

    /// <summary>
    /// Location paired with the raw source manager pointer, which the native accessors use to
    /// resolve file, expansion and spelling information.
    /// </summary>
    public struct FullSourceLoc
    {
        static FullSourceLoc() => InternalCallRegistrar.EnsureRegistered();

        readonly SourceLocation sourceLocation;
        readonly IntPtr sourceManager;

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern FileID GetFileID();

        public FileID FileID => GetFileID();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void GetExpansionLoc(out FullSourceLoc expansionLoc);

        public FullSourceLoc ExpansionLoc
        {
            get
            {
                GetExpansionLoc(out var result);
                return result;
            }
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void GetSpellingLoc(out FullSourceLoc spellingLoc);

        public FullSourceLoc SpellingLoc
        {
            get
            {
                GetSpellingLoc(out var result);
                return result;
            }
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool GetIsInSystemHeader();

        public bool IsInSystemHeader => GetIsInSystemHeader();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void DumpInternal();

        public void Dump() => DumpInternal();
    }

    /// <summary>
    /// A null filename pointer is what makes the location invalid; line and column are read
    /// directly from the struct.
    /// </summary>
    public struct PresumedLoc
    {
        static PresumedLoc() => InternalCallRegistrar.EnsureRegistered();

        readonly IntPtr filename;
        readonly uint line;
        readonly uint column;
        readonly SourceLocation includeLoc;

        public bool IsInvalid => filename == IntPtr.Zero;

        public bool IsValid => filename != IntPtr.Zero;

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string GetFileName();

        public string FileName => GetFileName();

        public uint Line => line;

        public uint Column => column;

        public SourceLocation IncludeLoc => includeLoc;

        public override string ToString()
        {
            // Formats as file:line:column, for example foo.h:12:3, and returns null rather than
            // text for an invalid location.
            return IsValid ? $"{FileName}:{Line}:{Column}" : null;
        }
    }

    /// <summary>
    /// Wraps a native identifier handle; token kind, keyword kinds and the name are all read
    /// through native calls.
    /// </summary>
    public sealed class IdentifierInfo : INativeObject
    {
        static IdentifierInfo() => InternalCallRegistrar.EnsureRegistered();

        public IntPtr Handle { get; private set; }

        internal IdentifierInfo(IntPtr handle)
        {
            Handle = handle;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern Lex.TokenKind GetTokenID();

        public Lex.TokenKind TokenKind => GetTokenID();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern Lex.PPKeywordKind GetPPKeywordID();

        public Lex.PPKeywordKind PPKeywordKind => GetPPKeywordID();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern Lex.ObjCKeywordKind GetObjCKeywordID();

        public Lex.ObjCKeywordKind ObjCKeywordKind => GetObjCKeywordID();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string GetName();

        public string Name => GetName();

        public override string ToString()
        {
            return Name;
        }
    }
}
