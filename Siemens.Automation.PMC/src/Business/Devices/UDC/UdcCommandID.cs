/*
 * Command identifiers held as strings. Connect, disconnect and jobs are words, and every other
 * identifier is a numeric code stored as text.
 */
namespace Siemens.Automation.PMC.Business.Devices.UDC
{
    public static class UdcCommandID
    {
        /// <summary>
        /// Word identifiers sit beside numeric ones, so compare identifiers as strings; parsing
        /// "connect" as a number would fail.
        /// </summary>
        public const string Connect = "connect";
        public const string Disconnect = "disconnect";
        public const string ChangeConnection = "2001";
        public const string Reboot = "2003";
        public const string ImportProject = "2004";
        public const string ExportProject = "2005";
        public const string ResetDevice = "2023";
        public const string SetBlinking = "2026";
        /// <summary>
        /// DateTimeSetting, "2002", appears out of numeric order, so the list is not sorted by
        /// code.
        /// </summary>
        public const string DateTimeSetting   = "2002";
        /// <summary>
        /// From here on, the stop and start codes equal the ServiceStateEnum values written as
        /// text; for example, IdentificationStop is 2009 there and "2009" here.
        /// </summary>
        public const string IdentificationStop = "2009";
        public const string IdentificationStart = "2010";
        public const string DeviceMonitoringStop = "2011";
        public const string DeviceMonitoringStart = "2012";
        public const string GatewayStop = "2013";
        public const string GatewayStart = "2014";
        public const string MindsphereStop = "2018";
        public const string MindsphereStart = "2019";
        public const string ArchiveStop = "2021";
        public const string ArchiveStart = "2022";
        public const string StopMQTTService = "2032";
        public const string StartMQTTService = "2033";
        public const string Jobs = "jobs";
    }
}
