/*
 * Builds Trimble command packets that ask a receiver to output a named message on a given port at
 * a given interval. CreateCommand_RequestData fills a fixed 19-byte frame. It maps the name to a
 * type code through a hash lookup, maps the interval to a frequency code, and stamps a shared
 * static counter. It then writes the checksum into the frame last, because the sum is taken over
 * bytes already in place.
 */
namespace TelveVik.FunctionClass
{
    #region GPS天宝和专用数据
    public class GPS_Trimble
    {
        #region 获取传入报文的消息类型
        /// <summary>
        /// The name is hashed and matched against known hash values rather than compared as text.
        /// Any name whose hash is not listed, including null (hash 0), yields 255.
        /// </summary>
        public static byte GetMessageType(string msg)
        {
            switch (ComputeMessageHash(msg))
            {
                case 351217429u:
                    return 17;
                case 449460702u:
                    return 8;
                case 1133573671u:
                    return 31;
                case 1869955786u:
                    return 33;
                case 2280142382u:
                    return 32;
                case 2700613462u:
                    return 44;
                case 2952098065u:
                    return 15;
                case 2989834944u:
                    return 12;
                case 3001182641u:
                    return 40;
                case 3013687924u:
                    return 29;
                case 3103096636u:
                    return 14;
                case 3457430698u:
                    return 38;
                case 3588400246u:
                    return 6;
                case 3641984507u:
                    return 18;
                case 3675539745u:
                    return 13;
                case 3689065960u:
                    return 7;
                case 4128197107u:
                    return 16;
            }

            return 255;
        }

        /// <summary>
        /// 32-bit FNV-1a: start from the offset basis, then for each character XOR it in and
        /// multiply by the FNV prime, letting overflow wrap. Null returns 0 instead of the basis.
        /// </summary>
        private static uint ComputeMessageHash(string text)
        {
            uint hash = 0;
            if (text != null)
            {
                hash = 2166136261u;
                foreach (char c in text)
                {
                    hash = unchecked((c ^ hash) * 16777619u);
                }
            }
            return hash;
        }
        #endregion

        #region 指令输出频率解析
        /// <summary>
        /// Returns the code for the first threshold the interval does not exceed, so 750 passes 500
        /// and lands on 3. The codes do not rise with the thresholds. 0 gives 0, negative values
        /// give 13, and anything above 600000 gives 255.
        /// </summary>
        public static byte ParseCommandFrequency(int interval)
        {
            if (interval == 0)
                return 0;
            if (interval <= 50)
                return 13;
            if (interval <= 100)
                return 1;
            if (interval <= 200)
                return 2;
            if (interval <= 500)
                return 11;
            if (interval <= 1000)
                return 3;
            if (interval <= 2000)
                return 4;
            if (interval <= 5000)
                return 5;
            if (interval <= 10000)
                return 6;
            if (interval <= 15000)
                return 12;
            if (interval <= 30000)
                return 7;
            if (interval <= 60000)
                return 8;
            if (interval <= 300000)
                return 9;
            if (interval <= 600000)
                return 10;
            return 255;
        }
        #endregion

        #region 获取报文校验和
        /// <summary>
        /// Adds bytes from index 1 through Length-3 modulo 256, skipping the first byte and the
        /// last two. For the 19-byte request frame that is indices 1 to 16. Arrays shorter than 4
        /// bytes sum nothing and return 0.
        /// </summary>
        public static byte GetCheckSum(byte[] message)
        {
            int lastIndex;
            uint checkSum = 0;
            lastIndex = message.Length - 3;

            for (var idx = 1; idx <= lastIndex; idx++)
            {
                checkSum += message[idx];
                checkSum %= 0x100;
            }
            return (byte)checkSum;
        }
        #endregion

        /// <summary>
        /// Shared by every packet built. The post-increment stamps the current value and then
        /// advances it, wrapping to 0 after 255 under default unchecked arithmetic.
        /// </summary>
        private static byte transmissionNumber;

        /// <summary>
        /// 天宝 APPFILE(64h) 指令包：请求一条输出报文
        /// </summary>
        public static byte[] CreateCommand_RequestData(string name, int interval, int port)
        {
            // Index 13 holds the message type, 14 the port truncated to a byte, and 15 the
            // frequency code. Index 17 is left 0 as the checksum slot, and 18 ends the frame.
            byte[] packet = { 0x02, 0x00, 0x64, 0x0D, transmissionNumber++, 0x00, 0x00, 0x03, 0x00, 0x01, 0x00, 0x07, 0x04,
                GetMessageType(name), (byte)port, ParseCommandFrequency(interval), 0x00, 0x00, 0x03 };
            // Must run after every other byte is set, since the checksum reads indices 1 to 16 of
            // this same array.
            packet[17] = GetCheckSum(packet);
            return packet;
        }
    }
    #endregion
}
