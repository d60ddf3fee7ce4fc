// Stand-in for the maker's Win32 wrapper (WindowsAPI): the kernel32 file and file-mapping calls that
// CBinaryFile uses, in managed code over FileStream (Mono on Linux has no kernel32).
// A view is an AllocHGlobal copy of the file's bytes; flushing or unmapping writes it back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace WindowsAPI
{
    public static partial class WinAPI
    {
        private class FileView
        {
            public FileStream File;
            public long Offset;
            public int Size;
        }

        private static readonly object fileLock = new object();
        private static readonly Dictionary<int, FileStream> files = new Dictionary<int, FileStream>();
        private static readonly Dictionary<int, FileStream> mappings = new Dictionary<int, FileStream>();
        private static readonly Dictionary<IntPtr, FileView> views = new Dictionary<IntPtr, FileView>();
        private static int nextHandle = 0x100;
        /// <summary>
        /// One error code serves every thread here, where Windows keeps the last error separately
        /// for each thread.
        /// </summary>
        private static int lastError;

        /// <summary>Opens a file; disposition 1 CreateNew, 2 CreateAlways, 3 OpenExisting, 4 OpenAlways. −1 on failure.</summary>
        public static int CreateFile(string path, uint access, int share, int security, int disposition, int flags, int template)
        {
            FileMode mode;
            switch (disposition)
            {
                case 1: mode = FileMode.CreateNew; break;
                case 2: mode = FileMode.Create; break;
                case 3: mode = FileMode.Open; break;
                case 4: mode = FileMode.OpenOrCreate; break;
                default: lastError = 87; return -1;
            }
            try
            {
                // The access and share arguments are ignored: every file opens for reading and
                // writing with read-write sharing, where Windows grants only the access asked for
                // and applies the share mode given.
                FileStream fs = new FileStream(path, mode, FileAccess.ReadWrite, FileShare.ReadWrite);
                lock (fileLock)
                {
                    int h = nextHandle++;
                    files[h] = fs;
                    lastError = 0;
                    return h;
                }
            }
            catch (FileNotFoundException) { lastError = 2; }
            catch (IOException) { lastError = 80; }
            catch (Exception) { lastError = 5; }
            return -1;
        }

        /// <summary>
        /// A handle that is not open gives false without setting the error code, where Windows sets
        /// it to invalid handle.
        /// </summary>
        public static bool GetFileSizeEx(int hFile, ref long lpFileSize)
        {
            lock (fileLock)
            {
                FileStream fs;
                if (!files.TryGetValue(hFile, out fs))
                    return false;
                lpFileSize = fs.Length;
                return true;
            }
        }

        /// <summary>Maps a file of at least sizeHigh:sizeLow bytes (a shorter file grows with zeros). 0 on failure.</summary>
        public static int CreateFileMapping(int hFile, int security, int protect, uint sizeHigh, uint sizeLow, string name)
        {
            // The protect and name arguments are ignored, so every mapping is writable and
            // unnamed, where Windows applies the page protection and lets a named mapping be
            // shared.
            lock (fileLock)
            {
                FileStream fs;
                if (!files.TryGetValue(hFile, out fs))
                {
                    lastError = 6;
                    return 0;
                }
                long size = ((long)sizeHigh << 32) | sizeLow;
                try
                {
                    if (fs.Length < size)
                        fs.SetLength(size);
                }
                catch (IOException)
                {
                    lastError = 112;
                    return 0;
                }
                int h = nextHandle++;
                mappings[h] = fs;
                lastError = 0;
                return h;
            }
        }

        /// <summary>A view of `bytes` bytes of the mapped file from offHigh:offLow.</summary>
        public static IntPtr MapViewOfFile(int hMap, int access, uint offHigh, uint offLow, int bytes)
        {
            lock (fileLock)
            {
                FileStream fs;
                if (!mappings.TryGetValue(hMap, out fs))
                {
                    lastError = 6;
                    return IntPtr.Zero;
                }
                long offset = ((long)offHigh << 32) | offLow;
                // A byte count of zero fails here, where Windows maps from the offset to the end
                // of the mapping; the offset also need not be a multiple of the allocation
                // granularity, which Windows requires.
                if (offset > fs.Length || bytes <= 0)
                {
                    lastError = 8;
                    return IntPtr.Zero;
                }
                byte[] data = new byte[bytes];
                fs.Seek(offset, SeekOrigin.Begin);
                int got = 0, n;
                while (got < bytes && (n = fs.Read(data, got, bytes - got)) > 0)
                    got += n;
                IntPtr p = Marshal.AllocHGlobal(bytes);
                Marshal.Copy(data, 0, p, bytes);
                views[p] = new FileView { File = fs, Offset = offset, Size = bytes };
                lastError = 0;
                return p;
            }
        }

        /// <summary>Writes count bytes from p (inside a view) back to the file; 0 means up to the end of the view.</summary>
        public static bool FlushViewOfFile(IntPtr p, uint count)
        {
            lock (fileLock)
            {
                foreach (KeyValuePair<IntPtr, FileView> v in views)
                {
                    long start = p.ToInt64() - v.Key.ToInt64();
                    if (start < 0 || start >= v.Value.Size)
                        continue;
                    long n = count == 0 ? v.Value.Size - start : Math.Min(count, v.Value.Size - start);
                    WriteBack(v.Value, start, (int)n, v.Key);
                    return true;
                }
                lastError = 487;
                return false;
            }
        }

        /// <summary>Writes the whole view back to the file and frees it.</summary>
        public static bool UnmapViewOfFile(IntPtr p)
        {
            lock (fileLock)
            {
                FileView v;
                if (!views.TryGetValue(p, out v))
                {
                    lastError = 487;
                    return false;
                }
                WriteBack(v, 0, v.Size, p);
                views.Remove(p);
                Marshal.FreeHGlobal(p);
                return true;
            }
        }

        private static void WriteBack(FileView v, long start, int count, IntPtr viewBase)
        {
            byte[] data = new byte[count];
            Marshal.Copy(new IntPtr(viewBase.ToInt64() + start), data, 0, count);
            v.File.Seek(v.Offset + start, SeekOrigin.Begin);
            v.File.Write(data, 0, count);
            v.File.Flush();
        }

        /// <summary>Drops a mapping handle, or closes the file of a file handle.</summary>
        public static bool CloseHandle(int h)
        {
            lock (fileLock)
            {
                if (mappings.Remove(h))
                    return true;
                FileStream fs;
                if (files.TryGetValue(h, out fs))
                {
                    files.Remove(h);
                    fs.Dispose();
                    return true;
                }
                lastError = 6;
                return false;
            }
        }

        /// <summary>Moves the file pointer: method 0 from the start, 1 from the current position, 2 from the end.</summary>
        public static bool SetFilePointerEx(int hFile, long distance, IntPtr newPointer, int moveMethod)
        {
            lock (fileLock)
            {
                FileStream fs;
                if (!files.TryGetValue(hFile, out fs))
                    return false;
                long pos = fs.Seek(distance, (SeekOrigin)moveMethod);
                if (newPointer != IntPtr.Zero)
                    Marshal.WriteInt64(newPointer, pos);
                return true;
            }
        }

        /// <summary>Ends the file at its file pointer.</summary>
        public static bool SetEndOfFile(int hFile)
        {
            lock (fileLock)
            {
                FileStream fs;
                if (!files.TryGetValue(hFile, out fs))
                    return false;
                fs.SetLength(fs.Position);
                return true;
            }
        }

        public static int GetLastError()
        {
            return lastError;
        }
    }
}
