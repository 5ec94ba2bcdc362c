/*
 * Loads a precompiled syntax-tree file through native code and reports the results through two
 * callback hooks. Load clears NativeObject, sets the libclang variable that disables
 * precompiled-header validation, and then calls the native loader. The private handle-taking
 * HandleAstUnit wraps the raw context and preprocessor handles. It passes them first to the
 * AstUnitParsed path and then sends the context's translation unit to the TranslationUnitParsed
 * path.
 */
using System;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    public class AstReader
    {
        static AstReader() => InternalCallRegistrar.EnsureRegistered();

        public Action<AstUnit> AstUnitParsed;
        public Action<TranslationUnitDecl> TranslationUnitParsed;

        /// <summary>
        /// Registers the internal calls before any extern method of this reader can run.
        /// </summary>
        public AstReader()
        {
            InternalCallRegistrar.EnsureRegistered();
        }

        public bool Load(string astPath)
        {
			NativeObject.Clear();
            // The variable is set for the whole process before the native load, and it stays set
            // afterwards.
            Environment.SetEnvironmentVariable("LIBCLANG_DISABLE_PCH_VALIDATION", "1");
            return LoadInternal(astPath);
        }

        void HandleAstUnit(IntPtr astContextHandle, IntPtr preprocessorHandle)
        {
            var astContext = NativeObject.Get<AstContext>(astContextHandle);
            var preprocessor = NativeObject.Get<Lex.Preprocessor>(preprocessorHandle);
            HandleAstUnit(new AstUnit(astContext, preprocessor));
            // The unit hook always runs before the translation-unit hook for the same context.
            HandleTranslationUnit(astContext.TranslationUnit);
        }

        /// <summary>
        /// Subclasses can override either hook; if they do not call the base method, the matching
        /// delegate is not invoked.
        /// </summary>
        protected virtual void HandleAstUnit(AstUnit astUnit)
        {
            AstUnitParsed?.Invoke(astUnit);
        }

        protected virtual void HandleTranslationUnit(TranslationUnitDecl translationUnit)
        {
            TranslationUnitParsed?.Invoke(translationUnit);
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool LoadInternal(string astPath);
    }
}
