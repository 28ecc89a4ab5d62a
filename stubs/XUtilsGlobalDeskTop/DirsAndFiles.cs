// Replacement for the maker's XUtils library (not served by any registry): full paths of the
// program's folders.
using System;
using System.IO;

namespace XUtils.DirsAndFiles
{
    public static class SpecialDirs
    {
        public enum EnumLocationType { ProgCurrentDirectory }

        /// <summary>
        /// Full path of the location combined with dirs ("..", and an absolute dir wins as in
        /// Path.Combine); null dirs are skipped.
        /// </summary>
        public static string GetDirectoryFullPath(EnumLocationType type, params string[] dirs)
        {
            // ProgCurrentDirectory, the only location type: the program's folder.
            string path = AppDomain.CurrentDomain.BaseDirectory;
            if (dirs != null)
            {
                foreach (string dir in dirs)
                {
                    if (dir != null) path = Path.Combine(path, dir);
                }
            }
            return Path.GetFullPath(path);
        }
    }
}
