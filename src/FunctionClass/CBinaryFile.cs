/*
 * Provides random-access reading and writing of a file through a Windows memory mapping, with one
 * PAGE_SIZE window mapped at a time. Open maps the file rounded up to whole pages. Seek, Read and
 * Write move a cursor held as a page-aligned view offset plus an offset inside that view.
 * CreateMapViewOfFile remaps the window whenever the cursor leaves it, and calls GrowFileMap to
 * enlarge the mapping by a page when the window would pass its end. The real data length is
 * tracked apart from the padded mapping size, and Close trims the file back to that length; Read
 * and Write fail while no view is mapped.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using WindowsAPI;

namespace TelveVik.FunctionClass
{
    /// <summary>
    /// 读取二进制文件
    /// </summary>
    public class CBinaryFile
    {
        /// <summary>
        /// When true, Write flushes the bytes it copied to disk right away; the first half of a
        /// write split across two views is flushed either way.
        /// </summary>
        protected bool EnableAutoFlushToDisk = true;
        /// <summary>
        /// Size of the single mapped view and the unit the mapping grows by (0x80000, or 524288
        /// bytes); every view starts at a multiple of it.
        /// </summary>
        protected uint PAGE_SIZE = 0x80000;
        protected int DATABUFF_SIZE = 8192;

        /// <summary>
        /// File handle from CreateFile; -1 means no file is held, which Close and GrowFileMap test
        /// for.
        /// </summary>
        protected int m_hfile;
        /// <summary>
        /// Mapping handle; 0 means no mapping, which Seek and Close test for.
        /// </summary>
        protected int m_hfilemap;
        /// <summary>
        /// After Open this is the mapping size, a whole number of pages, not the length of the
        /// data.
        /// </summary>
        protected long m_dwFileSize;
        protected long m_dwDataSize;    // 文件中数据的实际长度（映射按页补齐，不算补齐的部分）
        /// <summary>
        /// Page-aligned file offset where the current view starts.
        /// </summary>
        protected long m_dwViewOfMapOffset;
        /// <summary>
        /// Cursor offset inside the current view, from 0 up to PAGE_SIZE; reaching PAGE_SIZE means
        /// the view is used up.
        /// </summary>
        protected uint m_dwViewCurrentPosition;
        
        /// <summary>
        /// Base address of the current view, or IntPtr.Zero when none is mapped, which makes Read
        /// and Write fail.
        /// </summary>
        protected IntPtr m_pViewOfFile;

        public static bool GetFileSizeEx(int hFile, ref long lpFileSize) { return WinAPI.GetFileSizeEx(hFile, ref lpFileSize); }

        /// <summary>
        /// 当前文件位置
        /// </summary>
        public long Position
        {
            // Absolute offset of the cursor; for example, view offset 524288 plus in-view offset
            // 100 gives 524388.
            get { return m_dwViewOfMapOffset + m_dwViewCurrentPosition; }
        }

        /// <summary>
        /// Splits a 64-bit size or offset for Win32 calls that take it as two halves; for
        /// 0x100080000 this returns 1, and LODWORD returns 0x80000.
        /// </summary>
        public static uint HIDWORD(Int64 l64)
        {
            return (uint)((((UInt64)l64) >> 32) & 0xFFFFFFFF);
        }

        public static uint LODWORD(Int64 l64)
        {
            return (uint)l64;
        }

        /// <summary>
        /// Sets the "nothing held" values (-1 for the file, 0 for the mapping, null for the view)
        /// so Close can tell what to release.
        /// </summary>
        public CBinaryFile()
        {
            m_hfile = -1;

            m_dwFileSize = 0;

            m_hfilemap = 0;

            m_pViewOfFile = IntPtr.Zero;

            m_dwViewCurrentPosition = 0;

            m_dwViewOfMapOffset = 0;
        }

        public virtual bool Open(string path, OpenMode mode)
        {
			uint dwCreate;
            // Each OpenMode becomes the creation value passed to CreateFile; any other mode leaves
            // 0, and Open fails before touching the file.
            switch(mode)
            {
                case OpenMode.CreateAlways:
                    dwCreate = 2;
                    break;
                case OpenMode.CreateNew:
                    dwCreate = 1;
                    break;
                case OpenMode.OpenExisting:
                    dwCreate = 3;
                    break;
                case OpenMode.OpenAlways:
                    dwCreate = 4;
                    break;
                default:
                    dwCreate = 0; 
                    break;
            }

            if (dwCreate == 0)
            {
                return false;
            }

			m_hfile = WinAPI.CreateFile(path, 0xC0000000, 0x00000001 | 0x00000002, 0, (int)dwCreate, 0x00000080, 0);
            if (m_hfile == -1)
            {
                return false;
            }

            // Resets the view state and reads the on-disk size into m_dwFileSize, which is kept as
            // the data length before it is rounded.
            InitAtrribute();
            m_dwDataSize = m_dwFileSize;

            // Rounds the mapping up to whole pages, with at least one so an empty file still gets
            // a view. A 1,000,000-byte file gets 2 pages (1,048,576 bytes) while m_dwDataSize
            // stays 1,000,000. Mapping past the file's length extends it on disk, which Close
            // later trims.
            long pageCount = m_dwFileSize / PAGE_SIZE;
            if (m_dwFileSize % PAGE_SIZE != 0)
            {
                pageCount++;
            }
            if (pageCount <= 0)
            {
                pageCount = 1;
            }
            m_dwFileSize = PAGE_SIZE * pageCount;

            //创建文件映射
			m_hfilemap = WinAPI.CreateFileMapping(m_hfile, 0, 0x00000004, HIDWORD(m_dwFileSize), LODWORD(m_dwFileSize), null);

            // Maps the first view at offset 0, which also puts the cursor at the start.
            if (m_hfilemap != 0)
            {
                //创建文件视图
                if (!CreateMapViewOfFile(0))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        public virtual bool Seek(long offset, SeekOrigin origin)
        {
            long dwPosition = 0;
            // Current is relative to Position, and End to the real data length rather than the
            // padded mapping size; Begin and any other origin treat offset as absolute.
            switch (origin)
            {
                case SeekOrigin.Current:
                    dwPosition = m_dwViewCurrentPosition + m_dwViewOfMapOffset + offset;
                    break;
                case SeekOrigin.End:
                    dwPosition = m_dwDataSize + offset;
                    break;
                default:
                    dwPosition = offset;
                    break;
            }

            if (dwPosition < 0)
            {
                return false;
            }

            if (m_hfilemap == 0)
            {
                return false;
            }

            // A target equal to the mapping size is allowed; mapping a view there makes
            // CreateMapViewOfFile grow the mapping by a page.
            if (dwPosition > m_dwFileSize)
            {
                return false;
            }

            // Inside the current view only the in-view offset changes; otherwise the page
            // containing the target is mapped and the cursor set within it.
            if (dwPosition < m_dwViewOfMapOffset || dwPosition >= (m_dwViewOfMapOffset + PAGE_SIZE))
            {
                //到相应范围创建视图
                return CreateMapViewOfFile(dwPosition);
            }
            else
            {
                m_dwViewCurrentPosition = (uint)(dwPosition - m_dwViewOfMapOffset);
            }
            return true;
        }

        /// <summary>
        /// Copies up to dwReadByte bytes from the cursor into lpByte, which must hold that many. On
        /// success it writes back the count actually read, which is smaller when the data ends
        /// first; a zero request fails.
        /// </summary>
        public bool Read(byte[] lpByte, ref uint dwReadByte)
        {
            uint uiNeedReadByte;
            uint uiReadedByte = 0;  // 真实读取的字节数
            uint dTmp;

            if (m_pViewOfFile == IntPtr.Zero)
            {
                return false;
            }

            if (dwReadByte == 0)
            {
                return false;
            }

            // Each pass copies at most to the end of the current view, then remaps. With the
            // cursor at 524000 in view 0, a 1000-byte read copies 288 bytes, maps the view at
            // 524288, and copies the other 712 on the next pass.
            while (uiReadedByte < dwReadByte)
            {
                uiNeedReadByte = dwReadByte - uiReadedByte;

                // 判断需读字节是否跨文件视图边界
                if (m_dwViewCurrentPosition + uiNeedReadByte > PAGE_SIZE)
                {
                    // 分开读，先读前一半的
                    dTmp = PAGE_SIZE - m_dwViewCurrentPosition;
                }
                else
                {
                    // 剩下的读完
                    dTmp = uiNeedReadByte;
                }

                // 判断是否到达文件末尾
                if (m_dwViewOfMapOffset + m_dwViewCurrentPosition + dTmp > m_dwDataSize)
                {
                    // Clips the chunk at m_dwDataSize so page padding is never returned; at or
                    // past the end the chunk becomes 0.
                    if (m_dwDataSize > m_dwViewOfMapOffset + m_dwViewCurrentPosition)
                    {
                        dTmp = (uint)(m_dwDataSize - (m_dwViewOfMapOffset + m_dwViewCurrentPosition));
                    }
                    else
                    {
                        dTmp = 0;
                    }
                }

                if (dTmp != 0)
                {
                    try
                    {
                        // 拷数据
                        Marshal.Copy(new IntPtr(m_pViewOfFile.ToInt64() + (int)m_dwViewCurrentPosition), lpByte, (int)uiReadedByte, (int)dTmp);
                    }
                    catch
                    {
                        return false;
                    }
                    m_dwViewCurrentPosition += dTmp;
                }

                // 当前视图已读完，映射下一视图
                if (m_dwViewCurrentPosition >= PAGE_SIZE)
                {
                    // A used-up view at the mapping's end is not remapped; the loop stops with
                    // what it has.
                    if (m_dwViewOfMapOffset + m_dwViewCurrentPosition >= m_dwFileSize)
                    {
                        uiReadedByte += dTmp;
                        break;
                    }

                    if (!CreateMapViewOfFile(m_dwViewOfMapOffset + m_dwViewCurrentPosition))
                    {
                        return false;
                    }
                }

                // 调整标志、临时变量
                uiReadedByte += dTmp;

                // A zero chunk means the data has ended, so the loop stops instead of spinning.
                if (dTmp == 0)
                {
                    // 没有新数据
                    break;
                }
            }

            dwReadByte = uiReadedByte;
            return true;
        }

        /// <summary>
        /// Copies dwWriteByte bytes from lpByte at the cursor, remapping and growing the mapping as
        /// the cursor passes view ends. Writing zero bytes returns true and changes nothing.
        /// </summary>
        public bool Write(byte[] lpByte, uint dwWriteByte)
        {
            uint uiHaveWriteByte = 0;
            uint dTmp;
            uint uiTmp;
            IntPtr pPosition;

            if (m_pViewOfFile == IntPtr.Zero)
            {
                return false;
            }

            while (uiHaveWriteByte < dwWriteByte)
            {
                dTmp = dwWriteByte - uiHaveWriteByte;
                // Caps each pass at one page so a chunk crosses at most one view boundary.
                if (dTmp > PAGE_SIZE)
                {
                    dTmp = PAGE_SIZE;
                }

                if (m_dwViewCurrentPosition + dTmp <= PAGE_SIZE)
                {
                    try
                    {
                        pPosition = new IntPtr(m_pViewOfFile.ToInt64() + (int)m_dwViewCurrentPosition);
                        Marshal.Copy(lpByte, (int)uiHaveWriteByte, new IntPtr(m_pViewOfFile.ToInt64() + (int)m_dwViewCurrentPosition), (int)dTmp);

                        if (EnableAutoFlushToDisk)
                        {
                            WinAPI.FlushViewOfFile(pPosition, dTmp);
                        }
                    }
                    catch
                    {
                        return false;
                    }                    
                    m_dwViewCurrentPosition += dTmp;
                }
                else
                {
                    // The chunk crosses the view end, so the first part fills the view up to
                    // PAGE_SIZE. The next page is then mapped, with the cursor at 0 because that
                    // offset is page-aligned, and the rest goes at its start. With the cursor at
                    // 524000 and 1000 bytes, that is 288 bytes then 712.
                    uiTmp = PAGE_SIZE - m_dwViewCurrentPosition; // 第一部分
                    try
                    {
                        pPosition = new IntPtr(m_pViewOfFile.ToInt64() + (int)m_dwViewCurrentPosition);
                        Marshal.Copy(lpByte, (int)uiHaveWriteByte, new IntPtr(m_pViewOfFile.ToInt64() + (int)m_dwViewCurrentPosition), (int)uiTmp);
                        WinAPI.FlushViewOfFile(pPosition, uiTmp);
                    }
                    catch
                    {
                        return false;
                    }
                    m_dwViewCurrentPosition += uiTmp;

                    if (!CreateMapViewOfFile(m_dwViewOfMapOffset + PAGE_SIZE))
                    {
                        return false;
                    }

                    try
                    {
                        pPosition = new IntPtr(m_pViewOfFile.ToInt64() + (int)m_dwViewCurrentPosition);
                        Marshal.Copy(lpByte, (int)(uiHaveWriteByte + uiTmp), new IntPtr(m_pViewOfFile.ToInt64() + (int)m_dwViewCurrentPosition), (int)(dTmp - uiTmp));

                        if (EnableAutoFlushToDisk)
                        {
                            WinAPI.FlushViewOfFile(pPosition, dTmp - uiTmp);
                        }
                    }
                    catch
                    {
                        return false;
                    }
                    m_dwViewCurrentPosition += dTmp - uiTmp; // 第二部分
                }

                uiHaveWriteByte += dTmp;
            }
            // The data length only grows; overwriting earlier bytes leaves it unchanged.
            if (Position > m_dwDataSize)
            {
                m_dwDataSize = Position;
            }
            return true;
        }

        /// <summary>
        /// Releases the view, then the mapping, then the file; the file cannot be truncated while
        /// it is still mapped.
        /// </summary>
        public virtual void Close()
        {
            if (m_pViewOfFile != IntPtr.Zero)
            {
                WinAPI.UnmapViewOfFile(m_pViewOfFile);
            }

            if (m_hfilemap != 0)
            {
                WinAPI.CloseHandle(m_hfilemap);
            }

            // Sets the end of file at m_dwDataSize, cutting off the page padding added by mapping.
            if (m_hfile != -1)
            {
                // 去掉映射时按页补齐的部分，文件保持数据的实际长度
                WinAPI.SetFilePointerEx(m_hfile, m_dwDataSize, IntPtr.Zero, 0);
                WinAPI.SetEndOfFile(m_hfile);
                WinAPI.CloseHandle(m_hfile);
            }

            // Resets the "nothing held" values so a later Close releases nothing twice; the size
            // fields are left as they are.
            m_pViewOfFile = IntPtr.Zero;

            m_hfile = -1;

            m_hfilemap = 0;
        }

        /**************************************************************/
        /*                  以下函数为内部方法                        */
        /**************************************************************/

        /// <summary>
        /// 创建文件视图
        /// </summary>
        /// <param name="dwFileOffset">文件偏移量</param>
        /// <returns></returns>
        protected bool CreateMapViewOfFile(long dwFileOffset)
        {
            long uiBlockCount;
            long dwFileBegin;

            if (dwFileOffset < 0)
            {
                return false;
            }

            // Finds the page holding the offset; 600000 gives block 2, starting at 524288, with
            // the cursor 75712 bytes into it.
            uiBlockCount = dwFileOffset / PAGE_SIZE + 1;
            dwFileBegin = (uiBlockCount - 1) * PAGE_SIZE;

            // An offset past the mapping end fails; one exactly at the end is accepted and grown
            // into below.
            if (dwFileBegin > m_dwFileSize)
            {
                return false;
            }

            // The old view is released first, so if a later step fails no view is left mapped and
            // Read and Write return false.
            if (m_pViewOfFile != IntPtr.Zero)
            {
                WinAPI.UnmapViewOfFile(m_pViewOfFile);
                m_pViewOfFile = IntPtr.Zero;
            }

            // When the page's end passes the mapping size, the mapping is enlarged first so a full
            // PAGE_SIZE view fits.
            if (uiBlockCount * PAGE_SIZE > m_dwFileSize)
            {
                if (!GrowFileMap())
                {
                    return false;
                }
            }

            //创建视图
			m_pViewOfFile = WinAPI.MapViewOfFile(m_hfilemap, 0x00000002, HIDWORD(dwFileBegin), LODWORD(dwFileBegin), (int)PAGE_SIZE);
            if (m_pViewOfFile == IntPtr.Zero)
            {
                return false;
            }

            // The cursor lands at the offset's position inside the new page.
            m_dwViewCurrentPosition = (uint)(dwFileOffset - dwFileBegin);
            m_dwViewOfMapOffset = dwFileBegin;

            return true;
        }

        /// <summary>
        /// 扩大文件映射
        /// </summary>
        /// <returns></returns>
        protected bool GrowFileMap()
        {
            long uiBlockCount;

            if (m_hfile == -1)
            {
                return false;
            }

            // The old mapping handle is closed before a larger one is created on the same file.
            if (m_hfilemap != 0)
            {
                WinAPI.CloseHandle(m_hfilemap);
            }

            // Rounds the size up to pages and adds one; 1,048,576 bytes (2 pages) becomes
            // 1,572,864 (3 pages). One page is enough because callers only map a page starting at
            // or before the mapping end.
            uiBlockCount = m_dwFileSize / PAGE_SIZE;
            if (m_dwFileSize % PAGE_SIZE != 0)
            {
                uiBlockCount++;
            }
            m_dwFileSize = PAGE_SIZE * (uiBlockCount + 1);

            m_hfilemap = WinAPI.CreateFileMapping(m_hfile, 0,
                    0x00000004, HIDWORD(m_dwFileSize), LODWORD(m_dwFileSize), null);

            // A nonzero handle together with last error 183 is treated as failure and closed.
            if (m_hfilemap != 0 && WinAPI.GetLastError() == 183)
            {
                WinAPI.CloseHandle(m_hfilemap);
                m_hfilemap = 0;
            }

            if (m_hfilemap == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 初始化文件相关属性
        /// </summary>
        protected void InitAtrribute()
        {
            // Clears the view state; m_dwDataSize is not touched here and is set by Open
            // afterwards.
            m_hfilemap = 0;
            m_dwFileSize = 0;
            m_pViewOfFile = IntPtr.Zero;
            m_dwViewCurrentPosition = 0;
            m_dwViewOfMapOffset = 0;

            if (m_hfile != -1)
            {
                // Leaves the file's current length in m_dwFileSize for Open to round up.
                GetFileSizeEx(m_hfile, ref m_dwFileSize);
            }
        }    
    }
}
