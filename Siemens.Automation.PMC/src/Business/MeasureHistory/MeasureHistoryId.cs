/*
 * Identifies the device a measurement history belongs to by culture, cleaned order ID and serial
 * number, firmware revision, and a device type derived from the order ID. It is built from a
 * device's identification data or from text through Create. Create parses the culture and firmware
 * strings with fallbacks instead of failing. GetData and GetIdData emit the identity fields in a
 * fixed order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    public class MeasureHistoryId
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly string m_OrderID;
        private readonly string m_SerialNumber;
        public PmcVersion FirmwareRevision { get; private set; }
        public CultureInfo Culture { get; private set; }

        public bool IsNullObject { get; private set; }

        public TypeId DeviceType { get; private set; }

        public MeasureHistoryId(IMData imData)
            : this(System.Windows.Forms.Application.CurrentCulture, imData.OrderID, imData.SerialNumber, imData.SoftwareRevision)
        {
            Culture = System.Windows.Forms.Application.CurrentCulture;
        }

        public static MeasureHistoryId Create(string languageLine, string[] idLineParts)
        {
            // The id line must hold at least 20 parts, although only indexes 1 to 3 (order ID,
            // serial number, firmware) are read; shorter or null input is logged and yields null.
            if (languageLine == null || idLineParts == null || idLineParts.Length < 20)
            {
                s_Logger.ErrorFormat("Unexpected format (languageLine={0}, idLineParts={1}", 
                    languageLine, idLineParts.ToString("|", null));
                return null;
            }

            return Create(languageLine, idLineParts[1], idLineParts[2], idLineParts[3]);
        }

        public static MeasureHistoryId Create(string culture, string orderId, string serialNumber, string firmwareVersion)
        {
            CultureInfo parsedCulture;
            // An unparseable culture string falls back to the invariant culture rather than
            // aborting creation.
            if (!ReadMeasureHistoryColumns.TryParseCulture(culture, out parsedCulture))
            {
                parsedCulture = CultureInfo.InvariantCulture;
            }

            var parsedFirmwareRevision = PmcVersion.Invalid;
            // Only IndexOutOfRangeException from parsing is caught, which leaves the revision at
            // PmcVersion.Invalid; any other exception propagates to the caller.
            try
            {
                parsedFirmwareRevision = PmcVersion.Parse(CleanString(firmwareVersion));
            }
            catch (IndexOutOfRangeException)
            {
                s_Logger.ErrorFormat("Cannot parse PMCVersion");
                s_Logger.ErrorFormat("firmwareVersion={0}", firmwareVersion);
            }

            return new MeasureHistoryId(parsedCulture, orderId, serialNumber, parsedFirmwareRevision);
        }
        public MeasureHistoryId(CultureInfo info, string orderId, string serialNumber, PmcVersion firmwareVersion)
        {
            Culture = info;
            m_OrderID = CleanString(orderId);
            m_SerialNumber = CleanString(serialNumber);
            FirmwareRevision = firmwareVersion;
            // The device type comes from the already cleaned order ID, so NUL padding and
            // surrounding whitespace do not affect it.
            DeviceType = TypeId.FromMlfb(m_OrderID);
        }

        public IEnumerable<string> GetData()
        {
            yield return m_OrderID;
            yield return m_SerialNumber;
            // A revision whose short sales string is "V000" is emitted as an empty string; any
            // other revision gives its cleaned full sales string.
            yield return FirmwareRevision.SalesVersionShortString == "V000" 
                ? string.Empty 
                : CleanString(FirmwareRevision.SalesVersionString);
        }

        public IEnumerable<string> GetIdData()
        {
            yield return m_OrderID;
            yield return m_SerialNumber;
        }

        private static string CleanString(string stringValue)
        {
            // Null becomes an empty string; otherwise every NUL character is removed before
            // trimming, so "ab" followed by two NUL characters and a space yields "ab".
            return stringValue == null ? 
                string.Empty : 
                stringValue.Replace("\0", string.Empty).Trim();
        }
    }
}
