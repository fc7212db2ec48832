// Stands in for Interop.Fdt100.IFdtCommunication (COM interop of an FDT communication server, created by ProgID).
namespace Interop.Fdt100
{
    public interface IFdtCommunication
    {
        bool ConnectRequest(IFdtCommunicationEvents callback, string invokeId, string protocolId, string deviceParameter);

        bool DisconnectRequest(string invokeId, string xmlData);

        bool TransactionRequest(string invokeId, string xmlData);
    }
}
