/*
 * Base for syntax tree nodes: it keeps the native handle and visits through the visitor's generic
 * node callback unless a subclass overrides `Accept`.
 */
namespace Clang.Ast
{
    using System.Collections.Generic;

    public abstract class Node : IAnnotatableNativeObject
    {
        public nint Handle { get; private set; }

        internal Node(nint handle)
        {
            this.Handle = handle;
        }

        public virtual void Accept(AstVisitor visitor)
        {
            visitor.VisitNode(this);
        }

        #region IAnnotatable

        /// <summary>
        /// The explicit implementation keeps this slot off the public surface. `AnnotatableImpl`
        /// works with it for the annotation members below.
        /// </summary>
        object IAnnotatable.AnnotationStorage { get; set; }

        public void AddAnnotation(object annotation)
        {
            AnnotatableImpl.AddAnnotation(this, annotation);
        }

        public T Annotation<T>()
        {
            return AnnotatableImpl.Annotation<T>(this);
        }

        public IEnumerable<object> Annotations => AnnotatableImpl.GetAnnotations(this);

        #endregion
    }
}
