/*
 * Decides whether a declaration lies outside every allowed source directory, by ordinal prefix
 * matching on its presumed file name.
 */
using System.Collections.Generic;

namespace Clang.Ast
{
    public static class Blacklist
    {
        public static List<string> AllowedDirectories { get; } = new List<string>();

        /// <summary>
        /// Returns false when no directories are listed or no location is available. For example,
        /// with /src allowed, a declaration in /src/a.h returns false and one in /lib/b.h returns
        /// true.
        /// </summary>
        public static bool Contains(Decl decl)
        {
            if (AllowedDirectories.Count == 0)
                return false;

            PresumedLoc presumedLoc;
            if (!decl.TryGetPresumedLoc(out presumedLoc))
                return false;

            foreach (var allowedDir in AllowedDirectories)
            {
                if (presumedLoc.FileName.StartsWith(allowedDir, System.StringComparison.Ordinal))
                    return false;
            }

            return true;
        }
    }
}
