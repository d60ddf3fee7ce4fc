/*
 * Wraps an ICommunication link and a Protocol parser so that incoming bytes are buffered, parsed
 * and handed to OnData subscribers. Open picks an opening routine by communication type,
 * optionally taking the type and settings from Setting.txt, and then attaches one of two receive
 * handlers. In message mode the handler only appends bytes to the shared buffer and posts window
 * message 0x500 to nMessageHandle, and Dispatch parses that buffer later, with _bufferEvent acting
 * as a lock between the two. Otherwise the handler parses each chunk as it arrives. CTS is shared
 * with the protocol and lets Close stop receiving and wait for a running read before it closes the
 * link.
 */
using System;using System.Collections.Generic;using System.Windows.Forms;using System.Runtime.CompilerServices;using System.Threading;using Obfuscator;using System.IO;using System.Reflection;using ZHD.CommunicationLibrary;using ZHD.Win32;using QUADATIA.CommunicationLibrary;
namespace TelveVik.FunctionClass { 
/// <summary>
/// MsgDataType must have a parameterless constructor, and ProtocolType must parse into that message
/// type; the protocol's Msg is the object reset on every Open and Close.
/// </summary>
public class ReceiveEx<ProtocolType, MsgDataType> : IDisposable where ProtocolType: Protocol<MsgDataType>
where MsgDataType : IDataType, new()
{
/// <summary>
/// Subscribers get the protocol's current parsed message together with the raw bytes of the chunk
/// just read.
/// </summary>
public delegate void DataDispatched(MsgDataType m, byte[] commData);
public ICommunication m_comm ;
protected bool IsOpened {[MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)]private set;  }
protected ProtocolType _mainProtocol ;
protected const int MAXBLOCK = 6144;
/// <summary>
/// Accumulates unparsed bytes across reads; the protocol's SearchOne consumes from it, and it is
/// cleared when it grows past a size limit.
/// </summary>
protected List<byte> _bzBuffer = new List<byte>(MAXBLOCK);
private bool _usingAnalyzer = true;
public event DataDispatched OnData;
private List<DataDispatched> _invalidHandlers = new List<DataDispatched>() ;
protected GpsCfg.CommType _communicationBy = GpsCfg.CommType.Bluetooth;
public string HpcName = string.Empty;
/// <summary>
/// Shared with the protocol through DataAnalyzer; Mode Normal lets the receive handlers run, and
/// Status Receiving marks a read in progress in the non-message handler.
/// </summary>
public volatile CommTransStatus CTS = new CommTransStatus();
private bool _isMessageMode = true;
/// <summary>
/// Starts unsignaled, so Dispatch and the message-mode handler wait and give up until Open or
/// IsMessageMode signals it; each holder sets it again in a finally block.
/// </summary>
private AutoResetEvent _bufferEvent = new AutoResetEvent(false);
/// <summary>
/// The setter also copies the handle into the static Receive&lt;ProtocolGps,
/// GpsData&gt;.MessageHandle.
/// </summary>
private int _messageHandle = -1; public int nMessageHandle {[MethodImpl(MethodImplOptions.NoInlining)]get{return _messageHandle;}[MethodImpl(MethodImplOptions.NoInlining)]set{_messageHandle = value;Receive<ProtocolGps, GpsData>.MessageHandle = value;}}
public static int MessageHandle = -1;
public bool blMessageBigDataMode = false;
/// <summary>
/// While true, both receive handlers and Dispatch return at once; Open resets it to false.
/// </summary>
public bool blOverDay = false;
public bool ConnectLastGPS = false;
private string _deviceAddress = string.Empty;
[MethodImpl(MethodImplOptions.NoInlining)]
public ReceiveEx(ICommunication comm, ProtocolType mp)
{
m_comm = comm;
// Read timeout is 3000 ms and write timeout 1000 ms; Open applies the same values again.
m_comm.NewLine = StringTable.Lookup(6296); 
m_comm.WriteTimeout = 1000;
m_comm.ReadTimeout = 3000;
_mainProtocol = mp; }
[MethodImpl(MethodImplOptions.NoInlining)]
public virtual void Dispose()
{ Close(); }
public ICommunication Comm {[MethodImpl(MethodImplOptions.NoInlining)]get{return m_comm;}  }
/// <summary>
/// Rewires handlers only while the link is open; both are removed first so exactly one is attached,
/// and switching to message mode signals _bufferEvent so the buffer lock is free.
/// </summary>
public bool IsMessageMode {[MethodImpl(MethodImplOptions.NoInlining)]get{return _isMessageMode;}[MethodImpl(MethodImplOptions.NoInlining)]set{_isMessageMode = value;if(this.m_comm == null)return;if(!(this.m_comm.IsOpen))return;this.m_comm.DataReceived -= new DataReceiveEventHandler(OnMessageModeDataReceived);this.m_comm.DataReceived -= new DataReceiveEventHandler(OnDataReceived);if (this.IsMessageMode){this.m_comm.DataReceived += new DataReceiveEventHandler(OnMessageModeDataReceived);this._bufferEvent.Set();}else{this.m_comm.DataReceived += new DataReceiveEventHandler(OnDataReceived);}}}
/// <summary>
/// Port is the first comma field with any leading '&gt;' removed; the setter replaces that field
/// and rejoins the rest, so "3,9600,8" set to 5 becomes "5,9600,8".
/// </summary>
public int CommPort {[MethodImpl(MethodImplOptions.NoInlining)]get{return int.Parse(DeviceSetting.Split(",".ToCharArray())[0].TrimStart(">".ToCharArray()));}[MethodImpl(MethodImplOptions.NoInlining)]set{string[] tempStr = DeviceSetting.Split(",".ToCharArray());tempStr[0] = value.ToString();string str="";for(int i=1;i<tempStr.Length-1;i++){str +=tempStr[i] + ",";}str += tempStr[tempStr.Length-1];DeviceSetting = string.Format("{0},{1}",tempStr[0],str);
}}
/// <summary>
/// Baud rate is the second comma field; setting 4800 on "3,9600,8" gives "3,4800,8". The setting
/// needs at least two fields.
/// </summary>
public int Baudrate {[MethodImpl(MethodImplOptions.NoInlining)]get{return int.Parse(DeviceSetting.Split(",".ToCharArray())[1]);}[MethodImpl(MethodImplOptions.NoInlining)]set{string[] tempStr = DeviceSetting.Split(",".ToCharArray());tempStr[1] = value.ToString();string str=string.Empty;for(int i=0;i<tempStr.Length-1;i++){str +=tempStr[i]+",";}DeviceSetting = str + tempStr[tempStr.Length-1] ;}}
public string DeviceSetting {[MethodImpl(MethodImplOptions.NoInlining)]get{return m_comm.DeviceSetting;}[MethodImpl(MethodImplOptions.NoInlining)]set{m_comm.DeviceSetting = value;}}
public ProtocolType DataAnalyzer {[MethodImpl(MethodImplOptions.NoInlining)]get{return _mainProtocol;}[MethodImpl(MethodImplOptions.NoInlining)]protected set{_mainProtocol = value;_mainProtocol.CTS = CTS;}}
public bool UsingAnalyzer {[MethodImpl(MethodImplOptions.NoInlining)]get{return _usingAnalyzer;}[MethodImpl(MethodImplOptions.NoInlining)]set{_usingAnalyzer = value;}}
public GpsCfg.CommType CommunicationBy {[MethodImpl(MethodImplOptions.NoInlining)]get{return _communicationBy;}[MethodImpl(MethodImplOptions.NoInlining)]set{_communicationBy = value;}}
[MethodImpl(MethodImplOptions.NoInlining)]
private void OnMessageModeDataReceived(ICommunication sender, int bytes)
{if (blOverDay){return;}if(CTS.Mode != CommTransStatus.RunMode.Normal){return;}if(!m_comm.IsOpen){return;}if(nMessageHandle == -1){m_comm.DiscardInBuffer();return;}if(!_bufferEvent.WaitOne(500, false)){return;}try{if(_bzBuffer.Count > MAXBLOCK){_bzBuffer.Clear();}while(m_comm.IsOpen && m_comm.BytesToRead > 0){int byteread =  m_comm.BytesToRead;byte[] bz = new byte[byteread];m_comm.Read(bz, 0, byteread);RaiseEventOnData(bz);_bzBuffer.AddRange(bz);}Win32API.PostMessage(nMessageHandle, 0x500, 0, 0);}finally{_bufferEvent.Set();}}
[MethodImpl(MethodImplOptions.NoInlining)]
public void Dispatch()
{if (blOverDay){return;}if (_bufferEvent.WaitOne(500, false)){try{ DataAnalyzer.SearchOne(_bzBuffer); DataAnalyzer.Analyze();}catch{_bzBuffer.Clear();}finally{_bufferEvent.Set();}return;}else{return;}}
[MethodImpl(MethodImplOptions.NoInlining)]
private void OnDataReceived(ICommunication sender, int bytes)
{if(CTS.Status==CommTransStatus.RunStatus.Receiving)
{return ;}if(CommTransStatus.RunMode.Normal!=CTS.Mode)
{return;}if (blOverDay)
{return;}if (!m_comm.IsOpen)
{return;}try{CTS.Status=CommTransStatus.RunStatus.Receiving;int byteread = m_comm.BytesToRead;byte[] bz = new byte[byteread];m_comm.Read(bz, 0, byteread);if (UsingAnalyzer){if (_bzBuffer.Count > 1024 * 4.8){_bzBuffer.Clear();}_bzBuffer.AddRange(bz);try{_mainProtocol.SearchOne(_bzBuffer);_mainProtocol.Analyze();}catch{}}RaiseEventOnData(bz);bz=null;return;}catch{return;}finally{CTS.Status=CommTransStatus.RunStatus.Idle;}}
[MethodImpl(MethodImplOptions.NoInlining)]
public void ClearAllEventHandler()
{if (OnData == null){return;}Delegate[] ListDel= OnData.GetInvocationList();for(int i=0;i<ListDel.Length;i++){DataDispatched SingleDel = (DataDispatched) ListDel[i];OnData -= SingleDel;}}
[MethodImpl(MethodImplOptions.NoInlining)]
protected void RaiseEventOnData(byte[] commData)
{if (OnData==null){return;}_invalidHandlers.Clear();Delegate[] ListDel= OnData.GetInvocationList();for(int i=0;i<ListDel.Length;i++){DataDispatched SingleDel = (DataDispatched) ListDel[i];try{SingleDel(_mainProtocol.Msg,commData);}catch(InvalidOperationException ){_invalidHandlers.Add(SingleDel);}}foreach (DataDispatched i2 in _invalidHandlers){OnData -=i2;}}
[MethodImpl(MethodImplOptions.NoInlining)]
public bool GetConfig()
{string filepath = Assembly.GetExecutingAssembly().GetName().CodeBase;filepath = filepath.Substring(0,filepath.LastIndexOf('\\')+1);if(!File.Exists(filepath + "Setting.txt")){return false;}using(StreamReader sr=new StreamReader(filepath + "Setting.txt")){string str = sr.ReadLine();string set2 = StringTable.Lookup(6366);if(str == StringTable.Lookup(2026)){CommunicationBy = GpsCfg.CommType.ComUsb;_deviceAddress = sr.ReadLine();}else if(str == StringTable.Lookup(6380)){CommunicationBy = GpsCfg.CommType.STMBluetooth;_deviceAddress = sr.ReadLine();}else if(str == StringTable.Lookup(6386)){CommunicationBy = GpsCfg.CommType.Bluetooth;set2 = sr.ReadLine();}else if(str == StringTable.Lookup(6392)){CommunicationBy = GpsCfg.CommType.Serial;set2 = sr.ReadLine();}else{return false;}string set1 = sr.ReadLine();m_comm.DeviceSetting = set1 + "," + set2 ;}return true;}
[MethodImpl(MethodImplOptions.NoInlining)]
public virtual bool Open(Form parent, EventHandler preOpen)
{Close();return Open(parent, preOpen, DeviceSetting, CommunicationBy);}
[MethodImpl(MethodImplOptions.NoInlining)]
public virtual bool Open(Form parent, EventHandler preOpen, string setting, GpsCfg.CommType ct)
{m_comm.NewLine = StringTable.Lookup(6296); 
// Each handler is removed twice so that up to two earlier subscriptions are dropped before exactly
// one is added below.
m_comm.ReadTimeout = 3000;DataAnalyzer.CTS = CTS;m_comm.WriteTimeout = 1000;blOverDay = false;try{IsOpened=false;DeviceSetting = setting;CommunicationBy = ct;m_comm.DataReceived -= new DataReceiveEventHandler(OnDataReceived);m_comm.DataReceived -= new DataReceiveEventHandler(OnDataReceived);m_comm.DataReceived -= new DataReceiveEventHandler(OnMessageModeDataReceived);m_comm.DataReceived -= new DataReceiveEventHandler(OnMessageModeDataReceived);
// With ConnectLastGPS, GetConfig overrides the passed setting and type, and the BTSerialNoUI
// routines are used instead of BTSerial.
if(ConnectLastGPS){
if (!GetConfig()){Close();return false;}switch(CommunicationBy){case GpsCfg.CommType.Serial:case GpsCfg.CommType.Bluetooth:if (Environment.OSVersion.Platform == PlatformID.WinCE && ZCore.Instance.QSeriesType == ZCore.QType.QMobile && !ZCore.GetGPSPowerState()){ZCore.OpenGPS();}if (!m_comm.IsOpen){m_comm.Open();}IsOpened=m_comm.IsOpen;break;case GpsCfg.CommType.CF:IsOpened=BTSerialNoUI.Open_CF(m_comm );break;case GpsCfg.CommType.ComUsb:
IsOpened=BTSerialNoUI.Open_IC(m_comm, CTS,_deviceAddress);
break;
// On WinCE Q-mobile devices the GPS is powered on before a Serial or Bluetooth port opens. A
// failed open calls Close, and the message is reset and the analyzer reinitialized in both cases.
case GpsCfg.CommType.BTSPP:IsOpened=BTSerialNoUI.Open_Q5(m_comm, CTS);break;case GpsCfg.CommType.STMBluetooth:IsOpened=BTSerialNoUI.Open_STM_BT(m_comm, CTS,_deviceAddress);break;case GpsCfg.CommType.WorkOnTCPIP:DataAnalyzer.CommunicationBy = GpsCfg.CommType.WorkOnTCPIP;IsOpened=m_comm.Open();break;}}else{switch(ct){case GpsCfg.CommType.Serial:case GpsCfg.CommType.Bluetooth:if (Environment.OSVersion.Platform == PlatformID.WinCE && ZCore.Instance.QSeriesType == ZCore.QType.QMobile && !ZCore.GetGPSPowerState()){ZCore.OpenGPS();}m_comm.Open();IsOpened=m_comm.IsOpen;break;case GpsCfg.CommType.CF:IsOpened=BTSerial.Open_CF(m_comm);break;case GpsCfg.CommType.ComUsb:IsOpened=BTSerial.Open_IC(m_comm, CTS);break;case GpsCfg.CommType.BTSPP:IsOpened=BTSerial.Open_Q5(m_comm, CTS);break;case GpsCfg.CommType.STMBluetooth:IsOpened= BTSerial.Open_STM_BT(m_comm, CTS);break;case GpsCfg.CommType.WorkOnTCPIP:DataAnalyzer.CommunicationBy = GpsCfg.CommType.WorkOnTCPIP;IsOpened=m_comm.Open();break;}}if (IsOpened){if (IsMessageMode){m_comm.DataReceived += new DataReceiveEventHandler(OnMessageModeDataReceived);_bufferEvent.Set();}else{m_comm.DataReceived += new DataReceiveEventHandler(OnDataReceived);}}else{Close();}MsgDataType msg = DataAnalyzer.Msg;msg.Reset();DataAnalyzer.Initialize();}catch(System.Exception  ex){MessageBox.Show(ex.Message);
m_comm.DataReceived -= new DataReceiveEventHandler(OnDataReceived);
m_comm.DataReceived -= new DataReceiveEventHandler(OnMessageModeDataReceived);
m_comm.Close();
// After an exception, the link is replaced by a new serial port instance from CommLibGlobal, so
// m_comm no longer refers to the object passed to the constructor.
m_comm = CommLibGlobal.CreateSerialPortInstance();IsOpened = false;}
return IsOpened;}
[MethodImpl(MethodImplOptions.NoInlining)]
public virtual bool Close()
{if (m_comm.IsOpen){CTS.Mode = CommTransStatus.RunMode.NoWork;while (CTS.Status == CommTransStatus.RunStatus.Receiving){Application.DoEvents();}GpsCfg.CommType comm = CommunicationBy;switch(comm){case GpsCfg.CommType.Serial:case GpsCfg.CommType.Bluetooth:if ( Environment.OSVersion.Platform == PlatformID.WinCE && ZCore.Instance.QSeriesType == ZCore.QType.QMobile && ZCore.GetGPSPowerState ()){ZCore.CloseGPS();}m_comm.Close();break;case GpsCfg.CommType.CF:case GpsCfg.CommType.ComUsb:m_comm.Close();break;case GpsCfg.CommType.BTSPP:if(ConnectLastGPS){BTSerialNoUI.Close_Q5();}else{BTSerial.Close_Q5();}m_comm.Close();break;case GpsCfg.CommType.STMBluetooth:BTSerial.Close_STM_BT(m_comm, CTS);m_comm.Close();break;case GpsCfg.CommType.WorkOnTCPIP:m_comm.Close();BTSerial.CloseGPRS();break;default:m_comm.Close();break;}CTS.Mode = CommTransStatus.RunMode.Normal;}MsgDataType msg = DataAnalyzer.Msg;msg.Reset();IsOpened = m_comm.IsOpen;return IsOpened;}

[MethodImpl(MethodImplOptions.NoInlining)]
private double ParseDoubleOrZero(string value)
{if (value == null || value == string.Empty){return 0;}try{return Trans.ParseDouble(value);}
catch
{return 0;}
}
}
}
