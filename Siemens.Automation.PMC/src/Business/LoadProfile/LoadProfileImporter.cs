/*
 * Opens a load profile CSV file for a device and prepares it for import. The constructor checks,
 * in order, that the file opens, that it has a load profile id, and that the id matches the
 * device's type, and it records the first failure in State. State keeps its zero value, Valid,
 * only when every check passes; in that case an empty LoadProfiles is created. LoadProfileData
 * must be called afterwards to parse the rows into that collection. Devices of type PAC2200 are
 * treated as energy profiles and all others as power profiles.
 */
using System;
using System.Linq;
using System.Reflection;
using Siemens.Automation.PMC.Business.CsvExportImport;
using Siemens.Automation.PMC.Business.CsvExportImport.CsvImport;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.VersionedLanguagePacks;
using log4net;

namespace Siemens.Automation.PMC.Business.LoadProfile
{
    internal class LoadProfileImporter
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Stays set even when the constructor fails, so LoadProfileData also checks LoadProfiles
        /// before using it.
        /// </summary>
        private readonly string m_FilePath;

        private readonly VersionedLanguagePack m_VersionedLanguagePack;

        public LoadProfiles LoadProfiles { get; private set; }

        private readonly LoadProfileReader m_LoadProfileReader;

        private readonly Device m_Device;

        public uint LastOID
        {
            get { return m_LoadProfileReader.LastOid; }
        }

        public string Separator { get; private set; }

        public enum ImporterState
        {
            Valid,
            FileCannotBeOpened,
            NotValidLoadProfileFile,
            FileContainsAnotherDeviceType,
        }
        
        public ImporterState State { get; private set; }

        public LoadProfileFormatVersion FormatVersion
        {
            get { return m_LoadProfileReader.FormatVersion; }
        }

        /// <summary>
        /// Returns early on each failure. After an early return, LoadProfiles and the language pack
        /// stay null, and the reader may be null as well.
        /// </summary>
        public LoadProfileImporter(string filePath, Device device)
        {
            m_FilePath = filePath;
            m_Device = device;

            try
            {
                if (!CsvStreamReader.CanBeOpened(filePath))
                {
                    FeedbackHandler.Trace(() => String.Format(Resource.WaveformFileIsOpenToWriteError_CAT_MESSAGE, filePath));
                    State = ImporterState.FileCannotBeOpened;
                    return;
                }
                var csvTableImporter = CsvTableImporter.Create(filePath, new CsvReaderFactory());
                if (csvTableImporter == null)
                {
                    State = ImporterState.FileCannotBeOpened;
                    return;
                }
                // Keeps the detected separator so a later export can reuse it.
                Separator = csvTableImporter.StreamReader.Separator;

                m_LoadProfileReader = new LoadProfileReader(csvTableImporter, m_Device.Handle.TypeId == TypeId.PAC2200 ? LoadProfileType.LoadProfileEnergy : LoadProfileType.LoadProfilePower);
                // A null id means the reader found no usable id line.
                if (m_LoadProfileReader.LoadProfileId == null)
                {
                    // file is no valid load profile
                    State = ImporterState.NotValidLoadProfileFile;
                    return;
                }
                if (!m_LoadProfileReader.LoadProfileId.HasSameDeviceType(m_Device.Handle))
                {
                    // Wrong profile type found in csv-file
                    State = ImporterState.FileContainsAnotherDeviceType;
                    return;
                }
                // Picks the language pack for the culture named in the file's id line, so
                // localized cell texts can be parsed.
                m_VersionedLanguagePack = VersionedLanguagePackFactory.Create(VersionedLanguagePackFactory.Name.LoadProfile, "", m_LoadProfileReader.LoadProfileId.Culture);
                if (m_Device.Handle.TypeId == TypeId.PAC2200)
                {
                    LoadProfiles = new LoadProfiles(m_LoadProfileReader.LoadProfileId, LoadProfileSourceType.Csv, LoadProfileType.LoadProfileEnergy);
                }
                else
                {
                    LoadProfiles = new LoadProfiles(m_LoadProfileReader.LoadProfileId, LoadProfileSourceType.Csv, LoadProfileType.LoadProfilePower);
                }
            }
            catch(System.IO.IOException e)
            {
                s_Logger.ErrorFormat("LoadProfileImporter: could not open file {0}, exception: {1}", filePath, e);
                State = ImporterState.FileCannotBeOpened;
                FeedbackHandler.Trace(() => Resource.LoadProfileErrorLoadingTraceMessage_CAT_MESSAGE, () => TraceMessageType.Error);
            }
        }

