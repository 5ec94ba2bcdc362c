/*
 * Roots a parsed unit's declaration tree and finds its top-level declarations by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
	[Decl(DeclKind.TranslationUnit)]
	public class TranslationUnitDecl : Decl, IDeclContext
	{
		static TranslationUnitDecl() => InternalCallRegistrar.EnsureRegistered();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern IntPtr GetAstContext();
		public AstContext AstContext => NativeObject.Get<AstContext> (GetAstContext());

		Dictionary<string, Decl> namedDeclMap;

		public Func<Decl, bool> DeclFilter { get; set; }

		/// <summary>
		/// Builds a name map on the first call and reuses it afterwards, so declarations added
		/// later are not seen. Unnamed declarations are skipped. A repeated name keeps the last one
		/// enumerated: if two declarations named "S" appear, "S" maps to the second. An unknown
		/// name returns null. As in Clang's lookup, the declarations of an extern "C" or export
		/// block count as the unit's own.
		/// </summary>
		public Decl Lookup (string declName)
		{
			if (namedDeclMap == null) {
				namedDeclMap = new Dictionary<string, Decl> ();
				foreach (var decl in VisibleDecls (this).OfType<NamedDecl>()) {
					if (decl.Name == null) {
						continue;
					}

					namedDeclMap [decl.Name] = decl;
				}
			}

			Decl result;
			namedDeclMap.TryGetValue (declName, out result);
			return result;
		}

		static IEnumerable<Decl> VisibleDecls (IDeclContext context)
		{
			return context.Decls.SelectMany (d => d is LinkageSpecDecl || d is ExportDecl ? VisibleDecls ((IDeclContext) d) : new[] { d });
		}

		public IEnumerable<Decl> Decls => DeclContextImpl.Decls (this);

		public IDeclContext Parent => DeclContextImpl.Parent (this); 

		internal TranslationUnitDecl (IntPtr handle) : base (handle)
		{
		}

		public override void Accept (AstVisitor visitor)
		{
			visitor.VisitTranslationUnitDecl (this, VisitKind.Enter);
			DeclContextImpl.Accept (this, visitor);
			visitor.VisitTranslationUnitDecl (this, VisitKind.Leave);
		}
	}
}
