/*
 * Four states with uint values 0 to 3; NoResponse, being 0, is also the default value of the type.
 */
using Siemens.Automation.PMC.Driver.PAC4200;

//-----------------------------------------------------------------------------
namespace Siemens.Automation.PMC.Driver.PAC4200.Configuration // namespace unchanged for reasons of compatibility
{
    public enum IPlessStateEnum : uint
    {
        NoResponse = 0,
        ResponseOK,
        UnexpectedResponse,
        SocketError
    }
}
