/*
 * Exposes a controller's operative mode with an OperativeModeChanged event and CheckIn and
 * CheckOut members.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus
{
    public interface IControllerGeneralOnlineStatus
    {
        event EventHandler OperativeModeChanged;

        OperativeMode OperativeMode { get; }

        void CheckIn();

        void CheckOut();
    }
}
