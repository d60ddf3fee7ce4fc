using System.Text;

namespace TelveVik.FunctionClass
{
    public class CRC32
    {
        static uint[] table;

        /// <summary>
        /// 获得字符串的CRC32校验值
        /// </summary>
        public static int GetCRC32(string msg)
        {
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
                uint crc = uint.MaxValue;
                for (int i = startIndex; i < count; i++)
                {
                    crc = (crc >> 8) & (0x00ffffff ^ table[(int)(crc ^ bytes[i]) & 0xff]);
                }

                return (int)crc ^ -1;
            }
        }
    }
}
