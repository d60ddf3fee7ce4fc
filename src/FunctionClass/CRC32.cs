/*
 * Computes a table-driven, bit-reflected CRC-32 checksum over a string, a whole byte array or a
 * byte range. The string and whole-array overloads both pass their data to the range overload.
 * Every call reads one 256-entry lookup table, which is built once when the type initializes.
 */
using System.Text;

namespace TelveVik.FunctionClass
{
    public class CRC32
    {
        static uint[] table = BuildTable();

        static uint[] BuildTable()
        {
            uint[] t = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    // Each of the eight rounds shifts out one bit and XORs in the reflected
                    // polynomial when that bit was 1.
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                t[n] = c;
            }
            return t;
        }

        /// <summary>
        /// 获得字符串的CRC32校验值
        /// </summary>
        public static int GetCRC32(string msg)
        {
            // The bytes depend on the platform's default encoding, so the same text can give
            // different checksums on different runtimes.
            return GetCRC32(Encoding.Default.GetBytes(msg));
        }

        /// <summary>
        /// 获得byte数组的CRC32校验值
        /// </summary>
        public static int GetCRC32(byte[] bytes)
        {
            return GetCRC32(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// 获得byte数组的CRC32校验值
        /// </summary>
        public static int GetCRC32(byte[] bytes, int startIndex, int count)
        {
            unchecked
            {
                // The register starts with all bits set; the final XOR with -1 inverts it, so an
                // empty range returns 0.
                uint crc = uint.MaxValue;
                for (int i = startIndex; i < startIndex + count; i++)
                {
                    // The low byte of the register XOR the input byte selects a table entry, which
                    // is combined with the register shifted right one byte.
                    crc = ((crc >> 8) & 0x00FFFFFF) ^ table[(int)(crc ^ bytes[i]) & 0xff];
                }

                return (int)crc ^ -1;
            }
        }
    }
}
