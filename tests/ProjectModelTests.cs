using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Reflection;
using System.Resources;
using TelveVik.DataSturct;
using TelveVik.FunctionClass;
using Xunit;

namespace TelveVik.Tests
{
    public class ProjectModelTests : IDisposable
    {
        private readonly string temp = Path.Combine(Path.GetTempPath(), "TelveVikModel_" + Guid.NewGuid().ToString("N"));
        // beside TelveVik.dll (CodeBase: xunit may run a shadow copy)
        private static readonly string exeDir = Path.GetDirectoryName(new Uri(typeof(TalsaTecTask).Assembly.CodeBase).LocalPath);

        public ProjectModelTests()
        {
            Directory.CreateDirectory(temp);
            // These statics point at the files shipped beside the assembly. They are set again for
            // each test, since one test replaces them.
            TalsaTecSys.DefaultDamPath = exeDir + "\\Resource\\Path\\航道坝体.dam";
            TalsaTecSys.DefaultShipFile = exeDir + "\\Resource\\UserFormat\\航道形状.tab";
        }

        public void Dispose()
        {
            TalsaTecSys.CurrentProjectPath = "";
            // A file still held open makes the delete fail. A leftover temp folder is accepted
            // rather than failing the test.
            try { Directory.Delete(temp, true); } catch (IOException) { }
        }

        // J3
        [Fact]
        public void CreateNewProjectBuildsTheFolderTreeCopiesTheDefaultFilesAndSavesTheParameters()
        {
            string dir = temp + "\\工程1";
            Assert.True(new TalsaTecTask().CreateNewProject(dir, "工程1"));

            foreach (string sub in new[] { "数据\\盲区融合", "数据\\跟踪数据", "地图", "四性检测\\激光四性检测记录", "TalsaTec" })
                Assert.True(Directory.Exists(dir + "\\" + sub), sub);
            // The dam file is copied as <name>.dxf, and the ship file as 航道形状.dxf, named after the
            // ship file.
            Assert.Equal(File.ReadAllText(TalsaTecSys.DefaultDamPath), File.ReadAllText(dir + "\\TalsaTec\\工程1.dxf"));
            Assert.Equal(File.ReadAllText(TalsaTecSys.DefaultShipFile), File.ReadAllText(dir + "\\TalsaTec\\航道形状.dxf"));

            TalsaTecTask loaded = new TalsaTecTask().CreateFromFile(dir + "\\工程1.mprh");
            Assert.NotNull(loaded);
            Assert.Equal("工程1", loaded.ProjectCoord.DamName);
            // ContourName is the ship file's name without its extension.
            Assert.Equal("航道形状", loaded.BoatShape.ContourName);
            Assert.True(new TalsaTecCoord().LoadParam(dir + "\\TalsaTec\\" + loaded.ProjectCoord.DamName + ".dxf"));
        }

        [Fact]
        public void CreateNewProjectFailsWithoutTheShippedDamFile()
        {
            TalsaTecSys.DefaultDamPath = temp + "\\missing.dam";
            // A missing dam file makes creation fail as a whole.
            Assert.False(new TalsaTecTask().CreateNewProject(temp + "\\p", "p"));
        }

        // J4: every value SaveParam writes comes back through the loader the program calls
        [Fact]
        public void SaveParamThenLoadParamGivesBackEveryValue()
        {
            TalsaTecTask saved = FilledTask();
            string path = temp + "\\task.mprh";
            string version = TalsaTecSys.SoftwareVersion;
            TalsaTecSys.SoftwareVersion = "0.9";
            Assert.True(saved.SaveParam(path));
            TalsaTecSys.SoftwareVersion = version;

            TalsaTecTask loaded = new TalsaTecTask();
            Assert.True(loaded.LoadParam(path));
            Assert.Equal(version, TalsaTecSys.SoftwareVersion); // the running program's version stays
            // Walks every field, so any value that SaveParam drops or LoadParam misreads fails
            // here by its path.
            AssertSameFields(saved, loaded, "task");

            // the slips mended: attitude CommType key, heading/attitude type and format, HighE, IsReturnMarkData
            Assert.Equal(QuadatiaCommunication.UDP, loaded.DeviceAttitudeNet.CommType);
            Assert.Equal("HDT-2", loaded.DeviceHeadingNet.HeadingFormatName);
            Assert.Equal("TSS-1", loaded.DeviceAttitudeNet.AttitudeFormatName);
            Assert.Equal((HeadingMessageType)2, loaded.DeviceHeadingNet.HeadingDeviceType);
            Assert.Equal(1.25, loaded.DeviceHeadingNet.HighE);
            Assert.Equal(2.5, loaded.DeviceAttitudeNet.HighE);
            Assert.False(loaded.RecordParam.IsReturnMarkData);

            var sounder = new SounderDevice { Family = SounderDevice.SounderFamily.Double, Is680 = true, IsPPSOpen = true, IsGGAOpen = true };
            AssertSameFields(sounder, sounder.Clone(), "sounder clone");

            TalsaTecTask created = new TalsaTecTask().CreateFromFile(path);
            AssertSameFields(saved, created, "created");
            // A missing file gives null, not an empty task.
            Assert.Null(new TalsaTecTask().CreateFromFile(temp + "\\none.mprh"));
        }

