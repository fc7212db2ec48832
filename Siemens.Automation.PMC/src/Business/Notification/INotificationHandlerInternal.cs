/*
 * Internal interface with a single FireRecords call.
 */
namespace Siemens.Automation.PMC.Business.Notification
{
    internal interface INotificationHandlerInternal
    {
        void FireRecords();
    }
}
