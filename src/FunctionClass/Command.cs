/*
 * Sends data-request commands to a GPS receiver over its communication link, picking the command
 * text by board type. Each Requst method first looks at the receiver's stored settings. When
 * HardwareVersion is not -1 and GpsBordType matches one of five known boards, it writes that
 * board's command and returns. Otherwise the OEM type passed by the caller picks the command, and
 * unmatched types send nothing. Most commands are text lines sent with WriteLine, but one branch
 * per method writes a binary frame built by GPS_Trimble.CreateCommand_RequestData and then pauses
 * 100 ms.
 */
using ZHD.CommunicationLibrary;
using System.Threading;
using System.Windows.Forms;

namespace TelveVik.FunctionClass
{
    #region 发送指令类
    /// <summary>
    /// Holds no instance state; all members are static, so the only object the methods act on is
    /// the ZhdGps passed in.
    /// </summary>
    public class Command
    {
        /// <summary>
        /// Public command table; the methods below write literal strings and never read this array,
        /// so its contents do not change what they send.
        /// </summary>
        public static string[] command_NovAtel = { "log gpgga ontime 1", "log trackstat ontime 1",//系列的OEM板GPS指令
            "log bestposa ontime 1", "log bestxyza onchanged", "ASSISTNOW 0.5 0.5 -6500 19.2 0.1 2.0 600 15.0",
            "log mata ontime 1","SAVECONFIG","log gphdt ontime 1","Freset STARTUP","log bestsata ontime 1", "log gpgst ontime 1", "log bestvela ontime 1" };
        public static string[] command_CSI = { "$JRESET", "$CONFIG,GGA,0.2","$CONFIG,RATE,200","$CONFIG,PDOP,1.5", "$CONFIG,TOP,15","$CONFIG,GPGSA,0.2",//系列的OEM板GPS指令
            "$CONFIG,SATSINUSE,4","$CONFIG,POSTYPE,BLND","$CONFIG,HDT,0.2","$CONFIG,POSTYPE,SAVE","$JASC,GGA,0.2" };
        /// <summary>
        /// "MarkTimer 1 Rover _U" appears at both index 0 and index 8, so a search by value finds
        /// index 0 first.
        /// </summary>
        public static string[] command_Trimble = { "MarkTimer 1 Rover _U", "MMC Sensor, 1, , , , 16, 255, 78, 100 ", "SPP Position _U", "JPS Position _U", "CMR _U", 
            "RT20 _U", "NMEA GGA _U", "MMC TP_SVINFO _U", "MarkTimer 1 Rover _U", "GST _U", "NMEA GSA _U", "NMEA RMC _U" };//只用于XP系列

        /// <summary>
        /// Requests time output. Example: with HardwareVersion 3 and GpsBordType eBDStarBord it
        /// sends "LOG TIMEA ONTIME 1" whatever the type is. With HardwareVersion -1 and type
        /// OEM_CSI the board checks are skipped and the binary MarkTimer frame is written.
        /// </summary>
        public static void RequstGpsTime(GpsCfg.OEM_Type type, ZhdGps gps)
        {
            byte[] buff;
            // With -1 the board settings are ignored. The same fallback happens when the board
            // type matches none of the five branches, and control then reaches the switch on type.
            if (gps.ZhdCmd.Setting.HardwareVersion != -1)
            {
                if (gps.ZhdCmd.Setting.GpsBordType == GPSBordType.eNovAtelBord)
                {
                    gps.Comm.WriteLine("$CONFIG,GPGSA,0.2");
                    return;
                }
                else if (gps.ZhdCmd.Setting.GpsBordType == GPSBordType.eTrimbleBord)//XP
                {
                    // This builds a binary frame rather than a text line, so it goes out through
                    // Write with an explicit length instead of WriteLine.
                    buff = GPS_Trimble.CreateCommand_RequestData("MarkTimer 1 Rover", 1000, 1);
                    gps.Comm.Write(buff, 0, buff.Length);
                    // Blocks the calling thread for 100 ms after the frame is written, before
                    // returning.
                    Thread.Sleep(100);
                    return;
                }
                else if (gps.ZhdCmd.Setting.GpsBordType == GPSBordType.eGarminBord)
                {
                    gps.Comm.WriteLine("Freset STARTUP");
                    return;
                }
                else if (gps.ZhdCmd.Setting.GpsBordType == GPSBordType.SinoGNSSBord)
                {
                    gps.Comm.WriteLine("Freset STARTUP");
                    return;
                }
                else if (gps.ZhdCmd.Setting.GpsBordType == GPSBordType.eBDStarBord)
                {
                    gps.Comm.WriteLine("LOG TIMEA ONTIME 1");
                    return;
                }
            }
            // Fallback chosen by the caller's OEM type. Both trimble types share one case.
            switch (type)
            {
                case GpsCfg.OEM_Type.OEM_NovAtel:
                    gps.Comm.WriteLine("LOG TIMEA ONTIME 1");
                    return;
                case GpsCfg.OEM_Type.OEM_trimble_Diagnose:
                case GpsCfg.OEM_Type.OEM_trimble_Radio:
                    gps.Comm.WriteLine("$CONFIG,GPGSA,0.2");
                    return;
                case GpsCfg.OEM_Type.OEM_CSI:
                    buff = GPS_Trimble.CreateCommand_RequestData("MarkTimer 1 Rover", 1000, 1);
                    gps.Comm.Write(buff, 0, buff.Length);
                    Thread.Sleep(100);
                    return;
                // Any other type sends nothing, and the method returns without signalling it.
                default:
                    break;
            }
        }

