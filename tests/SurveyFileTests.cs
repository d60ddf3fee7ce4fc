/*
 * Round-trip tests for SurveyFile, each on its own temp .sur path deleted in finally. One test
 * sets the header parameters, writes one packet of each record type, closes, reopens with
 * OpenExisting and compares the header and every field, then writes a hand-built raw packet into a
 * truncated file and reads it twice. The other writes tens of thousands of packets, reading while
 * the file is still open for writing, then reopens it and checks that the packets come back in
 * order from a file larger than two 0x80000-byte spans.
 */
using System;
using System.IO;
using System.Linq;
using TelveVik.DataSturct;
using TelveVik.FunctionClass;
using Xunit;

namespace TelveVik.Tests
{
    public class SurveyFileTests
    {
        /// <summary>
        /// The 321 milliseconds make every Time comparison below also check that the file keeps
        /// millisecond precision.
        /// </summary>
        private static readonly DateTime T = new DateTime(2024, 5, 6, 7, 8, 9, 321);

        private static string TempFile()
        {
            // The Guid in "N" format is 32 hex digits with no hyphens, so runs never share a file;
            // the name without extension is later expected back as RunlineName.
            return Path.Combine(Path.GetTempPath(), "tvk_" + Guid.NewGuid().ToString("N") + ".sur");
        }

        private static GPSInfo Gps(int i)
        {
            // Latitude and Longitude move with i so packets can be told apart, e.g. Gps(3) gives
            // 25.5 and 110.25; the paging test relies on Latitude = 22.5 + i to check order.
            return new GPSInfo { Time = T, Latitude = 22.5 + i, Longitude = 113.25 - i, Heigh = 4.5, PDOP = 1.5, StarNum = 14, LOG = 2.5, Quality = GPSInfo.GPSQuality.RTK };
        }

        // J29: records of every kind, written, closed, opened and read back, header included.
        [Fact]
        public void RecordsAndHeaderComeBack()
        {
            string path = TempFile();
            try
            {
                var f = new SurveyFile();
                // These parameters are set before Open and are expected back from the reopened
                // file, so the header must carry them.
                f.TransducerOffset = new SurveyFile.SingleInstallParam(1.25, -2.5, 0.75);
                f.GNSSOffset = new SurveyFile.SingleInstallParam(0.5, 0, 3);
                f.MRUOffset = new SurveyFile.SingleInstallParam(0, 0.125, -1);
                f.Calibration = new SurveyFile.SingleCalibrationParam(0.1, -0.2, 0.3);
                Assert.True(f.Open(path, OpenMode.CreateNew));
                // Read right after creation so it can be compared with the value the reopened
                // header gives.
                string started = f.RecordStartTime;
                f.Write(Gps(0));
                f.Write(new HeadingInfo { Time = T, Heading = 181.5, Quality = HeadingInfo.HeadingQuality.Gpscompass });
                f.Write(new RPHInfo { Time = T, Roll = 1.5, Pitch = -0.5, Heave = 0.25, Quality = RPHInfo.RPHQuality.HeaveValid });
                f.Write(new SounderInfo { Time = T, Type = SounderInfo.SounderDataType.Double, Depth = new[] { 12.5, 13.25 }, Quality = new byte[] { 1, 2 } });
                f.Write(new SingleRecord { Time = T, WaterHeight = 0.5, SampleEast = 500123.25, SampleNorth = 2500456.5, SampleDepthH = 10.5, SampleDepthL = 11.5, SampleQuality = SingleRecord.DepthQuality.H_Valid, Height = 3.5, SampleB = 22.5, SampleL = 113.5, MarkNumber = 3, RecordNumber = 42 });
                f.Write(new TrackRecord { Time = T, WaterHeight = 0.5, SampleEast = 1.5, SampleNorth = 2.5, SampleQuality = TrackRecord.TrackQuality.MarkEvent, Height = 3.5, SampleB = 22.5, SampleL = 113.5, MarkNumber = 9 });
                f.Close();

                var g = new SurveyFile();
                Assert.True(g.Open(path, OpenMode.OpenExisting));
                Assert.Equal(Path.GetFileNameWithoutExtension(path), g.RunlineName);
                Assert.Equal(started, g.RecordStartTime);
                // SrcSoftware is never set here, yet a file written by SurveyFile is expected to
                // report Survey.
                Assert.Equal(TalsaTecType.Survey, g.SrcSoftware);
                Assert.Equal(new SurveyFile.SingleInstallParam(1.25, -2.5, 0.75), g.TransducerOffset);
                Assert.Equal(new SurveyFile.SingleInstallParam(0.5, 0, 3), g.GNSSOffset);
                Assert.Equal(new SurveyFile.SingleInstallParam(0, 0.125, -1), g.MRUOffset);
                Assert.Equal(new SurveyFile.SingleCalibrationParam(0.1, -0.2, 0.3), g.Calibration);

                // Indexes 0 to 5 follow the order of the Write calls above, so the packets must
                // come back in write order.
                object[] all = g.ReadAllPackets();
                g.Close();
                Assert.Equal(6, all.Length);
                var gps = (GPSInfo)all[0];
                // Comparing object arrays checks every field in one assert, and boxed types must
                // match too, so StarNum has to come back as an int 14, not a double.
                Assert.Equal(new object[] { T, 22.5, 113.25, 4.5, 1.5, 14, 2.5, GPSInfo.GPSQuality.RTK },
                    new object[] { gps.Time, gps.Latitude, gps.Longitude, gps.Heigh, gps.PDOP, gps.StarNum, gps.LOG, gps.Quality });
                var hd = (HeadingInfo)all[1];
                Assert.Equal(new object[] { T, 181.5, HeadingInfo.HeadingQuality.Gpscompass }, new object[] { hd.Time, hd.Heading, hd.Quality });
                var rph = (RPHInfo)all[2];
                Assert.Equal(new object[] { T, 1.5, -0.5, 0.25, RPHInfo.RPHQuality.HeaveValid }, new object[] { rph.Time, rph.Roll, rph.Pitch, rph.Heave, rph.Quality });
                var snd = (SounderInfo)all[3];
                Assert.Equal(SounderInfo.SounderDataType.Double, snd.Type);
                Assert.Equal(new[] { 12.5, 13.25 }, snd.Depth);
                Assert.Equal(new byte[] { 1, 2 }, snd.Quality);
                var sr = (SingleRecord)all[4];
                Assert.Equal(new object[] { T, 0.5, 500123.25, 2500456.5, 10.5, 11.5, SingleRecord.DepthQuality.H_Valid, 3.5, 22.5, 113.5, 3, 42 },
                    new object[] { sr.Time, sr.WaterHeight, sr.SampleEast, sr.SampleNorth, sr.SampleDepthH, sr.SampleDepthL, sr.SampleQuality, sr.Height, sr.SampleB, sr.SampleL, sr.MarkNumber, sr.RecordNumber });
                var tr = (TrackRecord)all[5];
                Assert.Equal(new object[] { T, 0.5, 1.5, 2.5, TrackRecord.TrackQuality.MarkEvent, 3.5, 22.5, 113.5, 9 },
                    new object[] { tr.Time, tr.WaterHeight, tr.SampleEast, tr.SampleNorth, tr.SampleQuality, tr.Height, tr.SampleB, tr.SampleL, tr.MarkNumber });

                // an older SingleRecord packet (type 209) with a mark event: its mark number is the same on every read
                byte[] p = new byte[66];
                p[0] = p[1] = 0xFF; p[2] = 58; p[6] = 209; p[7] = 0xE8; p[8] = 7; p[9] = 1; p[10] = 1;
                p[43] = (byte)SingleRecord.DepthQuality.MarkEvent; p[64] = 13; p[65] = 10;
                var h = new SurveyFile();
                // CreateAlways truncates the same path, so this file holds only the raw packet and
                // ReadSingleRecords()[0] is that packet.
                Assert.True(h.Open(path, OpenMode.CreateAlways));
                Assert.True(h.Write(p, 66));
                Assert.Equal(0, h.ReadSingleRecords()[0].MarkNumber);
                Assert.Equal(0, h.ReadSingleRecords()[0].MarkNumber);
                h.Close();
            }
            finally { File.Delete(path); }
        }

