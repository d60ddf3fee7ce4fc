/*
 * Connects to a TCP or UDP endpoint behind the ICommunication interface so callers can use it like
 * a serial-style port. Open starts a background thread that keeps creating the socket from host
 * and port, receives into a fresh array, copies each chunk into the shared buffer field and raises
 * DataReceived with the byte count. Read, ReadExisting and BytesToRead consume that buffer on the
 * caller's thread, while the Write methods send straight on the current socket. Close sets the
 * exit flag and closes the socket, which makes a blocked Receive throw so the loop can end.
 */
using System;
using System.Text;

using System.Net.Sockets;
using System.Threading;
using System.Net;

using QUADATIA.CommunicationLibrary;

namespace TelveVik.FunctionClass
{
    public class SocketStreamEx : ICommunication
    {
        /// <summary>
        /// True only while the receive thread holds a socket that opened successfully; it goes
        /// false between reconnect attempts.
        /// </summary>
        private bool isOpen = false;                //端口是否打开
        private NetWorkType connectType;            //当前网络连接方式
        /// <summary>
        /// Holds only the latest received chunk: each receive replaces it rather than appending,
        /// and each read trims or clears it.
        /// </summary>
        private byte[] buffer;                      //数据缓存
        /// <summary>
        /// Used for each receive array and for the socket buffer sizes. Socket sizes pick up a
        /// change at the next connect, the receive array at the next Receive.
        /// </summary>
        private int bufferMaxSize = 8192;           //缓存最大值
        private int writeTimeout = 5000;            //异步写超时时设置
        /// <summary>
        /// Becomes the socket ReceiveTimeout. A Receive that times out goes through the same catch
        /// as a dropped link, so with 5000 ms an idle peer triggers a reconnect after about 5 s.
        /// </summary>
        private int readTimeout = 5000;             //异步读超时时设置
        /// <summary>
        /// Set by the receive thread itself on entry and cleared when it exits. Open checks it to
        /// avoid starting a second loop.
        /// </summary>
        private bool isReceiveThreadRunning;        //接收线程是否在运行
        private Socket socket;                      //网络端口对象
        private EndPoint endPoint;                  //TCP 连接或 UDP 绑定的端点
        
        //设置端口是否关闭
        private bool bExitReceviceThread = false;
        
        //新数据到达事件
        private DataReceiveEventHandler dataReceived;
        
        /// <summary>
        /// Host and port are kept as text and only parsed in OpenSocket. A bad value makes each
        /// attempt fail and retry every second rather than throw here.
        /// </summary>
        private string host = string.Empty;
        private string port = string.Empty;    //端口号

        private string configPath;

        public NetWorkType ConnectType
        {
            get { return connectType; }
            set { connectType = value; }
        }

        public event DataReceiveEventHandler DataReceived 
        {
            add
            {
                dataReceived += value;
            }
            remove
            {
                dataReceived -= value;
            }
        }

        public string DeviceSetting
        {
            get { return host + "," + port; }
            set
            {
                string[] temp = value.Split(',');
                host = temp[0];
                port = temp[1];
            }
        }

        public int SetBufferSize
        {
            get { return bufferMaxSize; }
            set { bufferMaxSize = value; }
        }

        /// <summary>
        /// 无用，为了公开接口统一而设计
        /// </summary>
        public string NewLine
        {
            // Always returns CRLF and ignores assignments. WriteLine appends this.
            get { return "\r\n"; }
            set { ;}
        }

        /// <summary>
        /// 写
        /// </summary>
        public int WriteTimeout
        {
            get { return writeTimeout; }
            set { writeTimeout = value; }
        }

        /// <summary>
        /// 读
        /// </summary>
        public int ReadTimeout
        {
            get { return readTimeout; }
            set { readTimeout = value; }
        }

        public bool IsOpen
        {
            get {return isOpen;}
        }

        /// <summary>
        /// 端口配置文件路径
        /// </summary>
        public string ConfigPath
        {
            get { return configPath; }
            set { configPath = value; }
        }

        /// <summary>
        /// 建立Socket连接
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            // A true result only means the thread was started. The connection is made later and
            // retried on that thread, so check IsOpen for the link state.
            if (!isReceiveThreadRunning)
            {
                //启动数据接收线程
                Thread revThread = new Thread(OnReceiveData);
                revThread.IsBackground = true;
                //设置退出变量
                bExitReceviceThread = false;
                // The exit flag is reset before Start, so an earlier Close does not stop the new
                // loop at once.
                revThread.Start();
                return true;
            }
            return false;      
        }

