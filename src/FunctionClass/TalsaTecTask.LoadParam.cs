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
        public virtual bool LoadParam(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return false;
            }
            if (new INIClass(filePath).ReadString("SoftwarePara", "SoftwareType") != "")
                return LoadParam(filePath, new List<string> { "ProjectInfo", "ProjectCoord", "BoatContour", "DeviceSpeed", "DeviceSounder", "DevicePRH", "DevicePRH_2", "DeviceSirius", "DevicePPS", "SurveyLineNameConfig", "MapParam", "DeviceRecord", "PlaceholderSection1", "PlaceholderSection2", "PlaceholderSection3", "PlaceholderSection4", "PlaceholderSection5" });
            INIClass iNIClass = new INIClass(filePath);
            string section = "CamcraParam";
            CamcraParam.DVRIPAddress = iNIClass.IniReadValue(section, "DVRIPAddress");
            string val2 = iNIClass.IniReadValue(section, "DVRPortNumber");
            string dVRUserName = iNIClass.IniReadValue(section, "DVRUserName");
            string dVRPassword = iNIClass.IniReadValue(section, "DVRPassword");
            string section2 = "ProjectInfo";
            ProjectInfo.ProjectName = iNIClass.IniReadValue(section2, "ProjectName");
            ProjectInfo.ProjectNumber = iNIClass.IniReadValue(section2, "ProjectNumber");
            ProjectInfo.ClientName = iNIClass.IniReadValue(section2, "ClientName");
            ProjectInfo.ProjectTask = iNIClass.IniReadValue(section2, "ProjectTask");
            string section3 = "ProjectCoord";
            ProjectCoord.DamName = iNIClass.IniReadValue(section3, "DamName");
            string value4 = iNIClass.IniReadValue(section3, "TruckPos");
            string section4 = "BoatShape";
            this.BoatShape.ContourName = iNIClass.IniReadValue(section4, "ContourName");
            string val3 = iNIClass.IniReadValue(section4, "Size");
            string value2 = iNIClass.IniReadValue(section4, "Draft");
            string value3 = iNIClass.IniReadValue(section4, "AntennaHeight");
            string section5 = "Device_PositionParam";
            string value5 = iNIClass.IniReadValue(section5, "HeadingOffset");
            string value8 = iNIClass.IniReadValue(section5, "GpsPos");
            string value9 = iNIClass.IniReadValue(section5, "TransducerPos");
            string value10 = iNIClass.IniReadValue(section5, "PRHPos");
            string section6 = "DeviceSettings";
            string value11 = iNIClass.IniReadValue(section6, "IsIntegratedDevice");
            string value12 = iNIClass.IniReadValue(section6, "IntegratedDeviceType");
            string val5 = iNIClass.IniReadValue(section6, "IntegratedDeviceFormat");
            string value13 = iNIClass.IniReadValue(section6, "IntegratedDevicePortName");
            string value14 = iNIClass.IniReadValue(section6, "IntegratedDeviceBaudRate");
            string value15 = iNIClass.IniReadValue(section6, "IntegratedDeviceParity");
            string value16 = iNIClass.IniReadValue(section6, "IntegratedDeviceHandshake");
            string value17 = iNIClass.IniReadValue(section6, "IntegratedDeviceDataBits");
            string value18 = iNIClass.IniReadValue(section6, "IntegratedDeviceStopBits");
            string value19 = iNIClass.IniReadValue(section6, "IntegratedDeviceRTSEnable");
            string value20 = iNIClass.IniReadValue(section6, "IntegratedDeviceDTRnable");
            string value21 = iNIClass.IniReadValue(section6, "GPSDeviceType");
            string val6 = iNIClass.IniReadValue(section6, "GPSFormat");
            string value22 = iNIClass.IniReadValue(section6, "GPSPortName");
            string value23 = iNIClass.IniReadValue(section6, "GPSBaudRate");
            string value24 = iNIClass.IniReadValue(section6, "GPSParity");
            string value25 = iNIClass.IniReadValue(section6, "GPSHandshake");
            string value26 = iNIClass.IniReadValue(section6, "GPSDataBits");
            string value27 = iNIClass.IniReadValue(section6, "GPSStopBits");
            string value28 = iNIClass.IniReadValue(section6, "GPSRTSEnable");
            string value29 = iNIClass.IniReadValue(section6, "GPSDTRnable");
            string value30 = iNIClass.IniReadValue(section6, "PRHDeviceType");
            string val7 = iNIClass.IniReadValue(section6, "PRHFormat");
            string value31 = iNIClass.IniReadValue(section6, "PRHPortName");
            string value32 = iNIClass.IniReadValue(section6, "PRHBaudRate");
            string value33 = iNIClass.IniReadValue(section6, "PRHParity");
            string value34 = iNIClass.IniReadValue(section6, "PRHHandshake");
            string value35 = iNIClass.IniReadValue(section6, "PRHDataBits");
            string value36 = iNIClass.IniReadValue(section6, "PRHStopBits");
            string value37 = iNIClass.IniReadValue(section6, "PRHRTSEnable");
            string value38 = iNIClass.IniReadValue(section6, "PRHDTRnable");
            string prhHighE = iNIClass.IniReadValue(section6, "PRHHighE");
            string value39 = iNIClass.IniReadValue(section6, "PRH2DeviceType");
            string val8 = iNIClass.IniReadValue(section6, "PRH2Format");
            string value40 = iNIClass.IniReadValue(section6, "PRH2PortName");
            string value41 = iNIClass.IniReadValue(section6, "PRH2BaudRate");
            string value42 = iNIClass.IniReadValue(section6, "PRH2Parity");
            string value43 = iNIClass.IniReadValue(section6, "PRH2Handshake");
            string value44 = iNIClass.IniReadValue(section6, "PRH2DataBits");
            string value45 = iNIClass.IniReadValue(section6, "PRH2StopBits");
            string value46 = iNIClass.IniReadValue(section6, "PRH2RTSEnable");
            string value47 = iNIClass.IniReadValue(section6, "PRH2DTRnable");
            string value49 = iNIClass.IniReadValue(section6, "SounderDeviceType");
            string val9 = iNIClass.IniReadValue(section6, "SounderFormat");
            string value50 = iNIClass.IniReadValue(section6, "SounderPortName");
            string value51 = iNIClass.IniReadValue(section6, "SounderBaudRate");
            string value52 = iNIClass.IniReadValue(section6, "SounderParity");
            string value53 = iNIClass.IniReadValue(section6, "SounderHandshake");
            string value54 = iNIClass.IniReadValue(section6, "SounderDataBits");
            string value55 = iNIClass.IniReadValue(section6, "SounderStopBits");
            string value56 = iNIClass.IniReadValue(section6, "SounderRTSEnable");
            string value57 = iNIClass.IniReadValue(section6, "SounderDTRnable");
            string value58 = iNIClass.IniReadValue(section6, "SounderMarkOrder");
            string section7 = "AttitudeNetSettings";
            string value59 = iNIClass.IniReadValue(section7, "AttitudeDeviceType");
            string val10 = iNIClass.IniReadValue(section7, "AttitudeFormat");
            string value60 = iNIClass.IniReadValue(section7, "AttitudePortName");
            string value61 = iNIClass.IniReadValue(section7, "AttitudeBaudRate");
            string value62 = iNIClass.IniReadValue(section7, "AttitudeParity");
            string value63 = iNIClass.IniReadValue(section7, "AttitudeHandshake");
            string value64 = iNIClass.IniReadValue(section7, "AttitudeDataBits");
            string value65 = iNIClass.IniReadValue(section7, "AttitudeStopBits");
            string value66 = iNIClass.IniReadValue(section7, "AttitudeRTSEnable");
            string value67 = iNIClass.IniReadValue(section7, "AttitudeDTRnable");
            string attitudeHighE = iNIClass.IniReadValue(section7, "AttitudeHighE");
            string attitudeCommType = iNIClass.IniReadValue(section7, "AttitudeCommType");
            string attitudeLocalIP = iNIClass.IniReadValue(section7, "AttitudelocalIP");
            string attitudeLocalPort = iNIClass.IniReadValue(section7, "AttitudelocalPort");
            string attitudeRemoteIP = iNIClass.IniReadValue(section7, "AttituderemoteIP");
            string attitudeRemotePort = iNIClass.IniReadValue(section7, "AttituderemotePort");
            string section8 = "HeadingNetSettings";
            string value68 = iNIClass.IniReadValue(section8, "HeadingDeviceType");
            string val11 = iNIClass.IniReadValue(section8, "HeadingFormat");
            string value69 = iNIClass.IniReadValue(section8, "HeadingPortName");
            string value70 = iNIClass.IniReadValue(section8, "HeadingBaudRate");
            string value71 = iNIClass.IniReadValue(section8, "HeadingParity");
            string value72 = iNIClass.IniReadValue(section8, "HeadingHandshake");
            string value73 = iNIClass.IniReadValue(section8, "HeadingDataBits");
            string value74 = iNIClass.IniReadValue(section8, "HeadingStopBits");
            string value75 = iNIClass.IniReadValue(section8, "HeadingRTSEnable");
            string value76 = iNIClass.IniReadValue(section8, "HeadingDTRnable");
            string value77 = iNIClass.IniReadValue(section8, "HeadingHighE");
            string headingCommType = iNIClass.IniReadValue(section8, "HeadingCommType");
            string headingLocalIP = iNIClass.IniReadValue(section8, "HeadinglocalIP");
            string headingLocalPort = iNIClass.IniReadValue(section8, "HeadinglocalPort");
            string headingRemoteIP = iNIClass.IniReadValue(section8, "HeadingremoteIP");
            string headingRemotePort = iNIClass.IniReadValue(section8, "HeadingremotePort");
            string section9 = "PPS";
            string value78 = iNIClass.IniReadValue(section9, "PPSPort");
            string value79 = iNIClass.IniReadValue(section9, "PPSBaudRate");
            string value80 = iNIClass.IniReadValue(section9, "ZDAPort");
            string value81 = iNIClass.IniReadValue(section9, "ZDABaudRate");
            string section10 = "GNSSSettings";
            string value82 = iNIClass.IniReadValue(section10, "GNSSDeviceType");
            string val12 = iNIClass.IniReadValue(section10, "GNSSFormat");
            string value83 = iNIClass.IniReadValue(section10, "GNSSPortName");
            string value84 = iNIClass.IniReadValue(section10, "GNSSBaudRate");
            string value85 = iNIClass.IniReadValue(section10, "GNSSParity");
            string value86 = iNIClass.IniReadValue(section10, "GNSSHandshake");
            string value87 = iNIClass.IniReadValue(section10, "GNSSDataBits");
            string value88 = iNIClass.IniReadValue(section10, "GNSSStopBits");
            string value89 = iNIClass.IniReadValue(section10, "GNSSRTSEnable");
            string value90 = iNIClass.IniReadValue(section10, "GNSSDTRnable");
            string value99 = iNIClass.IniReadValue(section10, "GNSSCommType");
            string value100 = iNIClass.IniReadValue(section10, "GNSSlocalIP");
            string value101 = iNIClass.IniReadValue(section10, "GNSSlocalPort");
            string value102 = iNIClass.IniReadValue(section10, "GNSSremoteIP");
            string value103 = iNIClass.IniReadValue(section10, "GNSSremotePort");
            string section11 = "RecordParam";
            string limitValue = iNIClass.IniReadValue(section11, "RecordLimit");
            string value104 = iNIClass.IniReadValue(section11, "TimeInterval");
            string value105 = iNIClass.IniReadValue(section11, "MarkInterval");
            string value106 = iNIClass.IniReadValue(section11, "DistanceInterval");
            string markTimeValue = iNIClass.IniReadValue(section11, "MarkTimeInterval");
            string markDistanceValue = iNIClass.IniReadValue(section11, "MarkDistanceInterval");
            string value107 = iNIClass.IniReadValue(section11, "IsReturnMarkData");
            string section12 = "SurveyLineNameConfig";
            string head = iNIClass.IniReadValue(section12, "Head");
            string value108 = iNIClass.IniReadValue(section12, "UseCode");
            string value109 = iNIClass.IniReadValue(section12, "UseHead");
            string value110 = iNIClass.IniReadValue(section12, "UseTime");
            string value111 = iNIClass.IniReadValue(section12, "Code");
            string value112 = iNIClass.IniReadValue(section12, "Increase");
            string sectionMap = "MapFile";
            List<string> list = new List<string>();
            for (int i = 1; i < 1000; i++)
            {
                string e = iNIClass.IniReadValue(sectionMap, "SoundingDataFile" + i.ToString());
                if (string.IsNullOrEmpty(e)) break;
                list.Add(e);
            }
            MapParam.SetTempMapFile(list.ToArray());
            try
            {
                IsIntegratedDeviece = global::System.Convert.ToBoolean(value11);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceIntegrated.DeviceType = (IntegratedDeviceType)global::System.Convert.ToInt32(value12);
            }
            catch (Exception)
            {
            }
            DeviceIntegrated.FormatName = val5;
            DeviceIntegrated.PortName = value13;
            try
            {
                DeviceIntegrated.BaudRate = global::System.Convert.ToInt32(value14);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceIntegrated.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), value15);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceIntegrated.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), value16);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceIntegrated.Settings.DataBits = global::System.Convert.ToInt32(value17);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceIntegrated.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), value18);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceIntegrated.Settings.RtsEnable = global::System.Convert.ToBoolean(value19);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceIntegrated.Settings.DtrEnable = global::System.Convert.ToBoolean(value20);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceGPS.DeviceType = global::System.Convert.ToInt32(value21);
            }
            catch (Exception)
            {
            }
            DeviceGPS.FormatName = val6;
            DeviceGPS.PortName = value22;
            try
            {
                DeviceGPS.BaudRate = global::System.Convert.ToInt32(value23);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceGPS.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), value24);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceGPS.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), value25);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceGPS.Settings.DataBits = global::System.Convert.ToInt32(value26);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceGPS.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), value27);
            }
            catch (Exception)
            {
            }
            if (DeviceGPS.Settings.StopBits == StopBits.None)
            {
                DeviceGPS.Settings.StopBits = StopBits.One;
            }
            try
            {
                DeviceGPS.Settings.RtsEnable = global::System.Convert.ToBoolean(value28);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceGPS.Settings.DtrEnable = global::System.Convert.ToBoolean(value29);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH.DeviceType = (PRHMessageType)global::System.Convert.ToByte(value30);
            }
            catch (Exception)
            {
            }
            DevicePRH.FormatName = val7;
            DevicePRH.PortName = value31;
            try
            {
                DevicePRH.BaudRate = global::System.Convert.ToInt32(value32);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), value33);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), value34);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH.Settings.DataBits = global::System.Convert.ToInt32(value35);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), value36);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH.Settings.RtsEnable = global::System.Convert.ToBoolean(value37);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH.Settings.DtrEnable = global::System.Convert.ToBoolean(value38);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH.HighE = QUADATIAUtility.ConvertFromString(prhHighE);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH2.DeviceType = (PRHMessageType)global::System.Convert.ToByte(value39);
            }
            catch (Exception)
            {
            }
            DevicePRH2.FormatName = val8;
            DevicePRH2.PortName = value40;
            try
            {
                DevicePRH2.BaudRate = global::System.Convert.ToInt32(value41);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH2.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), value42);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH2.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), value43);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH2.Settings.DataBits = global::System.Convert.ToInt32(value44);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH2.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), value45);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH2.Settings.RtsEnable = global::System.Convert.ToBoolean(value46);
            }
            catch (Exception)
            {
            }
            try
            {
                DevicePRH2.Settings.DtrEnable = global::System.Convert.ToBoolean(value47);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceSounder.DeviceType = (SounderMessageType)global::System.Convert.ToInt32(value49);
            }
            catch (Exception)
            {
            }
            DeviceSounder.FormatName = val9;
            DeviceSounder.PortName = value50;
            try
            {
                DeviceSounder.BaudRate = global::System.Convert.ToInt32(value51);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceSounder.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), value52);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceSounder.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), value53);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceSounder.Settings.DataBits = global::System.Convert.ToInt32(value54);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceSounder.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), value55);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceSounder.Settings.RtsEnable = global::System.Convert.ToBoolean(value56);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceSounder.Settings.DtrEnable = global::System.Convert.ToBoolean(value57);
            }
            catch (Exception)
            {
            }
            DeviceSounder.MarkOrder = value58;
            try
            {
                DeviceAttitudeNet.AttitudeDeviceType = (AttitudeMessageType)Enum.Parse(typeof(AttitudeMessageType), value59);
            }
            catch (Exception)
            {
            }
            DeviceAttitudeNet.AttitudeFormatName = val10;
            DeviceAttitudeNet.PortName = value60;
            try
            {
                DeviceAttitudeNet.BaudRate = global::System.Convert.ToInt32(value61);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceAttitudeNet.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), value62);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceAttitudeNet.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), value63);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceAttitudeNet.Settings.DataBits = global::System.Convert.ToInt32(value64);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceAttitudeNet.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), value65);
            }
            catch (Exception)
            {
            }
            if (DeviceAttitudeNet.Settings.StopBits == StopBits.None)
            {
                DeviceAttitudeNet.Settings.StopBits = StopBits.One;
            }
            try
            {
                DeviceAttitudeNet.Settings.RtsEnable = global::System.Convert.ToBoolean(value66);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceAttitudeNet.Settings.DtrEnable = global::System.Convert.ToBoolean(value67);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceAttitudeNet.CommType = (QuadatiaCommunication)Enum.Parse(typeof(QuadatiaCommunication), attitudeCommType);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceAttitudeNet.localIPAddress = IPAddress.Parse(attitudeLocalIP);
            }
            catch (Exception)
            {
            }
            try
            {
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
                DeviceAttitudeNet.HighE = 0.0;
            }
            try
            {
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
                DeviceHeadingNet.HeadingDeviceType = (HeadingMessageType)global::System.Convert.ToByte(value68);
            }
            catch (Exception)
            {
            }
            DeviceHeadingNet.HeadingFormatName = val11;
            DeviceHeadingNet.PortName = value69;
            try
            {
                DeviceHeadingNet.BaudRate = global::System.Convert.ToInt32(value70);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceHeadingNet.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), value71);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceHeadingNet.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), value72);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceHeadingNet.Settings.DataBits = global::System.Convert.ToInt32(value73);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceHeadingNet.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), value74);
            }
            catch (Exception)
            {
            }
            if (DeviceHeadingNet.Settings.StopBits == StopBits.None)
            {
                DeviceHeadingNet.Settings.StopBits = StopBits.One;
            }
            try
            {
                DeviceHeadingNet.Settings.RtsEnable = global::System.Convert.ToBoolean(value75);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceHeadingNet.Settings.DtrEnable = global::System.Convert.ToBoolean(value76);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceHeadingNet.HighE = QUADATIAUtility.ConvertFromString(value77);
            }
            catch (Exception)
            {
                DeviceHeadingNet.HighE = 0.0;
            }
            DevicePPS.PPSPort = value78;
            try
            {
                DevicePPS.PPSBaudRate = global::System.Convert.ToInt32(value79);
            }
            catch (Exception)
            {
            }
            DevicePPS.ZDAPort = value80;
            try
            {
                DevicePPS.ZDABaudRate = global::System.Convert.ToInt32(value81);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.DeviceType = global::System.Convert.ToInt32(value82);
            }
            catch (Exception)
            {
            }
            DeviceParasGNSS.FormatName = val12;
            DeviceParasGNSS.PortName = value83;
            try
            {
                DeviceParasGNSS.BaudRate = global::System.Convert.ToInt32(value84);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), value85);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), value86);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.Settings.DataBits = global::System.Convert.ToInt32(value87);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), value88);
            }
            catch (Exception)
            {
            }
            if (DeviceParasGNSS.Settings.StopBits == StopBits.None)
            {
                DeviceParasGNSS.Settings.StopBits = StopBits.One;
            }
            try
            {
                DeviceParasGNSS.Settings.RtsEnable = global::System.Convert.ToBoolean(value89);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.Settings.DtrEnable = global::System.Convert.ToBoolean(value90);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.CommType = (QuadatiaCommunication)Enum.Parse(typeof(QuadatiaCommunication), value99);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.localIPAddress = IPAddress.Parse(value100);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.localPort = global::System.Convert.ToInt32(value101);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.remoteIPAddress = IPAddress.Parse(value102);
            }
            catch (Exception)
            {
            }
            try
            {
                DeviceParasGNSS.remotePort = global::System.Convert.ToInt32(value103);
            }
            catch (Exception)
            {
            }
            try
            {
                RecordParam.Interval = (MarkInterval)Enum.Parse(typeof(MarkInterval), value105);
            }
            catch (Exception)
            {
            }
            try
            {
                RecordParam.TimeInterval = QUADATIAUtility.ConvertFromString(value104);
            }
            catch (Exception)
            {
            }
            try
            {
                RecordParam.DistanceInterval = QUADATIAUtility.ConvertFromString(value106);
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
                RecordParam.Limit = RecordLimit.RTK;
            }
            try
            {
                RecordParam.IsReturnMarkData = global::System.Convert.ToBoolean(value107);
            }
            catch (Exception)
            {
                RecordParam.IsReturnMarkData = true;
            }
            if (head != "")
            {
                SurveyLineNameConfig.Head = head;
            }
            try
            {
                SurveyLineNameConfig.UseCode = global::System.Convert.ToBoolean(value108);
            }
            catch (Exception)
            {
            }
            try
            {
                SurveyLineNameConfig.UseHead = global::System.Convert.ToBoolean(value109);
            }
            catch (Exception)
            {
            }
            try
            {
                SurveyLineNameConfig.UseTime = global::System.Convert.ToBoolean(value110);
            }
            catch (Exception)
            {
            }
            try
            {
                SurveyLineNameConfig.Code = global::System.Convert.ToInt32(value111);
            }
            catch (Exception)
            {
            }
            try
            {
                SurveyLineNameConfig.Increase = global::System.Convert.ToInt32(value112);
            }
            catch (Exception)
            {
            }
            try
            {
                CamcraParam.DVRPortNumber = (short)global::System.Convert.ToInt32(val2);
            }
            catch (Exception)
            {
                CamcraParam.DVRPortNumber = 0;
            }
            CamcraParam.DVRUserName = dVRUserName;
            CamcraParam.DVRPassword = dVRPassword;
            try
            {
                string[] array = value4.Split(',');
                ProjectCoord.TruckX = QUADATIAUtility.ConvertFromString(array[0]);
                ProjectCoord.TruckY = QUADATIAUtility.ConvertFromString(array[1]);
                ProjectCoord.TruckH = QUADATIAUtility.ConvertFromString(array[2]);
            }
            catch (Exception)
            {
            }
            try
            {
                string[] size = val3.Split(',');
                this.BoatShape.Width = QUADATIAUtility.ConvertFromString(size[0]);
                this.BoatShape.Length = QUADATIAUtility.ConvertFromString(size[1]);
            }
            catch (Exception)
            {
            }
            try
            {
                this.BoatShape.Draft = QUADATIAUtility.ConvertFromString(value2);
            }
            catch (Exception)
            {
            }
            try
            {
                this.BoatShape.AntennaHeight = QUADATIAUtility.ConvertFromString(value3);
            }
            catch (Exception)
            {
            }
            try
            {
                string[] array2 = value5.Split(',');
                DevicePositionParam.HeadingOffset = (float)QUADATIAUtility.ConvertFromString(array2[0]);
                DevicePositionParam.PitchOffset = (float)QUADATIAUtility.ConvertFromString(array2[1]);
                DevicePositionParam.RollOffset = (float)QUADATIAUtility.ConvertFromString(array2[2]);
            }
            catch (Exception)
            {
            }
            try
            {
                string[] array3 = value8.Split(',');
                DevicePositionParam.GpsPosX = (float)QUADATIAUtility.ConvertFromString(array3[0]);
                DevicePositionParam.GpsPosY = (float)QUADATIAUtility.ConvertFromString(array3[1]);
            }
            catch (Exception)
            {
            }
            try
            {
                string[] array4 = value9.Split(',');
                DevicePositionParam.TransducerPosX = (float)QUADATIAUtility.ConvertFromString(array4[0]);
                DevicePositionParam.TransducerPosY = (float)QUADATIAUtility.ConvertFromString(array4[1]);
                DevicePositionParam.TransducerPosH = (float)QUADATIAUtility.ConvertFromString(array4[2]);
            }
            catch (Exception)
            {
            }
            try
            {
                string[] array5 = value10.Split(',');
                DevicePositionParam.PRHPosX = (float)QUADATIAUtility.ConvertFromString(array5[0]);
                DevicePositionParam.PRHPosY = (float)QUADATIAUtility.ConvertFromString(array5[1]);
                DevicePositionParam.PRHPosH = (float)QUADATIAUtility.ConvertFromString(array5[2]);
            }
            catch (Exception)
            {
            }
            return true;
        }
    }
}
