/*
 * Disposable handle whose Do returns a bool; INotificationHandler.RegisterDelay and
 * RegisterDelayDo hand it out.
 */
namespace Siemens.Automation.PMC.Business.Notification
{
    using System;

    public interface IDelayDo : IDisposable
    {
        bool Do();
    }
}
