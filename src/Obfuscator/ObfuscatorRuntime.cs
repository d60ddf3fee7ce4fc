/*
 * Provides a startup hook that does nothing and a fixed table that gives string literals back by
 * integer id.
 */
using System.Collections.Generic;

// 混淆器运行时的残留：启动调用什么也不做，
// 字符串解密按代码所用的编号从表中取回项目自身的字面量。
namespace Obfuscator
{
    public static class ObfuscatorRuntime
    {
        /// <summary>
        /// The empty body means calling it has no effect, so when or how often it is called does
        /// not matter.
        /// </summary>
        public static void Initialize()
        {
        }
    }

    public static class StringTable
    {
        /// <summary>
        /// The ids are sparse and not ordered. Keys with an ItemsN suffix continue the numbering of
        /// each list after the unsuffixed Items key. The last group holds a line ending, a default
        /// baud rate and single-digit codes.
        /// </summary>
        private static readonly Dictionary<int, string> table = new Dictionary<int, string>
        {
            // SetPortForm 的资源键
            { 0, "dataBitsLabel" }, { 16, "$this" }, { 12728, "okButton" }, { 12748, "cancelButton" },
            { 12776, "dataBitsComboBox" }, { 12810, "dataBitsComboBox.Items" }, { 12856, "dataBitsComboBox.Items1" },
            { 12904, "dataBitsComboBox.Items2" }, { 12952, "dataBitsComboBox.Items3" },
            { 13000, "stopBitsLabel" }, { 13016, "stopBitsComboBox" }, { 13050, "stopBitsComboBox.Items" },
            { 13096, "stopBitsComboBox.Items1" }, { 13144, "stopBitsComboBox.Items2" },
            { 13192, "parityLabel" }, { 13208, "parityComboBox" }, { 13240, "parityComboBox.Items" },
            { 13284, "parityComboBox.Items1" }, { 13330, "parityComboBox.Items2" }, { 13376, "parityComboBox.Items3" },
            { 13422, "parityComboBox.Items4" }, { 13468, "handshakeLabel" }, { 13484, "handshakeComboBox" },
            { 13512, "handshakeComboBox.Items" }, { 13552, "handshakeComboBox.Items1" },
            { 13594, "handshakeComboBox.Items2" }, { 13636, "handshakeComboBox.Items3" },
            { 13678, "dtrCheckBox" }, { 13704, "rtsCheckBox" }, { 13730, "SetPortForm" },
            // AnimateForm 窗体
            { 15570, "AnimateForm" },
            // ReceiveEx：行尾、默认波特率、Setting.txt 中的连接代码
            { 6296, "\r\n" }, { 6366, "19200" }, { 2026, "3" }, { 6380, "2" }, { 6386, "1" }, { 6392, "0" },
        };

        public static string Lookup(int id)
        {
            // An id that is not in the table throws KeyNotFoundException; no default is returned.
            return table[id];
        }
    }
}