        // Slips 5 and 6, and paging: reads while writing see the new file's packets and leave the
        // write cursor alone; packets spread over several 512 KiB views all come back in order.
        [Fact]
        public void ReadsWhileWritingAndAcrossViews()
        {
            string path = TempFile();
            try
            {
                var f = new SurveyFile();
                // CreateAlways also creates the file when the fresh temp path does not exist yet.
                Assert.True(f.Open(path, OpenMode.CreateAlways));
                for (int i = 0; i < 20000; i++)
                    f.Write(Gps(i));
                // This read happens while the file is still open for writing and must see exactly
                // the 20000 packets written so far.
                Assert.Equal(20000, f.ReadAllGPSInfos().Count);
                for (int i = 20000; i < 40000; i++)
                {
                    // GPS and SingleRecord packets alternate after the read, so if the read had
                    // moved the write cursor these packets would land in the wrong place and the
                    // counts below would fail.
                    f.Write(Gps(i));
                    f.Write(new SingleRecord { Time = T, RecordNumber = i });
                }
                // Only i from 20000 to 39999 wrote a SingleRecord, which gives 20000 records.
                Assert.Equal(20000, f.ReadSingleRecords().Length);
                f.Close();
                // 2 * 0x80000 is 1048576 bytes, so a longer file needs at least three 512 KiB
                // views to read back.
                Assert.True(new FileInfo(path).Length > 2 * 0x80000);

                var g = new SurveyFile();
                Assert.True(g.Open(path, OpenMode.OpenExisting));
                var gps = g.ReadAllGPSInfos();
                var records = g.ReadSingleRecords();
                g.Close();
                // Latitudes 22.5 up to 40021.5 in write order show that no GPS packet is lost or
                // reordered at a view boundary, even with records interleaved.
                Assert.Equal(Enumerable.Range(0, 40000).Select(i => 22.5 + i), gps.Select(x => x.Latitude));
                // RecordNumber must run 20000 to 39999 in order, the same numbers written in the
                // second loop.
                Assert.Equal(Enumerable.Range(20000, 20000), records.Select(x => x.RecordNumber));
            }
            finally { File.Delete(path); }
        }
    }
}
