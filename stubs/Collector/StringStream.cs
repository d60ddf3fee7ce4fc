// Stand-in for the maker's Collector library: StringStream's folder copy (used for a pending update folder).
using System.IO;

namespace Collector
{
    public static class StringStream
    {
        /// <summary>Copies every file and subfolder of src into dst, overwriting; true when all are copied. flag: meaning unknown, unused.</summary>
        public static bool CopyFolder(string src, string dst, bool flag)
        {
            try
            {
                Directory.CreateDirectory(dst);
                foreach (string file in Directory.GetFiles(src))
                    File.Copy(file, Path.Combine(dst, Path.GetFileName(file)), true);
                foreach (string dir in Directory.GetDirectories(src))
                    if (!CopyFolder(dir, Path.Combine(dst, Path.GetFileName(dir)), flag))
                        return false;
                return true;
            }
            catch (IOException) { return false; }
            catch (System.UnauthorizedAccessException) { return false; }
        }
    }
}
