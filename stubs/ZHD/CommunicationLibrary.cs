// Stand-in for the vendor's ZHD.CommunicationLibrary: protocol base, link settings and state, the
// handheld's GPS-module link helpers, a serial-port link and the GPS command holder used by
// ReceiveEx.cs, Command.cs and SensorInfo.cs. The link interface itself is QUADATIA's ICommunication.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Threading;
using QUADATIA.CommunicationLibrary;

namespace ZHD.CommunicationLibrary
{
    /// <summary>A message a protocol fills.</summary>
    public interface IDataType
    {
        void Reset();
    }

    /// <summary>Frame finder and parser: SearchOne takes one frame from the buffer, Analyze fills Msg.</summary>
    public abstract class Protocol<T> where T : IDataType, new()
    {
        private T msg = new T();

        public T Msg
        {
            get { return msg; }
            protected set { msg = value; }
        }

        public CommTransStatus CTS { get; set; }

        public GpsCfg.CommType CommunicationBy { get; set; }

        public abstract bool SearchOne(List<byte> buffer);

        public abstract void Analyze();

        public virtual void Initialize()
        {
        }
    }

    public class GpsCfg
    {
        public enum CommType { Serial, Bluetooth, CF, ComUsb, BTSPP, STMBluetooth, WorkOnTCPIP }

        public enum OEM_Type { OEM_NovAtel, OEM_trimble_Diagnose, OEM_trimble_Radio, OEM_CSI }
    }

    /// <summary>Transfer state flags that keep a receiver from re-entering.</summary>
    public class CommTransStatus
    {
        public enum RunMode { Normal, NoWork }

        public enum RunStatus { Idle, Receiving }

        public RunMode Mode = RunMode.Normal;

        public RunStatus Status = RunStatus.Idle;
    }

    public class GpsData : IDataType
    {
        public void Reset()
        {
        }
    }

    public abstract class ProtocolGps : Protocol<GpsData>
    {
    }

    public class Receive<P, M> where P : Protocol<M> where M : IDataType, new()
    {
        public static int MessageHandle = -1;
    }

    public static class CommLibGlobal
    {
        public static ICommunication CreateSerialPortInstance()
        {
            return new SerialPortCommunication();
        }
    }

    /// <summary>Serial link, DeviceSetting "port,baud[,…]"; a reader thread raises DataReceived.</summary>
    public class SerialPortCommunication : ICommunication
    {
        private readonly SerialPort port = new SerialPort();
        private string deviceSetting = "1,19200";
        private volatile bool reading;

        public event DataReceiveEventHandler DataReceived;

        public bool IsOpen { get { return port.IsOpen; } }

        public string NewLine { get { return port.NewLine; } set { port.NewLine = value; } }

        public int WriteTimeout { get { return port.WriteTimeout; } set { port.WriteTimeout = value; } }

        public int ReadTimeout { get { return port.ReadTimeout; } set { port.ReadTimeout = value; } }

        public string DeviceSetting { get { return deviceSetting; } set { deviceSetting = value; } }

        public int BytesToRead { get { return port.IsOpen ? port.BytesToRead : 0; } }

        public bool Open()
        {
            try
            {
                string[] fields = deviceSetting.Split(',');
                int n = int.Parse(fields[0].TrimStart('>'));
                port.PortName = Environment.OSVersion.Platform == PlatformID.Win32NT ? "COM" + n : "/dev/ttyS" + (n - 1);
                if (fields.Length > 1)
                    port.BaudRate = int.Parse(fields[1]);
                port.Open();
            }
            catch (Exception)
            {
                return false;
            }
            reading = true;
            Thread reader = new Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Start();
            return true;
        }

        private void ReadLoop()
        {
            while (reading && port.IsOpen)
            {
                int n;
                try { n = port.BytesToRead; }
                catch (Exception) { break; }
                DataReceiveEventHandler handler = DataReceived;
                if (n > 0 && handler != null)
                    handler(this, n);
                else
                    Thread.Sleep(20);
            }
        }

        public bool Close()
        {
            reading = false;
            try { port.Close(); }
            catch (Exception) { return false; }
            return true;
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            return port.Read(buffer, offset, count);
        }

        public void DiscardInBuffer()
        {
            if (port.IsOpen)
                port.DiscardInBuffer();
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            port.Write(buffer, offset, count);
        }

        public void WriteLine(string text)
        {
            port.WriteLine(text);
        }
    }

    /// <summary>GPS-module links of the vendor's handheld: open the link and report whether it is open.</summary>
    public static class BTSerial
    {
        public static bool Open_CF(ICommunication c) { c.Open(); return c.IsOpen; }

        public static bool Open_IC(ICommunication c, CommTransStatus cts) { c.Open(); return c.IsOpen; }

        public static bool Open_Q5(ICommunication c, CommTransStatus cts) { c.Open(); return c.IsOpen; }

        public static bool Open_STM_BT(ICommunication c, CommTransStatus cts) { c.Open(); return c.IsOpen; }

        public static void Close_Q5() { }

        public static void Close_STM_BT(ICommunication c, CommTransStatus cts) { }

        public static void CloseGPRS() { }
    }

    public static class BTSerialNoUI
    {
        public static bool Open_CF(ICommunication c) { c.Open(); return c.IsOpen; }

        public static bool Open_IC(ICommunication c, CommTransStatus cts, string address) { c.Open(); return c.IsOpen; }

        public static bool Open_Q5(ICommunication c, CommTransStatus cts) { c.Open(); return c.IsOpen; }

        public static bool Open_STM_BT(ICommunication c, CommTransStatus cts, string address) { c.Open(); return c.IsOpen; }

        public static void Close_Q5() { }
    }

    public static class Trans
    {
        public static double ParseDouble(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }
    }

    public enum GPSBordType
    {
        eNovAtelBord,
        eTrimbleBord,
        eGarminBord,
        SinoGNSSBord,
        eBDStarBord
    }

    /// <summary>A GPS receiver: its link and its board settings.</summary>
    public class ZhdGps
    {
        public ICommunication Comm;

        public ZhdCommand ZhdCmd = new ZhdCommand();
    }

    public class ZhdCommand
    {
        public ZhdSetting Setting = new ZhdSetting();
    }

    public class ZhdSetting
    {
        public int HardwareVersion = -1;

        public GPSBordType GpsBordType;
    }
}
