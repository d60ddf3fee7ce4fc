using System.Net;

namespace TelveVik.DataSturct
{
    public class TransmitParas
    {
        public string markStr1;
        public string markStr2;
        public string markStr3;
        public int localPort;
        public IPAddress remoteIPAdress;
        public int remotePort;
        public bool IsUseUdp;
        public TransmitParas()
        {
            markStr1 = "";
            markStr2 = "";
            markStr3 = "";
            // Remote address defaults to the loopback host; ports stay 0 and UDP stays off until
            // set.
            remoteIPAdress = IPAddress.Parse("127.0.0.1");
        }
    }
}
