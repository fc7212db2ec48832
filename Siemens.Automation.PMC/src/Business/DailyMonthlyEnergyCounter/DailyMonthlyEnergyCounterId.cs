/*
 * Identifies the device a counter file belongs to by order id, serial number and firmware
 * revision, together with a culture. Instances are built from device IM data, or from the cells of
 * a parsed id line through the Create overloads. Create falls back to the invariant culture when
 * the culture name cannot be parsed, and to an invalid version when the firmware cannot. All text
 * passes through CleanString, and the device type is derived from the cleaned order id. GetData
 * and GetIdData yield the stored values back in column order.
 */
using log4net;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter
{
    /// <summary>
    /// Dailys monthly energy counter identificator
    /// 
    /// Value pattern: LanguageLine;#;OrderId;SerialNumber;Firmware;
    /// </summary>
    public class DailyMonthlyEnergyCounterId
    {
        /// <summary>
        /// An id line needs at least four cells; cells 1 to 3 hold order id, serial number and
        /// firmware, and cell 0 is not read here.
        /// </summary>
        private const int C_ID_CONFIG_MIN_COLUMNS = 4;
        private const int C_ID_LINE_INDEX_ORDER_ID = 1;
        private const int C_ID_LINE_INDEX_SERIALNUMBER = 2;
        private const int C_ID_LINE_INDEX_FIRMWARE = 3;

        private readonly string m_OrderID;
        private readonly string m_SerialNumber;

        // The firmware revision of the device.
        public PmcVersion FirmwareRevision { get; private set; }
        public CultureInfo Culture { get; private set; }

        // Indicates whether this id is a null object.
        public bool IsNullObject { get; private set; }

        public TypeId DeviceType { get; private set; }

        public string OrderID
        {
            get { return m_OrderID; }
        }

        #region Constructors

        /// <summary>
        /// Takes its culture from the application; the chained constructor already stores it, so
        /// the assignment below sets the same value again.
        /// </summary>
        public DailyMonthlyEnergyCounterId(IMData imData)
            : this(Application.CurrentCulture, imData.OrderID, imData.SerialNumber, imData.SoftwareRevision)
        {
            Culture = Application.CurrentCulture;
        }

        /// <summary>
        /// Parses the id from a string within a DailyMonthlyEnergyCounter file
        /// </summary>
        /// <param name="languageLine">line with language setting</param>
        /// <param name="idLineParts">line that contains the id</param>
        /// <returns>an instance of the configuration</returns>
        public static DailyMonthlyEnergyCounterId Create(string languageLine, string[] idLineParts)
        {
            // A missing input or fewer than four cells is logged and gives null instead of an id,
            // so callers must check the result.
            if (languageLine == null || idLineParts == null || idLineParts.Length < C_ID_CONFIG_MIN_COLUMNS)
            {
                s_Logger.ErrorFormat("Unexpected format (languageLine={0}, idLineParts={1}", languageLine, idLineParts.ToString("|"));
                return null;
            }

            return Create(languageLine, idLineParts[C_ID_LINE_INDEX_ORDER_ID], idLineParts[C_ID_LINE_INDEX_SERIALNUMBER], idLineParts[C_ID_LINE_INDEX_FIRMWARE]);
        }

        public static DailyMonthlyEnergyCounterId Create(string culture, string orderId, string serialNumber, string firmwareVersion)
        {
            CultureInfo cultureInfo;
            // An unknown culture name does not fail the call; the id then carries the invariant
            // culture.
            if (!ReadDailyMonthlyEnergyCounterColumns.TryParseCulture(culture, out cultureInfo))
            {
                cultureInfo = CultureInfo.InvariantCulture;
            }

            PmcVersion firmware = PmcVersion.Invalid;
            // Only IndexOutOfRangeException from PmcVersion.Parse is caught; the version then
            // stays PmcVersion.Invalid and the id is still created.
            try
            {
                firmware = PmcVersion.Parse(CleanString(firmwareVersion));
            }
            catch (IndexOutOfRangeException)
            {
                s_Logger.ErrorFormat("Cannot parse PMCVersion");
                s_Logger.ErrorFormat("firmwareVersion={0}", firmwareVersion);
            }

            return new DailyMonthlyEnergyCounterId(cultureInfo, orderId, serialNumber, firmware);
        }

        #endregion

        public DailyMonthlyEnergyCounterId(CultureInfo info, string orderId, string serialNumber, PmcVersion firmwareVersion)
        {
            Culture = info;
            m_OrderID = CleanString(orderId);
            m_SerialNumber = CleanString(serialNumber);
            FirmwareRevision = firmwareVersion;

            // The device type is derived from the order id after NUL characters and surrounding
            // spaces have been removed.
            DeviceType = TypeId.FromMlfb(m_OrderID);
        }
        #region Public Methodes

        public IEnumerable<string> GetData()
        {
            yield return m_OrderID;
            yield return m_SerialNumber;
            // A version whose short string is "V000" is written as an empty cell instead of its
            // full text.
            yield return (FirmwareRevision.SalesVersionShortString != "V000") ? CleanString(FirmwareRevision.SalesVersionString) : string.Empty;
        }

        /// <summary>
        /// Same as GetData but without the firmware cell.
        /// </summary>
        public IEnumerable<string> GetIdData()
        {
            yield return m_OrderID;
            yield return m_SerialNumber;
        }

        #endregion


        #region Logger

        private static readonly ILog s_Logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Helper Methods

        /// <summary>
        /// Returns an empty string for null; otherwise removes every NUL character and then trims,
        /// so "AB12\0\0 " becomes "AB12".
        /// </summary>
        private static string CleanString(string stringValue)
        {
            if (stringValue == null)
            {
                return string.Empty;
            }
            else
            {
                return stringValue.Replace("\0", string.Empty).Trim();
            }
        }

        #endregion
    }



  
}
