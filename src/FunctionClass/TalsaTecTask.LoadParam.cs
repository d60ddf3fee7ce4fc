/*
 * Loads the project, camera, boat, device, recording and survey-line settings of TalsaTecTask from
 * an INI file and reports whether the file could be used. A missing file returns false at once.
 * When the file has a non-empty SoftwarePara/SoftwareType value, the work is handed to the
 * two-argument LoadParam overload together with a fixed list of section names. Otherwise every
 * needed key is first read as a raw string into a local. Each value is then converted and stored
 * on its own, each inside its own try/catch. A malformed or absent entry therefore skips only that
 * one property, and the rest of the file still loads.
 */
using TelveVik.DataSturct;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net;

namespace TelveVik.FunctionClass
{
    public partial class TalsaTecTask
    {
        /// <summary>
        /// Returns false only when the file does not exist. The format-specific overload's result
        /// is passed through unchanged. In the flat-key path the result is always true, even if
        /// every conversion failed, so true means "the file was read", not "every setting was
        /// valid". The method is virtual, so a derived task can replace the whole loading scheme.
        /// </summary>
        public virtual bool LoadParam(string filePath)
        {
            // The existence check comes before any INIClass is created, so a bad path leaves every
            // setting untouched.
            if (!File.Exists(filePath))
            {
                return false;
            }
            // This INIClass instance is used only for this probe, through ReadString. A non-empty
            // SoftwareType selects the section-list overload, and none of the flat keys below are
            // read. An empty SoftwareType falls through to the per-key reading that follows.
            if (new INIClass(filePath).ReadString("SoftwarePara", "SoftwareType") != "")
                return LoadParam(filePath, new List<string> { "ProjectInfo", "ProjectCoord", "BoatContour", "DeviceSpeed", "DeviceSounder", "DevicePRH", "DevicePRH_2", "DeviceSirius", "DevicePPS", "SurveyLineNameConfig", "MapParam", "DeviceRecord", "PlaceholderSection1", "PlaceholderSection2", "PlaceholderSection3", "PlaceholderSection4", "PlaceholderSection5" });
            // From here on the file is read key by key through IniReadValue. Keys are matched by
            // their exact text, so the spellings used below are what the file must contain.
            INIClass iNIClass = new INIClass(filePath);
            string section = "CamcraParam";
            // Plain text settings such as the DVR address, project fields, dam name and contour
            // name are stored immediately with no conversion, so they cannot fail. An empty value
            // simply replaces the current one.
            CamcraParam.DVRIPAddress = iNIClass.IniReadValue(section, "DVRIPAddress");
            // The DVR port, user name and password are only held here. They are applied near the
            // end of the method, after all device settings.
            string dVRPortNumber = iNIClass.IniReadValue(section, "DVRPortNumber");
            string dVRUserName = iNIClass.IniReadValue(section, "DVRUserName");
            string dVRPassword = iNIClass.IniReadValue(section, "DVRPassword");
            string section2 = "ProjectInfo";
            ProjectInfo.ProjectName = iNIClass.IniReadValue(section2, "ProjectName");
            ProjectInfo.ProjectNumber = iNIClass.IniReadValue(section2, "ProjectNumber");
            ProjectInfo.ClientName = iNIClass.IniReadValue(section2, "ClientName");
            ProjectInfo.ProjectTask = iNIClass.IniReadValue(section2, "ProjectTask");
            string section3 = "ProjectCoord";
            ProjectCoord.DamName = iNIClass.IniReadValue(section3, "DamName");
            // TruckPos is a comma-separated X,Y,H triple. It is split and converted further down.
            string truckPos = iNIClass.IniReadValue(section3, "TruckPos");
            string section4 = "BoatShape";
            this.BoatShape.ContourName = iNIClass.IniReadValue(section4, "ContourName");
            // Size holds width then length, separated by a comma. Draft and AntennaHeight are
            // single numbers.
            string boatSize = iNIClass.IniReadValue(section4, "Size");
            string draft = iNIClass.IniReadValue(section4, "Draft");
            string antennaHeight = iNIClass.IniReadValue(section4, "AntennaHeight");
            string section5 = "Device_PositionParam";
            // HeadingOffset carries three comma-separated values: heading, pitch and roll offsets,
            // in that order.
            string offsets = iNIClass.IniReadValue(section5, "HeadingOffset");
            // GpsPos has two parts (X,Y). TransducerPos and PRHPos each have three (X,Y,H).
            string gpsPos = iNIClass.IniReadValue(section5, "GpsPos");
            string transducerPos = iNIClass.IniReadValue(section5, "TransducerPos");
            string prhPos = iNIClass.IniReadValue(section5, "PRHPos");
            string section6 = "DeviceSettings";
            // Each serial device below is described by the same group of keys: type, format, port,
            // baud rate, parity, handshake, data bits, stop bits, RTS and DTR. Only the key prefix
            // and the target object differ.
            string isIntegratedDevice = iNIClass.IniReadValue(section6, "IsIntegratedDevice");
            string integratedDeviceType = iNIClass.IniReadValue(section6, "IntegratedDeviceType");
            string integratedDeviceFormat = iNIClass.IniReadValue(section6, "IntegratedDeviceFormat");
            string integratedDevicePortName = iNIClass.IniReadValue(section6, "IntegratedDevicePortName");
            string integratedDeviceBaudRate = iNIClass.IniReadValue(section6, "IntegratedDeviceBaudRate");
            string integratedDeviceParity = iNIClass.IniReadValue(section6, "IntegratedDeviceParity");
            string integratedDeviceHandshake = iNIClass.IniReadValue(section6, "IntegratedDeviceHandshake");
            string integratedDeviceDataBits = iNIClass.IniReadValue(section6, "IntegratedDeviceDataBits");
            string integratedDeviceStopBits = iNIClass.IniReadValue(section6, "IntegratedDeviceStopBits");
            string integratedDeviceRtsEnable = iNIClass.IniReadValue(section6, "IntegratedDeviceRTSEnable");
            // The DTR keys are spelled "DTRnable" for every device. That text is what gets looked
            // up.
            string integratedDeviceDtrEnable = iNIClass.IniReadValue(section6, "IntegratedDeviceDTRnable");
            string gpsDeviceType = iNIClass.IniReadValue(section6, "GPSDeviceType");
            string gpsFormat = iNIClass.IniReadValue(section6, "GPSFormat");
            string gpsPortName = iNIClass.IniReadValue(section6, "GPSPortName");
            string gpsBaudRate = iNIClass.IniReadValue(section6, "GPSBaudRate");
            string gpsParity = iNIClass.IniReadValue(section6, "GPSParity");
            string gpsHandshake = iNIClass.IniReadValue(section6, "GPSHandshake");
            string gpsDataBits = iNIClass.IniReadValue(section6, "GPSDataBits");
            string gpsStopBits = iNIClass.IniReadValue(section6, "GPSStopBits");
            string gpsRtsEnable = iNIClass.IniReadValue(section6, "GPSRTSEnable");
            string gpsDtrEnable = iNIClass.IniReadValue(section6, "GPSDTRnable");
            string prhDeviceType = iNIClass.IniReadValue(section6, "PRHDeviceType");
            string prhFormat = iNIClass.IniReadValue(section6, "PRHFormat");
            string prhPortName = iNIClass.IniReadValue(section6, "PRHPortName");
            string prhBaudRate = iNIClass.IniReadValue(section6, "PRHBaudRate");
            string prhParity = iNIClass.IniReadValue(section6, "PRHParity");
            string prhHandshake = iNIClass.IniReadValue(section6, "PRHHandshake");
            string prhDataBits = iNIClass.IniReadValue(section6, "PRHDataBits");
            string prhStopBits = iNIClass.IniReadValue(section6, "PRHStopBits");
            string prhRtsEnable = iNIClass.IniReadValue(section6, "PRHRTSEnable");
            string prhDtrEnable = iNIClass.IniReadValue(section6, "PRHDTRnable");
            // PRHHighE exists only for the first PRH device. PRH2 has no HighE key.
            string prhHighE = iNIClass.IniReadValue(section6, "PRHHighE");
            string prh2DeviceType = iNIClass.IniReadValue(section6, "PRH2DeviceType");
            string prh2Format = iNIClass.IniReadValue(section6, "PRH2Format");
            string prh2PortName = iNIClass.IniReadValue(section6, "PRH2PortName");
            string prh2BaudRate = iNIClass.IniReadValue(section6, "PRH2BaudRate");
            string prh2Parity = iNIClass.IniReadValue(section6, "PRH2Parity");
            string prh2Handshake = iNIClass.IniReadValue(section6, "PRH2Handshake");
            string prh2DataBits = iNIClass.IniReadValue(section6, "PRH2DataBits");
            string prh2StopBits = iNIClass.IniReadValue(section6, "PRH2StopBits");
            string prh2RtsEnable = iNIClass.IniReadValue(section6, "PRH2RTSEnable");
            string prh2DtrEnable = iNIClass.IniReadValue(section6, "PRH2DTRnable");
            string sounderDeviceType = iNIClass.IniReadValue(section6, "SounderDeviceType");
            string sounderFormat = iNIClass.IniReadValue(section6, "SounderFormat");
            string sounderPortName = iNIClass.IniReadValue(section6, "SounderPortName");
            string sounderBaudRate = iNIClass.IniReadValue(section6, "SounderBaudRate");
            string sounderParity = iNIClass.IniReadValue(section6, "SounderParity");
            string sounderHandshake = iNIClass.IniReadValue(section6, "SounderHandshake");
            string sounderDataBits = iNIClass.IniReadValue(section6, "SounderDataBits");
            string sounderStopBits = iNIClass.IniReadValue(section6, "SounderStopBits");
            string sounderRtsEnable = iNIClass.IniReadValue(section6, "SounderRTSEnable");
            string sounderDtrEnable = iNIClass.IniReadValue(section6, "SounderDTRnable");
            // SounderMarkOrder is kept as raw text and assigned unconverted to
            // DeviceSounder.MarkOrder.
            string sounderMarkOrder = iNIClass.IniReadValue(section6, "SounderMarkOrder");
            // The attitude, heading and GNSS sections add a communication type plus local and
            // remote IP/port pairs to the usual serial keys.
            string section7 = "AttitudeNetSettings";
            string attitudeDeviceType = iNIClass.IniReadValue(section7, "AttitudeDeviceType");
            string attitudeFormat = iNIClass.IniReadValue(section7, "AttitudeFormat");
            string attitudePortName = iNIClass.IniReadValue(section7, "AttitudePortName");
            string attitudeBaudRate = iNIClass.IniReadValue(section7, "AttitudeBaudRate");
            string attitudeParity = iNIClass.IniReadValue(section7, "AttitudeParity");
            string attitudeHandshake = iNIClass.IniReadValue(section7, "AttitudeHandshake");
            string attitudeDataBits = iNIClass.IniReadValue(section7, "AttitudeDataBits");
            string attitudeStopBits = iNIClass.IniReadValue(section7, "AttitudeStopBits");
            string attitudeRtsEnable = iNIClass.IniReadValue(section7, "AttitudeRTSEnable");
            string attitudeDtrEnable = iNIClass.IniReadValue(section7, "AttitudeDTRnable");
            string attitudeHighE = iNIClass.IniReadValue(section7, "AttitudeHighE");
            string attitudeCommType = iNIClass.IniReadValue(section7, "AttitudeCommType");
            string attitudeLocalIP = iNIClass.IniReadValue(section7, "AttitudelocalIP");
            string attitudeLocalPort = iNIClass.IniReadValue(section7, "AttitudelocalPort");
            string attitudeRemoteIP = iNIClass.IniReadValue(section7, "AttituderemoteIP");
            string attitudeRemotePort = iNIClass.IniReadValue(section7, "AttituderemotePort");
            string section8 = "HeadingNetSettings";
            string headingDeviceType = iNIClass.IniReadValue(section8, "HeadingDeviceType");
            string headingFormat = iNIClass.IniReadValue(section8, "HeadingFormat");
            string headingPortName = iNIClass.IniReadValue(section8, "HeadingPortName");
            string headingBaudRate = iNIClass.IniReadValue(section8, "HeadingBaudRate");
            string headingParity = iNIClass.IniReadValue(section8, "HeadingParity");
            string headingHandshake = iNIClass.IniReadValue(section8, "HeadingHandshake");
            string headingDataBits = iNIClass.IniReadValue(section8, "HeadingDataBits");
            string headingStopBits = iNIClass.IniReadValue(section8, "HeadingStopBits");
            string headingRtsEnable = iNIClass.IniReadValue(section8, "HeadingRTSEnable");
            string headingDtrEnable = iNIClass.IniReadValue(section8, "HeadingDTRnable");
            string headingHighE = iNIClass.IniReadValue(section8, "HeadingHighE");
            string headingCommType = iNIClass.IniReadValue(section8, "HeadingCommType");
            string headingLocalIP = iNIClass.IniReadValue(section8, "HeadinglocalIP");
            string headingLocalPort = iNIClass.IniReadValue(section8, "HeadinglocalPort");
            string headingRemoteIP = iNIClass.IniReadValue(section8, "HeadingremoteIP");
            string headingRemotePort = iNIClass.IniReadValue(section8, "HeadingremotePort");
            // The PPS section holds only two port names and two baud rates, for the PPS and ZDA
            // inputs.
            string section9 = "PPS";
            string ppsPort = iNIClass.IniReadValue(section9, "PPSPort");
            string ppsBaudRate = iNIClass.IniReadValue(section9, "PPSBaudRate");
            string zdaPort = iNIClass.IniReadValue(section9, "ZDAPort");
            string zdaBaudRate = iNIClass.IniReadValue(section9, "ZDABaudRate");
            string section10 = "GNSSSettings";
            string gnssDeviceType = iNIClass.IniReadValue(section10, "GNSSDeviceType");
            string gnssFormat = iNIClass.IniReadValue(section10, "GNSSFormat");
            string gnssPortName = iNIClass.IniReadValue(section10, "GNSSPortName");
            string gnssBaudRate = iNIClass.IniReadValue(section10, "GNSSBaudRate");
            string gnssParity = iNIClass.IniReadValue(section10, "GNSSParity");
            string gnssHandshake = iNIClass.IniReadValue(section10, "GNSSHandshake");
            string gnssDataBits = iNIClass.IniReadValue(section10, "GNSSDataBits");
            string gnssStopBits = iNIClass.IniReadValue(section10, "GNSSStopBits");
            string gnssRtsEnable = iNIClass.IniReadValue(section10, "GNSSRTSEnable");
            string gnssDtrEnable = iNIClass.IniReadValue(section10, "GNSSDTRnable");
            string gnssCommType = iNIClass.IniReadValue(section10, "GNSSCommType");
            string gnssLocalIP = iNIClass.IniReadValue(section10, "GNSSlocalIP");
            string gnssLocalPort = iNIClass.IniReadValue(section10, "GNSSlocalPort");
            string gnssRemoteIP = iNIClass.IniReadValue(section10, "GNSSremoteIP");
            string gnssRemotePort = iNIClass.IniReadValue(section10, "GNSSremotePort");
            string section11 = "RecordParam";
            // RecordLimit and IsReturnMarkData are two of the few values that get an explicit
            // fallback when conversion fails.
            string limitValue = iNIClass.IniReadValue(section11, "RecordLimit");
            string timeInterval = iNIClass.IniReadValue(section11, "TimeInterval");
            string markInterval = iNIClass.IniReadValue(section11, "MarkInterval");
            string distanceInterval = iNIClass.IniReadValue(section11, "DistanceInterval");
            string markTimeValue = iNIClass.IniReadValue(section11, "MarkTimeInterval");
            string markDistanceValue = iNIClass.IniReadValue(section11, "MarkDistanceInterval");
            string isReturnMarkData = iNIClass.IniReadValue(section11, "IsReturnMarkData");
            string section12 = "SurveyLineNameConfig";
            string head = iNIClass.IniReadValue(section12, "Head");
            string useCode = iNIClass.IniReadValue(section12, "UseCode");
            string useHead = iNIClass.IniReadValue(section12, "UseHead");
            string useTime = iNIClass.IniReadValue(section12, "UseTime");
            string code = iNIClass.IniReadValue(section12, "Code");
            string increase = iNIClass.IniReadValue(section12, "Increase");
            string sectionMap = "MapFile";
            // Map files are stored under numbered keys SoundingDataFile1, SoundingDataFile2 and so
            // on. At most 999 are read.
            List<string> list = new List<string>();
            for (int i = 1; i < 1000; i++)
            {
                string e = iNIClass.IniReadValue(sectionMap, "SoundingDataFile" + i.ToString());
                // Reading stops at the first empty or missing number. With keys 1, 2 and 4
                // present, only files 1 and 2 are loaded and 4 is never reached.
                if (string.IsNullOrEmpty(e)) break;
                list.Add(e);
            }
            // FilesName is always replaced. A file without map entries leaves it as an empty
            // array, not the previous list.
            MapParam.FilesName = list.ToArray();
            try
            {
                // Convert.ToBoolean(string) accepts only "True" or "False" (case-insensitive,
                // surrounding spaces allowed) and returns false for null. Text such as "1" or ""
                // throws here, is swallowed, and leaves the flag as it was.
                IsIntegratedDeviece = global::System.Convert.ToBoolean(isIntegratedDevice);
            }
            catch (Exception)
            {
            }
            try
            {
                // The integer is cast to the enum without validation, so a number like 99 is
                // stored even if IntegratedDeviceType defines no such member.
                DeviceIntegrated.DeviceType = (IntegratedDeviceType)global::System.Convert.ToInt32(integratedDeviceType);
            }
            catch (Exception)
            {
            }
            // Format and port names are assigned without checks, so an empty string in the file
            // clears them.
            DeviceIntegrated.FormatName = integratedDeviceFormat;
            DeviceIntegrated.PortName = integratedDevicePortName;
            try
            {
                DeviceIntegrated.BaudRate = global::System.Convert.ToInt32(integratedDeviceBaudRate);
            }
            catch (Exception)
            {
            }
            try
            {
                // Enum.Parse accepts a member name (case-sensitive) or a numeric string, so "Even"
                // and "2" both work. Null or empty text throws, and the old parity is kept.
                DeviceIntegrated.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), integratedDeviceParity);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceIntegrated.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), integratedDeviceHandshake);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceIntegrated.Settings.DataBits = global::System.Convert.ToInt32(integratedDeviceDataBits);
            }
            catch (Exception)
            {
            }
            try
            {
                // No StopBits.None correction is applied for the integrated device, PRH, PRH2 or
                // sounder settings. Only GPS, attitude, heading and GNSS get one.
                DeviceIntegrated.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), integratedDeviceStopBits);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceIntegrated.Settings.RtsEnable = global::System.Convert.ToBoolean(integratedDeviceRtsEnable);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceIntegrated.Settings.DtrEnable = global::System.Convert.ToBoolean(integratedDeviceDtrEnable);
            }
            catch (Exception)
            {
            }
            try
            {
                // GPS DeviceType is a plain int, so any integer in the file is accepted as is.
                DeviceGPS.DeviceType = global::System.Convert.ToInt32(gpsDeviceType);
            }
            catch (Exception)
            {
            }
            DeviceGPS.FormatName = gpsFormat;
            DeviceGPS.PortName = gpsPortName;
            try
            {
                DeviceGPS.BaudRate = global::System.Convert.ToInt32(gpsBaudRate);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceGPS.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), gpsParity);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceGPS.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), gpsHandshake);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceGPS.Settings.DataBits = global::System.Convert.ToInt32(gpsDataBits);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceGPS.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), gpsStopBits);
            }
            catch (Exception)
            {
            }
            // This check runs after the parse attempt, so it also catches a None that was already
            // stored before loading. The value becomes StopBits.One, because
            // System.IO.Ports.SerialPort does not accept None.
            if (DeviceGPS.Settings.StopBits == StopBits.None)
            {
                DeviceGPS.Settings.StopBits = StopBits.One;
            }
            try
            {
                DeviceGPS.Settings.RtsEnable = global::System.Convert.ToBoolean(gpsRtsEnable);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceGPS.Settings.DtrEnable = global::System.Convert.ToBoolean(gpsDtrEnable);
            }
            catch (Exception)
            {
            }
            try
            {
                // The PRH type goes through Convert.ToByte, so only 0–255 is accepted. For
                // example, "300" throws OverflowException and the previous type remains.
                DevicePRH.DeviceType = (PRHMessageType)global::System.Convert.ToByte(prhDeviceType);
            }
            catch (Exception)
            {
            }
            DevicePRH.FormatName = prhFormat;
            DevicePRH.PortName = prhPortName;
            try
            {
                DevicePRH.BaudRate = global::System.Convert.ToInt32(prhBaudRate);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), prhParity);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), prhHandshake);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH.Settings.DataBits = global::System.Convert.ToInt32(prhDataBits);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), prhStopBits);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH.Settings.RtsEnable = global::System.Convert.ToBoolean(prhRtsEnable);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH.Settings.DtrEnable = global::System.Convert.ToBoolean(prhDtrEnable);
            }
            catch (Exception)
            {
            }
            try
            {
                // A bad PRHHighE leaves DevicePRH.HighE at its earlier value. The attitude and
                // heading HighE instead fall back to 0.0.
                DevicePRH.HighE = QUADATIAUtility.ConvertFromString(prhHighE);
            }
            catch (Exception)
            {
            }
            try
            {
                // PRH2 repeats the PRH sequence through DtrEnable but has no HighE step.
                DevicePRH2.DeviceType = (PRHMessageType)global::System.Convert.ToByte(prh2DeviceType);
            }
            catch (Exception)
            {
            }
            DevicePRH2.FormatName = prh2Format;
            DevicePRH2.PortName = prh2PortName;
            try
            {
                DevicePRH2.BaudRate = global::System.Convert.ToInt32(prh2BaudRate);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH2.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), prh2Parity);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH2.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), prh2Handshake);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH2.Settings.DataBits = global::System.Convert.ToInt32(prh2DataBits);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH2.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), prh2StopBits);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH2.Settings.RtsEnable = global::System.Convert.ToBoolean(prh2RtsEnable);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH2.Settings.DtrEnable = global::System.Convert.ToBoolean(prh2DtrEnable);
            }
            catch (Exception)
            {
            }
            try
            {
                // The sounder type is read as an int and cast to SounderMessageType, with no check
                // that the number is a defined member.
                DeviceSounder.DeviceType = (SounderMessageType)global::System.Convert.ToInt32(sounderDeviceType);
            }
            catch (Exception)
            {
            }
            DeviceSounder.FormatName = sounderFormat;
            DeviceSounder.PortName = sounderPortName;
            try
            {
                DeviceSounder.BaudRate = global::System.Convert.ToInt32(sounderBaudRate);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceSounder.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), sounderParity);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceSounder.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), sounderHandshake);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceSounder.Settings.DataBits = global::System.Convert.ToInt32(sounderDataBits);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceSounder.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), sounderStopBits);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceSounder.Settings.RtsEnable = global::System.Convert.ToBoolean(sounderRtsEnable);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceSounder.Settings.DtrEnable = global::System.Convert.ToBoolean(sounderDtrEnable);
            }
            catch (Exception)
            {
            }
            // MarkOrder is assigned as raw text, including empty text.
            DeviceSounder.MarkOrder = sounderMarkOrder;
            try
            {
                // Unlike the PRH and heading types, the attitude type goes through Enum.Parse. The
                // file may therefore name the member or give its number.
                DeviceAttitudeNet.AttitudeDeviceType = (AttitudeMessageType)Enum.Parse(typeof(AttitudeMessageType), attitudeDeviceType);
            }
            catch (Exception)
            {
            }
            DeviceAttitudeNet.AttitudeFormatName = attitudeFormat;
            DeviceAttitudeNet.PortName = attitudePortName;
            try
            {
                DeviceAttitudeNet.BaudRate = global::System.Convert.ToInt32(attitudeBaudRate);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceAttitudeNet.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), attitudeParity);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceAttitudeNet.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), attitudeHandshake);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceAttitudeNet.Settings.DataBits = global::System.Convert.ToInt32(attitudeDataBits);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceAttitudeNet.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), attitudeStopBits);
            }
            catch (Exception)
            {
            }
            // The same None-to-One stop-bit correction as for GPS.
            if (DeviceAttitudeNet.Settings.StopBits == StopBits.None)
            {
                DeviceAttitudeNet.Settings.StopBits = StopBits.One;
            }
            try
            {
                DeviceAttitudeNet.Settings.RtsEnable = global::System.Convert.ToBoolean(attitudeRtsEnable);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceAttitudeNet.Settings.DtrEnable = global::System.Convert.ToBoolean(attitudeDtrEnable);
            }
            catch (Exception)
            {
            }
            try
            {
                // CommType is parsed by name or number into QuadatiaCommunication. A failed parse
                // keeps the current mode, so the IP and port fields below may then apply to a mode
                // they were not written for.
                DeviceAttitudeNet.CommType = (QuadatiaCommunication)Enum.Parse(typeof(QuadatiaCommunication), attitudeCommType);
            }
            catch (Exception)
            {
            }
            try
            {
                // IPAddress.Parse throws on null or malformed text, for example "192.168.1". The
                // old address is then kept.
                DeviceAttitudeNet.localIPAddress = IPAddress.Parse(attitudeLocalIP);
            }
            catch (Exception)
            {
            }
            try
            {
                // Ports are converted with no range check, so a value such as 70000 is stored as
                // is.
                DeviceAttitudeNet.localPort = global::System.Convert.ToInt32(attitudeLocalPort);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceAttitudeNet.remoteIPAddress = IPAddress.Parse(attitudeRemoteIP);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceAttitudeNet.remotePort = global::System.Convert.ToInt32(attitudeRemotePort);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceAttitudeNet.HighE = QUADATIAUtility.ConvertFromString(attitudeHighE);
            }
            catch (Exception)
            {
                // A missing or bad attitude HighE resets the value to 0.0 instead of keeping the
                // earlier one.
                DeviceAttitudeNet.HighE = 0.0;
            }
            try
            {
                // The heading device applies its network settings first, then its serial settings.
                // Each step is independent, so the order does not change the outcome.
                DeviceHeadingNet.CommType = (QuadatiaCommunication)Enum.Parse(typeof(QuadatiaCommunication), headingCommType);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceHeadingNet.localIPAddress = IPAddress.Parse(headingLocalIP);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceHeadingNet.localPort = global::System.Convert.ToInt32(headingLocalPort);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceHeadingNet.remoteIPAddress = IPAddress.Parse(headingRemoteIP);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceHeadingNet.remotePort = global::System.Convert.ToInt32(headingRemotePort);
            }
            catch (Exception)
            {
            }
            try
            {
                // Heading type goes through Convert.ToByte like the PRH type, accepting only
                // 0–255.
                DeviceHeadingNet.HeadingDeviceType = (HeadingMessageType)global::System.Convert.ToByte(headingDeviceType);
            }
            catch (Exception)
            {
            }
            DeviceHeadingNet.HeadingFormatName = headingFormat;
            DeviceHeadingNet.PortName = headingPortName;
            try
            {
                DeviceHeadingNet.BaudRate = global::System.Convert.ToInt32(headingBaudRate);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceHeadingNet.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), headingParity);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceHeadingNet.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), headingHandshake);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceHeadingNet.Settings.DataBits = global::System.Convert.ToInt32(headingDataBits);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceHeadingNet.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), headingStopBits);
            }
            catch (Exception)
            {
            }
            // The same None-to-One stop-bit correction as for GPS and attitude.
            if (DeviceHeadingNet.Settings.StopBits == StopBits.None)
            {
                DeviceHeadingNet.Settings.StopBits = StopBits.One;
            }
            try
            {
                DeviceHeadingNet.Settings.RtsEnable = global::System.Convert.ToBoolean(headingRtsEnable);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceHeadingNet.Settings.DtrEnable = global::System.Convert.ToBoolean(headingDtrEnable);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceHeadingNet.HighE = QUADATIAUtility.ConvertFromString(headingHighE);
            }
            catch (Exception)
            {
                // As with attitude, a failed heading HighE becomes 0.0.
                DeviceHeadingNet.HighE = 0.0;
            }
            // PPS and ZDA port names are stored raw. Their baud rates are kept unchanged if they
            // are not integers.
            DevicePPS.PPSPort = ppsPort;
            try
            {
                DevicePPS.PPSBaudRate = global::System.Convert.ToInt32(ppsBaudRate);
            }
            catch (Exception)
            {
            }
            DevicePPS.ZDAPort = zdaPort;
            try
            {
                DevicePPS.ZDABaudRate = global::System.Convert.ToInt32(zdaBaudRate);
            }
            catch (Exception)
            {
            }
            try
            {
                // GNSS takes both serial and network settings, like attitude. Its device type is a
                // plain int, as with GPS.
                DeviceParasGNSS.DeviceType = global::System.Convert.ToInt32(gnssDeviceType);
            }
            catch (Exception)
            {
            }
            DeviceParasGNSS.FormatName = gnssFormat;
            DeviceParasGNSS.PortName = gnssPortName;
            try
            {
                DeviceParasGNSS.BaudRate = global::System.Convert.ToInt32(gnssBaudRate);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), gnssParity);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), gnssHandshake);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.Settings.DataBits = global::System.Convert.ToInt32(gnssDataBits);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), gnssStopBits);
            }
            catch (Exception)
            {
            }
            // The same None-to-One stop-bit correction.
            if (DeviceParasGNSS.Settings.StopBits == StopBits.None)
            {
                DeviceParasGNSS.Settings.StopBits = StopBits.One;
            }
            try
            {
                DeviceParasGNSS.Settings.RtsEnable = global::System.Convert.ToBoolean(gnssRtsEnable);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.Settings.DtrEnable = global::System.Convert.ToBoolean(gnssDtrEnable);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.CommType = (QuadatiaCommunication)Enum.Parse(typeof(QuadatiaCommunication), gnssCommType);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.localIPAddress = IPAddress.Parse(gnssLocalIP);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.localPort = global::System.Convert.ToInt32(gnssLocalPort);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.remoteIPAddress = IPAddress.Parse(gnssRemoteIP);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.remotePort = global::System.Convert.ToInt32(gnssRemotePort);
            }
            catch (Exception)
            {
            }
            try
            {
                // MarkInterval is parsed by name or number. A failure leaves the current interval
                // mode.
                RecordParam.Interval = (MarkInterval)Enum.Parse(typeof(MarkInterval), markInterval);
            }
            catch (Exception)
            {
            }
            try
            {
                // The time and distance intervals go through QUADATIAUtility.ConvertFromString.
                // The mark intervals below are plain integers, so "2.5" fails there and keeps the
                // old value.
                RecordParam.TimeInterval = QUADATIAUtility.ConvertFromString(timeInterval);
            }
            catch (Exception)
            {
            }
            try
            {
                RecordParam.DistanceInterval = QUADATIAUtility.ConvertFromString(distanceInterval);
            }
            catch (Exception)
            {
            }
            try
            {
                RecordParam.MarkTimeInterval = global::System.Convert.ToInt32(markTimeValue);
            }
            catch (Exception)
            {
            }
            try
            {
                RecordParam.MarkDistanceInterval = global::System.Convert.ToInt32(markDistanceValue);
            }
            catch (Exception)
            {
            }
            try
            {
                RecordParam.Limit = (RecordLimit)Enum.Parse(typeof(RecordLimit), limitValue);
            }
            catch (Exception)
            {
                // An unreadable RecordLimit falls back to RecordLimit.RTK rather than keeping the
                // previous limit.
                RecordParam.Limit = RecordLimit.RTK;
            }
            try
            {
                RecordParam.IsReturnMarkData = global::System.Convert.ToBoolean(isReturnMarkData);
            }
            catch (Exception)
            {
                // An unreadable IsReturnMarkData, including an empty string, defaults to true.
                RecordParam.IsReturnMarkData = true;
            }
            // Only the empty string is skipped, so an empty Head keeps the current prefix. Any
            // other value returned by the reader is assigned.
            if (head != "")
            {
                SurveyLineNameConfig.Head = head;
            }
            try
            {
                SurveyLineNameConfig.UseCode = global::System.Convert.ToBoolean(useCode);
            }
            catch (Exception)
            {
            }
            try
            {
                SurveyLineNameConfig.UseHead = global::System.Convert.ToBoolean(useHead);
            }
            catch (Exception)
            {
            }
            try
            {
                SurveyLineNameConfig.UseTime = global::System.Convert.ToBoolean(useTime);
            }
            catch (Exception)
            {
            }
            try
            {
                // Code and Increase are integers. Text like "A1" throws and leaves the current
                // value.
                SurveyLineNameConfig.Code = global::System.Convert.ToInt32(code);
            }
            catch (Exception)
            {
            }
            try
            {
                SurveyLineNameConfig.Increase = global::System.Convert.ToInt32(increase);
            }
            catch (Exception)
            {
            }
            try
            {
                // The int is narrowed to short without overflow checking. For example, "40000"
                // becomes -25536 (40000 − 65536), while "abc" lands in the catch below.
                CamcraParam.DVRPortNumber = (short)global::System.Convert.ToInt32(dVRPortNumber);
            }
            catch (Exception)
            {
                // A failed port conversion sets the port to 0, whereas the user name and password
                // below are always copied.
                CamcraParam.DVRPortNumber = 0;
            }
            CamcraParam.DVRUserName = dVRUserName;
            CamcraParam.DVRPassword = dVRPassword;
            try
            {
                // Parts are converted left to right inside one try. With "12.5,3", TruckX = 12.5
                // and TruckY = 3, then index 2 throws, so TruckH keeps its old value while X and Y
                // are already updated. Parts beyond the third are ignored.
                string[] truckValues = truckPos.Split(',');
                ProjectCoord.TruckX = QUADATIAUtility.ConvertFromString(truckValues[0]);
                ProjectCoord.TruckY = QUADATIAUtility.ConvertFromString(truckValues[1]);
                ProjectCoord.TruckH = QUADATIAUtility.ConvertFromString(truckValues[2]);
            }
            catch (Exception)
            {
            }
            try
            {
                // Width comes from the first part and Length from the second. A single value sets
                // Width only, then the missing index throws.
                string[] size = boatSize.Split(',');
                this.BoatShape.Width = QUADATIAUtility.ConvertFromString(size[0]);
                this.BoatShape.Length = QUADATIAUtility.ConvertFromString(size[1]);
            }
            catch (Exception)
            {
            }
            try
            {
                // Draft and AntennaHeight are converted separately, so one bad value does not
                // block the other.
                this.BoatShape.Draft = QUADATIAUtility.ConvertFromString(draft);
            }
            catch (Exception)
            {
            }
            try
            {
                this.BoatShape.AntennaHeight = QUADATIAUtility.ConvertFromString(antennaHeight);
            }
            catch (Exception)
            {
            }
            try
            {
                // The offsets are narrowed to float, losing precision beyond about seven
                // significant digits. Missing parts stop the sequence partway, as with TruckPos.
                string[] offsetValues = offsets.Split(',');
                DevicePositionParam.HeadingOffset = (float)QUADATIAUtility.ConvertFromString(offsetValues[0]);
                DevicePositionParam.PitchOffset = (float)QUADATIAUtility.ConvertFromString(offsetValues[1]);
                DevicePositionParam.RollOffset = (float)QUADATIAUtility.ConvertFromString(offsetValues[2]);
            }
            catch (Exception)
            {
            }
            try
            {
                // GpsPos supplies only X and Y. Any third part is ignored.
                string[] gpsValues = gpsPos.Split(',');
                DevicePositionParam.GpsPosX = (float)QUADATIAUtility.ConvertFromString(gpsValues[0]);
                DevicePositionParam.GpsPosY = (float)QUADATIAUtility.ConvertFromString(gpsValues[1]);
            }
            catch (Exception)
            {
            }
            try
            {
                // Transducer X, Y and H are filled in order. A two-part entry sets X and Y, then
                // the index error leaves H unchanged.
                string[] transducerValues = transducerPos.Split(',');
                DevicePositionParam.TransducerPosX = (float)QUADATIAUtility.ConvertFromString(transducerValues[0]);
                DevicePositionParam.TransducerPosY = (float)QUADATIAUtility.ConvertFromString(transducerValues[1]);
                DevicePositionParam.TransducerPosH = (float)QUADATIAUtility.ConvertFromString(transducerValues[2]);
            }
            catch (Exception)
            {
            }
            try
            {
                // PRH position works like the transducer position: three float parts, and a short
                // list keeps the unfilled trailing values.
                string[] prhValues = prhPos.Split(',');
                DevicePositionParam.PRHPosX = (float)QUADATIAUtility.ConvertFromString(prhValues[0]);
                DevicePositionParam.PRHPosY = (float)QUADATIAUtility.ConvertFromString(prhValues[1]);
                DevicePositionParam.PRHPosH = (float)QUADATIAUtility.ConvertFromString(prhValues[2]);
            }
            catch (Exception)
            {
            }
            // True here is returned whatever happened in the swallowed conversions above.
            return true;
        }
    }
}
