/*
 * Opens a measurement history CSV file for a device and parses it into entries. Expected failures
 * are recorded in State instead of being thrown. The constructor runs its checks in order: the
 * file can be opened, a table importer is created, the first row names this device, and the reader
 * produces parsed values. The first failing check sets State and returns. Only when every check
 * passes do the entries get the device's shared root element. ParsedValues and MeasureHistoryData
 * then tell callers whether usable data exists.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Business.CsvExportImport;
using Siemens.Automation.PMC.Business.CsvExportImport.CsvImport;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using Resource = Siemens.Automation.PMC.Properties.Resource;

namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    internal class MeasureHistoryImporter
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly string m_FilePath;
        private readonly MeasureHistoryReader m_MeasureHistoryReader;
        private readonly Device m_Device;

        public IEnumerable<MeasureHistoryParsedValues> ParsedValues
        {
            // This is null both when the constructor returned before creating the reader and when
            // the reader found no valid data.
            get { return m_MeasureHistoryReader == null ? null : m_MeasureHistoryReader.ParsedValues; }
        }

        public string Separator { get; private set; }
        public MeasureHistoryImporterState State { get; private set; }

        public MeasureHistoryImporter(string filePath, Device device)
        {
            m_FilePath = filePath;
            m_Device = device;

            try
            {
                if (!CsvStreamReader.CanBeOpened(filePath))
                {
                    FeedbackHandler.Trace(() => string.Format(Resource.WaveformFileIsOpenToWriteError_CAT_MESSAGE, filePath), null);
                    State = MeasureHistoryImporterState.FileCannotBeOpened;
                    return;
                }

                var csvImporter = CsvTableImporter.Create(filePath, new CsvReaderFactory());
                if (csvImporter == null)
                {
                    State = MeasureHistoryImporterState.FileCannotBeOpened;
                    return;
                }

                var line = csvImporter.GetRow(0);
                // The second cell of the first row must equal the device name; a row with fewer
                // than two cells counts as a mismatch.
                if (line.Length < 2 || line[1] != m_Device.Name)
                {
                    State = MeasureHistoryImporterState.FileContainsAnotherDeviceType;
                    return;
                }
                Separator = csvImporter.StreamReader.Separator;

                m_MeasureHistoryReader = new MeasureHistoryReader(csvImporter);
                if (m_MeasureHistoryReader.ParsedValues == null)
                {
                    State = MeasureHistoryImporterState.NotValidMeasureHistoryFile;
                    return;
                }

                SetRootElementForEntries(m_MeasureHistoryReader.ParsedValues);
            }
            catch (IOException exception)
            {
                // Only IOException is caught; it is logged, reported as an error trace and mapped
                // to FileCannotBeOpened, while other exceptions leave the constructor.
                s_Logger.ErrorFormat("MeasureHistoryImporter: could not open file {0}, exception: {1}", 
                    filePath, exception);
                FeedbackHandler.Trace(() => Resource.MeasuringHistoryErrorLoadingTraceMessage_CAT_MESSAGE,
                    () => TraceMessageType.Error);
                State = MeasureHistoryImporterState.FileCannotBeOpened;
            }
        }

        public bool MeasureHistoryData()
        {
            // Returns true only when a path was given and parsing produced values; every failed
            // check in the constructor makes this false.
            if ((m_FilePath == null) || (ParsedValues == null))
                return false;
            return true;
        }

        private void SetRootElementForEntries(IEnumerable<MeasureHistoryParsedValues> parsedValues)
        {
            // Every entry gets the same parent, the one above the device's period compound, so
            // parsed entries reuse the structure of the parameter set editor's objects.
            IParameterSetItem rootElement = m_Device.ParameterSetChannels.Get<ICompound>("MeasuringHistory/Period").Parent;
            foreach (var parsedValue in parsedValues)
            {
                parsedValue.RootElement = rootElement;
            }
        }
    }
}
