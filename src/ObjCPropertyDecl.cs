/*
 * Wraps a native Objective-C property declaration. Each public property calls its own internal
 * runtime method on every access, with no caching. The getter and setter handles are turned into
 * managed method objects. Visiting dispatches to the visitor's property-specific callback.
 */
namespace Clang.Ast
{
    using System.Runtime.CompilerServices;

    [Decl(DeclKind.ObjCProperty)]
    public class ObjCPropertyDecl : NamedDecl
    {
        static ObjCPropertyDecl() => InternalCallRegistrar.EnsureRegistered();

        [MethodImpl(MethodImplOptions.InternalCall)]
        private extern QualType GetType();

        public QualType QualType => this.GetType();

        [MethodImpl(MethodImplOptions.InternalCall)]
        private extern ObjCPropertyAttributeKind GetPropertyAttributes();

        public ObjCPropertyAttributeKind Attributes => this.GetPropertyAttributes();

        [MethodImpl(MethodImplOptions.InternalCall)]
        private extern ObjCPropertyAttributeKind GetPropertyAttributesAsWritten();

        public ObjCPropertyAttributeKind AttributesAsWritten => this.GetPropertyAttributesAsWritten();

        [MethodImpl(MethodImplOptions.InternalCall)]
        private extern ObjCPropertySetterKind GetSetterKind();

        public ObjCPropertySetterKind SetterKind => this.GetSetterKind();

        [MethodImpl(MethodImplOptions.InternalCall)]
        private extern nint GetGetterMethodDecl();

        /// <summary>
        /// Each read passes the native handle through `NativeObject.Get` again, so no managed
        /// getter object is stored on this instance.
        /// </summary>
        public ObjCMethodDecl Getter => NativeObject.Get<ObjCMethodDecl>(this.GetGetterMethodDecl());

        [MethodImpl(MethodImplOptions.InternalCall)]
        private extern nint GetSetterMethodDecl();

        public ObjCMethodDecl Setter => NativeObject.Get<ObjCMethodDecl>(this.GetSetterMethodDecl());

        [MethodImpl(MethodImplOptions.InternalCall)]
        private extern ObjCImplementationControl GetPropertyImplementation();

        public ObjCImplementationControl ImplementationControl => this.GetPropertyImplementation();

        /// <summary>
        /// Only code in this assembly can create instances, from a native handle that is passed on
        /// to the base class.
        /// </summary>
        internal ObjCPropertyDecl(nint handle)
            : base(handle)
        {
        }

        public override void Accept(AstVisitor visitor)
        {
            visitor.VisitObjCPropertyDecl(this);
        }
    }
}
