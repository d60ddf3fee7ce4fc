/*
 * Exercises the binary file, socket link, receiver, command, heave, CRC and sensor-record classes
 * with xUnit facts. RecordingLink takes the place of a device: a test sets its Data and invokes
 * its Received delegate to feed bytes in, then inspects Lines and Packets for what was written.
 * HdtProtocol frames NMEA heading sentences from a byte buffer and fills a CompassInfo, so the
 * receiver tests can follow a heading from a socket or the recording link through to OnData.
 * Socket tests start a loopback listener on port 0 and read the chosen port back from its
 * endpoint.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using QUADATIA.CommunicationLibrary;
using TelveVik.DataSturct;
using TelveVik.FunctionClass;
using Xunit;
using ZHD.CommunicationLibrary;

namespace TelveVik.Tests
{
    /// <summary>A link that keeps what is written to it.</summary>
    internal class RecordingLink : ICommunication
    {
        /// <summary>
        /// Each WriteLine call appends its text here, in call order.
        /// </summary>
        public List<string> Lines = new List<string>();
        /// <summary>
        /// Each Write call appends a copy of the written slice, so later changes to the caller's
        /// buffer don't alter what was recorded.
        /// </summary>
        public List<byte[]> Packets = new List<byte[]>();
        public bool Open() { return true; }
        public bool Close() { return true; }
        public bool IsOpen { get { return true; } }
        public string NewLine { get; set; }
        public int WriteTimeout { get; set; }
        public int ReadTimeout { get; set; }
        public string DeviceSetting { get; set; }
        /// <summary>
        /// A public field behind the DataReceived event, so a test can invoke the subscribers
        /// directly as if bytes had arrived; it is null until something subscribes.
        /// </summary>
        public DataReceiveEventHandler Received;
        /// <summary>
        /// Bytes the next Read hands out; BytesToRead reports their length.
        /// </summary>
        public byte[] Data = new byte[0];
        public event DataReceiveEventHandler DataReceived { add { Received += value; } remove { Received -= value; } }
        public int BytesToRead { get { return Data.Length; } }
        /// <summary>
        /// Copies from the start of Data and then empties it, so each fed chunk is read once; count
        /// is returned as given.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count) { Array.Copy(Data, 0, buffer, offset, count); Data = new byte[0]; return count; }
        public void DiscardInBuffer() { }
        public void Write(byte[] buffer, int offset, int count) { Packets.Add(buffer.Skip(offset).Take(count).ToArray()); }
        public void WriteLine(string text) { Lines.Add(text); }
    }

    /// <summary>NMEA heading sentences ($--HDT,deg,T) into CompassInfo.</summary>
    public class HdtProtocol : Protocol<CompassInfo>
    {
        /// <summary>
        /// The sentence found by the last SearchOne, with surrounding whitespace and the line
        /// ending trimmed, or null when none was found; Analyze parses it.
        /// </summary>
        private string frame;

        /// <summary>
        /// Takes one frame from the first '$' to the next '\n' and removes it, and every byte
        /// before it, from the buffer. With no '$', or no '\n' after it, the buffer is left as is,
        /// so a partial sentence waits for more bytes. Example: for "xx$HEHDT,1.5,T\r\n" start is
        /// 2, end is 15, and all 16 bytes are removed.
        /// </summary>
        public override bool SearchOne(List<byte> buffer)
        {
            // Cleared first so a failed search leaves Analyze with nothing to parse.
            frame = null;
            int start = buffer.IndexOf((byte)'$');
            if (start < 0)
                return false;
            int end = buffer.IndexOf((byte)'\n', start);
            if (end < 0)
                return false;
            frame = Encoding.ASCII.GetString(buffer.ToArray(), start, end - start + 1).Trim();
            buffer.RemoveRange(0, end + 1);
            return true;
        }

        /// <summary>
        /// Splits the frame on commas; when field 0 ends in HDT, field 1 is the heading in degrees,
        /// parsed with the invariant culture so '.' is the decimal separator on any locale.
        /// HeadingValid is set before OnGetNewData so listeners see a complete record.
        /// </summary>
        public override void Analyze()
        {
            if (frame == null)
                return;
            string[] f = frame.Split(',');
            if (f[0].EndsWith("HDT"))
            {
                Msg.Heading = double.Parse(f[1], System.Globalization.CultureInfo.InvariantCulture);
                Msg.HeadingValid = true;
                Msg.OnGetNewData();
            }
        }
    }

    public class FilesAndDevicesTests
    {
        /// <summary>
        /// A unique name in the temp folder, so repeated or parallel runs never share a file.
        /// </summary>
        private static string TempFile()
        {
            return Path.Combine(Path.GetTempPath(), "tvk_" + Guid.NewGuid().ToString("N") + ".bin");
        }

        /// <summary>
        /// Polls up to 50 times, 100 ms apart (about five seconds), for the link to connect, then
        /// fails the test if no connection is pending.
        /// </summary>
        private static TcpClient Accept(TcpListener server)
        {
            for (int i = 0; i < 50 && !server.Pending(); i++)
                Thread.Sleep(100);
            Assert.True(server.Pending());
            return server.AcceptTcpClient();
        }

        // Slip 8: a read that ends exactly at the end of the file.
        [Fact]
        public void BinaryFileReadsUpToTheEndOfTheFile()
        {
            string path = TempFile();
            try
            {
                var f = new CBinaryFile();
                Assert.True(f.Open(path, OpenMode.CreateNew));
                // The four bytes end exactly at offset 0x80000, which is also the file's end at
                // this point, so the 16-byte read below must come back with n = 4.
                Assert.True(f.Seek(0x80000 - 4, SeekOrigin.Begin));
                Assert.True(f.Write(new byte[] { 1, 2, 3, 4 }, 4));
                Assert.True(f.Seek(0x80000 - 4, SeekOrigin.Begin));
                byte[] back = new byte[16];
                // n goes in as the count asked for and comes back as the count actually read.
                uint n = 16;
                Assert.True(f.Read(back, ref n));
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, back.Take((int)n));
                // the data goes on into the next page: a read stops at the data's end, within the views
                Assert.True(f.Write(new byte[] { 5, 6, 7, 8 }, 4));
                Assert.True(f.Seek(0x80000 - 4, SeekOrigin.Begin));
                n = 16;
                Assert.True(f.Read(back, ref n));
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, back.Take((int)n));
                f.Close();
                // an existing file keeps its length; its end is the data's end
                Assert.True(f.Open(path, OpenMode.OpenExisting));
                // Seeking 0 from the end lands one past the last byte written, 0x80000 + 4.
                Assert.True(f.Seek(0, SeekOrigin.End));
                Assert.Equal(0x80000 + 4, f.Position);
                f.Close();
                // Checked after Close: the file on disk holds exactly the written bytes, 524292
                // long.
                Assert.Equal(0x80000 + 4, new FileInfo(path).Length);
            }
            finally { File.Delete(path); }
        }

        // J30: TCP client on the loopback receives and writes.
        [Fact]
        public void SocketStreamTcpReceivesAndWrites()
        {
            // Port 0 lets the OS pick a free port; the test reads it back from LocalEndpoint.
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            var link = new SocketStreamEx();
            try
            {
                var got = new List<byte>();
                var arrived = new ManualResetEventSlim();
                // Data may arrive over several calls, so bytes are gathered until all five of
                // "hello" are in before the event is set.
                link.DataReceived += (s, n) =>
                {
                    byte[] b = new byte[n];
                    int r = s.Read(b, 0, n);
                    lock (got) { got.AddRange(b.Take(r)); if (got.Count >= 5) arrived.Set(); }
                };
                // DeviceSetting takes host and port separated by a comma.
                link.DeviceSetting = "127.0.0.1," + ((IPEndPoint)server.LocalEndpoint).Port;
                Assert.True(link.Open());
                using (TcpClient peer = Accept(server))
                {
                    NetworkStream ns = peer.GetStream();
                    ns.Write(Encoding.ASCII.GetBytes("hello"), 0, 5);
                    Assert.True(arrived.Wait(5000));
                    Assert.Equal("hello", Encoding.ASCII.GetString(got.ToArray()));

                    // The peer reads the exact bytes, showing WriteLine appends CR LF to the text.
                    link.WriteLine("$JASC,GGA,1");
                    byte[] buf = new byte[64];
                    ns.ReadTimeout = 5000;
                    int m = ns.Read(buf, 0, buf.Length);
                    Assert.Equal("$JASC,GGA,1\r\n", Encoding.ASCII.GetString(buf, 0, m));
                }
                Accept(server).Close(); // the peer closed the link: it connects again
            }
            finally
            {
                link.Close();
                server.Stop();
            }
        }

        // J30: UDP listener on the loopback.
        [Fact]
        public void SocketStreamUdpListens()
        {
            int port;
            // Binds a UDP socket to port 0 only to learn a free port, then releases it for the
            // link to bind.
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                port = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            var link = new SocketStreamEx { ConnectType = NetWorkType.UDP, DeviceSetting = "127.0.0.1," + port };
            try
            {
                string text = null;
                var arrived = new ManualResetEventSlim();
                // ReadExisting returns the received datagram as text.
                link.DataReceived += (s, n) => { text = ((SocketStreamEx)s).ReadExisting(); arrived.Set(); };
                Assert.True(link.Open());
                // IsOpen may lag behind Open for the UDP link, so the test waits up to five
                // seconds for it.
                for (int i = 0; i < 50 && !link.IsOpen; i++)
                    Thread.Sleep(100);
                Assert.True(link.IsOpen);
                using (var sender = new UdpClient())
                    sender.Send(Encoding.ASCII.GetBytes("$GPZDA"), 6, new IPEndPoint(IPAddress.Loopback, port));
                Assert.True(arrived.Wait(5000));
                Assert.Equal("$GPZDA", text);
            }
            finally { link.Close(); }
        }

        // J31: bytes on a TCP link reach the protocol and OnData.
        [Fact]
        public void ReceiverHandsParsedMessagesOn()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            // Pairs a socket link with HdtProtocol, whose CompassInfo fills as sentences are
            // parsed.
            var rx = new ReceiveEx<HdtProtocol, CompassInfo>(new SocketStreamEx(), new HdtProtocol());
            try
            {
                double heading = 0;
                string raw = "";
                var arrived = new ManualResetEventSlim();
                // OnData gives the parsed record and the raw bytes; raw gathers every chunk, and
                // the event is set only once a heading is valid.
                rx.OnData += (msg, data) => { raw += Encoding.ASCII.GetString(data); if (msg.HeadingValid) { heading = msg.Heading; arrived.Set(); } };
                // Message mode is off and Dispatch is never called here, so OnData alone must
                // deliver the heading.
                rx.IsMessageMode = false;
                // Host and port come from the listener; the comm type passed here is read back
                // later from DataAnalyzer.CommunicationBy.
                Assert.True(rx.Open(null, null, "127.0.0.1," + ((IPEndPoint)server.LocalEndpoint).Port, GpsCfg.CommType.WorkOnTCPIP));
                using (TcpClient peer = Accept(server))
                {
                    // The "*2B" checksum stays inside the third field, which Analyze does not
                    // read.
                    byte[] b = Encoding.ASCII.GetBytes("$HEHDT,123.4,T*2B\r\n");
                    peer.GetStream().Write(b, 0, b.Length);
                    Assert.True(arrived.Wait(5000));
                }
                // Precision 6 compares the parsed double to six decimal places.
                Assert.Equal(123.4, heading, 6);
                Assert.StartsWith("$HEHDT", raw);
                Assert.Equal(GpsCfg.CommType.WorkOnTCPIP, rx.DataAnalyzer.CommunicationBy);
            }
            finally
            {
                rx.Close();
                server.Stop();
            }
        }

        // J31: in message mode, a handler's error does not stop the later receives
        [Fact]
        public void MessageModeGoesOnAfterAHandlerError()
        {
            var link = new RecordingLink();
            var rx = new ReceiveEx<HdtProtocol, CompassInfo>(link, new HdtProtocol()) { nMessageHandle = 1 };
            int calls = 0;
            // The first call throws; the second and later calls return normally.
            rx.OnData += (m, d) => { if (calls++ == 0) throw new IOException(); };
            // RecordingLink.Open always returns true, so "1,2" is never used to connect.
            Assert.True(rx.Open(null, null, "1,2", GpsCfg.CommType.WorkOnTCPIP));
            link.Data = Encoding.ASCII.GetBytes("$HEHDT,1.5,T\r\n");
            // Invoking the receive delegate on this thread makes the handler's exception surface
            // here.
            Assert.Throws<IOException>(() => link.Received(link, link.Data.Length));
            link.Data = Encoding.ASCII.GetBytes("$HEHDT,123.4,T\r\n");
            link.Received(link, link.Data.Length);
            // A heading of 123.4 after Dispatch shows the receiver still parses and hands on data
            // after the first handler threw.
            rx.Dispatch();
            Assert.Equal(123.4, rx.DataAnalyzer.Msg.Heading, 6);
        }

        // J31: Setting.txt link codes and default baud rate from the string table.
        [Theory]
        [InlineData("0", "9600", GpsCfg.CommType.Serial, "5,9600")]
        [InlineData("3", "AA:BB", GpsCfg.CommType.ComUsb, "5,19200")]
        public void ReceiverReadsTheLastLinkSettings(string code, string line2, GpsCfg.CommType expected, string setting)
        {
            // A fresh working folder, because GetConfig is expected to read Setting.txt from the
            // current directory.
            string dir = Path.Combine(Path.GetTempPath(), "tvk_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string cwd = Environment.CurrentDirectory;
            try
            {
                // For code 0 the second line, 9600, becomes the baud, giving "5,9600"; for code 3
                // the second line is not a baud and the default 19200 is used, giving "5,19200".
                File.WriteAllText(Path.Combine(dir, "Setting.txt"), code + "\r\n" + line2 + "\r\n5\r\n");
                Environment.CurrentDirectory = dir;
                var link = new RecordingLink();
                var rx = new ReceiveEx<HdtProtocol, CompassInfo>(link, new HdtProtocol());
                Assert.True(rx.GetConfig());
                Assert.Equal(expected, rx.CommunicationBy);
                Assert.Equal(setting, link.DeviceSetting);
                Assert.Equal("\r\n", link.NewLine);
            }
            finally
            {
                // Restored before deleting, since the folder can't be removed while it is the
                // working directory.
                Environment.CurrentDirectory = cwd;
                Directory.Delete(dir, true);
            }
        }

        // J32: each request writes its board's command; a Trimble board gets an APPFILE packet.
        [Fact]
        public void CommandsWriteTheBoardsRequest()
        {
            var link = new RecordingLink();
            // Commands write through gps.Comm, so the recording link captures every request.
            var gps = new ZhdGps { Comm = link };
            Command.RequstGpsTime(GpsCfg.OEM_Type.OEM_NovAtel, gps);
            Command.RequstGpsPosition(GpsCfg.OEM_Type.OEM_NovAtel, gps);
            Assert.Equal(new[] { "LOG TIMEA ONTIME 1", "LOG BESTPOSA ONTIME 0.2" }, link.Lines); // a time log and a position log, no reset or save

            // With these settings the heading request goes out as a binary packet through Write
            // rather than as a text line.
            gps.ZhdCmd.Setting.HardwareVersion = 1;
            gps.ZhdCmd.Setting.GpsBordType = GPSBordType.eTrimbleBord;
            Command.RequstHeadingData(GpsCfg.OEM_Type.OEM_NovAtel, gps);
            Command.RequstHeadingData(GpsCfg.OEM_Type.OEM_NovAtel, gps);
            Assert.Equal(2, link.Packets.Count);
            byte[] p = link.Packets[0];
            // 19 bytes: the first four fixed, bytes 11 to 16 fixed data, byte 17 a checksum and
            // byte 18 the 0x03 end mark; of bytes 4 to 10 only byte 4 is checked.
            Assert.Equal(19, p.Length);
            Assert.Equal(new byte[] { 0x02, 0x00, 0x64, 0x0D }, p.Take(4));
            Assert.Equal(new byte[] { 0x07, 0x04, 255, 1, 3, 0 }, p.Skip(11).Take(6));
            Assert.Equal((byte)p.Skip(1).Take(16).Sum(b => b), p[17]); // checksum: sum of status through data
            Assert.Equal(0x03, p[18]);
            Assert.Equal((byte)(p[4] + 1), link.Packets[1][4]); // transmission counter
        }

        // J33
        [Fact]
        public void HeaveAtLeverArm()
        {
            // Roll and pitch are in radians, as the Math.Sin and Math.Cos calls in the expected
            // value show.
            var h = new HeaveCorrect { Roll = 0.1, Pitch = 0.2, Heave = 0.5 };
            // Offset at lever arm (2, 1, 3): heave + 2·sin(pitch) − 1·sin(roll)·cos(pitch) −
            // 3·(cos(pitch)·cos(roll) − 1), which is 0.5 + 0.3973 − 0.0978 + 0.0745 ≈ 0.874.
            double expected = 0.5 + 2 * Math.Sin(0.2) - 1 * Math.Sin(0.1) * Math.Cos(0.2) - 3 * (Math.Cos(0.2) * Math.Cos(0.1) - 1);
            Assert.Equal(expected, h.Correct(2, 1, 3), 12);
            // Without roll and pitch set, every lever-arm term drops out and the bare heave
            // remains.
            Assert.Equal(0.5, new HeaveCorrect { Heave = 0.5 }.Correct(2, 1, 3), 12);
        }

        // J34 and slips 9-11
        [Fact]
        public void Crc32IsTheStandardOne()
        {
            // 0xCBF43926 is the well-known CRC-32 check value for "123456789"; unchecked lets it
            // fit the int return type.
            Assert.Equal(unchecked((int)0xCBF43926), CRC32.GetCRC32("123456789"));
            // The offset and length overload covers only bytes 2 to 10, skipping "ab", so it
            // yields the same value.
            Assert.Equal(unchecked((int)0xCBF43926), CRC32.GetCRC32(Encoding.ASCII.GetBytes("ab123456789"), 2, 9));
            // Empty input gives 0.
            Assert.Equal(0, CRC32.GetCRC32(new byte[0]));
        }

        // J35: records convert, clone, reset, raise their new-data events, and PPS goes stale.
        [Fact]
        public void SensorRecords()
        {
            var ins = new IntegratedInfo { Heading = 90, Roll = 1, Pitch = 2, Quality = IntegratedInfo.RPHQuality.PitchValid, HeadingValid = true, Flag = 7 };
            // The conversion keeps the heading and maps quality to the RPHInfo member of the same
            // name.
            CompassInfo c = ins.ToCompassInfo();
            Assert.Equal(RPHInfo.RPHQuality.PitchValid, c.Quality);
            Assert.Equal(90, c.Heading);
            var copy = (CompassInfo)c.Clone();
            Assert.Equal(90, copy.Heading);
            CompassInfo seen = null;
            c.GetNewData += x => seen = x;
            c.OnGetNewData();
            Assert.Same(c, seen);
            c.Reset();
            Assert.False(c.HeadingValid);

            var depth = new DepthInfo { Depth = new[] { 1.0 }, Type = SounderInfo.SounderDataType.High };
            depth.Reset();
            Assert.Empty(depth.Depth);

            // Flag holds an Environment.TickCount stamp; Valid is true only while that stamp is
            // recent.
            var pps = new PPSInfo { Valid = true, Flag = Environment.TickCount };
            Assert.True(pps.Valid);
            // A stamp 6000 ms old makes Valid false, so the freshness limit is at most six
            // seconds.
            pps.Flag = Environment.TickCount - 6000;
            Assert.False(pps.Valid);
        }
    }
}
