using System;
using System.IO;

namespace ValteMex.Common.IO
{
    public static class PathHelper
    {
        /// <summary>
        /// True when the text can name a file: not empty, without characters that paths or file
        /// names may not hold, and not ending in a directory separator.
        /// </summary>
        public static bool IsValidPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return false;
            try
            {
                string name = Path.GetFileName(Path.GetFullPath(path));
                return name.Length > 0 && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
            }
            catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException || ex is PathTooLongException)
            {
                return false;
            }
        }
    }
}
