using System;
using System.IO;

namespace App
{
    /// <summary>File names as a drawing keeps them: relative to the drawing's folder where they
    /// lie in or under it.</summary>
    internal static class PathHelper
    {
        /// <summary>fileName relative to folder when it lies in or under it, else as it is.</summary>
        public static string makeFilenameReference(string folder, string fileName)
        {
            if (string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(fileName) || !Path.IsPathRooted(fileName))
            {
                return fileName ?? "";
            }
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(fileName);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? full.Substring(root.Length) : fileName;
        }
    }
}
