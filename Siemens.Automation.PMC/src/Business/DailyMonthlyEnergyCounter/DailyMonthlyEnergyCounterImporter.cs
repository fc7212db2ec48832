/*
 * Loads a CSV file of daily and monthly energy counters for one device and reports the outcome
 * through State. The constructor does all the work. It checks that the file can be opened, reads
 * the first two rows, and decides between this tool's own format and a foreign energy export. It
 * then builds a DailyMonthlyEnergyCounterReader to parse the rows. After construction, callers
 * read State, DailyMonthlyEnergyCounters, Separator and nbOfDays; an IOException anywhere in the
 * constructor ends in FileCannotBeOpened.
 */
using Siemens.Automation.PMC.Business.CsvExportImport;
using Siemens.Automation.PMC.Business.CsvExportImport.CsvImport;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Utils;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using log4net;

namespace Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter
{
    /// <summary>
    /// Decides whether a CSV is this tool's own format or a detailed foreign energy export, and
    /// loads it. The outcome is reported through State.
    /// </summary>
    internal class DailyMonthlyEnergyCounterImporter
    {
        /// <summary>
        /// Used only by DailyMonthlyEnergyCounterData, which treats a null path as no data.
        /// </summary>
        private readonly string m_FilePath;
        private readonly DailyMonthlyEnergyCounterReader m_DailyMonthlyEnergyCounterReader;
        private readonly Siemens.Automation.PMC.Business.Devices.Device m_Device;

        #region properties

        public DailyMonthlyEnergyCounters DailyMonthlyEnergyCounters { get; private set; }

        public string Separator { get; private set; }

        /// <summary>
        /// Valid is the first member, so it is the default value of State. The own-format success
        /// path never assigns State and leaves it at Valid.
        /// </summary>
        public enum ImporterState
        {
            Valid,
            ValidEnergyFile,
            FileCannotBeOpened,
            NotValidDailyMonthlyEnergyCounterFile,
            FileContainsAnotherDeviceType,
            FileExportNotPossible,
        }

        public ImporterState State { get; private set; }

        /// <summary>
        /// Set only on the detailed foreign-file path; every other outcome leaves it at 0.
        /// </summary>
        public int nbOfDays { get; private set; }
        #endregion

        #region contructors and related methodes

        /// <summary>Initializes a new instance of the <see cref="DailyMonthlyEnergyCounterImporter"/> class.</summary>
        /// <param name="filePath">FileSystemPath to CSV File containing DailyMonthlyEnergyCouterData.</param>
        /// <param name="device">Device category.</param>
        public DailyMonthlyEnergyCounterImporter(string filePath, Siemens.Automation.PMC.Business.Devices.Device device)
        {
            m_FilePath = filePath;
            m_Device = device;

            try
            {
                // Checked before any parsing, so a file locked by another writer ends here with
                // FileCannotBeOpened and nothing else is set.
                if (!CsvStreamReader.CanBeOpened(filePath))
                {
                    FeedbackHandler.Trace(() => string.Format(Siemens.Automation.PMC.Properties.Resource.WaveformFileIsOpenToWriteError_CAT_MESSAGE, filePath));
                    State = ImporterState.FileCannotBeOpened;
                    return;
                }

                // A null importer is treated the same as a file that cannot be opened.
                var csvTableImporter = CsvTableImporter.Create(filePath, new CsvReaderFactory());
                if (csvTableImporter == null)
                {
                    State = ImporterState.FileCannotBeOpened;
                    return;
                }
                // The second row is used only by the four-column foreign-file test.
                var line = csvTableImporter.GetRow(0);
                var row = csvTableImporter.GetRow(1);

              
                
                // The second cell of the first row must equal the device name for the file to
                // count as this tool's own format. Otherwise only a PAC4200 device tries the
                // foreign formats.
                if (line.Length < 2 || line[1] != m_Device.Name)
                {
                    if (m_Device.Name == TypeId.PAC4200.ToString())
                    {
                        // Starts as the invariant culture; IsEnergyCounterFile overwrites it
                        // through its out parameter.
                        CultureInfo energyFileCultureInfo = new CultureInfo("");
                        bool isDetail = false;
                        if (IsEnergyCounterFile(line,row,out isDetail,out energyFileCultureInfo))
                        {
                            if (isDetail)
                            {
                                // Separator is recorded only on paths that go on to load data.
                                Separator = csvTableImporter.StreamReader.Separator;
                                m_DailyMonthlyEnergyCounterReader = new DailyMonthlyEnergyCounterReader(csvTableImporter,energyFileCultureInfo);
                                if (m_DailyMonthlyEnergyCounterReader.impDataCollection == null)
                                {
                                    State = ImporterState.NotValidDailyMonthlyEnergyCounterFile;
                                    return;
                                }
                                // One row is counted as the header, so a file with 31 rows gives
                                // 30 days.
                                nbOfDays = csvTableImporter.RowCount - 1;
                                DailyMonthlyEnergyCounters = m_DailyMonthlyEnergyCounterReader.impDataCollection;
                                State = ImporterState.ValidEnergyFile;
                                return;
                            }
                            else
                            {
                                // A four-column energy file is recognised but cannot be imported.
                                State = ImporterState.FileExportNotPossible;
                                return;
                            }
                        }
                        State = ImporterState.NotValidDailyMonthlyEnergyCounterFile;
                        return;
                    }
                    // A device other than PAC4200 whose name does not match the file is rejected
                    // without trying the foreign formats.
                    State = ImporterState.FileContainsAnotherDeviceType;
                    return;
                }
                Separator = csvTableImporter.StreamReader.Separator;
                m_DailyMonthlyEnergyCounterReader = new DailyMonthlyEnergyCounterReader(csvTableImporter);
                // The one-argument reader returns early and leaves impDataCollection null when the
                // file's header version differs from the expected format version. That outcome
                // maps to NotValidDailyMonthlyEnergyCounterFile.
                if (m_DailyMonthlyEnergyCounterReader.impDataCollection == null)
                {
                    State = ImporterState.NotValidDailyMonthlyEnergyCounterFile;
                    return;
                }
                // State is not assigned here, so it keeps its default of Valid.
                DailyMonthlyEnergyCounters = m_DailyMonthlyEnergyCounterReader.impDataCollection;
            }
            catch (IOException ex)
            {
                // Only IOException is caught; any other exception from the reader, such as a
                // failed date parse, leaves the constructor.
                s_Logger.ErrorFormat("DailyMonthlyEnergyCounterImporter: could not open file {0}, exception: {1}", filePath, ex);
                State = ImporterState.FileCannotBeOpened;
                FeedbackHandler.Trace(() => Siemens.Automation.PMC.Properties.Resource.DailyMonthlyEnergyCounterErrorLoadingTraceMessage_CAT_MESSAGE, () => TraceMessageType.Error);
            }
        }

