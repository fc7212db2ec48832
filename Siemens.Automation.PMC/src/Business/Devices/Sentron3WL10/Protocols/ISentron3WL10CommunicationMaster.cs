/*
 * Extends the common communication master with login, logout and abort calls. Each call takes an
 * address and reports its outcome as a CallStateEnum.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Protocols
{
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Protocols.Modbus;

    interface ISentron3WL10CommunicationMaster : ICommunicationMaster
    {
        CallStateEnum Login(IAddress loginAddress);

        CallStateEnum Logout(IAddress logoutAddress);

        CallStateEnum Abort(IAddress logoutAddress);
    }
}
