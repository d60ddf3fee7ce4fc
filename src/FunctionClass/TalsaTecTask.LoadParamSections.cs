/*
 * Reads a chosen set of INI sections into the task's shared settings objects: project data, boat
 * shape, serial and network device settings, recording limits, map file lists and camera login.
 * The caller names the sections to load. Each name is handled in list order by one switch case,
 * which reads that section's keys and parses them one field at a time. Every parse has its own
 * try/catch, so a missing or malformed value leaves that field as it was and loading goes on. Only
 * a missing file makes the method return false.
 */
using TelveVik.DataSturct;
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;

namespace TelveVik.FunctionClass
{
	public partial class TalsaTecTask
	{
		/// <summary>
		/// Returns false without touching any setting when filePath does not exist. Otherwise it
		/// returns true even if every value failed to parse, so the result only tells whether the
		/// file was found. Names in strList that match no case are skipped, and a name listed twice
		/// is simply read twice.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool LoadParam(string filePath, List<string> strList)
		{
			if (!File.Exists(filePath))
			{
				return false;
			}
			INIClass ini = new INIClass(filePath);
			// text and section are shared by all cases. Each case sets section before its first
			// ReadString call, so no read uses the previous section's name.
			string text = "";
			string section = "";
			foreach (string key in strList)
			{
				switch (key)
				{
					case "SoftwarePara":
						section = "SoftwarePara";
						text = ini.ReadString(section, "SoftwareType");
						try
						{
							// Enum.Parse accepts a member name or a numeric string. If it fails,
							// SoftwareType keeps its earlier value and SoftwareVersion below is
							// still read.
							TalsaTecSys.SoftwareType = (TalsaTecType)Enum.Parse(typeof(TalsaTecType), text);
						}
						catch
						{
						}
						// String fields are assigned with no check, so whatever ReadString returns
						// for an absent key replaces the current value. Parsed fields, by
						// contrast, are only written when the parse succeeds.
						TalsaTecSys.SoftwareVersion = ini.ReadString(section, "SoftwareVersion");
						break;

					case "ProjectInfo":
						section = "ProjectInfo";
						ProjectInfo.ProjectNumber = ini.ReadString(section, "ProjectNumber");
						ProjectInfo.ProjectName = ini.ReadString(section, "ProjectName");
						ProjectInfo.ProjectTask = ini.ReadString(section, "ProjectTask");
						ProjectInfo.ClientName = ini.ReadString(section, "ClientName");
						break;

					case "ProjectCoord":
						section = "ProjectCoord";
						ProjectCoord.DamName = ini.ReadString(section, "VesselName");
						text = ini.ReadString(section, "TruckBias");
						try
						{
							// TruckBias holds three comma-separated numbers: "1.5,-2,0.8" gives
							// TruckX 1.5, TruckY -2 and TruckH 0.8. With only "1.5,-2", reading
							// the third index throws after X and Y are already set, so the update
							// is partial. double.Parse follows the current culture's number
							// format.
							string[] coordValues = text.Split(new char[]{ ',' });
							ProjectCoord.TruckX = double.Parse(coordValues[0]);
							ProjectCoord.TruckY = double.Parse(coordValues[1]);
							ProjectCoord.TruckH = double.Parse(coordValues[2]);
						}
						catch
						{
						}
						break;

					case "BoatContour":
						section = "BoatContour";
						this.BoatShape.ContourName = ini.ReadString(section, "BoatContour");
						text = ini.ReadString(section, "BoatSize");
						try
						{
							// BoatSize is "width,length" in that order. A single value sets Width,
							// then fails on Length, which keeps its earlier value.
							string[] sizeValues = text.Split(new char[]{ ',' });
							this.BoatShape.Width = double.Parse(sizeValues[0]);
							this.BoatShape.Length = double.Parse(sizeValues[1]);
						}
						catch
						{
						}
						text = ini.ReadString(section, "AntennaHeight");
						try
						{
							// AntennaHeight and Draft are parsed in separate blocks, so a bad
							// value in one does not stop the other from loading.
							this.BoatShape.AntennaHeight = double.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "Draft");
						try
						{
							this.BoatShape.Draft = double.Parse(text);
						}
						catch
						{
						}
						break;

					case "DeviceSpeed":
						section = "DeviceSpeed";
						try
						{
							// DeviceType is stored as a plain int for this device, while several
							// other devices cast the parsed int to an enum type.
							DeviceGPS.DeviceType = int.Parse(ini.ReadString(section, "Type"));
						}
						catch
						{
						}
						DeviceGPS.FormatName = ini.ReadString(section, "FormatName");
						DeviceGPS.PortName = ini.ReadString(section, "Port");
						text = ini.ReadString(section, "Baud");
						try
						{
							DeviceGPS.BaudRate = int.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "DataBits");
						try
						{
							DeviceGPS.Settings.DataBits = int.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "StopBits");
						try
						{
							DeviceGPS.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), text);
						}
						catch
						{
						}
						// A StopBits entry of None is turned into One, and so is a value that was
						// already None when the entry failed to parse. SerialPort does not accept
						// StopBits.None.
						if (DeviceGPS.Settings.StopBits == StopBits.None)
						{
							DeviceGPS.Settings.StopBits = StopBits.One;
						}
						text = ini.ReadString(section, "Parity");
						try
						{
							DeviceGPS.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "Handshake");
						try
						{
							DeviceGPS.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "DtrEnable");
						try
						{
							// bool.Parse accepts True or False in any letter case but rejects
							// values such as 1 or yes, which leave the flag unchanged.
							DeviceGPS.Settings.DtrEnable = bool.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "RtsEnable");
						try
						{
							DeviceGPS.Settings.RtsEnable = bool.Parse(text);
						}
						catch
						{
						}
						break;

					case "DeviceSounder":
						section = "DeviceSounder";
						try
						{
							// The integer is cast to SounderMessageType without being checked
							// against the enum's defined members, so any number that fits in an
							// int is stored.
							DeviceSounder.DeviceType = (SounderMessageType)int.Parse(ini.ReadString(section, "Type"));
						}
						catch
						{
						}
						DeviceSounder.FormatName = ini.ReadString(section, "FormatName");
						// MarkOrder is kept as raw text; nothing in this method interprets it.
						DeviceSounder.MarkOrder = ini.ReadString(section, "MarkOrder");
						DeviceSounder.PortName = ini.ReadString(section, "Port");
						text = ini.ReadString(section, "Baud");
						try
						{
							DeviceSounder.BaudRate = int.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "DataBits");
						try
						{
							DeviceSounder.Settings.DataBits = int.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "StopBits");
						try
						{
							// No None-to-One step follows StopBits in this section, so a StopBits
							// value of None read here stays None.
							DeviceSounder.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "Parity");
						try
						{
							DeviceSounder.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "Handshake");
						try
						{
							DeviceSounder.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "DtrEnable");
						try
						{
							DeviceSounder.Settings.DtrEnable = bool.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "RtsEnable");
						try
						{
							DeviceSounder.Settings.RtsEnable = bool.Parse(text);
						}
						catch
						{
						}
						break;

					case "DevicePRH":
						section = "DevicePRH";
						try
						{
							// Same cast-from-int pattern as the sounder, here into PRHMessageType.
							// This section also carries a HighE value, read at the end of the
							// case.
							DevicePRH.DeviceType = (PRHMessageType)int.Parse(ini.ReadString(section, "Type"));
						}
						catch
						{
						}
						DevicePRH.FormatName = ini.ReadString(section, "FormatName");
						DevicePRH.PortName = ini.ReadString(section, "Port");
						text = ini.ReadString(section, "Baud");
						try
						{
							DevicePRH.BaudRate = int.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "DataBits");
						try
						{
							DevicePRH.Settings.DataBits = int.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "StopBits");
						try
						{
							DevicePRH.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "Parity");
						try
						{
							DevicePRH.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "Handshake");
						try
						{
							DevicePRH.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "DtrEnable");
						try
						{
							DevicePRH.Settings.DtrEnable = bool.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "RtsEnable");
						try
						{
							DevicePRH.Settings.RtsEnable = bool.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "HighE");
						try
						{
							// HighE is a double; if the parse fails, the previous value is kept.
							DevicePRH.HighE = double.Parse(text);
						}
						catch
						{
						}
						break;

					case "DevicePRH_2":
						section = "DevicePRH_2";
						try
						{
							// DevicePRH_2 fills DevicePRH2 with the same serial keys as DevicePRH,
							// but it reads no HighE key.
							DevicePRH2.DeviceType = (PRHMessageType)int.Parse(ini.ReadString(section, "Type"));
						}
						catch
						{
						}
						DevicePRH2.FormatName = ini.ReadString(section, "FormatName");
						DevicePRH2.PortName = ini.ReadString(section, "Port");
						text = ini.ReadString(section, "Baud");
						try
						{
							DevicePRH2.BaudRate = int.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "DataBits");
						try
						{
							DevicePRH2.Settings.DataBits = int.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "StopBits");
						try
						{
							DevicePRH2.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "Parity");
						try
						{
							DevicePRH2.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "Handshake");
						try
						{
							DevicePRH2.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "DtrEnable");
						try
						{
							DevicePRH2.Settings.DtrEnable = bool.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "RtsEnable");
						try
						{
							DevicePRH2.Settings.RtsEnable = bool.Parse(text);
						}
						catch
						{
						}
						break;

					case "DeviceSirius":
						section = "DeviceSirius";
						try
						{
							// IsIntegratedDeviece is a field on the task itself, not on
							// DeviceIntegrated. A failed parse leaves the flag unchanged, and the
							// rest of the section is still read.
							IsIntegratedDeviece = bool.Parse(ini.ReadString(section, "IsIntegratedDeviece"));
						}
						catch
						{
						}
						try
						{
							DeviceIntegrated.DeviceType = (IntegratedDeviceType)int.Parse(ini.ReadString(section, "Type"));
						}
						catch
						{
						}
						DeviceIntegrated.FormatName = ini.ReadString(section, "FormatName");
						DeviceIntegrated.PortName = ini.ReadString(section, "Port");
						text = ini.ReadString(section, "Baud");
						try
						{
							DeviceIntegrated.BaudRate = int.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "DataBits");
						try
						{
							DeviceIntegrated.Settings.DataBits = int.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "StopBits");
						try
						{
							DeviceIntegrated.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "Parity");
						try
						{
							DeviceIntegrated.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "Handshake");
						try
						{
							DeviceIntegrated.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "DtrEnable");
						try
						{
							DeviceIntegrated.Settings.DtrEnable = bool.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "RtsEnable");
						try
						{
							DeviceIntegrated.Settings.RtsEnable = bool.Parse(text);
						}
						catch
						{
						}
						break;

					case "DevicePPS":
						section = "DevicePPS";
						// PPS and ZDA each have their own port and baud rate. Port names are
						// stored as text, and only the baud rates are parsed.
						DevicePPS.PPSPort = ini.ReadString(section, "PPSPort");
						try
						{
							DevicePPS.PPSBaudRate = int.Parse(ini.ReadString(section, "PPSBaudRate"));
						}
						catch
						{
						}
						DevicePPS.ZDAPort = ini.ReadString(section, "ZDAPort");
						try
						{
							DevicePPS.ZDABaudRate = int.Parse(ini.ReadString(section, "ZDABaudRate"));
						}
						catch
						{
						}
						break;

					case "SurveyLineNameConfig":
						section = "SurveyLineNameConfig";
						text = ini.ReadString(section, "UseHead");
						try
						{
							// UseHead, UseCode and UseTime are independent switches, each parsed
							// on its own.
							SurveyLineNameConfig.UseHead = bool.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "UseCode");
						try
						{
							SurveyLineNameConfig.UseCode = bool.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "UseTime");
						try
						{
							SurveyLineNameConfig.UseTime = bool.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "Head");
						// Head is the only string in this method that keeps its current value when
						// the read returns empty, so a blank or absent key leaves the existing
						// prefix in place.
						if (text != "")
						{
							SurveyLineNameConfig.Head = text;
						}
						text = ini.ReadString(section, "Code");
						try
						{
							// Code and Increase are integers. For example, "0012" parses to 12, so
							// leading zeros written in the file are not kept.
							SurveyLineNameConfig.Code = int.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "Increase");
						try
						{
							SurveyLineNameConfig.Increase = int.Parse(text);
						}
						catch
						{
						}
						break;

					case "MapParam":
						section = "MapParam";
						List<string> files = new List<string>();
						// Keys File1, File2 and so on are read in order until the first empty or
						// missing one, up to File999. A gap ends the list: File1, File2 and File4
						// yield only two names.
						for (int j = 1; j < 1000; j++)
						{
							text = ini.ReadString(section, "File" + j.ToString());
							if (string.IsNullOrEmpty(text))
							{
								break;
							}
							files.Add(text);
						}
						// FilesName is always replaced, so a section with no File1 produces an
						// empty array instead of keeping the previous list.
						MapParam.FilesName = files.ToArray();
						break;

					case "DeviceRecord":
						section = "DeviceRecord";
						text = ini.ReadString(section, "LimitType");
						try
						{
							// LimitType is the one enum here with a fallback: a missing or unknown
							// name sets RTK instead of keeping the earlier value.
							RecordParam.Limit = (RecordLimit)Enum.Parse(typeof(RecordLimit), text);
						}
						catch
						{
							RecordParam.Limit = RecordLimit.RTK;
						}
						text = ini.ReadString(section, "MarkLine");
						try
						{
							// MarkLine selects the interval kind. MarkDistance and MarkTimeSpan
							// below hold the distance and time amounts, and both are read
							// whichever kind is chosen.
							RecordParam.Interval = (MarkInterval)Enum.Parse(typeof(MarkInterval), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "MarkDistance");
						try
						{
							RecordParam.DistanceInterval = double.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "MarkTimeSpan");
						try
						{
							RecordParam.TimeInterval = double.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "FileMaxSize");
						try
						{
							RecordParam.FileMaxSize = int.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "PositionDelay");
						try
						{
							RecordParam.PositionDelay = int.Parse(text);
						}
						catch
						{
						}
						// TryParse gives the same keep-on-failure result as the try/catch blocks,
						// without throwing.
						if (bool.TryParse(ini.ReadString(section, "IsReturnMarkData"), out bool returnMark)) RecordParam.IsReturnMarkData = returnMark;
						break;

					case "PlaceholderSection1":
						section = "PlaceholderSection1";
						text = ini.ReadString(section, "PlaceholderKey1");
						try
						{
							// PlaceholderKey1 holds two comma-separated floats (X, Y). The other
							// three keys in this section hold three each, and any missing trailing
							// value leaves a partial update, as with TruckBias.
							string[] gpsValues = text.Split(new char[]{ ',' });
							DevicePositionParam.GpsPosX = float.Parse(gpsValues[0]);
							DevicePositionParam.GpsPosY = float.Parse(gpsValues[1]);
						}
						catch
						{
						}
						text = ini.ReadString(section, "PlaceholderKey2");
						try
						{
							string[] prhValues = text.Split(new char[]{ ',' });
							DevicePositionParam.PRHPosX = float.Parse(prhValues[0]);
							DevicePositionParam.PRHPosY = float.Parse(prhValues[1]);
							DevicePositionParam.PRHPosH = float.Parse(prhValues[2]);
						}
						catch
						{
						}
						text = ini.ReadString(section, "PlaceholderKey3");
						try
						{
							string[] transducerValues = text.Split(new char[]{ ',' });
							DevicePositionParam.TransducerPosX = float.Parse(transducerValues[0]);
							DevicePositionParam.TransducerPosY = float.Parse(transducerValues[1]);
							DevicePositionParam.TransducerPosH = float.Parse(transducerValues[2]);
						}
						catch
						{
						}
						text = ini.ReadString(section, "PlaceholderKey4");
						try
						{
							// The order is heading, pitch, roll: "0.5,-0.1,0.2" sets HeadingOffset
							// 0.5, PitchOffset -0.1 and RollOffset 0.2.
							string[] offsetValues = text.Split(new char[]{ ',' });
							DevicePositionParam.HeadingOffset = float.Parse(offsetValues[0]);
							DevicePositionParam.PitchOffset = float.Parse(offsetValues[1]);
							DevicePositionParam.RollOffset = float.Parse(offsetValues[2]);
						}
						catch
						{
						}
						break;

					case "PlaceholderSection2":
						section = "PlaceholderSection2";
						try
						{
							text = ini.ReadString(section, "PlaceholderKey5");
							// The communication type is stored but does not decide which keys are
							// read. Both the serial settings and the network endpoint below are
							// loaded every time.
							DeviceParasGNSS.CommType = (QuadatiaCommunication)Enum.Parse(typeof(QuadatiaCommunication), text);
						}
						catch
						{
						}
						try
						{
							DeviceParasGNSS.DeviceType = int.Parse(ini.ReadString(section, "Type"));
						}
						catch
						{
						}
						DeviceParasGNSS.FormatName = ini.ReadString(section, "FormatName");
						DeviceParasGNSS.PortName = ini.ReadString(section, "Port");
						text = ini.ReadString(section, "Baud");
						try
						{
							DeviceParasGNSS.BaudRate = int.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "DataBits");
						try
						{
							DeviceParasGNSS.Settings.DataBits = int.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "StopBits");
						try
						{
							DeviceParasGNSS.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), text);
						}
						catch
						{
						}
						if (DeviceParasGNSS.Settings.StopBits == StopBits.None)
						{
							DeviceParasGNSS.Settings.StopBits = StopBits.One;
						}
						text = ini.ReadString(section, "Parity");
						try
						{
							DeviceParasGNSS.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "Handshake");
						try
						{
							DeviceParasGNSS.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "DtrEnable");
						try
						{
							DeviceParasGNSS.Settings.DtrEnable = bool.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "RtsEnable");
						try
						{
							DeviceParasGNSS.Settings.RtsEnable = bool.Parse(text);
						}
						catch
						{
						}
						try
						{
							// PlaceholderKey6 to PlaceholderKey9 hold the local IP, local port,
							// remote IP and remote port. IPAddress.Parse throws on text that is
							// not an address, which leaves the old value in place.
							DeviceParasGNSS.localIPAddress = IPAddress.Parse(ini.ReadString(section, "PlaceholderKey6"));
						}
						catch
						{
						}
						try
						{
							// The port is taken as any int that parses; this method applies no
							// range check.
							DeviceParasGNSS.localPort = int.Parse(ini.ReadString(section, "PlaceholderKey7"));
						}
						catch
						{
						}
						try
						{
							DeviceParasGNSS.remoteIPAddress = IPAddress.Parse(ini.ReadString(section, "PlaceholderKey8"));
						}
						catch
						{
						}
						try
						{
							DeviceParasGNSS.remotePort = int.Parse(ini.ReadString(section, "PlaceholderKey9"));
						}
						catch
						{
						}
						break;

