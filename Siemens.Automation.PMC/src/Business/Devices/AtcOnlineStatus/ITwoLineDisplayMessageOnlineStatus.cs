/*
 * Reports whether load is transferring at all, from 1 to 2, or from 2 to 1, with a single
 * LoadTransferChanged event and CheckIn and CheckOut members.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus
{
    public interface ITwoLineDisplayMessageOnlineStatus
    {
        event EventHandler LoadTransferChanged;

        bool IsLoadTransferring { get; }
        bool IsLoadTransferring1To2 { get; }
        bool IsLoadTransferring2To1 { get; }

        void CheckIn();
        void CheckOut();
    }
}
