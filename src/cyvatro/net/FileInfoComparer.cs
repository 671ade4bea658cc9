using System;
using System.Collections.Generic;
using System.IO;

namespace cyvatro.net
{
    /// <summary>
    /// Files are the same when their names and lengths are.
    /// </summary>
    public class FileInfoComparer : IEqualityComparer<FileInfo>
    {
        public bool Equals(FileInfo first, FileInfo second)
        {
            return string.Equals(first.Name, second.Name, StringComparison.OrdinalIgnoreCase) && first.Length == second.Length;
        }

        public int GetHashCode(FileInfo file)
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(file.Name) ^ file.Length.GetHashCode();
        }
    }
}
