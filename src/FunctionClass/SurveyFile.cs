/*
 * Writes and reads a binary survey recording made of a signature, a creation timestamp and a
 * length-prefixed INI-style text header, followed by framed packets of GPS, heading, attitude,
 * sounder, depth-record and track data. Open either builds the header through InitSurveyFile or
 * validates and parses an existing one through ReadSurveyFileBase, and both leave packetStartPos
 * at the first packet. Write overloads serialize a record, frame it with MakePacket and append it
 * to the shared outputBuffer. That buffer reaches the base file once it grows past DATABUFF_SIZE,
 * on a mark event, on FlushBuffer or on Close. Read methods flush the buffer, rescan packets from
 * packetStartPos under the same writeLock, then seek back so appending resumes where it stopped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using TelveVik.DataSturct;
using System.IO;
using System.Windows.Forms;

namespace TelveVik.FunctionClass
{
    /// <summary>
    /// The file starts with the FileID bytes, 8 bytes of DateTime.ToBinary, a 4-byte header length
    /// and the header text. Packets follow, each made of 0xFF 0xFF, a 4-byte content length, the
    /// content and CR LF. Content starts with a type byte and the eight time bytes from
    /// TimeToBytes, so type-specific fields begin at offset 9. Binary numbers go through
    /// BitConverter and so follow the machine's byte order.
    /// </summary>
    public class SurveyFile : CBinaryFile
    {
        //调查文件中当前信息中记录的是讀出哪个软件的数据文件；
        protected TalsaTecType srcSoftware;

        /// <summary>
        /// For a new file this is the file name without extension; for an existing file it comes
        /// from the RUNLINE header entry instead.
        /// </summary>
        protected String runlineName;

        /// <summary>
        /// Set at creation from the same moment as the binary timestamp, or read back from RSTIME
        /// when an existing file is opened.
        /// </summary>
        protected String recordStartTime;

        /// <summary>
        /// Signature written at the start of new files and compared byte for byte when opening; the
        /// constants 19 and 23 in ReadSurveyFileBase assume its 11 bytes.
        /// </summary>
        protected byte[] FileID = { 213, 231, 116, 80, 196, 164, 108, 160, 84, 44, 193 };

        /// <summary>
        /// File offset of the first packet, where every scan starts; InitSurveyFile and
        /// ReadSurveyFileBase both overwrite this initial value.
        /// </summary>
        protected int packetStartPos = 20;

        /// <summary>
        /// Framed packets waiting to be written. Every access happens inside lock (writeLock), and
        /// the contents are moved to the base file in one Write call and then cleared.
        /// </summary>
        List<byte> outputBuffer = new List<byte>();

        /// <summary>
        /// Guards outputBuffer and the file position and is also taken by Open, Close and the read
        /// scans; because C# locks are reentrant, a scan can call FlushBuffer while already holding
        /// it.
        /// </summary>
        protected Object writeLock = new object();

        /// <summary>
        /// Running line counter used only while decoding type 209 packets; ReadSingleRecords and
        /// ReadAllPackets reset it to zero before each scan.
        /// </summary>
        private int currentMarkNumber;

        /// <summary>
        /// Written into new headers as FILE_VERSION and replaced by the file's own value on open.
        /// It decides which optional GPS fields get decoded, so this default matches the layout
        /// that Write(GPSInfo) produces.
        /// </summary>
        protected String FileVersion = "hmx_5800_snp_file_v1.1";

        /// <summary>
        /// Assigned here only from SOFTWARE_VERSION on open, and consulted only for FILE_VERSION
        /// v1.2 GPS packets.
        /// </summary>
        protected String SoftwareVersion;

        /// <summary>
        /// InitSurveyFile serializes the three offsets and Calibration into the header, so they
        /// must be set before Open creates a file. On open they are replaced by the parsed values,
        /// or by zeros when an entry is missing or malformed.
        /// </summary>
        public SingleInstallParam TransducerOffset = new SingleInstallParam();

        public SingleInstallParam MRUOffset = new SingleInstallParam();

        public SingleInstallParam GNSSOffset = new SingleInstallParam();

        public SingleCalibrationParam Calibration = new SingleCalibrationParam();

        public TalsaTecType SrcSoftware
        { get { return srcSoftware; } }

        public String RunlineName
        { get { return runlineName; } }

        public String RecordStartTime
        { get { return recordStartTime; } }

        /// <summary>
        /// Writes the whole header of a new file at the current position and records where packets
        /// begin. It returns false as soon as any base Write fails, and Open then closes the file.
        /// The text part is built in memory first because its byte length has to be written ahead
        /// of it.
        /// </summary>
        protected virtual bool InitSurveyFile()
        {
            // Captured once so the binary timestamp and the RSTIME text describe the same instant.
            DateTime now = DateTime.Now;

            if (base.Write(FileID, (uint)FileID.Length) == false)
                return false;

            if (base.Write(BitConverter.GetBytes(now.ToBinary()), 8) == false)
                return false;

            // INI text with a [release info] and a [parameters] section, lines ending in CR LF. It
            // is encoded with whatever Encoding.Default is on the running system, and the length
            // prefix counts those bytes.
            List<byte> content = new List<byte>();
            content.AddRange(Encoding.Default.GetBytes("[release info]\r\n"));
            content.AddRange(Encoding.Default.GetBytes("RUNLINE=" + runlineName + "\r\n"));

            // Produces the year, the two-digit month and day, an underscore, then the two-digit
            // hour, minute and second, with no separators between the numbers.
            recordStartTime = now.Year.ToString() + now.Month.ToString("00") + now.Day.ToString("00") + "_"
                + now.Hour.ToString("00") + now.Minute.ToString("00") + now.Second.ToString("00");
            content.AddRange(Encoding.Default.GetBytes("RSTIME=" + recordStartTime + "\r\n"));
            content.AddRange(Encoding.Default.GetBytes("FILE_VERSION=" + FileVersion + "\r\n"));
            content.AddRange(Encoding.Default.GetBytes("SOFTWARE=" + TalsaTecSys.SoftwareType.ToString() + "\r\n"));
            content.AddRange(Encoding.Default.GetBytes("SOFTWARE_VERSION=" + TalsaTecSys.SoftwareVersion + "\r\n"));
            content.AddRange(Encoding.Default.GetBytes("[parameters]\r\n"));

            // Each triple is written as three invariant-culture values with four decimals, so
            // every locale reads back a dot decimal point; extra precision is rounded away, for
            // example an X of 1.23456 is stored as 1.2346.
            string param = TransducerOffset.X.ToString("F4", CultureInfo.InvariantCulture) + "," + TransducerOffset.Y.ToString("F4", CultureInfo.InvariantCulture) + "," + TransducerOffset.Z.ToString("F4", CultureInfo.InvariantCulture);
            content.AddRange(Encoding.Default.GetBytes("CALPARAM=" + param + "\r\n"));

            param = GNSSOffset.X.ToString("F4", CultureInfo.InvariantCulture) + "," + GNSSOffset.Y.ToString("F4", CultureInfo.InvariantCulture) + "," + GNSSOffset.Z.ToString("F4", CultureInfo.InvariantCulture);
            content.AddRange(Encoding.Default.GetBytes("GPSPARAM=" + param + "\r\n"));

            param = MRUOffset.X.ToString("F4", CultureInfo.InvariantCulture) + "," + MRUOffset.Y.ToString("F4", CultureInfo.InvariantCulture) + "," + MRUOffset.Z.ToString("F4", CultureInfo.InvariantCulture);
            content.AddRange(Encoding.Default.GetBytes("MRUPARAM=" + param + "\r\n"));

            param = Calibration.Roll.ToString("F4", CultureInfo.InvariantCulture) + "," + Calibration.Pitch.ToString("F4", CultureInfo.InvariantCulture) + "," + Calibration.Yaw.ToString("F4", CultureInfo.InvariantCulture);
            content.AddRange(Encoding.Default.GetBytes("INSCALIB=" + param + "\r\n"));

            // The prefix is the byte count of the encoded text, not its character count;
            // ReadSurveyFileBase uses it to size its read and to compute packetStartPos.
            if (base.Write(BitConverter.GetBytes(content.Count), 4) == false)
                return false;

            if (base.Write(content.ToArray(), (uint)content.Count) == false)
                return false;

            // When the header starts at offset 0, this is 11 signature bytes + 8 timestamp bytes +
            // 4 length bytes + the text, which is 23 plus the text length, the same value
            // ReadSurveyFileBase derives for an existing file.
            packetStartPos = (int)Position;
            return true;
        }

        /// <summary>
        /// Validates the header of an existing file from the current position and loads its fields.
        /// A failed or short read, a wrong signature or an oversized length returns false, and any
        /// exception thrown along the way is caught and also reported as false. name is used only
        /// to name the temporary file the header text is parsed from.
        /// </summary>
        protected virtual bool ReadSurveyFileBase(string name)
        {
            try
            {
                // The 19 bytes cover the 11-byte signature plus the 8-byte timestamp; the
                // timestamp is read but not decoded.
                uint readByte = 19;
                byte[] readBuffer = new byte[19];
                if (Read(readBuffer, ref readByte) == false)
                    return false;

                if (readByte < 19)
                    return false;

                // Only the signature bytes are compared; the timestamp bytes that follow in
                // readBuffer are ignored.
                for (int i = 0; i < FileID.Length; ++i)
                {
                    if (readBuffer[i] != FileID[i])
                        return false;
                }

                readBuffer = new byte[4];
                readByte = 4;
                if (Read(readBuffer, ref readByte) == false)
                    return false;

                // Length of the INI text that InitSurveyFile wrote; a length larger than the bytes
                // left after the prefix fails the next check, so a corrupt prefix can't size the
                // buffer beyond the file.
                uint headSize = BitConverter.ToUInt32(readBuffer, 0);

                if (headSize > m_dwFileSize - Position)
                    return false;

                readBuffer = new byte[headSize];
                Read(readBuffer, ref headSize);

                // The header text is copied into a .mru file in a sur folder under the application
                // directory so that INIClass, which takes a file path, can parse it; the folder is
                // created when absent and the file is deleted after the values are read.
                string filename = Application.StartupPath + @"\sur\" + name + ".mru";
                Directory.CreateDirectory(Application.StartupPath + @"\sur");
                File.WriteAllBytes(filename, readBuffer);
                INIClass ini = new INIClass(filename);

                string section = "release info";
                runlineName = ini.ReadString(section, "RUNLINE");
                recordStartTime = ini.ReadString(section, "RSTIME");

                FileVersion = ini.ReadString(section, "FILE_VERSION");
                SoftwareVersion = ini.ReadString(section, "SOFTWARE_VERSION");

                // An unknown or missing SOFTWARE value is ignored, leaving srcSoftware unchanged
                // instead of failing the open.
                try
                {
                    srcSoftware = (TalsaTecType)Enum.Parse(typeof(TalsaTecType), ini.ReadString(section, "SOFTWARE"));
                }
                catch
                {
                }

                section = "parameters";
                // Each parameter line is parsed on its own, and fewer than three comma-separated
                // values or a non-numeric one throws, so only that group falls back to zeros. For
                // example, CALPARAM=0.5000,-1.2000 fails on the third index and the transducer
                // offset becomes 0,0,0.
                try
                {
                    string[] sparam = ini.ReadString(section, "CALPARAM").Split(',');
                    TransducerOffset.X = double.Parse(sparam[0], CultureInfo.InvariantCulture);
                    TransducerOffset.Y = double.Parse(sparam[1], CultureInfo.InvariantCulture);
                    TransducerOffset.Z = double.Parse(sparam[2], CultureInfo.InvariantCulture);
                }
                catch
                {
                    TransducerOffset.X = 0.0;
                    TransducerOffset.Y = 0.0;
                    TransducerOffset.Z = 0.0;
                }

                try
                {
                    string[] sparam = ini.ReadString(section, "GPSPARAM").Split(',');
                    GNSSOffset.X = double.Parse(sparam[0], CultureInfo.InvariantCulture);
                    GNSSOffset.Y = double.Parse(sparam[1], CultureInfo.InvariantCulture);
                    GNSSOffset.Z = double.Parse(sparam[2], CultureInfo.InvariantCulture);
                }
                catch
                {
                    GNSSOffset.X = 0.0;
                    GNSSOffset.Y = 0.0;
                    GNSSOffset.Z = 0.0;
                }

                try
                {
                    string[] sparam = ini.ReadString(section, "MRUPARAM").Split(',');
                    MRUOffset.X = double.Parse(sparam[0], CultureInfo.InvariantCulture);
                    MRUOffset.Y = double.Parse(sparam[1], CultureInfo.InvariantCulture);
                    MRUOffset.Z = double.Parse(sparam[2], CultureInfo.InvariantCulture);
                }
                catch
                {
                    MRUOffset.X = 0.0;
                    MRUOffset.Y = 0.0;
                    MRUOffset.Z = 0.0;
                }

                try
                {
                    string[] sparam = ini.ReadString(section, "INSCALIB").Split(',');
                    Calibration.Roll = double.Parse(sparam[0], CultureInfo.InvariantCulture);
                    Calibration.Pitch = double.Parse(sparam[1], CultureInfo.InvariantCulture);
                    Calibration.Yaw = double.Parse(sparam[2], CultureInfo.InvariantCulture);
                }
                catch
                {
                    Calibration.Roll = 0.0;
                    Calibration.Pitch = 0.0;
                    Calibration.Yaw = 0.0;
                }

                File.Delete(filename);

                // 23 is the 19 bytes of signature and timestamp plus the 4-byte length; with a
                // 200-byte header the first packet starts at offset 223.
                packetStartPos = 23 + (int)headSize;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Opens or creates the file under writeLock, then either writes a fresh header or
        /// validates the existing one, so on success the position sits just after the header and
        /// packetStartPos is valid. Whenever the header step fails, the file is closed again and
        /// false is returned.
        /// </summary>
        public override bool Open(string path, OpenMode mode)
        {
            lock (writeLock)
            {
                bool isCreate = false;

                // The mode picks the path. CreateNew fails on an existing file and OpenExisting
                // fails on a missing one. CreateAlways writes a new header in both cases. Any
                // other mode writes a header only when the file did not exist and otherwise reads
                // the one present.
                if (File.Exists(path))
                {
                    if (mode == OpenMode.CreateNew)
                        return false;

                    isCreate = (mode == OpenMode.CreateAlways);
                }
                else
                {
                    if (mode == OpenMode.OpenExisting)
                        return false;

                    isCreate = true;
                }

                if (base.Open(path, mode) == false)
                    return false;

                if (isCreate)
                {
                    // Set before InitSurveyFile runs because the header records it as RUNLINE; a
                    // file named line07.dat gives line07.
                    runlineName = Path.GetFileNameWithoutExtension(path);
                    if (InitSurveyFile() == false)
                    {
                        Close();
                        return false;
                    }
                }
                else
                {
                    if (ReadSurveyFileBase(Path.GetFileNameWithoutExtension(path)) == false)
                    {
                        Close();
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Pending packets are written before base.Close, so data still below the DATABUFF_SIZE
        /// threshold reaches the file.
        /// </summary>
        public override void Close()
        {
            lock (writeLock)
            {
                if (outputBuffer.Count > 0)
                {
                    base.Write(outputBuffer.ToArray(), (uint)outputBuffer.Count);
                    outputBuffer.Clear();
                }
                base.Close();
            }
        }

        /// <summary>
        /// Frames content as 0xFF 0xFF, its length as a 4-byte int, the content itself and CR LF,
        /// adding 8 bytes, so a 14-byte heading content becomes a 22-byte packet. ReadPacket checks
        /// all three parts. The local list shares the field's name but is a separate list, so
        /// building a packet leaves the pending output untouched.
        /// </summary>
        protected byte[] MakePacket(byte[] content)
        {
            List<byte> outputBuffer = new List<byte>();
            outputBuffer.AddRange(new byte[] { 0xFF, 0xFF });
            outputBuffer.AddRange(BitConverter.GetBytes(content.Length));
            outputBuffer.AddRange(content);
            outputBuffer.AddRange(new byte[] { 0x0D, 0x0A });
            return outputBuffer.ToArray();
        }

        /// <summary>
        /// Packs a time into 8 bytes: the year as a ushort, one byte each for month, day, hour and
        /// minute, then seconds and milliseconds combined into a ushort. For 12:34:56.789 the last
        /// field is 56*1000+789 = 56789, which stays below the ushort limit of 65535 because
        /// seconds stay under 60. Anything finer than a millisecond is dropped.
        /// </summary>
        protected byte[] TimeToBytes(DateTime time)
        {
            List<byte> buff = new List<byte>();
            buff.AddRange(BitConverter.GetBytes((ushort)time.Year));
            buff.Add((byte)time.Month);
            buff.Add((byte)time.Day);
            buff.Add((byte)time.Hour);
            buff.Add((byte)time.Minute);
            buff.AddRange(BitConverter.GetBytes((ushort)(time.Second * 1000 + time.Millisecond)));

            return buff.ToArray();
        }

        /// <summary>
        /// Type 1 packet holding the time, latitude, longitude, height and PDOP as floats, the
        /// satellite count, LOG as a float and a quality byte. This is the FILE_VERSION v1.1 layout
        /// that the GPS readers decode when FileVersion keeps its default value.
        /// </summary>
        public bool Write(GPSInfo value)
        {
            byte type = 0x01;
            List<byte> buff = new List<byte>();
            buff.Add(type);
            buff.AddRange(TimeToBytes(value.Time));
            buff.AddRange(BitConverter.GetBytes(value.Latitude));
            buff.AddRange(BitConverter.GetBytes(value.Longitude));
            buff.AddRange(BitConverter.GetBytes((float)value.Heigh));
            buff.AddRange(BitConverter.GetBytes((float)value.PDOP));
            buff.AddRange(BitConverter.GetBytes(value.StarNum));
            buff.AddRange(BitConverter.GetBytes((float)value.LOG));
            buff.Add((byte)value.Quality);
            byte[] packet = MakePacket(buff.ToArray());
            return WriteBuffer(packet);
        }

        /// <summary>
        /// Type 2 packet made of the type byte, 8 time bytes, the heading as a 4-byte float and a
        /// quality byte, 14 bytes of content in all. Like the other sensor writers, it goes through
        /// WriteBuffer and is flushed only by size.
        /// </summary>
        public bool Write(HeadingInfo value)
        {
            byte type = 0x02;
            List<byte> buff = new List<byte>();
            buff.Add(type);
            buff.AddRange(TimeToBytes(value.Time));
            buff.AddRange(BitConverter.GetBytes((float)value.Heading));
            buff.Add((byte)value.Quality);
            byte[] packet = MakePacket(buff.ToArray());
            return WriteBuffer(packet);
        }

        /// <summary>
        /// Type 3 packet with roll, pitch and heave narrowed to floats and a quality byte, so the
        /// content is 1+8+12+1 = 22 bytes.
        /// </summary>
        public bool Write(RPHInfo value)
        {
            byte type = 0x03;
            List<byte> buff = new List<byte>();
            buff.Add(type);
            buff.AddRange(TimeToBytes(value.Time));
            buff.AddRange(BitConverter.GetBytes((float)value.Roll));
            buff.AddRange(BitConverter.GetBytes((float)value.Pitch));
            buff.AddRange(BitConverter.GetBytes((float)value.Heave));
            buff.Add((byte)value.Quality);
            byte[] packet = MakePacket(buff.ToArray());
            return WriteBuffer(packet);
        }

        /// <summary>
        /// Type 4 packet made of a sounder type byte, the depth count as a ushort, each depth as a
        /// float, then the Quality bytes. The reader takes as many quality bytes as there are
        /// depths, so a round trip needs Quality to be as long as Depth. With three depths the part
        /// after the type byte is 2+12+3 = 17 bytes.
        /// </summary>
        public bool Write(SounderInfo value)
        {
            byte type = 0x04;
            List<byte> buff = new List<byte>();
            buff.Add(type);
            buff.AddRange(TimeToBytes(value.Time));
            buff.Add((byte)value.Type);
            buff.AddRange(BitConverter.GetBytes((ushort)value.Depth.Length));
            foreach (double d in value.Depth)
            {
                buff.AddRange(BitConverter.GetBytes((float)d));
            }
            buff.AddRange(value.Quality);
            byte[] packet = MakePacket(buff.ToArray());
            return WriteBuffer(packet);
        }

        /// <summary>
        /// Type 210 depth record, stored with both its MarkNumber and RecordNumber. Unlike
        /// WriteBuffer, a packet whose SampleQuality carries MarkEvent forces the whole buffer out
        /// at once, so a line boundary reaches the file without waiting for the buffer to fill.
        /// </summary>
        public bool Write(SingleRecord value)
        {
            byte type = 210;
            List<byte> buff = new List<byte>();
            buff.Add(type);
            buff.AddRange(TimeToBytes(value.Time));
            buff.AddRange(BitConverter.GetBytes((float)value.WaterHeight));
            buff.AddRange(BitConverter.GetBytes(value.SampleEast));
            buff.AddRange(BitConverter.GetBytes(value.SampleNorth));
            buff.AddRange(BitConverter.GetBytes((float)value.SampleDepthH));
            buff.AddRange(BitConverter.GetBytes((float)value.SampleDepthL));
            buff.Add((byte)value.SampleQuality);
            buff.AddRange(BitConverter.GetBytes((float)value.Height));
            buff.AddRange(BitConverter.GetBytes(value.SampleB));
            buff.AddRange(BitConverter.GetBytes(value.SampleL));
            buff.AddRange(BitConverter.GetBytes(value.MarkNumber));
            buff.AddRange(BitConverter.GetBytes(value.RecordNumber));
            byte[] packet = MakePacket(buff.ToArray());

            bool ret = true;
            lock (writeLock)
            {
                outputBuffer.AddRange(packet);
                if ((value.SampleQuality & SingleRecord.DepthQuality.MarkEvent) != 0 || outputBuffer.Count > DATABUFF_SIZE)
                {
                    ret = base.Write(outputBuffer.ToArray(), (uint)outputBuffer.Count);
                    outputBuffer.Clear();
                }
            }
            return ret;
        }

        /// <summary>
        /// Type 6 track record with the same position, quality, height and geodetic fields as a
        /// depth record but without the two depths or a record number; it uses the same
        /// MarkEvent-triggered flush.
        /// </summary>
        public bool Write(TrackRecord value)
        {
            byte type = 0x06;
            List<byte> buff = new List<byte>();
            buff.Add(type);
            buff.AddRange(TimeToBytes(value.Time));
            buff.AddRange(BitConverter.GetBytes((float)value.WaterHeight));
            buff.AddRange(BitConverter.GetBytes(value.SampleEast));
            buff.AddRange(BitConverter.GetBytes(value.SampleNorth));
            buff.Add((byte)value.SampleQuality);
            buff.AddRange(BitConverter.GetBytes((float)value.Height));
            buff.AddRange(BitConverter.GetBytes(value.SampleB));
            buff.AddRange(BitConverter.GetBytes(value.SampleL));
            buff.AddRange(BitConverter.GetBytes(value.MarkNumber));
            byte[] packet = MakePacket(buff.ToArray());

            bool ret = true;
            lock (writeLock)
            {
                outputBuffer.AddRange(packet);
                if ((value.SampleQuality & TrackRecord.TrackQuality.MarkEvent) != 0 || outputBuffer.Count > DATABUFF_SIZE)
                {
                    ret = base.Write(outputBuffer.ToArray(), (uint)outputBuffer.Count);
                    outputBuffer.Clear();
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes raw bytes straight to the base file under the lock, bypassing outputBuffer, so
        /// they land at the current position ahead of any packets still pending there.
        /// </summary>
        public bool Write(byte[] lpByte, uint dwWriteByte)
        {
            lock (writeLock)
            {
                return base.Write(lpByte, dwWriteByte);
            }
        }

        /// <summary>
        /// Appends already framed bytes and writes the whole buffer in one call once it exceeds
        /// DATABUFF_SIZE. True is returned while data is only buffered, so a write failure shows up
        /// on the call that triggers the write.
        /// </summary>
        public bool WriteBuffer(byte[] data)
        {
            bool ret = true;
            lock (writeLock)
            {
                outputBuffer.AddRange(data);
                if (outputBuffer.Count > DATABUFF_SIZE)
                {
                    ret = base.Write(outputBuffer.ToArray(), (uint)outputBuffer.Count);
                    outputBuffer.Clear();
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes whatever is pending and empties the buffer, and returns true without touching the
        /// file when nothing is pending. Each read scan calls it first so that buffered packets are
        /// visible to the scan.
        /// </summary>
        public bool FlushBuffer()
        {
            bool ret = true;
            lock (writeLock)
            {
                if (outputBuffer.Count > 0)
                {
                    ret = base.Write(outputBuffer.ToArray(), (uint)outputBuffer.Count);
                    outputBuffer.Clear();
                }
            }
            return ret;
        }

        /// <summary>
        /// Decodes packet content only when it is a type 1 GPS packet. Any other type gives null,
        /// and so does content that is too short or holds an invalid time, because every exception
        /// becomes null. The optional fields between height and the quality byte depend on
        /// FileVersion and SoftwareVersion, so the same bytes decode differently under different
        /// header versions.
        /// </summary>
        protected virtual GPSInfo ReadPacketInfotoGPS(byte[] content, byte[] type)
        {
            GPSInfo ret;
            try
            {
                // A non-null type array acts as a whitelist of packet types; ReadAllGPSInfos
                // passes null and relies on the content[0] check below.
                if (type != null)
                {
                    if (Array.FindIndex(type, x => x == content[0]) < 0)
                        return null;
                }

                ret = new GPSInfo();
                int year = BitConverter.ToUInt16(content, 1);
                int month = content[3];
                int day = content[4];
                int hour = content[5];
                int min = content[6];
                int msec = BitConverter.ToUInt16(content, 7);
                // The millisecond field is split back into seconds and milliseconds, so 56789
                // gives 56789/1000 = 56 seconds and 56789 - 56000 = 789 ms. An out-of-range month,
                // day or hour makes the DateTime constructor throw, and the catch turns that into
                // null.
                DateTime time = new DateTime(year, month, day, hour, min, msec / 1000, msec - msec / 1000 * 1000);
                int index = 9;

                // The type is checked after the time is decoded, so a non-GPS packet with a bad
                // time also ends up as null, the same result.
                if (content[0] != 1)
                    return null;

                ret.Time = time;
                ret.Latitude = BitConverter.ToDouble(content, index);
                index += 8;
                ret.Longitude = BitConverter.ToDouble(content, index);
                index += 8;
                ret.Heigh = BitConverter.ToSingle(content, index);
                index += 4;

                // Version v1.2 holds PDOP only for the four listed software versions, and v1.1 and
                // v1.1.0 hold PDOP, the satellite count and LOG. Any other version has none of
                // them, so the quality byte directly follows height at offset 9+8+8+4 = 29.
                if (FileVersion == "hmx_5800_snp_file_v1.2")
                {
                    if (SoftwareVersion == "hmx_5800_rcs_2.2.5.8" ||
                        SoftwareVersion == "hmx_5800_rcs_2.2.5.9" ||
                        SoftwareVersion == "hmx_5800_rcs_2.2.6" ||
                        SoftwareVersion == "hmx_5800_rcs_3.0.4")
                    {
                        ret.PDOP = BitConverter.ToSingle(content, index);
                        index += 4;
                    }
                }

                if (FileVersion == "hmx_5800_snp_file_v1.1.0" ||
                    FileVersion == "hmx_5800_snp_file_v1.1")
                {
                    ret.PDOP = BitConverter.ToSingle(content, index);
                    index += 4;
                    ret.StarNum = BitConverter.ToInt32(content, index);
                    index += 4;
                    ret.LOG = BitConverter.ToSingle(content, index);
                    index += 4;
                }

                // Under FILE_VERSION v1.1 the quality byte sits at offset 41, which is 29 plus the
                // 12 bytes of PDOP, satellite count and LOG.
                ret.Quality = (GPSInfo.GPSQuality)content[index];
            }
            catch
            {
                ret = null;
            }

            return ret;
        }

        /// <summary>
        /// Decodes packet content into the record object its type byte names. It returns null when
        /// the type is outside the optional type list or unknown, or when decoding throws because
        /// the content is shorter than its layout or the time is invalid. Callers check the runtime
        /// type of the returned object to keep what they want.
        /// </summary>
        protected virtual object ReadPacketInfo(byte[] content, byte[] type)
        {
            object ret;
            try
            {
                if (type != null)
                {
                    if (Array.FindIndex(type, x => x == content[0]) < 0)
                        return null;
                }

                int year, month, day, hour, min, msec;
                year = BitConverter.ToUInt16(content, 1);
                month = content[3];
                day = content[4];
                hour = content[5];
                min = content[6];
                msec = BitConverter.ToUInt16(content, 7);
                DateTime time = new DateTime(year, month, day, hour, min, msec / 1000, msec - msec / 1000 * 1000);
                int index = 9;
                int dataSize = 0;
                byte dataType = content[0];
                // Each case reads its fields in the order the matching Write overload emits them
                // and advances index by each field's width; the GPS case repeats the version rules
                // of ReadPacketInfotoGPS.
                switch (dataType)
                {
                    case 1:
                        #region GPSInfo

                        GPSInfo gpsinfo = new GPSInfo();
                        gpsinfo.Time = time;
                        gpsinfo.Latitude = BitConverter.ToDouble(content, index);
                        index += 8;
                        gpsinfo.Longitude = BitConverter.ToDouble(content, index);
                        index += 8;
                        gpsinfo.Heigh = BitConverter.ToSingle(content, index);
                        index += 4;
                        if (FileVersion == "hmx_5800_snp_file_v1.2")
                        {
                            if (SoftwareVersion == "hmx_5800_rcs_2.2.5.8" ||
                                SoftwareVersion == "hmx_5800_rcs_2.2.5.9" ||
                                SoftwareVersion == "hmx_5800_rcs_2.2.6" ||
                                SoftwareVersion == "hmx_5800_rcs_3.0.4")
                            {
                                gpsinfo.PDOP = BitConverter.ToSingle(content, index);
                                index += 4;
                            }
                        }
                        if (FileVersion == "hmx_5800_snp_file_v1.1.0" ||
                            FileVersion == "hmx_5800_snp_file_v1.1")
                        {
                            gpsinfo.PDOP = BitConverter.ToSingle(content, index);
                            index += 4;
                            gpsinfo.StarNum = BitConverter.ToInt32(content, index);
                            index += 4;
                            gpsinfo.LOG = BitConverter.ToSingle(content, index);
                            index += 4;
                        }
                        gpsinfo.Quality = (GPSInfo.GPSQuality)content[index];
                        ret = gpsinfo;
                        #endregion
                        break;
                    case 2:
                        #region HeadingInfo

                        HeadingInfo heading = new HeadingInfo();
                        heading.Time = time;
                        heading.Heading = BitConverter.ToSingle(content, index);
                        index += 4;
                        heading.Quality = (HeadingInfo.HeadingQuality)content[index];
                        ret = heading;

                        #endregion
                        break;
                    case 3:
                        //姿态数据
                        RPHInfo rph = new RPHInfo();
                        rph.Time = time;
                        rph.Roll = BitConverter.ToSingle(content, index);
                        index += 4;
                        rph.Pitch = BitConverter.ToSingle(content, index);
                        index += 4;
                        rph.Heave = BitConverter.ToSingle(content, index);
                        index += 4;
                        rph.Quality = (RPHInfo.RPHQuality)content[index];
                        ret = rph;
                        break;
                    case 4:
                        #region SounderInfo

                        // Depths are read as floats and widened to double, and the quality bytes
                        // follow the whole depth array; a count of 3 consumes 12 depth bytes and
                        // then 3 quality bytes after the type and count.
                        SounderInfo sounderinfo = new SounderInfo();
                        sounderinfo.Time = time;
                        sounderinfo.Type = (SounderInfo.SounderDataType)content[index];
                        index++;
                        dataSize = BitConverter.ToUInt16(content, index);
                        index += 2;
                        sounderinfo.Depth = new double[dataSize];
                        sounderinfo.Quality = new byte[dataSize];
                        for (int i = 0; i < dataSize; i++)
                        {
                            sounderinfo.Depth[i] = BitConverter.ToSingle(content, index);
                            index += 4;
                        }

                        for (int i = 0; i < dataSize; ++i)
                        {
                            sounderinfo.Quality[i] = content[index];
                            index++;
                        }

                        ret = sounderinfo;

                        #endregion
                        break;
                    // Depth record in the layout of Write(SingleRecord), with MarkNumber and
                    // RecordNumber taken from the packet.
                    case 210:
                        #region SingleRecord

                        SingleRecord piece = new SingleRecord();
                        piece.Time = time;
                        piece.WaterHeight = BitConverter.ToSingle(content, index);
                        index += 4;
                        piece.SampleEast = BitConverter.ToDouble(content, index);
                        index += 8;
                        piece.SampleNorth = BitConverter.ToDouble(content, index);
                        index += 8;
                        piece.SampleDepthH = BitConverter.ToSingle(content, index);
                        index += 4;
                        piece.SampleDepthL = BitConverter.ToSingle(content, index);
                        index += 4;
                        piece.SampleQuality = (SingleRecord.DepthQuality)content[index];
                        index++;
                        piece.Height = BitConverter.ToSingle(content, index);
                        index += 4;
                        piece.SampleB = BitConverter.ToDouble(content, index);
                        index += 8;
                        piece.SampleL = BitConverter.ToDouble(content, index);
                        index += 8;
                        piece.MarkNumber = BitConverter.ToInt32(content, index);
                        index += 4;
                        piece.RecordNumber = BitConverter.ToInt32(content, index);
                        ret = piece;

                        #endregion
                        break;
                    // Type 209 shares the 210 layout up to SampleL but stores no mark or record
                    // number. MarkNumber comes from currentMarkNumber instead, and RecordNumber
                    // keeps whatever a new SingleRecord starts with.
                    case 209:
                        #region SingleRecord
                        piece = new SingleRecord();
                        piece.Time = time;
                        piece.WaterHeight = BitConverter.ToSingle(content, index);
                        index += 4;
                        piece.SampleEast = BitConverter.ToDouble(content, index);
                        index += 8;
                        piece.SampleNorth = BitConverter.ToDouble(content, index);
                        index += 8;
                        piece.SampleDepthH = BitConverter.ToSingle(content, index);
                        index += 4;
                        piece.SampleDepthL = BitConverter.ToSingle(content, index);
                        index += 4;
                        piece.SampleQuality = (SingleRecord.DepthQuality)content[index];
                        index++;
                        piece.Height = BitConverter.ToSingle(content, index);
                        index += 4;
                        piece.SampleB = BitConverter.ToDouble(content, index);
                        index += 8;
                        piece.SampleL = BitConverter.ToDouble(content, index);
                        //从文件中恢复数据，测线分割错误时修改为真实值
                        piece.MarkNumber = this.currentMarkNumber;

                        // The counter advances after a record carrying MarkEvent, so that record
                        // closes its line and the next one opens a new number; records flagged
                        // plain, mark, plain get marks 0, 0 and 1.
                        if ((piece.SampleQuality & SingleRecord.DepthQuality.MarkEvent) != 0)
                        {
                            currentMarkNumber++;
                        }
                        
                        ret = piece;

                        #endregion
                        break;
                    // Track record in the layout of Write(TrackRecord).
                    case 6:
                        #region TrackPacket

                        TrackRecord piece1 = new TrackRecord();
                        piece1.Time = time;
                        piece1.WaterHeight = BitConverter.ToSingle(content, index);
                        index += 4;
                        piece1.SampleEast = BitConverter.ToDouble(content, index);
                        index += 8;
                        piece1.SampleNorth = BitConverter.ToDouble(content, index);
                        index += 8;
                        piece1.SampleQuality = (TrackRecord.TrackQuality)content[index];
                        index++;
                        piece1.Height = BitConverter.ToSingle(content, index);
                        index += 4;
                        piece1.SampleB = BitConverter.ToDouble(content, index);
                        index += 8;
                        piece1.SampleL = BitConverter.ToDouble(content, index);
                        index += 8;
                        piece1.MarkNumber = BitConverter.ToInt32(content, index);
                        ret = piece1;

                        #endregion
                        break;
                    // Unknown types give null rather than an error, so a scan drops them and
                    // continues with the next packet.
                    default:
                        ret = null;
                        break;
                }
            }
            catch
            {
                ret = null;
            }

            return ret;
        }

        /// <summary>
        /// Reads one framed packet from the current position and returns its content. It returns
        /// null on a failed or short read, a missing 0xFF 0xFF sync, a negative length, a length
        /// beyond the bytes left in the file, or a trailer other than CR LF. It doesn't search
        /// forward for the next sync, so a null ends the caller's scan, with the position left
        /// wherever reading stopped.
        /// </summary>
        protected byte[] ReadPacket()
        {
            uint readByte;

            byte[] readBuffer;

            //读同步头
            readBuffer = new byte[2];
            readByte = 2;

            if (Read(readBuffer, ref readByte) == false)
                return null;

            if (readByte < 2)
                return null;

            //检查同步头
            if (readBuffer[0] != 0xFF || readBuffer[1] != 0xFF)
            {
                return null;
            }
            //找到一个可能正确数据头
            readBuffer = new byte[4];
            readByte = 4;

            if (Read(readBuffer, ref readByte) == false)
                return null;

            if (readByte < 4)
                return null;

            // Both size checks run before the buffer is allocated, so a corrupt length can't
            // request more than the rest of the file.
            int packetSize = BitConverter.ToInt32(readBuffer, 0);

            if (packetSize < 0)
                return null;

            if (packetSize > m_dwFileSize - Position)
                return null;

            readBuffer = new byte[packetSize];

            readByte = (uint)packetSize;

            if (Read(readBuffer, ref readByte) == false)
                return null;

            if (readByte < packetSize)
                return null;

            //正确数据头后应该跟有\r\n
            byte[] content = readBuffer;
            readBuffer = new byte[2];
            readByte = 2;
            if (Read(readBuffer, ref readByte) == false)
                return null;

            if (readByte < 2)
                return null;

            if (readBuffer[0] != '\r' || readBuffer[1] != '\n')
            {
                return null;
            }
            return content;
        }

        /// <summary>
        /// Moves to the first packet, where ReadPacket expects a sync; packetStartPos is only
        /// meaningful once Open has written or read the header.
        /// </summary>
        public void SeekToFirstPacket()
        {
            Seek(packetStartPos, SeekOrigin.Begin);
        }

        /// <summary>
        /// Returns the depth records of types 210 and 209 in file order. Everything runs under
        /// writeLock: pending output is flushed and the position remembered, then packets are
        /// scanned from packetStartPos until the end or the first unreadable one. Finally the file
        /// seeks back so later writes append where they would have.
        /// </summary>
        public SingleRecord[] ReadSingleRecords()
        {
            List<SingleRecord> piece = new List<SingleRecord>();

            byte[] packet;

            lock (writeLock)
            {
                FlushBuffer();
                long writePos = Position;
                Seek(packetStartPos, SeekOrigin.Begin);
                // Reset so that type 209 records are numbered from 0 on every scan; without it a
                // second call would continue from the previous count.
                currentMarkNumber = 0;
                while (Position < m_dwFileSize)
                {
                    packet = ReadPacket();
                    if (packet == null)
                        break;

                    object info = ReadPacketInfo(packet, new byte[]{210,209});
                    if (info != null)
                    {
                        if (info.GetType() == typeof(SingleRecord))
                        {
                            SingleRecord item = (SingleRecord)info;
                            piece.Add(item);
                        }
                    }
                }

                Seek(writePos, SeekOrigin.Begin);
                return piece.ToArray();
            }
        }

        /// <summary>
        /// Same scan as ReadSingleRecords restricted to type 3 attitude packets; it leaves
        /// currentMarkNumber alone because type 209 is filtered out.
        /// </summary>
        public RPHInfo[] ReadPRHInfo()
        {
            List<RPHInfo> piece = new List<RPHInfo>();

            byte[] packet;

            lock (writeLock)
            {
                FlushBuffer();
                long writePos = Position;
                Seek(packetStartPos, SeekOrigin.Begin);
                while (Position < m_dwFileSize)
                {
                    packet = ReadPacket();
                    if (packet == null)
                        break;

                    object info = ReadPacketInfo(packet, new byte[] { 3 });
                    if (info != null)
                    {
                        if (info.GetType() == typeof(RPHInfo))
                        {
                            RPHInfo item = (RPHInfo)info;
                            piece.Add(item);
                        }
                    }
                }

                Seek(writePos, SeekOrigin.Begin);
                return piece.ToArray();
            }
        }

        /// <summary>
        /// Same flush, scan and seek-back sequence, restricted to type 2 heading packets.
        /// </summary>
        public HeadingInfo[] ReadHeadingInfo()
        {
            List<HeadingInfo> piece = new List<HeadingInfo>();

            byte[] packet;

            lock (writeLock)
            {
                FlushBuffer();
                long writePos = Position;
                Seek(packetStartPos, SeekOrigin.Begin);
                while (Position < m_dwFileSize)
                {
                    packet = ReadPacket();
                    if (packet == null)
                        break;

                    object info = ReadPacketInfo(packet, new byte[] { 2 });
                    if (info != null)
                    {
                        if (info.GetType() == typeof(HeadingInfo))
                        {
                            HeadingInfo item = (HeadingInfo)info;
                            piece.Add(item);
                        }
                    }
                }

                Seek(writePos, SeekOrigin.Begin);
                return piece.ToArray();
            }
        }

        /// <summary>
        /// Same scan using ReadPacketInfotoGPS with no type filter, so every packet goes through
        /// the GPS decoder and anything not of type 1 is dropped; the result is the list itself,
        /// not an array.
        /// </summary>
        public List<GPSInfo> ReadAllGPSInfos()
        {
            List<GPSInfo> items = new List<GPSInfo>();

            lock (writeLock)
            {
                FlushBuffer();
                long writePos = Position;
                Seek(packetStartPos, SeekOrigin.Begin);
                while (Position < m_dwFileSize)
                {
                    byte[] packet = ReadPacket();
                    if (packet == null)
                        break;

                    GPSInfo gPSInfo = ReadPacketInfotoGPS(packet,null);
                    if (gPSInfo != null)
                    {
                        items.Add(gPSInfo);
                    }
                }

                Seek(writePos, SeekOrigin.Begin);
                return items;
            }
        }

        /// <summary>
        /// Decodes every readable packet of a known type in file order and drops unknown or
        /// undecodable ones. currentMarkNumber is reset as in ReadSingleRecords so type 209 records
        /// are numbered the same way.
        /// </summary>
        public object[] ReadAllPackets()
        {
            List<object> pieces = new List<object>();

            byte[] packet;

            lock (writeLock)
            {
                FlushBuffer();
                long writePos = Position;
                Seek(packetStartPos, SeekOrigin.Begin);
                currentMarkNumber = 0;
                while (Position < m_dwFileSize)
                {
                    packet = ReadPacket();
                    if (packet == null)
                        break;

                    object info = ReadPacketInfo(packet, null);
                    if (info != null)
                    {
                        pieces.Add(info);
                    }
                }

                Seek(writePos, SeekOrigin.Begin);
                return pieces.ToArray();
            }
        }

        #region embed structure

        /// <summary>
        /// A device position as X, Y and Z in the vessel frame, stored in the header with four
        /// decimals by InitSurveyFile.
        /// </summary>
        public class SingleInstallParam : ICloneable
        {
            private double x;
            [System.ComponentModel.Description("设备在船体坐标系下的X坐标")]
            public double X { get { return x; } set { x = value; } }

            private double y;
            [System.ComponentModel.Description("设备在船体坐标系下的Y坐标")]
            public double Y { get { return y; } set { y = value; } }

            private double z;
            [System.ComponentModel.Description("设备在船体坐标系下的Y坐标")]
            public double Z { get { return z; } set { z = value; } }


            public SingleInstallParam()
            {
                X = 0.0;
                Y = 0.0;
                Z = 0.0;
            }

            public SingleInstallParam(double x, double y, double z)
            {
                X = x;
                Y = y;
                Z = z;
            }

            /// <summary>
            /// Equal only when the other object is a SingleInstallParam whose three components
            /// match exactly through double.Equals. Values differing in the fifth decimal are
            /// therefore unequal, and two NaN components count as equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                SingleInstallParam obj1 = obj as SingleInstallParam;

                if (obj1 == null)
                    return false;

                double val = X;

                if (!val.Equals(obj1.X))
                    return false;

                val = Y;

                if (!val.Equals(obj1.Y))
                    return false;

                val = Z;

                if (!val.Equals(obj1.Z))
                    return false;

                return true;
            }

            #region ICloneable 成员

            /// <summary>
            /// Returns a new instance holding the same three values, so editing the copy leaves the
            /// original alone.
            /// </summary>
            public object Clone()
            {
                SingleInstallParam ret = new SingleInstallParam();

                ret.X = X;
                ret.Y = Y;
                ret.Z = Z;

                return ret;
            }

            #endregion
        }

        /// <summary>
        /// Roll, pitch and yaw installation corrections, written to the header as INSCALIB and read
        /// back in that same order.
        /// </summary>
        public class SingleCalibrationParam : ICloneable
        {
            private double roll;
            [System.ComponentModel.Description("安装偏差校准：横摇校准值")]
            public double Roll { get { return roll; } set { roll = value; } }

            private double pitch;
            [System.ComponentModel.Description("安装偏差校准：纵摇校准值")]
            public double Pitch { get { return pitch; } set { pitch = value; } }

            private double yaw;
            [System.ComponentModel.Description("安装偏差校准：艏摇校准值")]
            public double Yaw { get { return yaw; } set { yaw = value; } }

            public SingleCalibrationParam()
            {
                Roll = 0.0;
                Pitch = 0.0;
                Yaw = 0.0;
            }

            public SingleCalibrationParam(double roll, double pitch, double yaw)
            {
                Roll = roll;
                Pitch = pitch;
                Yaw = yaw;
            }

            /// <summary>
            /// Same exact, component-by-component comparison as SingleInstallParam.Equals, applied
            /// to roll, pitch and yaw.
            /// </summary>
            public override bool Equals(object obj)
            {
                SingleCalibrationParam obj1 = obj as SingleCalibrationParam;

                if (obj1 == null)
                    return false;

                double val = Roll;

                if (!val.Equals(obj1.Roll))
                    return false;

                val = Pitch;

                if (!val.Equals(obj1.Pitch))
                    return false;

                val = Yaw;

                if (!val.Equals(obj1.Yaw))
                    return false;

                return true;
            }

            #region ICloneable 成员

            /// <summary>
            /// Copies all three angles into a fresh instance; the order of the assignments has no
            /// effect.
            /// </summary>
            public object Clone()
            {
                SingleCalibrationParam ret = new SingleCalibrationParam();

                ret.Pitch = Pitch;
                ret.Roll = Roll;
                ret.Yaw = Yaw;

                return ret;
            }

            #endregion
        }

        #endregion
    }
}
