/*
 * Wraps a native Objective-C protocol declaration. The protocols it adopts are enumerated through
 * NativeEnumerator, which is handed the native GetProtocols method. Accept surrounds the traversal
 * of its member declarations with Enter and Leave visits.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    using System;

    [DeclAttribute(DeclKind.ObjCProtocol)]
    public class ObjCProtocolDecl : ObjCContainerDecl
    {
        static ObjCProtocolDecl() => InternalCallRegistrar.EnsureRegistered();

        public bool IsDefinition => GetIsDefinition();

        /// <summary>
        /// Sealed, so subclasses cannot change how the adopted protocols are listed. Every read
        /// starts a new enumeration.
        /// </summary>
        public override sealed IEnumerable<ObjCProtocolDecl> Protocols => NativeEnumerator.Enumerate<ObjCProtocolDecl>(GetProtocols);

        internal ObjCProtocolDecl(IntPtr handle)
            : base(handle)
        { }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCProtocolDecl(this, VisitKind.Enter);
            DeclContextImpl.Accept(this, visitor);
            visitor.VisitObjCProtocolDecl(this, VisitKind.Leave);
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool GetIsDefinition();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void GetProtocols(ref NativeEnumerator iter);
    }
}
