/*
 * Aggregates the online state of a two-line unit: an online flag with its change event, the
 * controller's general status, two line breakers and the display message status, plus its own
 * CheckIn and CheckOut.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus
{
    public interface ITwoLineAtcOnlineStatus
    {
        event EventHandler IsOnlineChanged;

        bool IsOnline { get; }
        IControllerGeneralOnlineStatus ControllerGeneral { get; }
        ILineBreakerOnlineStatus LineBreaker1 { get; }
        ILineBreakerOnlineStatus LineBreaker2 { get; }
        ITwoLineDisplayMessageOnlineStatus DisplayMessage { get; }

        void CheckIn();
        void CheckOut();
    }
}
