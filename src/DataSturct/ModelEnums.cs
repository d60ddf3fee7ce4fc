/*
 * Enumerations that pick the software variant, the integrated device, the recording quality, the
 * marking interval and the formats of sensor messages. Util and MultiLanguage give the string
 * lookup and the current language number. The two enums based on byte keep their members numbered
 * from 0 in declaration order.
 */
namespace TelveVik.DataSturct
{
    /// <summary>软件类型</summary>
    public enum TalsaTecType { Survey }

    /// <summary>软件版别</summary>
    public enum TalsaTecSysDsg { None, EFT, RALLEFEN, VelmeNia }

    /// <summary>集成设备类型</summary>
    public enum IntegratedDeviceType { iNAV2 }

    /// <summary>记录所需的定位质量</summary>
    public enum RecordLimit { Single, RTK }

    /// <summary>标记间隔方式</summary>
    public enum MarkInterval { Time, Distance }

    /// <summary>辅助传感器报文类型</summary>
    public enum PRHMessageType : byte { Nmea_HDT, Adgc, Sgbrown, Hhpr, Octans, Tss, At201, Hcm50, HeadingGps, Velovity, Hr8600 }

    /// <summary>测深仪报文类型</summary>
    public enum SounderMessageType { Daldatra_HL }

    /// <summary>姿态仪报文类型</summary>
    public enum AttitudeMessageType { Tss }

    /// <summary>罗经报文类型</summary>
    public enum HeadingMessageType : byte { NMEA_HDT }

    /// <summary>北方向</summary>
    public enum NorthType { LocalNorth }

    /// <summary>多语言文本</summary>
    public static class Util
    {
        public const int IDS_ExterningProject = 0;

        /// <summary>
        /// Only resName is used: the other arguments are ignored and the value comes straight from
        /// the project resources. A key that is not present gives null.
        /// </summary>
        public static object LoadString(int languageId, int resId, string resName, object args, bool flag)
        {
            return TelveVik.Properties.Resources.ResourceManager.GetString(resName);
        }
    }

    /// <summary>当前语言</summary>
    public static class MultiLanguage
    {
        /// <summary>
        /// A static field that starts at 0; LoadString does not read it.
        /// </summary>
        public static int languageID;
    }
}
