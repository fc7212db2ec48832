/*
 * Exports median raster measurements for a configured time frame to a CSV or XML file and can then
 * start an external program with that file's path. Execute calls one output method, which calls
 * GetData to read archived medians for the configured measuring points and append runtime medians
 * for the second configured list. The output method stores the written path in fileOutput, so the
 * launch step must come after it. CSV output writes one line per measurement; XML output first
 * groups measurements by timestamp with SplitByTimestamp and writes one row per group. Both
 * formats turn quality values into text through QualityString.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Runtime.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks.DataExportA;
using Siemens.Automation.PMC.Base.Runtime.Archiving;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Util.IO;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using System.Globalization;
using System.IO;
using System.Xml;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.DOM.Framework;
using System.Diagnostics;

namespace Siemens.Automation.PMC.Base.Reporting.DataExportA
{
    public class RTDataExportATask : RuntimeTask
    {
        private DataExportATask config;
        private IMeasurementsArchive archive;
        /// <summary>
        /// Holds the path of the last written export file; it is empty until OutputCSV or OutputXML
        /// has run.
        /// </summary>
        private string fileOutput = "";
        private IMeasuringPointRTDataSupplier RTDataSupplier;

        public RTDataExportATask(DataExportATask inConfig, DueTask dueAt, IMeasurementsArchive inArchive, IMeasuringPointRTDataSupplier RTDataSupplier)
            : base(dueAt)
        {
            this.config = inConfig;
            this.archive = inArchive;
            this.RTDataSupplier = RTDataSupplier;
        }

        /// <summary>
        /// Only OutputFormat CSV writes a CSV file; every other value writes XML.
        /// </summary>
        public override void Execute()
        {
            if (config.OutputFormat == OutputFormatEnum.CSV)
            {
                OutputCSV();
            }
            else
            {   // default: in anderer Ausgabemodus  kommt von XML in XML
                OutputXML();
            }
            // This runs after the output step so that fileOutput already holds the path to pass; a
            // null or empty ExecPath skips launching.
            if (config.ExecPath != null && config.ExecPath.Length > 0)
            {
                StartProcessWithParameter(config.ExecPath, fileOutput);
            }
        }

        /// <summary>
        /// Returns false and logs when Process.Start throws or returns null; otherwise it disposes
        /// the Process object, which releases the handle but leaves the program running.
        /// </summary>
        public static bool StartProcessWithParameter(string pathWithPlaceholders, string parameter)
        {
            string path = pathWithPlaceholders.Trim();
            string para = "";

            // Only a trailing "%1" passes the file as an argument. For example, "viewer.exe %1"
            // with "out.csv" starts "viewer.exe" with the argument "\"out.csv\"". A path without
            // "%1" is started with no argument.
            if (path.EndsWith("%1"))
            {
                path = path.Substring(0, path.Length - 2);
                path = path.Trim();
                para = "\"" + parameter + "\"";
            }

            bool success = true;
            try
            {
                var process = Process.Start(path, para);
                if (process == null)
                {
                    success = false;
                }
                else
                {
                    process.Dispose();
                }
            }
            catch (Exception)
            {
                success = false;
            }

            if (!success)
            {
                logger.Info("Program " + path + " could not be executed.");
            }

            return success;
        }

        private void OutputCSV()
        {
            CultureInfo cult = new CultureInfo("en-US");
            // Maps measuring point IDs to their objects so each row can show a name; every
            // SourceID returned by GetData must be a key here, or the indexer throws.
            IDictionary<int, MeasuringPointBase> dict = Siemens.Automation.PMC.Base.Reporting.ReportA.RTReportATask.CreateDictWithAllIDsAsKeys(config);

            MedianMeasurement[] mms = GetData();
            // The file name comes from the configured path with placeholders filled from dueAt,
            // plus the ".csv" extension; an existing file of that name is deleted first.
            this.fileOutput = FileName.CreateFromPlaceHoldersExpressionAddExtension(config.OutputFilePath, dueAt, ".csv");
            if (File.Exists(fileOutput))
            {
                logger.Info("File " + fileOutput + " exists. removing it.");
                File.Delete(fileOutput);
            }

            string del = ";";

            using (StreamWriter sw = File.CreateText(fileOutput))
            {
                sw.WriteLine(("Timestamp" + del + "Name" + del + "Value" + del + "Quality"));
                foreach (MedianMeasurement m in mms)
                {
                    // Timestamps are written in UTC using en-US formatting, and fields are
                    // separated by semicolons in the order of the header line.
                    sw.WriteLine(m.Timestamp.ToUniversalTime().ToString(cult) + del + 
                        dict[m.SourceID].Name + del + m.Value + del + QualityString(m.Quality));
                }

                sw.Flush();
            }
        }

        private void OutputXML()
        {
            CultureInfo cult = new CultureInfo("en-US");
            IDictionary<int, MeasuringPointBase> dict = Siemens.Automation.PMC.Base.Reporting.ReportA.RTReportATask.CreateDictWithAllIDsAsKeys(config);

            MedianMeasurement[] mms = GetData();
            // create a dictionary containing the 
            // arrays of medians having the same timestamp
            IDictionary<DateTime, List<MedianMeasurement>> dayValues = SplitByTimestamp(mms);
            XmlDocument doc = new XmlDocument();
            //Add the xml declration
            XmlDeclaration xdec = doc.CreateXmlDeclaration("1.0", null, null);
            //Optional make the xml to be a standalone one, default is "no"  
            xdec.Encoding = "UTF-8";
            xdec.Standalone = "yes";

            //create the root node <Timestamp Value="msdss" >
            XmlElement root = doc.CreateElement("Timestamp");
            // The root carries the task's due time, while the rows carry the measurement
            // timestamps.
            root.SetAttribute("Value", dueAt.ToString(cult));
            doc.AppendChild(root);

            // Insert the xml declaration in the first line
            doc.InsertBefore(xdec, root);

            // Numbers the rows from 0 in the order the grouped dictionary is enumerated.
            int i = 0;
            //<Row Value="i">
            foreach (KeyValuePair<DateTime, List<MedianMeasurement>> values in dayValues)
            {
                XmlElement rowNode = doc.CreateElement("Row");
                rowNode.SetAttribute("Value", i.ToString());
                root.AppendChild(rowNode);
                ++i;
                //<Column0 Value="timestamp">
                XmlElement ts = doc.CreateElement("Column0");
                ts.SetAttribute("Value", values.Key.ToUniversalTime().ToString(cult));
                ts.SetAttribute("Name", "UniversalTime");
                ts.SetAttribute("Quality", QualityString(QualityEnum.Valid));
                rowNode.AppendChild(ts);

                XmlElement tsLT = doc.CreateElement("Column1");
                tsLT.SetAttribute("Value", values.Key.ToLocalTime().ToString(cult));
                tsLT.SetAttribute("Name", "LocalTime");
                tsLT.SetAttribute("Quality", QualityString(QualityEnum.Valid));
                rowNode.AppendChild(tsLT);

                // Measurement columns start at Column2 because Column0 and Column1 hold the UTC
                // and local timestamps. For example, two medians at 10:00 from points A and B
                // produce Column2 for A and Column3 for B, in the order they appear in the group.
                for (int j = 0; j < values.Value.Count; ++j)
                {
                    MedianMeasurement m = values.Value[j];
                    //<Column1 Value="value1" Name="name1" 
                    //Quality="XXXXX">
                    XmlElement medianNode = doc.CreateElement("Column" + (j + 2));
                    medianNode.SetAttribute("Value", m.Value.ToString(cult));
                    medianNode.SetAttribute("Name", dict[m.SourceID].Name);
                    medianNode.SetAttribute("Quality", QualityString(m.Quality));
                    rowNode.AppendChild(medianNode);
                }
            }

            // The whole document is built in memory before the target file is replaced.
            this.fileOutput = FileName.CreateFromPlaceHoldersExpressionAddExtension(config.OutputFilePath, dueAt, ".xml");
            if (File.Exists(fileOutput))
            {
                logger.Info("File " + fileOutput + " exists. removing it.");
                File.Delete(fileOutput);
            }
            using (XmlWriter writer = XmlWriter.Create(this.fileOutput))
            {
                doc.WriteTo(writer);
                writer.Flush();
            }
        }

        private MedianMeasurement[] GetData()
        {
            DateTime start;
            DateTime end;
            // The time frame is resolved around the local due time, then converted to UTC for the
            // archive query.
            TimeFrameInfo.GetTimespan(dueAt.ToLocalTime(), config.TimeFrame, out start, out end);
            DateTime startUTC = start.ToUniversalTime();
            DateTime endUTC = end.ToUniversalTime();

            TimeRange tr = new TimeRange(startUTC, endUTC);
            List<int> idList = Helpers.CreateIDList(config.MPList);
            MedianMeasurement[] mms = archive.GetMeasurements(idList, MeasurementTypeEnum.MedianRaster, tr, false);

            List<int> mfpIdList = Helpers.CreateIDList(config.FMPList);

            // Runtime points that have no runtime data, or that cannot supply median raster
            // values, are skipped without a message.
            foreach (int id in mfpIdList)
            {
                IMeasuringPointRTData mprtData = RTDataSupplier.GetMPRuntimeData(id);
                if (mprtData != null && mprtData.CanSupply(MeasurementTypeEnum.MedianRaster))
                {
                    MedianMeasurement[] mmsTmp = mprtData.GetMeasurements(MeasurementTypeEnum.MedianRaster, tr, false);

                    int oldSize = mms.Length;
                    // Grows the array and copies the runtime medians after the archived ones, so
                    // archived values come first.
                    Array.Resize(ref mms, mms.Length + mmsTmp.Length);
                    Array.Copy(mmsTmp, 0, mms, oldSize, mmsTmp.Length);

                }
            }
            return mms;
        }

        /// <summary>
        /// Splits a list of medians with different timestamps to a dictionary
        /// of median arrays sorted by timestamp
        /// </summary>
        /// <param name="mms">Medians of different timestamps</param>
        /// <returns>A dictionary where the key is the timestamp and 
        /// the value an array with the medians for this timestamp</returns>
        public static IDictionary<DateTime, List<MedianMeasurement>> SplitByTimestamp(MedianMeasurement[] mms)
        {
            // Measurements are grouped by exact DateTime equality, which compares ticks and
            // ignores DateTimeKind. Each list keeps the input order, and an empty input array
            // gives an empty dictionary.
            IDictionary<DateTime, List<MedianMeasurement>> dict = new Dictionary<DateTime, List<MedianMeasurement>>();
            List<MedianMeasurement> medians;

            foreach (MedianMeasurement median in mms)
            {
                // TryGetValue sets medians to null when the timestamp is new, so a fresh list is
                // created and registered for that timestamp.
                dict.TryGetValue(median.Timestamp, out medians);
                if (medians == null)
                {
                    medians = new List<MedianMeasurement>();
                    dict.Add(median.Timestamp, medians);
                }
                medians.Add(median);
            }

            return dict;
        }

        /// <summary>
        /// Turns a quality value into the lowercase text used in both export formats; any value not
        /// listed becomes "unknown".
        /// </summary>
        public static string QualityString(QualityEnum e)
        {
            switch (e)
            {
                case QualityEnum.Invalid:
                    return "bad";
                case QualityEnum.Valid:
                    return "good";
                case QualityEnum.Download:
                    return "download";
                case QualityEnum.LastValidValue:
                    return "lastvalid";
                case QualityEnum.SubstitueValue:
                    return "substitute";
                default: return "unknown";
            }
        }
    }
}
