/*
 * Declares enums for device link types and dongle modules, plus a helper that parses text as a
 * double in the current culture and throws on bad input.
 */
namespace TelveVik.FunctionClass
{
    /// <summary>设备通信方式</summary>
    public enum QuadatiaCommunication { SerialPort, UDP, TCP }

    /// <summary>加密狗功能模块</summary>
    public enum FunctionItem { ChartMap = 0, Survey = 1, Process = 2, MProcessDataDriver = 3 }

    public static class QUADATIAUtility
    {
        public static double ConvertFromString(string s)
        {
            return double.Parse(s);
        }
    }
}
