/*
 * Reads daily energy counter records from a PAC4200 over Modbus and saves them as a
 * semicolon-separated file. Confirmation gathers a date range, a mode named by the checked radio
 * button, and a file path. Execute then does one of two things: it walks the range by asking
 * DailyWorkCounters for records from tarifStartID until enough days have come back, or it asks
 * once for totals over the range. It writes either one row per record or one line per channel.
 * Dates go to the device as ulongs packed by ConvertToULong, and tarifStartID, workCountEntries
 * and recordNumber are shared state that the result-set methods advance. GetDailyEnergyCounters
 * and GetMonthlyEnergyCounters fill workCountEntries for the latest days or months without writing
 * a file.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    using Siemens.Automation.PMC.Annotations;
    using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Controls;
    using Siemens.Automation.PMC.Properties;
    using Siemens.Automation.PMC.Protocols.Modbus;
    using Siemens.Automation.PMC.Utils;
    using Siemens.Automation.PMC.Utils.Converter;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    [UsedImplicitly]
    public class ReadDailyEnergyCounters : PAC4200DeviceAction
    {
        /// <summary>
        /// Passed as the first argument of every DailyWorkCounters request.
        /// </summary>
        private ulong dataLogId;

        private readonly BigEndianConverter converter = new BigEndianConverter();

        /// <summary>
        /// Packed date of the next record to request or label; each path that reads from the device
        /// first sets it from startDate.
        /// </summary>
        private ulong tarifStartID = (ulong) 983887;

        private DateTime startDate;

        private DateTime endDate;

        private string checkedRadioButtonName;

        /// <summary>
        /// Replaced in Confirmation by the file chosen in the save dialog.
        /// </summary>
        private string filePath = @"c:\temp\PAC4200_DailyWorkCounter.txt";

        /// <summary>
        /// Records gathered for output: daily records hold per-day values, and a sum entry holds
        /// range totals in its Sum arrays.
        /// </summary>
        protected IList<WorkCountEntry> workCountEntries;

        /// <summary>
        /// Counter stamped on each daily record and raised after it; the sum path in Execute resets
        /// it to 0.
        /// </summary>
        private int recordNumber = 0;

        /// <summary>
        /// Length of the chosen range counting both end days; set in Confirmation and read by
        /// Execute.
        /// </summary>
        private TimeSpan diff;

        public ReadDailyEnergyCounters(Device device, string actionText) : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            DailyWorkCounterDatePicker dailyWorkCounterDatePicker = new DailyWorkCounterDatePicker();
            // Only Cancel stops here; any other result carries on with the picker's values.
            DialogResult dialogResult = dailyWorkCounterDatePicker.ShowDialog();
            if (dialogResult == DialogResult.Cancel)
            {
                this.Status.IsCancelled = true;
                return false;
            }
            // Dropping the time of day keeps ranges and packed dates in whole days.
            this.startDate = dailyWorkCounterDatePicker.StartDate.Date;
            this.endDate = dailyWorkCounterDatePicker.EndeDate.Date;
            this.checkedRadioButtonName = dailyWorkCounterDatePicker.CheckedRadioButton;
            // Adding one day counts both ends: the same start and end day give 1, and a range from
            // day 1 to day 7 gives 7.
            this.diff = endDate.Subtract(startDate.Date) + TimeSpan.FromDays(1.0);
            // Suggests a file named after the device and this class, with csv as the default
            // extension.
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                DefaultExt = "csv",
                Filter = Resource.FileFilterCsv,
                FilterIndex = 1,
                FileName = this.Device.Name + "_" + this.GetType().Name
            };
            if (DialogResult.OK != saveFileDialog.ShowDialog())
            {
                this.Status.IsCancelled = true;
                return false;
            }
            this.filePath = saveFileDialog.FileName;
            // An empty path fails without marking the action cancelled.
            if (string.IsNullOrEmpty(this.filePath))
                return false;
            return true;
        }

        public override void Execute()
        {
            IPAC4200CustomMaster master = (IPAC4200CustomMaster)this.Master;
            try
            {
                this.workCountEntries = new List<WorkCountEntry>();
                this.tarifStartID = this.ConvertToULong(this.startDate);
                int workingDays = diff.Days;
                // With a 7-day range each daily record moves the bar by 100 / 7, about 14.29.
                double stepPerDay = Convert.ToDouble(100) / Convert.ToDouble(workingDays);
                string radioButtonName = this.checkedRadioButtonName;
                // Any name other than the two known radio buttons returns without writing a file
                // and without the final progress step.
                if (!(radioButtonName == "sumRadioButton"))
                {
                    if (!(radioButtonName == "dayEntriesRadioButton"))
                        return;
                    this.DayEntriesAllChannels(workingDays, master, stepPerDay);
                    this.WriteEntriesToFile();
                }
                else
                {
                    // The sum starts from record 0 with an empty list.
                    this.recordNumber = 0;
                    this.workCountEntries.Clear();
                    this.SumAllChannels(master);
                    this.WriteSumToFile();
                }
            }
            catch (Exception ex)
            {
                // Shows any exception from reading, parsing or writing as a warning, including too
                // few counter channels or an IO failure on the daily path; the progress step below
                // still runs.
                FeedbackHandler.Show(ex.Message, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
            }
            this.ProgressBarDialog.PerformStep(100.0);
        }
        /// <summary>
        /// Reads records for the given number of days ending today and dates them backwards from
        /// today. Of the span between progressStart and progressEnd, all but 10 is spread over the
        /// reads and the last 10 over the re-dating loop; with the defaults and 20 days, each
        /// record moves the bar by 40 / 20 = 2.
        /// </summary>
        protected void GetDailyEnergyCounters(int days, int progressStart = 10, int progressEnd = 60)
        {
            double step = Convert.ToDouble(progressEnd - progressStart - 10) / Convert.ToDouble(days);
            IPAC4200CustomMaster master = (IPAC4200CustomMaster)this.Master;
            this.workCountEntries = new List<WorkCountEntry>();
            this.endDate = DateTime.Now.Date;
            // days = 7 gives a start six days before today, so the range holds seven days.
            this.startDate = this.endDate.AddDays(-days + 1);
            this.tarifStartID = this.ConvertToULong(this.startDate);
            this.DayEntriesAllChannels(days, master, step);
            // The last 10 points of the span are shared out over the entries being re-dated.
            step = Convert.ToDouble(10) / Convert.ToDouble(this.workCountEntries.Count);
            for (int index = 0; index < this.workCountEntries.Count; ++index)
            {
                // Overwrites the dates set while reading: the last entry gets today, the one
                // before it yesterday, and so on, so dates count back from the newest entry
                // whatever the read loop assigned.
                this.workCountEntries[this.workCountEntries.Count - 1 - index].DateTime = this.endDate.AddDays(-index);
                this.ProgressBarDialog.PerformStep(step);
            }
        }
        /// <summary>
        /// Builds one summed entry for each of the last months calendar months, ending with the
        /// current one, oldest first. The span between progressStart and progressEnd is split
        /// evenly, giving 40 / months per month with the defaults.
        /// </summary>
        protected void GetMonthlyEnergyCounters(int months, int progressStart = 60, int progressEnd = 100)
        {
            double step = Convert.ToDouble(progressEnd - progressStart) / Convert.ToDouble(months);
            IPAC4200CustomMaster master = (IPAC4200CustomMaster)this.Master;
            // time1 is the first day of this month and time2 the first day of the next; each pass
            // counts back from time2.
            DateTime time1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            DateTime time2 = time1.AddMonths(1);
            this.workCountEntries = new List<WorkCountEntry>();
            for (int index = -months; index < 0; ++index)
            {
                // With months = 3 the passes cover the month two before this one, the month
                // before, and this month. Each runs from its first day to its last, found as the
                // next month's first day minus one day.
                this.startDate = time2.AddMonths(index);
                ReadDailyEnergyCounters dailyEnergyCounters = this;
                time1 = time2.AddMonths(index + 1);
                DateTime dateTime = time1.AddDays(-1.0);
                dailyEnergyCounters.endDate = dateTime;
                this.tarifStartID = this.ConvertToULong(this.startDate);
                int entryCount = this.workCountEntries.Count;
                this.SumAllChannels(master);
                // Only re-dates the entry when SumAllChannels has added one for this month.
                if (this.workCountEntries.Count > entryCount)
                    this.workCountEntries.Last<WorkCountEntry>().DateTime = this.startDate;
                this.ProgressBarDialog.PerformStep(step);
            }
        }
        private void SumAllChannels(IPAC4200CustomMaster master)
        {
            // Asks for totals between the packed start and end dates rather than for a run of
            // records.
            IModbusResponseWithData<IList<byte[]>> modbusResponseWithData = master.DailyWorkCounters(this.dataLogId, this.ConvertToULong(this.startDate), this.ConvertToULong(this.endDate));
            this.Status.SetFromCallStateEnum(modbusResponseWithData.CallState);
            // A network break, timeout or corrupted reply adds no entry, while other call states
            // still go on to parse the result. ResponseData[3] is passed on as the entry's data
            // identifier.
            if (modbusResponseWithData.CallState != CallStateEnum.NetworkBroken && modbusResponseWithData.CallState != CallStateEnum.Timeout && modbusResponseWithData.CallState != CallStateEnum.CorruptedDataReceived)
                this.WorkCountSumResultSet(modbusResponseWithData.Result, modbusResponseWithData.ResponseData[3]);
        }
        private void DayEntriesAllChannels(int days, IPAC4200CustomMaster master, double step)
        {
            // Each request starts at tarifStartID, which WorkCountEntryResultSet moves one day
            // past the last record received, so the next request picks up where this one ended.
            do
            {
                IModbusResponseWithData<IList<byte[]>> modbusResponseWithData = master.DailyWorkCounters(this.dataLogId, this.tarifStartID, Convert.ToByte(0xff));
                // Each call overwrites Status, so it reflects the last request.
                this.Status.SetFromCallStateEnum(modbusResponseWithData.CallState);
                if (modbusResponseWithData.CallState != CallStateEnum.NetworkBroken && modbusResponseWithData.CallState != CallStateEnum.Timeout && modbusResponseWithData.CallState != CallStateEnum.CorruptedDataReceived)
                {
                    this.WorkCountEntryResultSet(modbusResponseWithData.Result, modbusResponseWithData.ResponseData[3]);
                    // The device can return fewer or more records than remain. A usable response
                    // with no records ends the loop.
                    if (modbusResponseWithData.Result.Count == 0)
                        break;
                    // With days = 10 and replies of 6 records each, days goes from 10 to 4 to -2,
                    // and the loop stops after 12 records.
                    days -= modbusResponseWithData.Result.Count;

                    this.ProgressBarDialog.PerformStep(Convert.ToDouble(modbusResponseWithData.Result.Count) * step);
                }
                else
                    break;
            } while (days > 0);
        }
        /// <summary>
        /// Overwrites any existing file. It has no catch of its own, so write errors reach
        /// Execute's handler.
        /// </summary>
        private void WriteEntriesToFile()
        {
            if (string.IsNullOrEmpty(this.filePath))
                return;
            using (StreamWriter w = new StreamWriter(this.filePath, false))
            {
                this.WriteEntryTheHeader(w);
                this.ParseStructure(w);
                w.WriteLine();
            }
        }
        /// <summary>
        /// Writes the same body as WriteEntriesToFile under the sum header. IO failures are
        /// reported here with the disk-space message naming the path, and other exceptions still
        /// reach Execute.
        /// </summary>
        private void WriteSumToFile()
        {
            if (string.IsNullOrEmpty(this.filePath))
                return;
            try
            {
                using (StreamWriter w = new StreamWriter(this.filePath, false))
                {
                    this.WriteTheHeaderForSum(w);
                    this.ParseStructure(w);
                    w.WriteLine();
                }
            }
            catch (IOException)
            {
                FeedbackHandler.Show(string.Format(Resource.ErrorMsgNotEnoughDiskSpace_CAT_MESSAGE, this.filePath), "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
            }
        }
        /// <summary>
        /// Column headers for daily rows: Date, Record Number, then the text and unit of the first
        /// ten counter channels. Using the same filter as ParseStructure keeps header columns in
        /// line with row values; fewer than ten matching channels throw while the array is built.
        /// </summary>
        private void WriteEntryTheHeader(StreamWriter sw)
        {
            StringBuilder stringBuilder = new StringBuilder();
            string format = "{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11}";
            IChannel[] channelArray = Enumerable.ToArray<IChannel>(Enumerable.Where<IChannel>(this.Device.ParameterSetChannels.GetAll<IChannel>(), (item => item.MeasurementType == MeasurementType.Counter || item.MeasurementType == MeasurementType.CounterInHours || item.MeasurementType == MeasurementType.EnergyCounter)));
            object[] objArray = new object[12]{
            "Date",
            "Record Number",
            channelArray[0].Text + " " + channelArray[0].Unit,
            channelArray[1].Text + " " + channelArray[1].Unit,
            channelArray[2].Text + " " + channelArray[2].Unit,
            channelArray[3].Text + " " + channelArray[3].Unit,
            channelArray[4].Text + " " + channelArray[4].Unit,
            channelArray[5].Text + " " + channelArray[5].Unit,
            channelArray[6].Text + " " + channelArray[6].Unit,
            channelArray[7].Text + " " + channelArray[7].Unit,
            channelArray[8].Text + " " + channelArray[8].Unit,
            channelArray[9].Text + " " + channelArray[9].Unit
            };
            stringBuilder.AppendFormat(format, objArray);
            sw.WriteLine(stringBuilder.ToString());
        }
        /// <summary>
        /// Header for the sum file; each sum line written by ParseStructure has these three fields
        /// in this order.
        /// </summary>
        private void WriteTheHeaderForSum(StreamWriter sw)
        {
            StringBuilder stringBuilder = new StringBuilder();
            string format = "{0};{1};{2};";
            object[] objArray = new object[3] { "Channels", "Value", "Date" };
            stringBuilder.AppendFormat(format, objArray);
            sw.WriteLine(stringBuilder.ToString());
        }
        private void ParseStructure(StreamWriter writer)
        {
            // Uses the same counter-channel filter as the daily header, so list[i] names the i-th
            // value written.
            List<IChannel> list = Enumerable.ToList<IChannel>(Enumerable.Where<IChannel>(this.Device.ParameterSetChannels.GetAll<IChannel>(), (item => item.MeasurementType == MeasurementType.Counter || item.MeasurementType == MeasurementType.CounterInHours || item.MeasurementType == MeasurementType.EnergyCounter)));
            foreach (WorkCountEntry workCountEntry in this.workCountEntries)
            {
                // An entry with identifier 0 is written as ten lines, one per channel, each giving
                // channel name and unit, the total and the whole date range. list[0] to list[4]
                // take the tarif 1 sums of channels 1 to 5, and list[5] to list[9] the tarif 2
                // sums.
                if (0 == workCountEntry.DataIdentifier)
                {
                    writer.Write(list[0].Text + " " + list[0].Unit + ";");
                    writer.Write(this.ConvertToFloat(workCountEntry.SumChannel1Tarif1));
                    writer.Write(';');
                    writer.Write(this.startDate.ToString("d.MMMM.yy") + " - " + this.endDate.ToString("d.MMMM.yy"));
                    writer.WriteLine(';');
                    writer.Write(list[1].Text + " " + list[1].Unit + ";");
                    writer.Write(this.ConvertToFloat(workCountEntry.SumChannel2Tarif1));
                    writer.Write(';');
                    writer.Write(this.startDate.ToString("d.MMMM.yy") + " - " + this.endDate.ToString("d.MMMM.yy"));
                    writer.WriteLine(';');
                    writer.Write(list[2].Text + " " + list[2].Unit + ";");
                    writer.Write(this.ConvertToFloat(workCountEntry.SumChannel3Tarif1));
                    writer.Write(';');
                    writer.Write(this.startDate.ToString("d.MMMM.yy") + " - " + this.endDate.ToString("d.MMMM.yy"));
                    writer.WriteLine(';');
                    writer.Write(list[3].Text + " " + list[3].Unit + ";");
                    writer.Write(this.ConvertToFloat(workCountEntry.SumChannel4Tarif1));
                    writer.Write(';');
                    writer.Write(this.startDate.ToString("d.MMMM.yy") + " - " + this.endDate.ToString("d.MMMM.yy"));
                    writer.WriteLine(';');
                    writer.Write(list[4].Text + " " + list[4].Unit + ";");
                    writer.Write(this.ConvertToFloat(workCountEntry.SumChannel5Tarif1));
                    writer.Write(';');
                    writer.Write(this.startDate.ToString("d.MMMM.yy") + " - " + this.endDate.ToString("d.MMMM.yy"));
                    writer.WriteLine(';');
                    writer.Write(list[5].Text + " " + list[5].Unit + ";");
                    writer.Write(this.ConvertToFloat(workCountEntry.SumChannel1Tarif2));
                    writer.Write(';');
                    writer.Write(this.startDate.ToString("d.MMMM.yy") + " - " + this.endDate.ToString("d.MMMM.yy"));
                    writer.WriteLine(';');
                    writer.Write(list[6].Text + " " + list[6].Unit + ";");
                    writer.Write(this.ConvertToFloat(workCountEntry.SumChannel2Tarif2));
                    writer.Write(';');
                    writer.Write(this.startDate.ToString("d.MMMM.yy") + " - " + this.endDate.ToString("d.MMMM.yy"));
                    writer.WriteLine(';');
                    writer.Write(list[7].Text + " " + list[7].Unit + ";");
                    writer.Write(this.ConvertToFloat(workCountEntry.SumChannel3Tarif2));
                    writer.Write(';');
                    writer.Write(this.startDate.ToString("d.MMMM.yy") + " - " + this.endDate.ToString("d.MMMM.yy"));
                    writer.WriteLine(';');
                    writer.Write(list[8].Text + " " + list[8].Unit + ";");
                    writer.Write(this.ConvertToFloat(workCountEntry.SumChannel4Tarif2));
                    writer.Write(';');
                    writer.Write(this.startDate.ToString("d.MMMM.yy") + " - " + this.endDate.ToString("d.MMMM.yy"));
                    writer.WriteLine(';');
                    writer.Write(list[9].Text + " " + list[9].Unit + ";");
                    writer.Write(this.ConvertToFloat(workCountEntry.SumChannel5Tarif2));
                    writer.Write(';');
                    writer.Write(this.startDate.ToString("d.MMMM.yy") + " - " + this.endDate.ToString("d.MMMM.yy"));
                    writer.WriteLine(';');
                }
                else
                {
                    // Any other identifier gives one row: the date with the full month name in the
                    // current culture, the record number, then the tarif 1 values of channels 1 to
                    // 5 and the tarif 2 values of channels 1 to 5.
                    writer.Write(workCountEntry.DateTime.ToString("d.MMMM.yy"));
                    writer.Write(';');
                    writer.Write(workCountEntry.RecordNumber);
                    writer.Write(';');
                    // Values are formatted with the current culture, so the decimal separator
                    // follows the user's settings.
                    writer.Write(this.ConvertToFloat(workCountEntry.Channel1Tarif1));
                    writer.Write(';');
                    writer.Write(this.ConvertToFloat(workCountEntry.Channel2Tarif1));
                    writer.Write(';');
                    writer.Write(this.ConvertToFloat(workCountEntry.Channel3Tarif1));
                    writer.Write(';');
                    writer.Write(this.ConvertToFloat(workCountEntry.Channel4Tarif1));
                    writer.Write(';');
                    writer.Write(this.ConvertToFloat(workCountEntry.Channel5Tarif1));
                    writer.Write(';');
                    writer.Write(this.ConvertToFloat(workCountEntry.Channel1Tarif2));
                    writer.Write(';');
                    writer.Write(this.ConvertToFloat(workCountEntry.Channel2Tarif2));
                    writer.Write(';');
                    writer.Write(this.ConvertToFloat(workCountEntry.Channel3Tarif2));
                    writer.Write(';');
                    writer.Write(this.ConvertToFloat(workCountEntry.Channel4Tarif2));
                    writer.Write(';');
                    writer.Write(this.ConvertToFloat(workCountEntry.Channel5Tarif2));
                    writer.WriteLine(';');
                }
            }
        }
        /// <summary>
        /// Reverses BitConverter's bytes and reads year, month and day from indexes 7, 6 and 5, the
        /// positions ConvertToULong fills.
        /// </summary>
        private DateTime ConvertToDateTime(ulong valueToConvert)
        {
            byte[] bytes = BitConverter.GetBytes(valueToConvert);
            Array.Reverse(bytes);
            return new DateTime(bytes[7], bytes[6], bytes[5]);
        }
        /// <summary>
        /// Packs a date into eight bytes, with the two-digit year at index 7, the month at 6, the
        /// day at 5 and the rest zero, then reads them through the big-endian converter as one
        /// ulong. A year ending in 07 puts 7 at index 7.
        /// </summary>
        private ulong ConvertToULong(DateTime valueToConvert)
        {
            byte[] buffer = new byte[8];
            int twoDigitYear = Convert.ToInt32(valueToConvert.ToString("yy"));
            buffer[7] = (byte)twoDigitYear;
            buffer[6] = (byte)valueToConvert.Month;
            buffer[5] = (byte)valueToConvert.Day;
            BigEndianByteArray bigEndianByteArray = new BigEndianByteArray(buffer);
            object from = this.converter.ConvertFrom(bigEndianByteArray);
            return (ulong)this.converter.ConvertTo(from, typeof(ulong));
        }
        /// <summary>
        /// Reads four bytes through the big-endian converter as a float; each channel value in
        /// WorkCountEntry is four bytes.
        /// </summary>
        protected float ConvertToFloat(byte[] channelTarif)
        {
            BigEndianByteArray from = new BigEndianByteArray(channelTarif);
            object from1 = this.converter.ConvertFrom(from);
            return (float)this.converter.ConvertTo(from1, typeof(float));
        }
        /// <summary>
        /// Dates each record from tarifStartID and then moves it one day on, so the records are
        /// taken to be consecutive days from the requested date. The shared recordNumber replaces
        /// the number the constructor read from the record.
        /// </summary>
        private void WorkCountEntryResultSet(IList<byte[]> results, byte dataID)
        {
            for (int index = 0; index < results.Count; ++index)
            {
                WorkCountEntry workCountEntry = new WorkCountEntry(results[index], dataID);
                workCountEntry.RecordNumber = this.recordNumber;
                DateTime dateTime = this.ConvertToDateTime(this.tarifStartID);
                workCountEntry.DateTime = dateTime;
                this.workCountEntries.Add(workCountEntry);
                dateTime = dateTime.AddDays(1.0);
                this.tarifStartID = this.ConvertToULong(dateTime);
                ++this.recordNumber;
            }
        }
        /// <summary>
        /// Builds one entry from the ten results of a sum request, taking four bytes from each; the
        /// results alternate tarif 1 and tarif 2 for channels 1 to 5. The entry gets the current
        /// recordNumber, which is not raised, and tarifStartID moves one day on as in the daily
        /// path.
        /// </summary>
        private void WorkCountSumResultSet(IList<byte[]> results, byte dataID)
        {
            WorkCountEntry workCountEntry = new WorkCountEntry(results[0], dataID);
            // The Sum properties return the entry's own arrays, so copying into them fills the
            // entry.
            Array.Copy(results[0], 0, workCountEntry.SumChannel1Tarif1, 0, 4);
            Array.Copy(results[1], 0, workCountEntry.SumChannel1Tarif2, 0, 4);
            Array.Copy(results[2], 0, workCountEntry.SumChannel2Tarif1, 0, 4);
            Array.Copy(results[3], 0, workCountEntry.SumChannel2Tarif2, 0, 4);
            Array.Copy(results[4], 0, workCountEntry.SumChannel3Tarif1, 0, 4);
            Array.Copy(results[5], 0, workCountEntry.SumChannel3Tarif2, 0, 4);
            Array.Copy(results[6], 0, workCountEntry.SumChannel4Tarif1, 0, 4);
            Array.Copy(results[7], 0, workCountEntry.SumChannel4Tarif2, 0, 4);
            Array.Copy(results[8], 0, workCountEntry.SumChannel5Tarif1, 0, 4);
            Array.Copy(results[9], 0, workCountEntry.SumChannel5Tarif2, 0, 4);
            workCountEntry.RecordNumber = this.recordNumber;
            DateTime dateTime = this.ConvertToDateTime(this.tarifStartID);
            workCountEntry.DateTime = dateTime;
            this.workCountEntries.Add(workCountEntry);
            dateTime = dateTime.AddDays(1.0);
            this.tarifStartID = this.ConvertToULong(dateTime);
        }
        /// <summary>
        /// One record from the device: ten daily channel values and ten range totals, each kept as
        /// four raw bytes for ConvertToFloat, plus a date and a record number set by the reader.
        /// </summary>
        public class WorkCountEntry
        {
            private byte dataIdentifier;

            /// <summary>
            /// Per-day values, filled by the constructor for identifier 16 and left as four zero
            /// bytes otherwise.
            /// </summary>
            private byte[] channel1Tarif1 = new byte[4];

            private byte[] channel1Tarif2 = new byte[4];

            private byte[] channel2Tarif1 = new byte[4];

            private byte[] channel2Tarif2 = new byte[4];

            private byte[] channel3Tarif1 = new byte[4];

            private byte[] channel3Tarif2 = new byte[4];

            private byte[] channel4Tarif1 = new byte[4];

            private byte[] channel4Tarif2 = new byte[4];

            private byte[] channel5Tarif1 = new byte[4];

            private byte[] channel5Tarif2 = new byte[4];

            /// <summary>
            /// Range totals, filled through the Sum properties by WorkCountSumResultSet.
            /// </summary>
            private byte[] sumChannel1Tarif1 = new byte[4];

            private byte[] sumChannel1Tarif2 = new byte[4];

            private byte[] sumChannel2Tarif1 = new byte[4];

            private byte[] sumChannel2Tarif2 = new byte[4];

            private byte[] sumChannel3Tarif1 = new byte[4];

            private byte[] sumChannel3Tarif2 = new byte[4];

            private byte[] sumChannel4Tarif1 = new byte[4];

            private byte[] sumChannel4Tarif2 = new byte[4];

            private byte[] sumChannel5Tarif1 = new byte[4];

            private byte[] sumChannel5Tarif2 = new byte[4];

            private DateTime dateTime;

            private int recordNumber;

            /// <summary>
            /// Parses only identifier 16. Byte 0 is the record number, and the ten values follow as
            /// four-byte fields at offsets 1, 5, 9 up to 37, so the buffer needs at least 41 bytes.
            /// Any other identifier keeps only the identifier.
            /// </summary>
            public WorkCountEntry(byte[] buffer, byte pdataIdentifier)
            {
                this.dataIdentifier = pdataIdentifier;
                int sourceIndex = 0;
                int valueLength = 0;
                if (this.dataIdentifier != 16)
                    return;
                // The reader replaces this with its own counter after construction.
                this.recordNumber = buffer[0];
                valueLength += 4;
                ++sourceIndex;
                Array.Copy(buffer, sourceIndex, this.channel1Tarif1, 0, 4);
                // Each += moves the offset on by four before the copy, so this line reads offset
                // 5.
                Array.Copy(buffer, sourceIndex += valueLength, this.channel1Tarif2, 0, 4);
                Array.Copy(buffer, sourceIndex += valueLength, this.channel2Tarif1, 0, 4);
                Array.Copy(buffer, sourceIndex += valueLength, this.channel2Tarif2, 0, 4);
                Array.Copy(buffer, sourceIndex += valueLength, this.channel3Tarif1, 0, 4);
                Array.Copy(buffer, sourceIndex += valueLength, this.channel3Tarif2, 0, 4);
                Array.Copy(buffer, sourceIndex += valueLength, this.channel4Tarif1, 0, 4);
                Array.Copy(buffer, sourceIndex += valueLength, this.channel4Tarif2, 0, 4);
                Array.Copy(buffer, sourceIndex += valueLength, this.channel5Tarif1, 0, 4);
                Array.Copy(buffer, sourceIndex += valueLength, this.channel5Tarif2, 0, 4);
            }

            /// <summary>
            /// 0 selects the per-channel sum layout in ParseStructure; any other value is written
            /// as a daily row.
            /// </summary>
            public byte DataIdentifier
            {
                get
                {
                    return this.dataIdentifier;
                }
            }

            public DateTime DateTime
            {
                get
                {
                    return this.dateTime;
                }
                set
                {
                    this.dateTime = value;
                }
            }

            public int RecordNumber
            {
                get
                {
                    return this.recordNumber;
                }
                set
                {
                    this.recordNumber = value;
                }
            }

            /// <summary>
            /// Returns the entry's own array, so writes through it change the entry.
            /// </summary>
            public byte[] Channel1Tarif1
            {
                get
                {
                    return this.channel1Tarif1;
                }
            }

            public byte[] Channel1Tarif2
            {
                get
                {
                    return this.channel1Tarif2;
                }
            }

            public byte[] Channel2Tarif1
            {
                get
                {
                    return this.channel2Tarif1;
                }
            }

            public byte[] Channel2Tarif2
            {
                get
                {
                    return this.channel2Tarif2;
                }
            }

            public byte[] Channel3Tarif1
            {
                get
                {
                    return this.channel3Tarif1;
                }
            }

            public byte[] Channel3Tarif2
            {
                get
                {
                    return this.channel3Tarif2;
                }
            }

            public byte[] Channel4Tarif1
            {
                get
                {
                    return this.channel4Tarif1;
                }
            }

            public byte[] Channel4Tarif2
            {
                get
                {
                    return this.channel4Tarif2;
                }
            }

            public byte[] Channel5Tarif1
            {
                get
                {
                    return this.channel5Tarif1;
                }
            }

            public byte[] Channel5Tarif2
            {
                get
                {
                    return this.channel5Tarif2;
                }
            }

            public byte[] SumChannel1Tarif1
            {
                get
                {
                    return this.sumChannel1Tarif1;
                }
            }

            public byte[] SumChannel1Tarif2
            {
                get
                {
                    return this.sumChannel1Tarif2;
                }
            }

            public byte[] SumChannel2Tarif1
            {
                get
                {
                    return this.sumChannel2Tarif1;
                }
            }

            public byte[] SumChannel2Tarif2
            {
                get
                {
                    return this.sumChannel2Tarif2;
                }
            }

            public byte[] SumChannel3Tarif1
            {
                get
                {
                    return this.sumChannel3Tarif1;
                }
            }

            public byte[] SumChannel3Tarif2
            {
                get
                {
                    return this.sumChannel3Tarif2;
                }
            }

            public byte[] SumChannel4Tarif1
            {
                get
                {
                    return this.sumChannel4Tarif1;
                }
            }

            public byte[] SumChannel4Tarif2
            {
                get
                {
                    return this.sumChannel4Tarif2;
                }
            }

            public byte[] SumChannel5Tarif1
            {
                get
                {
                    return this.sumChannel5Tarif1;
                }
            }

            public byte[] SumChannel5Tarif2
            {
                get
                {
                    return this.sumChannel5Tarif2;
                }
            }
        }
    }
}
