/*
 * A WCF contract through which another process reads an application's project path and state,
 * notifies its user, brings it forward and hands it a Tpf.
 */
using System.ServiceModel;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Ipc
{
    [ServiceContract]
    public interface ITpfHandler
    {
        [OperationContract]
        string GetProjectPath();

        [OperationContract]
        bool IsBusy();

        [OperationContract]
        bool IsReadOnly();

        [OperationContract]
        void InformUser();

        /// <summary>
        /// One-way, so the caller gets no reply and does not wait while the Tpf is handled.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ParseTpf(Tpf tpf);

        [OperationContract]
        void SetToForegound();
    }
}