        #region Public methods

        /// <summary>
        /// fills in all the data from a loadProfile file to the load profile data structure
        /// </summary>
        public bool LoadProfileData()
        {
            // Returns false when the constructor did not reach its last step, or when the id is a
            // null object.
            if (m_FilePath == null || LoadProfiles == null || LoadProfiles.LoadProfileId == null || LoadProfiles.LoadProfileId.IsNullObject)
            {
                return false;
            }

            try
            {
                var timeZoneInfo = ReadTimeZoneInfo();

                // Sizes the still-empty collection to the number of data rows.
                LoadProfiles.Reserve(m_LoadProfileReader.Data.Count);
                // Count runs the Add calls as a side effect, once per row, and counts the rows
                // that failed to parse. Rows whose Oid already exists still count as successful,
                // even though LoadProfiles skips them.
                var cntFailed = m_LoadProfileReader.Data.Count(t => !LoadProfiles.Add(t, m_LoadProfileReader.FormatVersion, m_VersionedLanguagePack, timeZoneInfo, m_Device.Handle.TypeId == TypeId.PAC2200 ? LoadProfileType.LoadProfileEnergy : LoadProfileType.LoadProfilePower));
                if (cntFailed > 0)
                {
                    s_Logger.ErrorFormat("LoadProfileData IMPORT: {0} lines could not be parsed", cntFailed);
                    return true; //even when some lines could not be imported the importer should continue to work with the rest lines
                }
            }
            catch (Exception)
            {
                ShowErrorMessage(m_FilePath);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Takes the device's TimeZone property as an offset in minutes. It is read from the device
        /// first and falls back to the stored parameter value if the read fails. Example: 90
        /// becomes TimeSpan(1, 30, 0), and -90 becomes (-1, -30, 0), because integer division and
        /// remainder keep the sign. Without the property, the local zone is used.
        /// </summary>
        private TimeZoneInfo ReadTimeZoneInfo()
        {
            var tzDailProperty = m_Device.ParameterSetProperties.Get<IDeviceProperty>("TimeZone");
            if (tzDailProperty != null)
            {
                var tzWire = ReadValue(m_Device, tzDailProperty);

                int realValue = tzWire != null ? TransportValueConverter.TransportValueToInt32(tzWire) : tzDailProperty.Value.ToInt();
                return CustomTimeZones.GetCustomTimeZoneInfo(new TimeSpan(realValue / 60, realValue % 60, 0));
            }
            return TimeZoneInfo.Local;
        }

        public LoadProfileId GetLoadProfileId()
        {
            if (LoadProfiles == null)
            {
                return null;
            }
            return LoadProfiles.LoadProfileId;
        }

        #endregion

        #region Private methods

        private static void ShowErrorMessage(string filePath)
        {
            FeedbackHandler.Show(String.Format(Resource.ErrorMsgCanNotReadFile_CAT_MESSAGE, filePath), Resource.LoadProfileErrorMsgCanNotReadFileDetails_CAT_MESSAGE, PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
            FeedbackHandler.Trace(() => Resource.LoadProfileErrorLoadingTraceMessage_CAT_MESSAGE, () => TraceMessageType.Error);
        }

        /// <summary>
        /// Runs the ReadSingleDeviceProperty command quietly and without device validation. The
        /// lambda captures the action's result object, whose Content is read only after the command
        /// reports success. On failure it returns null.
        /// </summary>
        private ushort[] ReadValue(Device device, IDeviceProperty address)
        {
            IResult readResult = null;

            device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["ReadSingleDeviceProperty"],
                                                                       action =>
                                                                       {
                                                                           action.IsQuiet = true;
                                                                           action.ValidateDevice = false;
                                                                           ((IReadSingleDeviceProperty)action).DeviceProperty = address;
                                                                           readResult = ((IReadSingleDeviceProperty)action).Result;
                                                                       });
            if (!device.CmdDeviceActionSucceed)
            {
                // we could not read the value - return null
                return null;
            }

            return readResult.Content;
        }

        #endregion
    }
}