					case "PlaceholderSection3":
						section = "PlaceholderSection3";
						try
						{
							text = ini.ReadString(section, "PlaceholderKey5");
							// PlaceholderSection3 and PlaceholderSection4 reuse the key names of
							// PlaceholderSection2, so the same key name fills a different device
							// depending on the section.
							DeviceHeadingNet.CommType = (QuadatiaCommunication)Enum.Parse(typeof(QuadatiaCommunication), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "Type");
						try
						{
							// Unlike the sounder and PRH cases, the type here goes through
							// Enum.Parse, so the file may hold either the member name or its
							// number.
							DeviceHeadingNet.HeadingDeviceType = (HeadingMessageType)Enum.Parse(typeof(HeadingMessageType), text);
						}
						catch
						{
						}
						DeviceHeadingNet.HeadingFormatName = ini.ReadString(section, "FormatName");
						DeviceHeadingNet.PortName = ini.ReadString(section, "Port");
						text = ini.ReadString(section, "Baud");
						try
						{
							DeviceHeadingNet.BaudRate = int.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "DataBits");
						try
						{
							DeviceHeadingNet.Settings.DataBits = int.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "StopBits");
						try
						{
							DeviceHeadingNet.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), text);
						}
						catch
						{
						}
						if (DeviceHeadingNet.Settings.StopBits == StopBits.None)
						{
							DeviceHeadingNet.Settings.StopBits = StopBits.One;
						}
						text = ini.ReadString(section, "Parity");
						try
						{
							DeviceHeadingNet.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "Handshake");
						try
						{
							DeviceHeadingNet.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "DtrEnable");
						try
						{
							DeviceHeadingNet.Settings.DtrEnable = bool.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "RtsEnable");
						try
						{
							DeviceHeadingNet.Settings.RtsEnable = bool.Parse(text);
						}
						catch
						{
						}
						try
						{
							DeviceHeadingNet.localIPAddress = IPAddress.Parse(ini.ReadString(section, "PlaceholderKey6"));
						}
						catch
						{
						}
						try
						{
							DeviceHeadingNet.localPort = int.Parse(ini.ReadString(section, "PlaceholderKey7"));
						}
						catch
						{
						}
						try
						{
							DeviceHeadingNet.remoteIPAddress = IPAddress.Parse(ini.ReadString(section, "PlaceholderKey8"));
						}
						catch
						{
						}
						try
						{
							DeviceHeadingNet.remotePort = int.Parse(ini.ReadString(section, "PlaceholderKey9"));
						}
						catch
						{
						}
						// HighE is optional: only a value that parses as a double replaces
						// DeviceHeadingNet.HighE.
						if (double.TryParse(ini.ReadString(section, "HighE"), out double headingHighE)) DeviceHeadingNet.HighE = headingHighE;
						break;