        /// <summary>
        /// Returns true only after a constructor path stored a collection. Failure states such as
        /// FileCannotBeOpened or FileContainsAnotherDeviceType leave DailyMonthlyEnergyCounters
        /// null and give false.
        /// </summary>
        public bool DailyMonthlyEnergyCounterData()
        {
            if (m_FilePath == null || DailyMonthlyEnergyCounters == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Gives the "Total_Tariff" text in the application culture, en-GB and de-DE, in that
        /// order, together with those cultures.
        /// </summary>
        private string[] GetTariffTexts(out CultureInfo[] cult)
        {
            // The application culture is first, so when its text equals the en-GB or de-DE text,
            // the first-match search picks the application culture.
            CultureInfo custInfoOfApp = CultureInfo.CurrentCulture;
            CultureInfo cultureInfoEN = new CultureInfo("en-GB");
            CultureInfo cultureInfoDE = new CultureInfo("de-DE");
            CultureInfo[] cultureInfos = { custInfoOfApp, cultureInfoEN, cultureInfoDE };
            cult = cultureInfos;

            // The base name must match the embedded resource's full name, or GetString cannot find
            // the text.
            ResourceManager rm = new ResourceManager("Siemens.Automation.PMC.Properties.Resource", typeof(Siemens.Automation.PMC.Properties.Resource).Assembly);
            string tariff1_Text = rm.GetString("Total_Tariff", custInfoOfApp);
            string tariff2_Text = rm.GetString("Total_Tariff", cultureInfoEN);
            string tariff3_Text = rm.GetString("Total_Tariff", cultureInfoDE);
            return new string[] { tariff1_Text, tariff2_Text, tariff3_Text };
        }


        /// <summary>
        /// A 13-column first row is a detailed export when its third cell contains one of the
        /// tariff texts. The first match decides the file culture. A 4-column file is recognised by
        /// the first cell of the second row.
        /// </summary>
        public bool IsEnergyCounterFile(string[] row1, string[] row2, out bool isDetail, out CultureInfo fileCultureInfo)
        {
            isDetail = false;
            fileCultureInfo = new CultureInfo("");
            // Any other column count, for example 5, is rejected before the resource lookup.
            if (row1.Length != 13 && row1.Length != 4)
            {
                return false;
            }
            CultureInfo[] cultures;
            string[] tariffTexts = GetTariffTexts(out cultures);
            if (row1.Length == 13)
            {
                // Indexes 0 to 2 pair each tariff text with the culture at the same index in
                // cultures.
                for (int i = 0; i <= 2; ++i)
                {
                    if (row1[2].Contains(tariffTexts[i]))
                    {
                        fileCultureInfo = cultures[i];
                        isDetail = true;
                        return true;
                    }

                }
                return false;

            }
            else if (row1.Length == 4)
            {
                // This branch leaves isDetail false and fileCultureInfo invariant, so the
                // constructor maps a match here to FileExportNotPossible.
                if (row2[0].Contains(tariffTexts[0]) || row2[0].Contains(tariffTexts[1]) || row2[0].Contains(tariffTexts[2]))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion


        #region Logger

        /// <summary>
        /// The logger is named after the declaring type, DailyMonthlyEnergyCounterImporter.
        /// </summary>
        private static readonly ILog s_Logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
    }

}
