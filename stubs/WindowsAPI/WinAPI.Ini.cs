// Stand-in for the maker's Win32 wrapper (WindowsAPI): the INI profile calls
// (GetPrivateProfileString / WritePrivateProfileString) in managed code, with Win32's rules:
// section and key names match case-insensitively, a missing file, section or key gives the
// default, the value is trimmed and enclosing quotes are stripped, at most size-1 characters
// are copied and their count returned; a write creates the file, section or key. UTF-8 files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace WindowsAPI
{
    public static partial class WinAPI
    {
        private static readonly object iniLock = new object();

        public static int GetPrivateProfileString(string section, string key, string def, StringBuilder ret, int size, string path)
        {
            string value = null;
            lock (iniLock)
            {
                List<string> lines = ReadIniLines(path);
                // A null key never matches here and gives the default, and a null section throws
                // once the file holds any section line; Win32's GetPrivateProfileString instead
                // returns the section's key names or all section names.
                int at = FindKey(lines, FindSection(lines, section), key);
                if (at >= 0)
                {
                    string line = lines[at];
                    value = line.Substring(line.IndexOf('=') + 1).Trim();
                    if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                        value = value.Substring(1, value.Length - 2);
                }
            }
            if (value == null) value = (def ?? "").TrimEnd();
            if (size <= 0) return 0;
            if (value.Length > size - 1) value = value.Substring(0, size - 1);
            ret.Clear();
            ret.Append(value);
            return value.Length;
        }

        public static bool WritePrivateProfileString(string section, string key, string value, string path)
        {
            if (section == null) return false;
            lock (iniLock)
            {
                List<string> lines = ReadIniLines(path);
                int sec = FindSection(lines, section);
                // A null key is written here as a line starting with "=", whereas Win32's
                // WritePrivateProfileString deletes the whole section when the key is null.
                int at = FindKey(lines, sec, key);
                string line = key + "=" + value;
                if (at >= 0)
                {
                    if (value == null) lines.RemoveAt(at); else lines[at] = line;
                }
                else if (value != null)
                {
                    if (sec < 0)
                    {
                        lines.Add("[" + section + "]");
                        lines.Add(line);
                    }
                    else
                    {
                        int end = sec + 1;
                        while (end < lines.Count && !IsSection(lines[end])) end++;
                        while (end > sec + 1 && lines[end - 1].Trim().Length == 0) end--;
                        lines.Insert(end, line);
                    }
                }
                try
                {
                    File.WriteAllLines(path, lines, new UTF8Encoding(false));
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        private static List<string> ReadIniLines(string path)
        {
            try
            {
                return new List<string>(File.ReadAllLines(path, Encoding.UTF8));
            }
            catch (Exception)
            {
                return new List<string>();
            }
        }

        private static bool IsSection(string line)
        {
            string t = line.Trim();
            return t.StartsWith("[") && t.IndexOf(']') > 0;
        }

        private static int FindSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                if (!IsSection(lines[i])) continue;
                string t = lines[i].Trim();
                if (string.Equals(t.Substring(1, t.IndexOf(']') - 1).Trim(), section.Trim(), StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        private static int FindKey(List<string> lines, int sectionLine, string key)
        {
            if (sectionLine < 0 || key == null) return -1;
            for (int i = sectionLine + 1; i < lines.Count && !IsSection(lines[i]); i++)
            {
                int eq = lines[i].IndexOf('=');
                if (eq > 0 && !lines[i].TrimStart().StartsWith(";")
                    && string.Equals(lines[i].Substring(0, eq).Trim(), key.Trim(), StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