        [Fact]
        public void LoadParamWithSectionsLoadsOnlyThoseSections()
        {
            string path = temp + "\\task.mprh";
            Assert.True(FilledTask().SaveParam(path));

            TalsaTecTask loaded = new TalsaTecTask();
            // Only the listed sections load. The second name carries DeviceAttitudeNet's values,
            // and BoatShape keeps its constructor default.
            Assert.True(loaded.LoadParam(path, new List<string> { "ProjectInfo", "PlaceholderSection4" }));
            Assert.Equal("测量任务", loaded.ProjectInfo.ProjectTask);
            Assert.Equal(7006, loaded.DeviceAttitudeNet.remotePort);
            Assert.Equal(new TalsaTecTask().BoatShape.Width, loaded.BoatShape.Width);
        }

        [Fact]
        public void LoadParamStillReadsTheOldFlatLayout()
        {
            string path = temp + "\\old.mprh";
            // The flat layout uses other section names. GpsPos holds "x,y" in one key.
            File.WriteAllText(path, "[ProjectInfo]\nProjectName=旧工程\n[ProjectCoord]\nDamName=OldDam\n" +
                "[BoatShape]\nContourName=OldBoat\nDraft=1.5\n[DeviceSettings]\nGPSBaudRate=38400\n" +
                "[Device_PositionParam]\nGpsPos=1.5,2.5\n[SurveyLineNameConfig]\nHead=L\n");
            TalsaTecTask loaded = new TalsaTecTask();
            Assert.True(loaded.LoadParam(path));
            Assert.Equal("旧工程", loaded.ProjectInfo.ProjectName);
            Assert.Equal("OldDam", loaded.ProjectCoord.DamName);
            Assert.Equal("OldBoat", loaded.BoatShape.ContourName);
            Assert.Equal(1.5, loaded.BoatShape.Draft);
            Assert.Equal(38400, loaded.DeviceGPS.BaudRate);
            // The second value of GpsPos goes to Y as a float.
            Assert.Equal(2.5f, loaded.DevicePositionParam.GpsPosY);
            Assert.Equal("L", loaded.SurveyLineNameConfig.Head);
        }

        // J5
        [Fact]
        public void ProjectListAddDeleteSaveAndReload()
        {
            string list = temp + "\\Projects.dbf";
            var a = NewProject("A");
            var b = NewProject("B");
            var c = NewProject("C");
            var tab = new ProjectTabFile(list);
            Assert.True(tab.AddProjectInfo(a));
            Assert.True(tab.AddProjectInfo(b));
            Assert.True(tab.AddProjectInfo(c));
            // Adding an entry that is already listed returns false.
            Assert.False(tab.AddProjectInfo(b));
            tab.DeleteProjectInfo(c);
            Assert.True(tab.SaveProject());

            var reloaded = new ProjectTabFile(list).ProjectsArray;
            Assert.Equal(new[] { "A", "B" }, Array.ConvertAll(reloaded, p => p.Name));
            // The directory is kept, not only the name.
            Assert.Equal(a.Directory, reloaded[0].Directory);

            // Save puts the current project first and lists it once
            TalsaTecSys.CurrentProjectPath = b.Directory + "\\" + b.Name + ".mprh";
            // Save, unlike SaveProject, reorders the list around CurrentProjectPath.
            Assert.True(new ProjectTabFile(list).Save());
            reloaded = new ProjectTabFile(list).ProjectsArray;
            Assert.Equal(new[] { "B", "A" }, Array.ConvertAll(reloaded, p => p.Name));
        }

