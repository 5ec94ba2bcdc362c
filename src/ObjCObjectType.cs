/*
 * Wraps a native Objective-C object type and classifies it by its base type and its protocol list.
 * The id and Class checks test whether the base type is the matching builtin kind, and "qualified"
 * means at least one protocol. The combined predicates are built from these three checks.
 * GetDefinitionDecl prefers the interface declaration and falls back to the context's id or Class
 * declaration.
 */
using System;
using System.Collections.Generic;
using Llvm;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    [TypeAttribute(TypeKind.ObjCObject)]
    public class ObjCObjectType : Type
    {
        static ObjCObjectType() => InternalCallRegistrar.EnsureRegistered();

        /// <summary>
        /// IsObjCId and IsObjCClass inspect this base type. A non-builtin base makes both of them
        /// false, because the null-conditional yields null, which never equals an enum value.
        /// </summary>
        public QualType BaseType => GetBaseType();

        public ObjCInterfaceDecl Interface => NativeObject.Get<ObjCInterfaceDecl>(GetInterface());

        /// <summary>
        /// An interface declaration always wins. Only without one is the context consulted, and a
        /// null context returns null before the id and Class checks run. For example, an id type
        /// with a non-null context returns context.ObjCIdDecl.
        /// </summary>
        public override Decl GetDefinitionDecl(AstContext context)
        {
            var interfaceDecl = Interface;
            if (interfaceDecl != null)
                return interfaceDecl;

            if (context == null)
                return null;

            if (IsObjCId)
                return context.ObjCIdDecl;

            if (IsObjCClass)
                return context.ObjCClassDecl;

            return null;
        }

        /// <see cref="clang::ObjCObjectType::qual_iterator" />
        public IEnumerable<ObjCProtocolDecl> Protocols => NativeEnumerator.Enumerate<ObjCProtocolDecl>(GetProtocols);

        /// <see cref="clang::ObjCObjectType::getNumProtocols" />
        public uint ProtocolCount => GetNumProtocols();

        /// <summary>
        /// Converted from native array storage into a new QualType array on every read.
        /// </summary>
        public Array<QualType> TypeArgs => GetTypeArgs().ToArrayOfBlittableStruct<QualType>();

        /// <see cref="clang::ObjCObjectType::isObjCQualifiedIdType" />
        public bool IsQualified => GetNumProtocols() != 0;

        /// <see cref="clang::ObjCObjectType::isObjCIdType" />
        public bool IsObjCId => (BaseType.Type as BuiltinType)?.BuiltinKind == BuiltinTypeKind.ObjCId;

        /// <see cref="clang::ObjCObjectType::isObjCClassType" />
        public bool IsObjCClass => (BaseType.Type as BuiltinType)?.BuiltinKind == BuiltinTypeKind.ObjCClass;

        /// <see cref="clang::ObjCObjectType::isObjCUnqualifiedId" />
        public bool IsObjCUnqualifiedId => IsObjCId && !IsQualified;

        /// <see cref="clang::ObjCObjectType::isObjCUnqualifiedClass" />
        public bool IsObjCUnqualifiedClass => IsObjCClass && !IsQualified;

        /// <see cref="clang::ObjCObjectType::isObjCQualifiedId" />
        public bool IsObjCQualifiedId => IsObjCId && IsQualified;

        /// <see cref="clang::ObjCObjectType::isObjCQualifiedClass" />
        public bool IsObjCQualifiedClass => IsObjCClass && IsQualified;

        /// <see cref="clang::ObjCObjectType::isObjCUnqualifiedIdOrClass" />
        public bool IsObjCUnqualifiedIdOrClass => IsObjCUnqualifiedId || IsObjCUnqualifiedClass;

        /// <see cref="clang::ObjCObjectType::isObjCQualifiedIdOrClass" />
        public bool IsObjCQualifiedIdOrClass => IsObjCQualifiedId || IsObjCQualifiedClass;

        /// <summary>
        /// Throws ArgumentNullException for a null context before the native call is made.
        /// Otherwise the result is the QualType returned by the native stripping call.
        /// </summary>
        public QualType StripObjCKindOfType(AstContext astContext)
        {
            if (astContext == null)
                throw new ArgumentNullException(nameof(astContext));

            return StripObjCKindOfTypeAndQuals(astContext);
        }

        internal ObjCObjectType(IntPtr handle)
           : base(handle)
        { }

        public override void Accept(AstVisitor visitor) => visitor.VisitObjCObjectType(this);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern QualType GetBaseType();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern IntPtr GetInterface();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void GetProtocols(ref NativeEnumerator iter);

        /// <summary>
        /// ProtocolCount and IsQualified both call this directly, so each read is a fresh native
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern uint GetNumProtocols();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ArrayStorage GetTypeArgs();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern QualType StripObjCKindOfTypeAndQuals(AstContext astContext);
    }
}
