/*
 * Identifies the device a load profile belongs to by order ID, serial number and firmware
 * revision, together with the culture used to read or write it. Instances are built from device IM
 * data, from a CSV id line through Create, or as a flagged null object. Strings are stored with
 * NUL characters removed and surrounding whitespace trimmed. Identity comparison ignores firmware,
 * and the device type is derived from the cleaned order ID.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Utils;
using log4net;

namespace Siemens.Automation.PMC.Business.LoadProfile
{
    #region load profile id
    public class LoadProfileId
    {
        #region Instance Variables
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly string m_OrderID;
        #endregion
        
        #region Properties
        public PmcVersion FirmwareRevision { get; private set; }
        public CultureInfo Culture { get; private set; }
        public bool IsNullObject { get; private set; }
        public TypeId DeviceType { get; private set;}
        public string OrderID
        {
            get { return m_OrderID; }
        }

        private readonly string m_SerialNumber;
        #endregion

        #region Constructors

        /// <summary>
        /// Uses the application's current UI culture for the id.
        /// </summary>
        public LoadProfileId(IMData imData)
            : this(System.Windows.Forms.Application.CurrentCulture, imData.OrderID, imData.SerialNumber, imData.SoftwareRevision)
        {
            Culture = System.Windows.Forms.Application.CurrentCulture;
        }

        // used to create the load profile id in LoadProfileImport
        public static LoadProfileId Create(string languageLine, string[] idLineParts)
        {
            //load profile id is not enough mandatory by norm, so it may not exist
            if (languageLine == null || idLineParts == null || idLineParts.Length < 4) 
            {
                s_Logger.ErrorFormat("Unexpected format (languageLine={0}, idLineParts={1}", languageLine, idLineParts.ToString("|"));
                return null;
            }
            return Create(languageLine, idLineParts[1], idLineParts[2], idLineParts[3]);
        }

        public static LoadProfileId Create(string culture, string orderId, string serialNumber, string firmwareVersion)
        {
            CultureInfo cultureInfo;
            // A culture name that cannot be parsed falls back to the invariant culture instead of
            // failing.
            if (!ReadLoadProfileColumns.TryParseCulture(culture, out cultureInfo))
            {
                cultureInfo = CultureInfo.InvariantCulture;
            }
            var pmcVersion = PmcVersion.Invalid;
            // Only IndexOutOfRangeException from parsing is caught. In that case the revision
            // stays PmcVersion.Invalid and the id is still created.
            try
            {
                pmcVersion = PmcVersion.Parse(CleanString(firmwareVersion));
            }
            catch (IndexOutOfRangeException)
            {
                s_Logger.ErrorFormat("Cannot parse PMCVersion");
                s_Logger.ErrorFormat("firmwareVersion={0}", firmwareVersion);
            }
            return new LoadProfileId(cultureInfo, orderId, serialNumber, pmcVersion);
        }

        public LoadProfileId(CultureInfo info, string orderId, string serialNumber, PmcVersion firmwareVersion)
        {
            Culture = info;
            m_OrderID = CleanString(orderId);
            m_SerialNumber = CleanString(serialNumber);
            FirmwareRevision = firmwareVersion;
            // Computed once from the cleaned order ID and used by HasSameDeviceType.
            DeviceType = TypeId.FromMlfb(m_OrderID);
        }

        public static LoadProfileId CreateNullObject()
        {
            // Built from a default IMData and flagged. LoadProfileImporter.LoadProfileData returns
            // false for such ids.
            return new LoadProfileId(new IMData()) { IsNullObject = true };
        }


        #endregion

        #region Public methods

        public bool HasSameId(LoadProfileId other)
        {
            // Compares only order ID and serial number, in that order, through GetIdData.
            return GetIdData().SequenceEqual(other.GetIdData());
        }

        public bool HasSameDeviceType(IProjectItemHandle other)
        {
            // An empty order ID is accepted only for a PAC4200 device. An order ID that maps to no
            // type, or to 3VA, matches only a 3VA device. Otherwise the types must be equal.
            if (CleanString(m_OrderID) == String.Empty)
            {
                return other.TypeId == TypeId.PAC4200;
            }

            if ((DeviceType == TypeId.Empty) || (DeviceType == TypeId.Sentron3VA))
            {
                return other.TypeId == TypeId.Sentron3VA;
            }

            return other.TypeId == DeviceType;
        }

        public IEnumerable<string> GetData()
        {
            yield return m_OrderID;
            yield return m_SerialNumber;
            // A firmware revision whose short form is V000 is written as an empty cell.
            yield return FirmwareRevision.SalesVersionShortString != "V000" ? CleanString(FirmwareRevision.SalesVersionString) : String.Empty;
        }

        public IEnumerable<string> GetIdData()
        {
             //ignore firmware in comparison, because load profile id may comes as testdata and the firmware is not set!
            yield return m_OrderID;
            yield return m_SerialNumber;
        }
        #endregion

        #region Private Methods

        private static string CleanString(string stringValue)
        {
            // Null becomes an empty string, so callers never see null order or serial values.
            return stringValue == null ? String.Empty : stringValue.Replace("\0", String.Empty).Trim();
        }
        #endregion

    }
    #endregion
}