        // J6
        [Fact]
        public void DisplaySettingsSaveAndLoadBack()
        {
            string path = temp + "\\DisplayConfig.ini";
            var config = new DisplayConfig(path);
            config.DisplayUnits.SpeedUnit = SpeedUnits.Kn;
            config.DisplayUnits.DistanceUnit = DistanceUnits.nm;
            config.DisplayUnits.CoordUnit = CoordUnits.typeDMS;
            config.DisplayUnits.AreaUnit = AreaUnits.km2;
            config.AlarmsParam.ShallowLimit = 3.5;
            config.AlarmsParam.SpeedAlarm = false;
            config.AlarmsParam.SoundSize = 7;
            // The colour is stored as a plain int, 0x00FF00.
            config.ShipParam.LineColor = 0x00FF00;
            config.ShipParam.LineWidth = 3.5;
            config.TimeZone = 9;
            config.CurrentLayoutName = "测量布局";
            config.AlarmsParam.SVD = 7.5;
            config.AlarmsParam.SVDAlarm = false;
            config.Condition.SV.isShow = true;
            config.Condition.SV.fontSize = 12;
            config.Condition.SV.fontColor = System.Drawing.Color.Blue;
            Assert.True(config.SaveParam());

            var loaded = new DisplayConfig(path);
            Assert.True(loaded.LoadParam());
            Assert.Equal(SpeedUnits.Kn, loaded.DisplayUnits.SpeedUnit);
            Assert.Equal(DistanceUnits.nm, loaded.DisplayUnits.DistanceUnit);
            Assert.Equal(CoordUnits.typeDMS, loaded.DisplayUnits.CoordUnit);
            Assert.Equal(AreaUnits.km2, loaded.DisplayUnits.AreaUnit);
            Assert.Equal(3.5, loaded.AlarmsParam.ShallowLimit);
            Assert.False(loaded.AlarmsParam.SpeedAlarm);
            Assert.Equal(7, loaded.AlarmsParam.SoundSize);
            Assert.Equal(0x00FF00, loaded.ShipParam.LineColor);
            Assert.Equal(3.5, loaded.ShipParam.LineWidth);
            Assert.Equal(9, loaded.TimeZone);
            Assert.Equal("测量布局", loaded.CurrentLayoutName);
            Assert.Equal(7.5, loaded.AlarmsParam.SVD);
            Assert.False(loaded.AlarmsParam.SVDAlarm);
            Assert.True(loaded.Condition.SV.isShow);
            Assert.Equal(12f, loaded.Condition.SV.fontSize);
            // Compared by ToArgb because Color.Equals also compares the known-colour name, which a
            // colour read back from ARGB lacks.
            Assert.Equal(System.Drawing.Color.Blue.ToArgb(), loaded.Condition.SV.fontColor.ToArgb());
            // A missing file gives false.
            Assert.False(new DisplayConfig(temp + "\\none.ini").LoadParam());
        }

        // J7: every licence query refuses without a dongle, whichever edition is asked for
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(100)]
        public void EveryLicenceQueryRefusesWithoutADongle(int softNum)
        {
            var resources = new ResourceManager("TelveVik.Properties.Resources", typeof(DogControl).Assembly);
            // The expected text comes from the resources, so changing the wording does not break
            // the test.
            string noDog = resources.GetString("NoDogWarning");
            Assert.False(string.IsNullOrEmpty(noDog));
            // SoftNum is static and process-wide, so it is restored in finally.
            int saved = RegisterRelateLib.CRegister.SoftNum;
            try
            {
                RegisterRelateLib.CRegister.SoftNum = softNum;
                var dog = TalsaTecSys.CurrentDog;
                Assert.False(dog.CheckDog());
                // CheckDog must not change SoftNum.
                Assert.Equal(softNum, RegisterRelateLib.CRegister.SoftNum);
                string message = "";
                Assert.False(dog.CheckDog(DateTime.Now, ref message));
                Assert.Equal(noDog, message);
                // Every FunctionItem value must refuse, not only the ones in use.
                foreach (FunctionItem item in Enum.GetValues(typeof(FunctionItem)))
                {
                    message = "";
                    Assert.False(dog.CheckFunction(item, ref message));
                    Assert.Equal(noDog, message);
                }
                // With no dongle, the number is 0.
                Assert.Equal(0, dog.DogNumber);
            }
            finally
            {
                RegisterRelateLib.CRegister.SoftNum = saved;
            }
        }

