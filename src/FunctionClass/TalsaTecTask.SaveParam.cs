/*
 * Writes the task's current settings into an INI file and reports success as a bool. The file at
 * filePath is first written with empty text, then wrapped in an INIClass. Each block then picks a
 * section name with GetString and writes key/value pairs through WriteIniValue. Section names, key
 * names, number formats and separators all come from GetString lookups by number, so the text read
 * back depends on that table. Every step sits in one try block: the first exception of any kind
 * ends the save and returns false, and true is returned only after the last write.
 */
namespace TelveVik.FunctionClass {
    public partial class TalsaTecTask {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool SaveParam(string filePath) {
            INIClass ini = default;
            string section = default, temp = default;
            System.DateTime now = default;
            int j = default;
            try {
                // The empty write runs before the INIClass is built on the same path, so the
                // INIClass is created on a file that this save has just written to.
                WriteAllText(filePath, "");
                ini = new INIClass(filePath);
                temp = "";

                // The first section holds a fixed value under key 5494, the software type and
                // version from the static TalsaTecSys data, and the save time.
                section = GetString(5450);
                WriteIniValue(ini, section, GetString(5494), GetString(5628));
                WriteIniValue(ini, section, GetString(5520), TelveVik.DataSturct.TalsaTecSys.SoftwareType.ToString());
                WriteIniValue(ini, section, GetString(5544), TelveVik.DataSturct.TalsaTecSys.SoftwareVersion);
                // The clock is read once and every date and time field below comes from that
                // single value, so a rollover between reads cannot mix, say, one minute's hour
                // with the next minute's seconds.
                now = GetNow();
                // The stamp is year, month, day, a separator string, then hour, minute, second,
                // each formatted with the same format string and joined in that order with nothing
                // between them.
                temp = ConcatStrings(new string[] {
                    now.Year.ToString(GetString(5638)),
                    now.Month.ToString(GetString(5638)),
                    now.Day.ToString(GetString(5638)),
                    GetString(5646),
                    now.Hour.ToString(GetString(5638)),
                    now.Minute.ToString(GetString(5638)),
                    now.Second.ToString(GetString(5638))
                });
                WriteIniValue(ini, section, GetString(5578), temp);

                // Project fields are written as stored, with no formatting or quoting.
                section = GetString(3724);
                WriteIniValue(ini, section, GetString(3750), ProjectInfo.ProjectNumber);
                WriteIniValue(ini, section, GetString(3780), ProjectInfo.ProjectName);
                WriteIniValue(ini, section, GetString(3806), ProjectInfo.ProjectTask);
                WriteIniValue(ini, section, GetString(3832), ProjectInfo.ClientName);

                section = GetString(3856);
                // The dam name is placed between two copies of the same string, so anything
                // reading it back has to strip both copies.
                WriteIniValue(ini, section, GetString(3882), ConcatValues(GetString(5652), ProjectCoord.DamName, GetString(5652)));
                // Truck X, Y and H share one value, each formatted with the format string used for
                // coordinates throughout this method and joined by the separator from
                // GetString(1940); the same pattern is used for every multi-number value below.
                temp = ConcatStrings(new string[] {
                    ProjectCoord.TruckX.ToString(GetString(3502)), GetString(1940), ProjectCoord.TruckY.ToString(GetString(3502)),
                    GetString(1940), ProjectCoord.TruckH.ToString(GetString(3502))
                });
                WriteIniValue(ini, section, GetString(3900), temp);

                section = GetString(3924);
                // Width and length go into one key in that order, while antenna height and draft
                // each get their own key.
                WriteIniValue(ini, section, GetString(3948), BoatShape.ContourName);
                temp = ConcatValues(BoatShape.Width.ToString(GetString(3502)), GetString(1940), BoatShape.Length.ToString(GetString(3502)));
                WriteIniValue(ini, section, GetString(3974), temp);
                WriteIniValue(ini, section, GetString(3994), BoatShape.AntennaHeight.ToString(GetString(3502)));
                WriteIniValue(ini, section, GetString(4024), BoatShape.Draft.ToString(GetString(3502)));

                section = GetString(4046);
                // Each serial device section reuses the same key numbers 4068 through 4256, so key
                // names repeat and only the section tells the devices apart. Here the device type
                // is formatted directly with no cast, unlike most of the device sections below.
                WriteIniValue(ini, section, GetString(4068), DeviceGPS.DeviceType.ToString());
                WriteIniValue(ini, section, GetString(4092), DeviceGPS.FormatName);
                WriteIniValue(ini, section, GetString(4116), DeviceGPS.PortName);
                WriteIniValue(ini, section, GetString(4136), DeviceGPS.BaudRate.ToString());
                WriteIniValue(ini, section, GetString(4156), DeviceGPS.Settings.DataBits.ToString());
                WriteIniValue(ini, section, GetString(4176), DeviceGPS.Settings.StopBits.ToString());
                WriteIniValue(ini, section, GetString(4196), DeviceGPS.Settings.Parity.ToString());
                WriteIniValue(ini, section, GetString(4212), DeviceGPS.Settings.Handshake.ToString());
                WriteIniValue(ini, section, GetString(4234), DeviceGPS.Settings.DtrEnable.ToString());
                WriteIniValue(ini, section, GetString(4256), DeviceGPS.Settings.RtsEnable.ToString());

                section = GetString(4278);
                // The sounder type is cast to int before formatting, so its stored text is the
                // integer form; the sounder section also writes MarkOrder between the format name
                // and the port.
                WriteIniValue(ini, section, GetString(4068), ((int)DeviceSounder.DeviceType).ToString());
                WriteIniValue(ini, section, GetString(4092), DeviceSounder.FormatName);
                WriteIniValue(ini, section, GetString(4308), DeviceSounder.MarkOrder);
                WriteIniValue(ini, section, GetString(4116), DeviceSounder.PortName);
                WriteIniValue(ini, section, GetString(4136), DeviceSounder.BaudRate.ToString());
                WriteIniValue(ini, section, GetString(4156), DeviceSounder.Settings.DataBits.ToString());
                WriteIniValue(ini, section, GetString(4176), DeviceSounder.Settings.StopBits.ToString());
                WriteIniValue(ini, section, GetString(4196), DeviceSounder.Settings.Parity.ToString());
                WriteIniValue(ini, section, GetString(4212), DeviceSounder.Settings.Handshake.ToString());
                WriteIniValue(ini, section, GetString(4234), DeviceSounder.Settings.DtrEnable.ToString());
                WriteIniValue(ini, section, GetString(4256), DeviceSounder.Settings.RtsEnable.ToString());

                section = GetString(4330);
                // The first attitude-style section writes HighE right after the type, whereas the
                // heading and attitude network sections write it last.
                WriteIniValue(ini, section, GetString(4068), ((int)DevicePRH.DeviceType).ToString());
                WriteIniValue(ini, section, GetString(4352), DevicePRH.HighE.ToString());
                WriteIniValue(ini, section, GetString(4092), DevicePRH.FormatName);
                WriteIniValue(ini, section, GetString(4116), DevicePRH.PortName);
                WriteIniValue(ini, section, GetString(4136), DevicePRH.BaudRate.ToString());
                WriteIniValue(ini, section, GetString(4156), DevicePRH.Settings.DataBits.ToString());
                WriteIniValue(ini, section, GetString(4176), DevicePRH.Settings.StopBits.ToString());
                WriteIniValue(ini, section, GetString(4196), DevicePRH.Settings.Parity.ToString());
                WriteIniValue(ini, section, GetString(4212), DevicePRH.Settings.Handshake.ToString());
                WriteIniValue(ini, section, GetString(4234), DevicePRH.Settings.DtrEnable.ToString());
                WriteIniValue(ini, section, GetString(4256), DevicePRH.Settings.RtsEnable.ToString());

                section = GetString(4366);
                WriteIniValue(ini, section, GetString(4068), ((int)DevicePRH2.DeviceType).ToString());
                WriteIniValue(ini, section, GetString(4092), DevicePRH2.FormatName);
                WriteIniValue(ini, section, GetString(4116), DevicePRH2.PortName);
                WriteIniValue(ini, section, GetString(4136), DevicePRH2.BaudRate.ToString());
                WriteIniValue(ini, section, GetString(4156), DevicePRH2.Settings.DataBits.ToString());
                WriteIniValue(ini, section, GetString(4176), DevicePRH2.Settings.StopBits.ToString());
                WriteIniValue(ini, section, GetString(4196), DevicePRH2.Settings.Parity.ToString());
                WriteIniValue(ini, section, GetString(4212), DevicePRH2.Settings.Handshake.ToString());
                WriteIniValue(ini, section, GetString(4234), DevicePRH2.Settings.DtrEnable.ToString());
                WriteIniValue(ini, section, GetString(4256), DevicePRH2.Settings.RtsEnable.ToString());

                section = GetString(4390);
                // The flag IsIntegratedDeviece is written ahead of the integrated device's own
                // settings in the same section.
                WriteIniValue(ini, section, GetString(4426), IsIntegratedDeviece.ToString());
                WriteIniValue(ini, section, GetString(4068), ((int)DeviceIntegrated.DeviceType).ToString());
                WriteIniValue(ini, section, GetString(4092), DeviceIntegrated.FormatName);
                WriteIniValue(ini, section, GetString(4116), DeviceIntegrated.PortName);
                WriteIniValue(ini, section, GetString(4136), DeviceIntegrated.BaudRate.ToString());
                WriteIniValue(ini, section, GetString(4156), DeviceIntegrated.Settings.DataBits.ToString());
                WriteIniValue(ini, section, GetString(4176), DeviceIntegrated.Settings.StopBits.ToString());
                WriteIniValue(ini, section, GetString(4196), DeviceIntegrated.Settings.Parity.ToString());
                WriteIniValue(ini, section, GetString(4212), DeviceIntegrated.Settings.Handshake.ToString());
                WriteIniValue(ini, section, GetString(4234), DeviceIntegrated.Settings.DtrEnable.ToString());
                WriteIniValue(ini, section, GetString(4256), DeviceIntegrated.Settings.RtsEnable.ToString());

                section = GetString(4478);
                // Keys are GetString(4500) joined with a one-based index, so the first file gets
                // suffix 1 and three files give suffixes 1, 2, 3. An empty array writes no keys
                // here. A null FilesName throws on Length, which the catch turns into false.
                for (j = 0; j < MapParam.FilesName.Length; j++) {
                    WriteIniValue(ini, section, ConcatKey(GetString(4500), (j + 1).ToString()), MapParam.FilesName[j]);
                }

                section = GetString(4512);
                // Limit, Interval, FileMaxSize and PositionDelay use default formatting, while the
                // distance and time intervals use the format string from GetString(1954) rather
                // than the coordinate format.
                WriteIniValue(ini, section, GetString(4548), RecordParam.Limit.ToString());
                WriteIniValue(ini, section, GetString(4562), RecordParam.Interval.ToString());
                WriteIniValue(ini, section, GetString(4582), RecordParam.DistanceInterval.ToString(GetString(1954)));
                WriteIniValue(ini, section, GetString(4618), RecordParam.TimeInterval.ToString(GetString(1954)));
                WriteIniValue(ini, section, GetString(4646), RecordParam.FileMaxSize.ToString());
                WriteIniValue(ini, section, GetString(4672), RecordParam.PositionDelay.ToString());
                WriteIniValue(ini, section, GetString(4702), RecordParam.IsReturnMarkData.ToString());

                section = GetString(4730);
                // The GPS offset stores only X and Y, whereas the attitude sensor and transducer
                // offsets below each store X, Y and H.
                temp = ConcatValues(DevicePositionParam.GpsPosX.ToString(GetString(3502)), GetString(1940), DevicePositionParam.GpsPosY.ToString(GetString(3502)));
                WriteIniValue(ini, section, GetString(4762), temp);
                temp = ConcatStrings(new string[] {
                    DevicePositionParam.PRHPosX.ToString(GetString(3502)), GetString(1940), DevicePositionParam.PRHPosY.ToString(GetString(3502)),
                    GetString(1940), DevicePositionParam.PRHPosH.ToString(GetString(3502))
                });
                WriteIniValue(ini, section, GetString(4778), temp);
                temp = ConcatStrings(new string[] {
                    DevicePositionParam.TransducerPosX.ToString(GetString(3502)), GetString(1940), DevicePositionParam.TransducerPosY.ToString(GetString(3502)),
                    GetString(1940), DevicePositionParam.TransducerPosH.ToString(GetString(3502))
                });
                WriteIniValue(ini, section, GetString(4794), temp);
                // Angular offsets are stored as heading, pitch, roll in that order, joined by the
                // same separator as the positions.
                temp = ConcatStrings(new string[] {
                    DevicePositionParam.HeadingOffset.ToString(GetString(3502)), GetString(1940), DevicePositionParam.PitchOffset.ToString(GetString(3502)),
                    GetString(1940), DevicePositionParam.RollOffset.ToString(GetString(3502))
                });
                WriteIniValue(ini, section, GetString(4824), temp);

                section = GetString(4840);
                // The three Use flags are written as bool text, followed by the head text, the
                // code and the increase value.
                WriteIniValue(ini, section, GetString(4872), SurveyLineNameConfig.UseHead.ToString());
                WriteIniValue(ini, section, GetString(4890), SurveyLineNameConfig.UseCode.ToString());
                WriteIniValue(ini, section, GetString(4908), SurveyLineNameConfig.UseTime.ToString());
                WriteIniValue(ini, section, GetString(4926), SurveyLineNameConfig.Head);
                WriteIniValue(ini, section, GetString(4938), SurveyLineNameConfig.Code.ToString());
                WriteIniValue(ini, section, GetString(4950), SurveyLineNameConfig.Increase.ToString());

                section = GetString(4970);
                // PPS and ZDA each get a port name and a baud rate, with the port written first.
                WriteIniValue(ini, section, GetString(4992), DevicePPS.PPSPort);
                WriteIniValue(ini, section, GetString(5010), DevicePPS.PPSBaudRate.ToString());
                WriteIniValue(ini, section, GetString(5036), DevicePPS.ZDAPort);
                WriteIniValue(ini, section, GetString(5054), DevicePPS.ZDABaudRate.ToString());

                section = GetString(5466);
                // The DVR port number is written before the IP address, and the user name and
                // password are written as plain strings.
                WriteIniValue(ini, section, GetString(5386), CamcraParam.DVRPortNumber.ToString());
                WriteIniValue(ini, section, GetString(5364), CamcraParam.DVRIPAddress);
                WriteIniValue(ini, section, GetString(5410), CamcraParam.DVRUserName);
                WriteIniValue(ini, section, GetString(5430), CamcraParam.DVRPassword);

                section = GetString(5080);
                // The communication type comes first, then the serial settings and both local and
                // remote network endpoints, so every field is written regardless of which
                // communication type is selected.
                WriteIniValue(ini, section, GetString(5114), DeviceParasGNSS.CommType.ToString());
                WriteIniValue(ini, section, GetString(4068), DeviceParasGNSS.DeviceType.ToString());
                WriteIniValue(ini, section, GetString(4092), DeviceParasGNSS.FormatName);
                WriteIniValue(ini, section, GetString(4116), DeviceParasGNSS.PortName);
                WriteIniValue(ini, section, GetString(4136), DeviceParasGNSS.BaudRate.ToString());
                WriteIniValue(ini, section, GetString(4156), DeviceParasGNSS.Settings.DataBits.ToString());
                WriteIniValue(ini, section, GetString(4176), DeviceParasGNSS.Settings.StopBits.ToString());
                WriteIniValue(ini, section, GetString(4196), DeviceParasGNSS.Settings.Parity.ToString());
                WriteIniValue(ini, section, GetString(4212), DeviceParasGNSS.Settings.Handshake.ToString());
                WriteIniValue(ini, section, GetString(4234), DeviceParasGNSS.Settings.DtrEnable.ToString());
                WriteIniValue(ini, section, GetString(4256), DeviceParasGNSS.Settings.RtsEnable.ToString());
                WriteIniValue(ini, section, GetString(5134), DeviceParasGNSS.localIPAddress.ToString());
                WriteIniValue(ini, section, GetString(5166), DeviceParasGNSS.localPort.ToString());
                WriteIniValue(ini, section, GetString(5192), DeviceParasGNSS.remoteIPAddress.ToString());
                WriteIniValue(ini, section, GetString(5226), DeviceParasGNSS.remotePort.ToString());

                section = GetString(5296);
                // The heading device writes HeadingDeviceType and HeadingFormatName under the same
                // key numbers 4068 and 4092 that the other devices use for their type and format.
                WriteIniValue(ini, section, GetString(5114), DeviceHeadingNet.CommType.ToString());
                WriteIniValue(ini, section, GetString(4068), ((int)DeviceHeadingNet.HeadingDeviceType).ToString());
                WriteIniValue(ini, section, GetString(4092), DeviceHeadingNet.HeadingFormatName);
                WriteIniValue(ini, section, GetString(4116), DeviceHeadingNet.PortName);
                WriteIniValue(ini, section, GetString(4136), DeviceHeadingNet.BaudRate.ToString());
                WriteIniValue(ini, section, GetString(4156), DeviceHeadingNet.Settings.DataBits.ToString());
                WriteIniValue(ini, section, GetString(4176), DeviceHeadingNet.Settings.StopBits.ToString());
                WriteIniValue(ini, section, GetString(4196), DeviceHeadingNet.Settings.Parity.ToString());
                WriteIniValue(ini, section, GetString(4212), DeviceHeadingNet.Settings.Handshake.ToString());
                WriteIniValue(ini, section, GetString(4234), DeviceHeadingNet.Settings.DtrEnable.ToString());
                WriteIniValue(ini, section, GetString(4256), DeviceHeadingNet.Settings.RtsEnable.ToString());
                WriteIniValue(ini, section, GetString(5134), DeviceHeadingNet.localIPAddress.ToString());
                WriteIniValue(ini, section, GetString(5166), DeviceHeadingNet.localPort.ToString());
                WriteIniValue(ini, section, GetString(5192), DeviceHeadingNet.remoteIPAddress.ToString());
                WriteIniValue(ini, section, GetString(5226), DeviceHeadingNet.remotePort.ToString());
                WriteIniValue(ini, section, GetString(4352), DeviceHeadingNet.HighE.ToString());

                section = GetString(5254);
                WriteIniValue(ini, section, GetString(5114), DeviceAttitudeNet.CommType.ToString());
                // The attitude type is cast to byte before int. Outside a checked context, that
                // keeps only the low eight bits of the value, so 300 would be stored as 44.
                WriteIniValue(ini, section, GetString(4068), ((int)(byte)DeviceAttitudeNet.AttitudeDeviceType).ToString());
                WriteIniValue(ini, section, GetString(4092), DeviceAttitudeNet.AttitudeFormatName);
                WriteIniValue(ini, section, GetString(4116), DeviceAttitudeNet.PortName);
                WriteIniValue(ini, section, GetString(4136), DeviceAttitudeNet.BaudRate.ToString());
                WriteIniValue(ini, section, GetString(4156), DeviceAttitudeNet.Settings.DataBits.ToString());
                WriteIniValue(ini, section, GetString(4176), DeviceAttitudeNet.Settings.StopBits.ToString());
                WriteIniValue(ini, section, GetString(4196), DeviceAttitudeNet.Settings.Parity.ToString());
                WriteIniValue(ini, section, GetString(4212), DeviceAttitudeNet.Settings.Handshake.ToString());
                WriteIniValue(ini, section, GetString(4234), DeviceAttitudeNet.Settings.DtrEnable.ToString());
                WriteIniValue(ini, section, GetString(4256), DeviceAttitudeNet.Settings.RtsEnable.ToString());
                WriteIniValue(ini, section, GetString(5134), DeviceAttitudeNet.localIPAddress.ToString());
                WriteIniValue(ini, section, GetString(5166), DeviceAttitudeNet.localPort.ToString());
                WriteIniValue(ini, section, GetString(5192), DeviceAttitudeNet.remoteIPAddress.ToString());
                WriteIniValue(ini, section, GetString(5226), DeviceAttitudeNet.remotePort.ToString());
                WriteIniValue(ini, section, GetString(4352), DeviceAttitudeNet.HighE.ToString());
            } catch {
                return false;
            }
            return true;
        }
    }
}