        /// <summary>
        /// 关闭已建立的网络连接
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            //设置线程退出
            bExitReceviceThread = true;
            // Does not wait for the thread. Closing the socket makes a pending Receive throw, and
            // the loop then sees the exit flag and leaves.
            CloseSocket();
            return true;
        }

        /// <summary>
        /// 获取缓存中数据字节数
        /// </summary>
        public int BytesToRead
        {
            get 
            {
                int ret;
                try
                {
                    // Reports the length of the unread part of the last received chunk.
                    if (buffer == null) {ret = 0;}
                    else {ret = buffer.Length;}
                }
                catch { ret = 0; }
                return ret;
            }
        }

        /// <summary>
        /// 读取缓存中的字符串
        /// </summary>
        /// <returns></returns>
        public string ReadExisting()
        {
            string temp = string.Empty;
            // Decodes the whole buffer as ASCII and clears it, returning an empty string if
            // nothing is buffered.
            this.Read(ref temp);
            return temp;
        }

        /// <summary>
        /// 从缓存中按数据长度读取数据
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startPos"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public int Read(byte[] buffer, int startPos, int count)
        {
            int ret;
            try
            {
                if (this.buffer != null)
                {
                    // Clamps count to what is buffered. With 10 bytes buffered and count 4, four
                    // bytes are copied and the other 6 stay. With count 20, all 10 are copied and
                    // the buffer is cleared.
                    if (this.buffer.Length < count)
                    { count = this.buffer.Length; }
                    // If the destination is too small this throws before the trimming below, so
                    // the buffer is left intact and 0 is returned.
                    Array.Copy(this.buffer, 0, buffer, startPos, count);
                    ret = count;
                }
                else {ret = 0;}
                //读取缓存后就清除已读的数据，未读的数据留在缓存中
                if (this.buffer != null && this.buffer.Length > count)
                {
                    byte[] rest = new byte[this.buffer.Length - count];
                    Array.Copy(this.buffer, count, rest, 0, rest.Length);
                    this.buffer = rest;
                }
                else
                {
                    this.buffer = null;
                }
            }
            catch { ret = 0; }
            return ret;
        }

        /// <summary>
        /// 向端口中写入给定数组的数据
        /// </summary>
        /// <param name="buffer">数据数组</param>
        /// <param name="startPos">其实位置</param>
        /// <param name="count">数据长度</param>
        public void Write(byte[] buffer, int startPos, int count)
        {
            try
            {
                // All exceptions are swallowed. Before a connection exists the socket is null, so
                // the write is silently dropped.
                socket.Send(buffer, startPos, count, SocketFlags.None);
            }
            catch { }            
        }

        /// <summary>
        /// 从缓存读取全部字符
        /// </summary>
        /// <param name="strRead"></param>
        /// <returns></returns>
        public int Read(ref string strRead)
        {
            int ret;
            try
            {
                if (this.buffer != null)
                {
                    int count = this.buffer.Length;
                    // ASCII decoding turns any byte above 0x7F into '?'.
                    strRead = Encoding.ASCII.GetString(this.buffer, 0, count);
                    this.buffer = null;
                    ret = count;
                }
                else {ret = 0;}
            }
            catch { ret = 0; }
            return ret;
        }

        /// <summary>
        /// 写入字符串
        /// </summary>
        /// <param name="strSend">写入字符串</param>
        public void Write(string strSend)
        {
            try
            {
                socket.Send(Encoding.ASCII.GetBytes(strSend));
            }
            catch { }
        }

        /// <summary>
        /// 写入字符串并换行
        /// </summary>
        /// <param name="strSend">写入的字符串</param>
        public void WriteLine(string strSend)
        {
            this.Write(strSend + this.NewLine);
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        public void Clear()
        {
            // Drops unread data. The next receive fills the buffer again.
            buffer = null;
        }

        /// <summary>
        /// 保存端口配置
        /// </summary>
        /// <param name="path"></param>
        public void SaveConfig(string path)
        {
            
        }

        /// <summary>
        /// 读取端口配置
        /// </summary>
        /// <param name="path"></param>
        public void LoadConfig(string path)
        {

        }

        public void DiscardInBuffer()
        {

        }

        /// <summary>
        /// 接受数据线程
        /// </summary>
        private void OnReceiveData()
        {
            // Announced from inside the thread, so Open sees it only after the thread has begun
            // running.
            isReceiveThreadRunning = true;
            // Each pass tries to connect, receives until an error or the exit flag, then pauses 1
            // s and tries again.
            while (true)
            {
                if (OpenSocket())
                {
                    isOpen = true;
                    while (!bExitReceviceThread)   //若线程未退出，一直接收数据
                    {
                        try
                        {
                            // A fresh array each time means a chunk copied earlier is never
                            // overwritten by the next Receive.
                            byte[] temp = new byte[bufferMaxSize];
                            int revCount = socket.Receive(temp);
                            //TCP对方已正常关闭连接，按断开处理，重新连接
                            if (revCount == 0 && connectType != NetWorkType.UDP)
                            {
                                // On TCP a zero-byte Receive means the peer closed the connection.
                                // Throwing sends this into the catch, which closes the socket and
                                // reconnects. For UDP a zero-length datagram is valid and is just
                                // skipped.
                                throw new SocketException((int)SocketError.Disconnecting);
                            }
                            //读激活事件
                            if (dataReceived != null)
                            {
                                // Data is stored only when a handler is attached. Otherwise
                                // received bytes are discarded and BytesToRead stays unchanged.
                                if (revCount > 0)
                                {
                                    buffer = new byte[revCount];
                                    Array.Copy(temp, buffer, revCount);
                                    // The handler runs on the receive thread, and no further data
                                    // is received until it returns.
                                    dataReceived(this, revCount);
                                }
                            }
                        }
                        catch
                        {
                            //关闭连接
                            CloseSocket();
                            // Pauses before breaking out to reconnect, so a peer that keeps
                            // failing does not cause a tight loop.
                            Thread.Sleep(1000);
                            break;
                        }
                    }
                    isOpen = false;
                }
                else
                {
                    CloseSocket();
                    Thread.Sleep(1000);   //不要经常尝试，间隔久一点，不要浪费资源
                }
                // Checked on both paths, so Close ends the thread whether it was connected or
                // retrying.
                if (bExitReceviceThread)
                {
                    break;
                }
            }
            isReceiveThreadRunning = false;
        }

        /// <summary>
        /// 打开端口
        /// </summary>
        /// <returns></returns>
        private bool OpenSocket()
        {
            IPAddress ipAddr = null;
            try
            {
                // The uppercase check means a host beginning with "tcp" in any case is resolved
                // through DNS using the whole string. Any other host must be an IP literal, and a
                // parse failure returns false.
                if (host.ToUpper().StartsWith("TCP"))
                {
                    IPHostEntry hostAddr = Dns.GetHostEntry(host);
                    if (Array.Exists(hostAddr.AddressList, a => a.AddressFamily == AddressFamily.InterNetwork))    //域名解析出IPv4地址成功
                    {
                        // Uses the first IPv4 address from the lookup. The sockets are created
                        // only for InterNetwork, so IPv6 results are ignored.
                        ipAddr = Array.Find(hostAddr.AddressList, a => a.AddressFamily == AddressFamily.InterNetwork);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    ipAddr = IPAddress.Parse(host);
                }
            }
            catch 
            {
                return false;
            }
            try
            {
                // int.Parse throws on a non-numeric or out-of-range port, which the catch turns
                // into false.
                endPoint = new IPEndPoint(ipAddr, int.Parse(port));
                // For UDP the endpoint is bound as the local address, so the host must be an
                // address of this machine, and no remote peer is connected. For TCP the same
                // endpoint is the server that is connected to.
                if (connectType == NetWorkType.UDP)
                {
                    //创建udp连接socket
                    socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    //设置接收超时时间
                    socket.ReceiveTimeout = readTimeout;
                    socket.SendTimeout = writeTimeout;
                    //设置接受缓存
                    socket.ReceiveBufferSize = bufferMaxSize;
                    //设置发送缓存
                    socket.SendBufferSize = bufferMaxSize;
                    //绑定本地IP
                    socket.Bind(endPoint);
                }
                else
                {
                    //创建tcp连接socket
                    socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    //设置接收超时时间
                    socket.ReceiveTimeout = readTimeout;
                    socket.SendTimeout = writeTimeout;
                    //设置接受缓存
                    socket.ReceiveBufferSize = bufferMaxSize;
                    //设置发送缓存
                    socket.SendBufferSize = bufferMaxSize;

                    //发起与服务端的连接
                    socket.Connect(endPoint);
                }
                return true;
            }
            catch
            {
                return false;
            }            
        }

        /// <summary>
        /// 关闭端口
        /// </summary>
        /// <returns></returns>
        private bool CloseSocket()
        {
            try
            {
                if (socket != null)
                {
                    try
                    {
                        // Shutdown throws on a socket that never connected, such as a bound UDP
                        // socket. That error is ignored so Close still releases the handle.
                        socket.Shutdown(SocketShutdown.Both);
                    }
                    catch
                    {
                    }
                    socket.Close();
                }
                // Cleared on every path, so the next OpenSocket creates a new socket and writes
                // made meanwhile hit a null socket and are dropped.
                socket = null;
                return true;
            }
            catch
            {
                socket = null;
                return false;
            }
        }
    }
}