        private ProjectTabInfo NewProject(string name)
        {
            string dir = temp + "\\" + name;
            // Creates a real project on disk, since list entries point at project folders.
            Assert.True(new TalsaTecTask().CreateNewProject(dir, name));
            return new ProjectTabInfo { Name = name, Directory = dir };
        }

        private static TalsaTecTask FilledTask()
        {
            var t = new TalsaTecTask();
            t.ProjectInfo.ProjectNumber = "2026-01";
            t.ProjectInfo.ProjectName = "航道测量";
            t.ProjectInfo.ProjectTask = "测量任务";
            t.ProjectInfo.ClientName = "业主";
            t.ProjectCoord.DamName = "坝体A";
            t.ProjectCoord.TruckX = 2500123.456;
            t.ProjectCoord.TruckY = 500321.125;
            t.ProjectCoord.TruckH = 12.5;
            t.BoatShape.ContourName = "船A";
            t.BoatShape.Width = 6.25;
            t.BoatShape.Length = 21.5;
            t.BoatShape.AntennaHeight = 3.125;
            t.BoatShape.Draft = 1.75;
            Fill(t.DeviceGPS.Settings);
            t.DeviceGPS.DeviceType = 3; t.DeviceGPS.FormatName = "GGA"; t.DeviceGPS.PortName = "COM5"; t.DeviceGPS.BaudRate = 115200;
            Fill(t.DeviceParasGNSS.Settings);
            t.DeviceParasGNSS.DeviceType = 2; t.DeviceParasGNSS.FormatName = "RMC"; t.DeviceParasGNSS.PortName = "COM6"; t.DeviceParasGNSS.BaudRate = 57600;
            t.DeviceParasGNSS.CommType = QuadatiaCommunication.TCP;
            t.DeviceParasGNSS.localIPAddress = IPAddress.Parse("127.0.0.2"); t.DeviceParasGNSS.localPort = 7001;
            t.DeviceParasGNSS.remoteIPAddress = IPAddress.Parse("127.0.0.3"); t.DeviceParasGNSS.remotePort = 7002;
            t.IsIntegratedDeviece = true;
            Fill(t.DeviceSounder.Settings);
            t.DeviceSounder.DeviceType = (SounderMessageType)1; t.DeviceSounder.FormatName = "HL"; t.DeviceSounder.MarkOrder = "M1";
            t.DeviceSounder.PortName = "COM7"; t.DeviceSounder.BaudRate = 4800;
            Fill(t.DevicePRH.Settings);
            t.DevicePRH.DeviceType = PRHMessageType.Octans; t.DevicePRH.HighE = 0.75; t.DevicePRH.FormatName = "PRH"; t.DevicePRH.PortName = "COM8"; t.DevicePRH.BaudRate = 38400;
            Fill(t.DevicePRH2.Settings);
            t.DevicePRH2.DeviceType = PRHMessageType.Hr8600; t.DevicePRH2.FormatName = "PRH2"; t.DevicePRH2.PortName = "COM9"; t.DevicePRH2.BaudRate = 2400;
            Fill(t.DeviceIntegrated.Settings);
            t.DeviceIntegrated.DeviceType = (IntegratedDeviceType)1; t.DeviceIntegrated.FormatName = "INS"; t.DeviceIntegrated.PortName = "COM10"; t.DeviceIntegrated.BaudRate = 230400;
            Fill(t.DeviceHeadingNet.Settings);
            t.DeviceHeadingNet.HeadingDeviceType = (HeadingMessageType)2; t.DeviceHeadingNet.HeadingFormatName = "HDT-2";
            t.DeviceHeadingNet.CommType = QuadatiaCommunication.TCP; t.DeviceHeadingNet.PortName = "COM11"; t.DeviceHeadingNet.BaudRate = 19200;
            t.DeviceHeadingNet.localIPAddress = IPAddress.Parse("127.0.0.4"); t.DeviceHeadingNet.localPort = 7003;
            t.DeviceHeadingNet.remoteIPAddress = IPAddress.Parse("127.0.0.5"); t.DeviceHeadingNet.remotePort = 7004;
            t.DeviceHeadingNet.HighE = 1.25;
            Fill(t.DeviceAttitudeNet.Settings);
            t.DeviceAttitudeNet.AttitudeDeviceType = (AttitudeMessageType)3; t.DeviceAttitudeNet.AttitudeFormatName = "TSS-1";
            t.DeviceAttitudeNet.CommType = QuadatiaCommunication.UDP; t.DeviceAttitudeNet.PortName = "COM12"; t.DeviceAttitudeNet.BaudRate = 14400;
            t.DeviceAttitudeNet.localIPAddress = IPAddress.Parse("127.0.0.6"); t.DeviceAttitudeNet.localPort = 7005;
            t.DeviceAttitudeNet.remoteIPAddress = IPAddress.Parse("127.0.0.7"); t.DeviceAttitudeNet.remotePort = 7006;
            t.DeviceAttitudeNet.HighE = 2.5;
            t.MapParam.FilesName = new[] { "底图1.dxf", "底图2.dxf" };
            t.RecordParam.Limit = RecordLimit.RTK;
            t.RecordParam.Interval = MarkInterval.Distance;
            t.RecordParam.DistanceInterval = 12.5;
            t.RecordParam.TimeInterval = 2.25;
            t.RecordParam.FileMaxSize = 200;
            t.RecordParam.PositionDelay = 300;
            t.RecordParam.IsReturnMarkData = false;
            var pos = t.DevicePositionParam;
            pos.GpsPosX = 1.5f; pos.GpsPosY = -2.25f; pos.PRHPosX = 0.5f; pos.PRHPosY = 0.75f; pos.PRHPosH = -1.125f;
            pos.TransducerPosX = 3.5f; pos.TransducerPosY = -0.25f; pos.TransducerPosH = -2.5f;
            pos.HeadingOffset = 0.125f; pos.PitchOffset = -0.5f; pos.RollOffset = 0.25f;
            t.SurveyLineNameConfig.UseHead = false; t.SurveyLineNameConfig.UseCode = false; t.SurveyLineNameConfig.UseTime = true;
            t.SurveyLineNameConfig.Head = "L"; t.SurveyLineNameConfig.Code = 42; t.SurveyLineNameConfig.Increase = 0;
            t.DevicePPS.PPSPort = "COM13"; t.DevicePPS.PPSBaudRate = 9600; t.DevicePPS.ZDAPort = "COM14"; t.DevicePPS.ZDABaudRate = 4800;
            t.CamcraParam.DVRIPAddress = "127.0.0.8"; t.CamcraParam.DVRPortNumber = 8001;
            t.CamcraParam.DVRUserName = "user"; t.CamcraParam.DVRPassword = "pw";
            return t;
        }

