/*
 * Commands run through ExecuteAsync and report their outcome through Status. The internal variant
 * adds ResponseData for commands that return a body.
 */
using Siemens.Automation.PMC.UdcClient.Status;
using System.Threading.Tasks;

namespace Siemens.Automation.PMC.UdcClient.Commands
{
    internal interface ICommandWithResponseData<TResponseData> : ICommand
    {
        TResponseData ResponseData { get; }
    }

    public interface ICommand
    {
        ExecutableStatus Status { get; }

        Task ExecuteAsync();
    }
}
