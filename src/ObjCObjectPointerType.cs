/*
 * Wraps a native Objective-C object pointer type. It exposes the pointee, the object type, the
 * interface type and declaration, the protocol qualifiers and the type arguments. Type arguments
 * are converted from native array storage into a QualType array, and protocols are enumerated
 * through NativeEnumerator. The definition lookup defers to the interface type.
 */
using System.Collections.Generic;
using Llvm;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    using System;

    [TypeAttribute(TypeKind.ObjCObjectPointer)]
    public class ObjCObjectPointerType : Type
    {
        static ObjCObjectPointerType() => InternalCallRegistrar.EnsureRegistered();

        public QualType PointeeQualType => GetPointeeType();

        public ObjCInterfaceType InterfaceType => NativeObject.Get<ObjCInterfaceType>(GetInterfaceType());

        /// <summary>
        /// When InterfaceType is null, the result is null. Otherwise the interface type performs
        /// the lookup with the same context.
        /// </summary>
        public override Decl GetDefinitionDecl(AstContext context)
        {
            return InterfaceType?.GetDefinitionDecl(context);
        }

        public ObjCInterfaceDecl InterfaceDecl => NativeObject.Get<ObjCInterfaceDecl>(GetInterfaceDecl());

        public ObjCObjectType ObjectType => NativeObject.Get<ObjCObjectType>(GetObjectType());

        public IEnumerable<ObjCProtocolDecl> Protocols => NativeEnumerator.Enumerate<ObjCProtocolDecl>(GetProtocols);

        /// <summary>
        /// Each read calls native code again and converts the returned storage into a new array.
        /// </summary>
        public Array<QualType> TypeArgs => GetTypeArgs().ToArrayOfBlittableStruct<QualType>();

        internal ObjCObjectPointerType(System.IntPtr handle)
            : base(handle)
        { }

        public override void Accept(AstVisitor visitor) => visitor.VisitObjCObjectPointerType(this);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern QualType GetPointeeType();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern IntPtr GetInterfaceType();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern IntPtr GetInterfaceDecl();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern IntPtr GetObjectType();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void GetProtocols(ref NativeEnumerator iter);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ArrayStorage GetTypeArgs();
    }
}
