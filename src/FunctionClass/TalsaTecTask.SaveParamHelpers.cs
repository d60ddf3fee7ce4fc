/*
 * A fixed table from integer ids to the section names, key names and format strings of the
 * parameter file. Around it are thin wrappers for writing INI values, joining strings, reading the
 * clock and writing text files. Saving code looks up every name by id through GetString, so an id
 * that is missing throws instead of writing a blank key.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TelveVik.FunctionClass
{
    /// <summary>
    /// SaveParam 的辅助方法：参数文件的节名、键名与格式串（按编号），以及写入 INI 的小操作
    /// </summary>
    public partial class TalsaTecTask
    {
        /// <summary>
        /// The ids are sparse and do not run in order, and some ids share a value: 3924 and 3948
        /// both give "BoatContour". "f2" and "f3" are numeric format strings, and 1940 gives a
        /// comma separator. Adding a key means adding a new id here and using that same id where it
        /// is looked up.
        /// </summary>
        private static readonly Dictionary<int, string> paramStrings = new Dictionary<int, string>
        {
            { 1940, "," }, { 1954, "f2" }, { 3502, "f3" },
            { 3724, "ProjectInfo" }, { 3750, "ProjectNumber" }, { 3780, "ProjectName" }, { 3806, "ProjectTask" }, { 3832, "ClientName" },
            { 3856, "ProjectCoord" }, { 3882, "VesselName" }, { 3900, "TruckBias" },
            { 3924, "BoatContour" }, { 3948, "BoatContour" }, { 3974, "BoatSize" }, { 3994, "AntennaHeight" }, { 4024, "Draft" },
            { 4046, "DeviceSpeed" }, { 4068, "Type" }, { 4092, "FormatName" }, { 4116, "Port" }, { 4136, "Baud" },
            { 4156, "DataBits" }, { 4176, "StopBits" }, { 4196, "Parity" }, { 4212, "Handshake" }, { 4234, "DtrEnable" }, { 4256, "RtsEnable" },
            { 4278, "DeviceSounder" }, { 4308, "MarkOrder" }, { 4330, "DevicePRH" }, { 4352, "HighE" }, { 4366, "DevicePRH_2" },
            { 4390, "DeviceSirius" }, { 4426, "IsIntegratedDeviece" },
            { 4478, "MapParam" }, { 4500, "File" },
            { 4512, "DeviceRecord" }, { 4548, "LimitType" }, { 4562, "MarkLine" }, { 4582, "MarkDistance" }, { 4618, "MarkTimeSpan" },
            { 4646, "FileMaxSize" }, { 4672, "PositionDelay" }, { 4702, "IsReturnMarkData" },
            { 4730, "PlaceholderSection1" }, { 4762, "PlaceholderKey1" }, { 4778, "PlaceholderKey2" }, { 4794, "PlaceholderKey3" }, { 4824, "PlaceholderKey4" },
            { 4840, "SurveyLineNameConfig" }, { 4872, "UseHead" }, { 4890, "UseCode" }, { 4908, "UseTime" }, { 4926, "Head" }, { 4938, "Code" }, { 4950, "Increase" },
            { 4970, "DevicePPS" }, { 4992, "PPSPort" }, { 5010, "PPSBaudRate" }, { 5036, "ZDAPort" }, { 5054, "ZDABaudRate" },
            { 5080, "PlaceholderSection2" }, { 5114, "PlaceholderKey5" }, { 5134, "PlaceholderKey6" }, { 5166, "PlaceholderKey7" },
            { 5192, "PlaceholderKey8" }, { 5226, "PlaceholderKey9" }, { 5254, "PlaceholderSection4" }, { 5296, "PlaceholderSection3" },
            { 5364, "PlaceholderKey11" }, { 5386, "PlaceholderKey12" }, { 5410, "PlaceholderKey13" }, { 5430, "PlaceholderKey14" },
            { 5450, "SoftwarePara" }, { 5466, "PlaceholderSection5" }, { 5494, "FileVersion" }, { 5520, "SoftwareType" },
            { 5544, "SoftwareVersion" }, { 5578, "ProjectModificationTime" }, { 5628, "1.0" }, { 5638, "00" }, { 5646, "_" }, { 5652, "\"" }
        };

        private static string GetString(int id)
        {
            // The dictionary indexer throws KeyNotFoundException for an id that is not in the
            // table.
            return paramStrings[id];
        }

        private static void WriteIniValue(INIClass ini, string section, string key, object value)
        {
            // A null value reaches WriteValue as a null string. Any other value is written with
            // its ToString, in the current culture for numbers.
            ini.WriteValue(section, key, value?.ToString());
        }

        private static string ConcatStrings(string[] parts)
        {
            // Null elements join as empty text.
            return string.Concat(parts);
        }

        private static string ConcatValues(object a, object b, object c)
        {
            // Null arguments count as empty, so ("Head", 3, "_") gives "Head3_".
            return string.Concat(a, b, c);
        }

        private static string ConcatKey(string prefix, string index)
        {
            // For example, ("PlaceholderKey", "1") gives "PlaceholderKey1".
            return prefix + index;
        }

        private static DateTime GetNow()
        {
            // Local time, not UTC.
            return DateTime.Now;
        }

        private static void WriteAllText(string path, string text)
        {
            // Creates the file or replaces it completely, and writes UTF-8 without a byte-order
            // mark.
            File.WriteAllText(path, text);
        }
    }
}