        private static void Fill(PortSettings s)
        {
            // Each value differs from the SerialPort defaults.
            s.DataBits = 7;
            s.StopBits = StopBits.Two;
            s.Parity = Parity.Even;
            s.Handshake = Handshake.XOnXOff;
            s.DtrEnable = true;
            // Flipped, so it differs from the default whichever way the default points.
            s.RtsEnable = !s.RtsEnable;
        }

        // Compares every field (public or not) of the project's own types, down to plain values.
        private static void AssertSameFields(object expected, object actual, string where)
        {
            // Nulls and types from other assemblies (string, IPAddress, double) are compared with
            // Equals. Arrays are compared element by element.
            if (expected == null || actual == null || expected.GetType().Assembly != typeof(TalsaTecTask).Assembly)
            {
                if (expected is Array a && actual is Array b)
                {
                    // Lengths are checked first, so the loop never indexes past the shorter array.
                    Assert.True(a.Length == b.Length, where + ".Length");
                    for (int i = 0; i < a.Length; i++) AssertSameFields(a.GetValue(i), b.GetValue(i), where + "[" + i + "]");
                }
                else
                    Assert.True(Equals(expected, actual), where + ": " + expected + " != " + actual);
                return;
            }
            // Enums of the project are compared as values, not walked field by field.
            if (expected.GetType().IsEnum)
            {
                Assert.True(Equals(expected, actual), where + ": " + expected + " != " + actual);
                return;
            }
            // Non-public fields are included, so the backing fields of auto-properties are
            // covered. The object graph must not have cycles, since nothing records visited
            // objects.
            foreach (FieldInfo f in expected.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                AssertSameFields(f.GetValue(expected), f.GetValue(actual), where + "." + f.Name);
        }
    }
}
