/*
 * Wraps a native Objective-C category declaration. It exposes the protocols the category adopts
 * and its class interface, both resolved from native handles. Accept visits Enter, then the member
 * declarations through DeclContextImpl, then Leave.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    using System;

    [DeclAttribute(DeclKind.ObjCCategory)]
    public class ObjCCategoryDecl : ObjCContainerDecl
    {
        static ObjCCategoryDecl() => InternalCallRegistrar.EnsureRegistered();

        public override sealed IEnumerable<ObjCProtocolDecl> Protocols => NativeEnumerator.Enumerate<ObjCProtocolDecl>(GetProtocols);

        /// <summary>
        /// The interface is looked up again from its native handle on every read.
        /// </summary>
        public ObjCInterfaceDecl ClassInterface => NativeObject.Get<ObjCInterfaceDecl>(GetClassInterface());

        internal ObjCCategoryDecl(IntPtr handle)
          : base(handle)
        { }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCCategoryDecl(this, VisitKind.Enter);
            DeclContextImpl.Accept(this, visitor);
            visitor.VisitObjCCategoryDecl(this, VisitKind.Leave);
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void GetProtocols(ref NativeEnumerator iter);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern IntPtr GetClassInterface();
    }
}