        /// <summary>
        /// Requests position output using the same two-stage selection as RequstGpsTime. Only the
        /// command strings differ, and the binary branch uses the request name "SPP Position".
        /// </summary>
        public static void RequstGpsPosition(GpsCfg.OEM_Type type, ZhdGps gps)
        {
            byte[] buff;
            // As in RequstGpsTime, a value of -1 or an unmatched board type sends control to the
            // type switch below.
            if (gps.ZhdCmd.Setting.HardwareVersion != -1)
            {
                if (gps.ZhdCmd.Setting.GpsBordType == GPSBordType.eNovAtelBord)
                {
                    gps.Comm.WriteLine("$CONFIG,GGA,0.2");
                    return;
                }
                else if (gps.ZhdCmd.Setting.GpsBordType == GPSBordType.eTrimbleBord)//XP
                {
                    buff = GPS_Trimble.CreateCommand_RequestData("SPP Position", 1000, 1);
                    gps.Comm.Write(buff, 0, buff.Length);
                    Thread.Sleep(100);
                    return;
                }
                else if (gps.ZhdCmd.Setting.GpsBordType == GPSBordType.eGarminBord)
                {
                    gps.Comm.WriteLine("SAVECONFIG");
                    return;
                }
                else if (gps.ZhdCmd.Setting.GpsBordType == GPSBordType.SinoGNSSBord)
                {
                    gps.Comm.WriteLine("SAVECONFIG");
                    return;
                }
                else if (gps.ZhdCmd.Setting.GpsBordType == GPSBordType.eBDStarBord)
                {
                    gps.Comm.WriteLine("LOG BESTPOSA ONTIME 0.2");
                    return;
                }
            }
            switch (type)
            {
                case GpsCfg.OEM_Type.OEM_NovAtel:
                    gps.Comm.WriteLine("LOG BESTPOSA ONTIME 0.2");
                    return;
                case GpsCfg.OEM_Type.OEM_trimble_Diagnose:
                case GpsCfg.OEM_Type.OEM_trimble_Radio:
                    gps.Comm.WriteLine("$CONFIG,GGA,0.2");
                    return;
                case GpsCfg.OEM_Type.OEM_CSI:
                    buff = GPS_Trimble.CreateCommand_RequestData("SPP Position", 1000, 1);
                    gps.Comm.Write(buff, 0, buff.Length);
                    Thread.Sleep(100);
                    return;
                default:
                    break;
            }
        }

        /// <summary>
        /// Requests heading output with the same selection. Unlike the other two methods, its
        /// fallback switch has no OEM_NovAtel case. So with HardwareVersion -1 and type
        /// OEM_NovAtel, nothing is sent.
        /// </summary>
        public static void RequstHeadingData(GpsCfg.OEM_Type type, ZhdGps gps)
        {
            byte[] buff;
            if (gps.ZhdCmd.Setting.HardwareVersion != -1)
            {
                if (gps.ZhdCmd.Setting.GpsBordType == GPSBordType.eNovAtelBord)
                {
                    gps.Comm.WriteLine("log gphdt ontime 0.2");
                    return;
                }
                else if (gps.ZhdCmd.Setting.GpsBordType == GPSBordType.eTrimbleBord)//XP
                {
                    // Same binary path and 100 ms pause as the other methods, but with the request
                    // name "2;0".
                    buff = GPS_Trimble.CreateCommand_RequestData("2;0", 1000, 1);
                    gps.Comm.Write(buff, 0, buff.Length);
                    Thread.Sleep(100);
                    return;
                }
                else if (gps.ZhdCmd.Setting.GpsBordType == GPSBordType.eGarminBord)
                {
                    gps.Comm.WriteLine("SAVECONFIG");
                    return;
                }
                else if (gps.ZhdCmd.Setting.GpsBordType == GPSBordType.SinoGNSSBord)
                {
                    gps.Comm.WriteLine("SAVECONFIG");
                    return;
                }
                else if (gps.ZhdCmd.Setting.GpsBordType == GPSBordType.eBDStarBord)
                {
                    gps.Comm.WriteLine("log bestvela ontime 0.2");
                    return;
                }
            }
            // Only the trimble types and OEM_CSI reach a command here.
            switch (type)
            {
                case GpsCfg.OEM_Type.OEM_trimble_Diagnose:
                case GpsCfg.OEM_Type.OEM_trimble_Radio:
                    gps.Comm.WriteLine("log gphdt ontime 0.2");
                    return;
                case GpsCfg.OEM_Type.OEM_CSI:
                    buff = GPS_Trimble.CreateCommand_RequestData("2;0", 1000, 1);
                    gps.Comm.Write(buff, 0, buff.Length);
                    Thread.Sleep(100);
                    return;
                // Any type not listed, including OEM_NovAtel, leaves the method without writing to
                // the link.
                default:
                    break;
            }
        }
    }
    #endregion
}
