/*
 * Enums that mirror Clang 14's own, member for member and value for value, so native code returns
 * them by a plain cast.
 */
namespace Clang.Ast
{
    /// <summary>
    /// Members take implicit values counting up from 0, so inserting or reordering one shifts every
    /// later value and breaks the cast from native code.
    /// </summary>
    public enum UnaryExprOrTypeTraitKind
    {
        SizeOf,
        AlignOf,
        PreferredAlignOf,
        VecStep,
        OpenMPRequiredSimdAlign,
    }

    public enum CharacterKind
    {
        Ascii,
        Wide,
        UTF8,
        UTF16,
        UTF32,
    }

    public enum StorageClass
    {
        None,
        Extern,
        Static,
        PrivateExtern,
        Auto,
        Register,
    }

    public enum LanguageLinkage
    {
        CLanguageLinkage,
        CXXLanguageLinkage,
        NoLanguageLinkage,
    }

    public enum ObjCGC
    {
        None,
        Weak,
        Strong,
    }

    public enum ObjCLifetime
    {
        None,
        ExplicitNone,
        Strong,
        Weak,
        Autoreleasing,
    }

    public enum ObjCPropertySetterKind
    {
        Assign,
        Retain,
        Copy,
        Weak,
    }

    public enum ObjCImplementationControl
    {
        None,
        Required,
        Optional,
    }

    /// <summary>
    /// NonNull is 0, so a default NullabilityKind reads as non-null, not unspecified.
    /// </summary>
    public enum NullabilityKind
    {
        NonNull,
        Nullable,
        Unspecified,
        NullableResult,
    }

    /// <summary>
    /// None is the last member, value 6, so a default ElaboratedTypeKeyword is Struct; the tests
    /// expect None for a type written as outer::Item.
    /// </summary>
    public enum ElaboratedTypeKeyword
    {
        Struct,
        Interface,
        Union,
        Class,
        Enum,
        Typename,
        None,
    }

    /// <summary>
    /// C is 0 and so the default value.
    /// </summary>
    public enum CallingConvention
    {
        C,
        X86StdCall,
        X86FastCall,
        X86ThisCall,
        X86VectorCall,
        X86Pascal,
        Win64,
        X86_64SysV,
        X86RegCall,
        AAPCS,
        AAPCS_VFP,
        IntelOclBicc,
        SpirFunction,
        OpenCLKernel,
        Swift,
        SwiftAsync,
        PreserveMost,
        PreserveAll,
        AArch64VectorCall,
    }

    public enum SpecifierKind
    {
        Identifier,
        Namespace,
        NamespaceAlias,
        TypeSpec,
        TypeSpecWithTemplate,
        Global,
        Super,
    }

    /// <summary>
    /// Each member is one bit and values combine with bitwise or: readonly plus nonatomic is 0x1 |
    /// 0x40 = 0x41, and NoAttr (0) means no bit set.
    /// </summary>
    [System.Flags]
    public enum ObjCPropertyAttributeKind
    {
        NoAttr = 0,
        ReadOnly = 0x1,
        Getter = 0x2,
        Assign = 0x4,
        ReadWrite = 0x8,
        Retain = 0x10,
        Copy = 0x20,
        Nonatomic = 0x40,
        Setter = 0x80,
        Atomic = 0x100,
        Weak = 0x200,
        Strong = 0x400,
        UnsafeUnretained = 0x800,
        Nullability = 0x1000,
        NullResettable = 0x2000,
        Class = 0x4000,
        Direct = 0x8000,
    }
}
