/*
 * A channel request: it runs through Process and exposes success and user-stop flags plus its
 * channel id.
 */
namespace Siemens.Automation.PMC.Business.Communication
{
    public interface IRequest
    {
        bool ActionSucceed { get; }
        bool ActionStoppedByUser { get; }
        string ChannelId { get; set; }

        bool Process();
    }
}