					case "PlaceholderSection4":
						section = "PlaceholderSection4";
						try
						{
							text = ini.ReadString(section, "PlaceholderKey5");
							DeviceAttitudeNet.CommType = (QuadatiaCommunication)Enum.Parse(typeof(QuadatiaCommunication), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "Type");
						try
						{
							// AttitudeMessageType is parsed the same way, and the rest of this
							// case matches the heading case field for field.
							DeviceAttitudeNet.AttitudeDeviceType = (AttitudeMessageType)Enum.Parse(typeof(AttitudeMessageType), text);
						}
						catch
						{
						}
						DeviceAttitudeNet.AttitudeFormatName = ini.ReadString(section, "FormatName");
						DeviceAttitudeNet.PortName = ini.ReadString(section, "Port");
						text = ini.ReadString(section, "Baud");
						try
						{
							DeviceAttitudeNet.BaudRate = int.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "DataBits");
						try
						{
							DeviceAttitudeNet.Settings.DataBits = int.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "StopBits");
						try
						{
							DeviceAttitudeNet.Settings.StopBits = (StopBits)Enum.Parse(typeof(StopBits), text);
						}
						catch
						{
						}
						if (DeviceAttitudeNet.Settings.StopBits == StopBits.None)
						{
							DeviceAttitudeNet.Settings.StopBits = StopBits.One;
						}
						text = ini.ReadString(section, "Parity");
						try
						{
							DeviceAttitudeNet.Settings.Parity = (Parity)Enum.Parse(typeof(Parity), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "Handshake");
						try
						{
							DeviceAttitudeNet.Settings.Handshake = (Handshake)Enum.Parse(typeof(Handshake), text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "DtrEnable");
						try
						{
							DeviceAttitudeNet.Settings.DtrEnable = bool.Parse(text);
						}
						catch
						{
						}
						text = ini.ReadString(section, "RtsEnable");
						try
						{
							DeviceAttitudeNet.Settings.RtsEnable = bool.Parse(text);
						}
						catch
						{
						}
						try
						{
							DeviceAttitudeNet.localIPAddress = IPAddress.Parse(ini.ReadString(section, "PlaceholderKey6"));
						}
						catch
						{
						}
						try
						{
							DeviceAttitudeNet.localPort = int.Parse(ini.ReadString(section, "PlaceholderKey7"));
						}
						catch
						{
						}
						try
						{
							DeviceAttitudeNet.remoteIPAddress = IPAddress.Parse(ini.ReadString(section, "PlaceholderKey8"));
						}
						catch
						{
						}
						try
						{
							DeviceAttitudeNet.remotePort = int.Parse(ini.ReadString(section, "PlaceholderKey9"));
						}
						catch
						{
						}
						if (double.TryParse(ini.ReadString(section, "HighE"), out double attitudeHighE)) DeviceAttitudeNet.HighE = attitudeHighE;
						break;

					case "PlaceholderSection5":
						section = "PlaceholderSection5";
						// DVRIPAddress stays a string and is not parsed as an IP address, unlike
						// the device endpoints.
						CamcraParam.DVRIPAddress = ini.ReadString(section, "PlaceholderKey11");
						try
						{
							// Convert.ToInt16 limits the port to -32768..32767. "8000" gives 8000,
							// while "40000" overflows and empty text fails to parse. Both failures
							// hit the catch, which sets 0 instead of keeping the old port.
							CamcraParam.DVRPortNumber = Convert.ToInt16(ini.ReadString(section, "PlaceholderKey12"));
						}
						catch
						{
							CamcraParam.DVRPortNumber = 0;
						}
						// User name and password are copied as read, with no check.
						CamcraParam.DVRUserName = ini.ReadString(section, "PlaceholderKey13");
						CamcraParam.DVRPassword = ini.ReadString(section, "PlaceholderKey14");
						break;
				}
			}
			// Reached whenever the file exists, whatever the individual parses did.
			return true;
		}
	}
	
}
