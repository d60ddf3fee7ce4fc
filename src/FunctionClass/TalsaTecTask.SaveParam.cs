namespace TelveVik.FunctionClass {
    public partial class TalsaTecTask {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool SaveParam(string filePath) {
            INIClass ini = default;
            string section = default, temp = default;
            System.DateTime p = default;
            int j = default;
            try {
                WriteAllText(filePath, "");
                ini = new INIClass(filePath);
                temp = "";

                section = (string)GetString(5450);
                WriteIniValue(ini, section, GetString(5494), GetString(5628));
                WriteIniValue(ini, section, GetString(5520), TelveVik.DataSturct.TalsaTecSys.SoftwareType.ToString());
                WriteIniValue(ini, section, GetString(5544), TelveVik.DataSturct.TalsaTecSys.SoftwareVersion);
                p = GetNow();
                temp = (string)ConcatStrings(new string[] {
                    p.Year.ToString((string)GetString(5638)),
                    p.Month.ToString((string)GetString(5638)),
                    p.Day.ToString((string)GetString(5638)),
                    (string)GetString(5646),
                    p.Hour.ToString((string)GetString(5638)),
                    p.Minute.ToString((string)GetString(5638)),
                    p.Second.ToString((string)GetString(5638))
                });
                WriteIniValue(ini, section, GetString(5578), temp);

                section = (string)GetString(3724);
                WriteIniValue(ini, section, GetString(3750), ProjectInfo.ProjectNumber);
                WriteIniValue(ini, section, GetString(3780), ProjectInfo.ProjectName);
                WriteIniValue(ini, section, GetString(3806), ProjectInfo.ProjectTask);
                WriteIniValue(ini, section, GetString(3832), ProjectInfo.ClientName);

                section = (string)GetString(3856);
                WriteIniValue(ini, section, GetString(3882), ConcatValues(GetString(5652), ProjectCoord.DamName, GetString(5652)));
                temp = (string)ConcatStrings(new string[] {
                    ProjectCoord.TruckX.ToString((string)GetString(3502)), (string)GetString(1940), ProjectCoord.TruckY.ToString((string)GetString(3502)),
                    (string)GetString(1940), ProjectCoord.TruckH.ToString((string)GetString(3502))
                });
                WriteIniValue(ini, section, GetString(3900), temp);

                section = (string)GetString(3924);
                WriteIniValue(ini, section, GetString(3948), BoatShape.ContourName);
                temp = (string)ConcatValues(BoatShape.Width.ToString((string)GetString(3502)), GetString(1940), BoatShape.Length.ToString((string)GetString(3502)));
                WriteIniValue(ini, section, GetString(3974), temp);
                WriteIniValue(ini, section, GetString(3994), BoatShape.AntennaHeight.ToString((string)GetString(3502)));
                WriteIniValue(ini, section, GetString(4024), BoatShape.Draft.ToString((string)GetString(3502)));

                section = (string)GetString(4046);
                WriteIniValue(ini, section, GetString(4068), ((int)DeviceGPS.DeviceType).ToString());
                WriteIniValue(ini, section, GetString(4092), DeviceGPS.FormatName);
                WriteIniValue(ini, section, GetString(4116), DeviceGPS.PortName);
                WriteIniValue(ini, section, GetString(4136), DeviceGPS.BaudRate.ToString());
                WriteIniValue(ini, section, GetString(4156), DeviceGPS.Settings.DataBits.ToString());
                WriteIniValue(ini, section, GetString(4176), DeviceGPS.Settings.StopBits.ToString());
                WriteIniValue(ini, section, GetString(4196), DeviceGPS.Settings.Parity.ToString());
                WriteIniValue(ini, section, GetString(4212), DeviceGPS.Settings.Handshake.ToString());
                WriteIniValue(ini, section, GetString(4234), DeviceGPS.Settings.DtrEnable.ToString());
                WriteIniValue(ini, section, GetString(4256), DeviceGPS.Settings.RtsEnable.ToString());

                section = (string)GetString(4278);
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

                section = (string)GetString(4330);
                WriteIniValue(ini, section, GetString(4068), ((int)(byte)DevicePRH.DeviceType).ToString());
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

                section = (string)GetString(4366);
                WriteIniValue(ini, section, GetString(4068), ((int)(byte)DevicePRH2.DeviceType).ToString());
                WriteIniValue(ini, section, GetString(4092), DevicePRH2.FormatName);
                WriteIniValue(ini, section, GetString(4116), DevicePRH2.PortName);
                WriteIniValue(ini, section, GetString(4136), DevicePRH2.BaudRate.ToString());
                WriteIniValue(ini, section, GetString(4156), DevicePRH2.Settings.DataBits.ToString());
                WriteIniValue(ini, section, GetString(4176), DevicePRH2.Settings.StopBits.ToString());
                WriteIniValue(ini, section, GetString(4196), DevicePRH2.Settings.Parity.ToString());
                WriteIniValue(ini, section, GetString(4212), DevicePRH2.Settings.Handshake.ToString());
                WriteIniValue(ini, section, GetString(4234), DevicePRH2.Settings.DtrEnable.ToString());
                WriteIniValue(ini, section, GetString(4256), DevicePRH2.Settings.RtsEnable.ToString());

                section = (string)GetString(4390);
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

                section = (string)GetString(4478);
                for (j = 0; j < ((System.Array)GetMapItems(MapParam)).Length; j++) {
                    WriteIniValue(ini, section, ConcatKey(GetString(4500), (j + 1).ToString()), ((object[])GetMapItems(MapParam))[j]);
                }

                section = (string)GetString(4512);
                WriteIniValue(ini, section, GetString(4548), RecordParam.Limit.ToString());
                WriteIniValue(ini, section, GetString(4562), RecordParam.Interval.ToString());
                WriteIniValue(ini, section, GetString(4582), RecordParam.DistanceInterval.ToString((string)GetString(1954)));
                WriteIniValue(ini, section, GetString(4618), RecordParam.TimeInterval.ToString((string)GetString(1954)));
                WriteIniValue(ini, section, GetString(4646), GetRecordMode(RecordParam).ToString());
                WriteIniValue(ini, section, GetString(4672), GetRecordFormat(RecordParam).ToString());
                WriteIniValue(ini, section, GetString(4702), RecordParam.IsReturnMarkData.ToString());

                section = (string)GetString(4730);
                temp = (string)ConcatValues(DevicePositionParam.GpsPosX.ToString((string)GetString(3502)), GetString(1940), DevicePositionParam.GpsPosY.ToString((string)GetString(3502)));
                WriteIniValue(ini, section, GetString(4762), temp);
                temp = (string)ConcatStrings(new string[] {
                    DevicePositionParam.PRHPosX.ToString((string)GetString(3502)), (string)GetString(1940), DevicePositionParam.PRHPosY.ToString((string)GetString(3502)),
                    (string)GetString(1940), DevicePositionParam.PRHPosH.ToString((string)GetString(3502))
                });
                WriteIniValue(ini, section, GetString(4778), temp);
                temp = (string)ConcatStrings(new string[] {
                    DevicePositionParam.TransducerPosX.ToString((string)GetString(3502)), (string)GetString(1940), DevicePositionParam.TransducerPosY.ToString((string)GetString(3502)),
                    (string)GetString(1940), DevicePositionParam.TransducerPosH.ToString((string)GetString(3502))
                });
                WriteIniValue(ini, section, GetString(4794), temp);
                temp = (string)ConcatStrings(new string[] {
                    DevicePositionParam.HeadingOffset.ToString((string)GetString(3502)), (string)GetString(1940), DevicePositionParam.PitchOffset.ToString((string)GetString(3502)),
                    (string)GetString(1940), DevicePositionParam.RollOffset.ToString((string)GetString(3502))
                });
                WriteIniValue(ini, section, GetString(4824), temp);

                section = (string)GetString(4840);
                WriteIniValue(ini, section, GetString(4872), SurveyLineNameConfig.UseHead.ToString());
                WriteIniValue(ini, section, GetString(4890), SurveyLineNameConfig.UseCode.ToString());
                WriteIniValue(ini, section, GetString(4908), SurveyLineNameConfig.UseTime.ToString());
                WriteIniValue(ini, section, GetString(4926), SurveyLineNameConfig.Head);
                WriteIniValue(ini, section, GetString(4938), SurveyLineNameConfig.Code.ToString());
                WriteIniValue(ini, section, GetString(4950), SurveyLineNameConfig.Increase.ToString());

                section = (string)GetString(4970);
                WriteIniValue(ini, section, GetString(4992), DevicePPS.PPSPort);
                WriteIniValue(ini, section, GetString(5010), DevicePPS.PPSBaudRate.ToString());
                WriteIniValue(ini, section, GetString(5036), DevicePPS.ZDAPort);
                WriteIniValue(ini, section, GetString(5054), DevicePPS.ZDABaudRate.ToString());

                section = (string)GetString(5466);
                WriteIniValue(ini, section, GetString(5386), CamcraParam.DVRPortNumber.ToString());
                WriteIniValue(ini, section, GetString(5364), CamcraParam.DVRIPAddress);
                WriteIniValue(ini, section, GetString(5410), CamcraParam.DVRUserName);
                WriteIniValue(ini, section, GetString(5430), CamcraParam.DVRPassword);

                section = (string)GetString(5080);
                WriteIniValue(ini, section, GetString(5114), DeviceParasGNSS.CommType.ToString());
                WriteIniValue(ini, section, GetString(4068), ((int)DeviceParasGNSS.DeviceType).ToString());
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

                section = (string)GetString(5296);
                WriteIniValue(ini, section, GetString(5114), DeviceHeadingNet.CommType.ToString());
                WriteIniValue(ini, section, GetString(4068), ((int)(byte)DeviceHeadingNet.HeadingDeviceType).ToString());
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

                section = (string)GetString(5254);
                WriteIniValue(ini, section, GetString(5114), DeviceAttitudeNet.CommType.ToString());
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
