/*
 * Contract for one message log entry. It covers the category, event id, timestamp with its
 * validity state and time zone, OID, text, severity type and a property grid of details, plus
 * ApplyResources, which takes a device.
 */
using System;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Utils;
using DevExpress.XtraVerticalGrid;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    public interface IMessageLogEntry
    {
        string Category { get; }

        int EventID { get; }

        DateTime DateTime { get; }

        DateTimeState DateTimeState { get; }

        TimeZoneInfo TimeZoneInfo { get; }

        /// <summary>
        /// The LocalizedName key gives the display caption for Details.
        /// </summary>
        [LocalizedName("Details")]
        PropertyGridProperties Details { get; }

        OID OID { get; }

        string Text { get; }

        MessageLogType Type { get; }

        void ApplyResources(Device device);
    }
}
