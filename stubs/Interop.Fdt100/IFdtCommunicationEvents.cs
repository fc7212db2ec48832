// Stands in for Interop.Fdt100.IFdtCommunicationEvents (COM interop: the callbacks an FDT communication server answers on).
namespace Interop.Fdt100
{
    public interface IFdtCommunicationEvents
    {
        void OnAbort(string communicationReference);

        void OnConnectResponse(string invokeId, string response);

        void OnDisconnectResponse(string invokeId, string response);

        void OnTransactionResponse(string invokeId, string response);
    }
}
