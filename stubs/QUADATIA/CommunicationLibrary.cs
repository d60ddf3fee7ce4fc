// Stand-in for the maker's QUADATIA.CommunicationLibrary: the link interface that SocketStreamEx
// implements and ReceiveEx/Command call, its data-received delegate and the network kind.
namespace QUADATIA.CommunicationLibrary
{
    public delegate void DataReceiveEventHandler(ICommunication sender, int count);

    public enum NetWorkType
    {
        TCP,
        UDP
    }

    public interface ICommunication
    {
        bool Open();
        bool Close();
        bool IsOpen { get; }
        string NewLine { get; set; }
        int WriteTimeout { get; set; }
        int ReadTimeout { get; set; }
        string DeviceSetting { get; set; }
        event DataReceiveEventHandler DataReceived;
        int BytesToRead { get; }
        int Read(byte[] buffer, int offset, int count);
        void DiscardInBuffer();
        void Write(byte[] buffer, int offset, int count);
        void WriteLine(string text);
    }
}
