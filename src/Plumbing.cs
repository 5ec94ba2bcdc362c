/*
 * The small shared pieces the wrappers are built on: the native-handle and annotation interfaces,
 * the numeric-storage views of literals, and the holders handed out by the parser.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Clang
{
    public interface INativeObject
    {
        IntPtr Handle { get; }
    }

    public interface IAnnotatable
    {
        object AnnotationStorage { get; set; }
    }

    public interface IAnnotatableNativeObject : IAnnotatable, INativeObject
    {
    }

    /// <summary>
    /// Keeps an object's annotations in a list held by its AnnotationStorage slot; the list is made
    /// on the first annotation. Annotation&lt;T&gt; gives the first annotation of type T, or default.
    /// </summary>
    public static class AnnotatableImpl
    {
        public static void AddAnnotation(IAnnotatable annotatable, object annotation)
        {
            var annotations = annotatable.AnnotationStorage as List<object>;
            if (annotations == null)
                annotatable.AnnotationStorage = annotations = new List<object>();
            annotations.Add(annotation);
        }

        public static T Annotation<T>(IAnnotatable annotatable)
        {
            return GetAnnotations(annotatable).OfType<T>().FirstOrDefault();
        }

        public static IEnumerable<object> GetAnnotations(IAnnotatable annotatable)
        {
            return annotatable.AnnotationStorage as List<object> ?? Enumerable.Empty<object>();
        }
    }

    /// <summary>
    /// Marks a struct whose bytes match its native counterpart, so arrays of it are read in place.
    /// </summary>
    public interface IBlittableStruct<T>
        where T : struct
    {
    }

    public interface IAPNumericStorage
    {
        Llvm.APInt IntValue { get; }
    }

    public interface IAPIntStorage : IAPNumericStorage
    {
    }

    public interface IAPFloatStorage : IAPNumericStorage
    {
        Llvm.APFloat Value { get; }
    }
}

namespace Clang.Frontend
{
    /// <summary>
    /// Passed to a driver run; Clang's own diagnostics printer reports the run's diagnostics.
    /// </summary>
    public class DiagnosticConsumer
    {
    }
}

namespace Clang.Lex
{
    public sealed class Preprocessor : INativeObject
    {
        public IntPtr Handle { get; private set; }

        internal Preprocessor(IntPtr handle)
        {
            Handle = handle;
        }
    }
}

namespace Clang.Ast
{
    public class AstUnit
    {
        public AstContext AstContext { get; }

        public Lex.Preprocessor Preprocessor { get; }

        public AstUnit(AstContext astContext, Lex.Preprocessor preprocessor)
        {
            AstContext = astContext;
            Preprocessor = preprocessor;
        }
    }
}

namespace Llvm
{
    public enum APFloatSemantics
    {
        IEEEHalf,
        IEEESingle,
        IEEEDouble,
        IEEEQuad,
        PPCDoubleDouble,
        X87DoubleExtended,
        Bogus
    }

    public enum APFloatCategory
    {
        Infinity,
        NaN,
        Normal,
        Zero
    }
}
