using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC.Business.CsvExportImport;
using Siemens.Automation.PMC.Business.CsvExportImport.CsvExport;
using Siemens.Automation.PMC.Business.CsvExportImport.CsvImport;
using Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part009BusinessTests
    {
        /// <summary>Passwords of an exported safe are stored encrypted and read back as given; no password stays empty.</summary>
        [Fact]
        public void SafePasswordSurvivesEncryption()
        {
            var stored = PasswordCryptography.Encrypt("Secret1");

            Assert.NotEqual("Secret1", stored);
            Assert.Equal("Secret1", PasswordCryptography.Decrypt(stored));
            Assert.Equal("", PasswordCryptography.Encrypt(""));
            Assert.Equal("", PasswordCryptography.Decrypt(null));
        }

        /// <summary>
        /// A wrong-password penalty above 5 s (65537 ms at the count-down registers) whose count-down read then fails at
        /// once: the wait ends as cancelled, its dialog closed by the worker.
        /// </summary>
        [Fact]
        public void PenaltyWaitWhoseCountDownReadFailsIsCancelled()
        {
            var action = new PenaltyAction { Master = new ModbusTcpMaster(1, null) };
            typeof(DeviceAction).GetField("m_FunctionCaller", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(action, new CountDownReadFails());

            WindowThread.Run(() => Assert.Equal(PasswordPenaltyHandler.PasswordDowncountResult.Cancelled, new PasswordPenaltyHandler(65289, action).WaitForPasswordDowncountReady(0, 0)));
        }

        /// <summary>
        /// A penalty that does not count down (65537 ms at set registers 65289-65290 of the Modbus stand-in), stopped as its
        /// dialog's Stop button does: the wait ends as cancelled, and its worker reads no more once the action lets its master go.
        /// </summary>
        [Fact]
        public void PenaltyWaitStoppedIsCancelledAndReadsNoMore()
        {
            int timeout = Siemens.Automation.PMC.KernelSettings.Default.TimeoutForModbusTcp;
            Siemens.Automation.PMC.KernelSettings.Default.TimeoutForModbusTcp = 10000;
            using (var device = new ModbusDevice(0))
            {
                device.Load(new StringReader("unit any\nholding 65288 1\nholding 65289 1\n"));
                device.Start();
                var action = new PenaltyAction { Master = new ModbusTcpMaster(1, Siemens.Automation.PMC.Protocols.Modbus.ModbusFactory.CreateModbusTcpTransport(IPAddress.Loopback, device.Port, 10000)) };
                var handler = new PasswordPenaltyHandler(65289, action);

                WindowThread.Run(() =>
                {
                    using (var user = new Timer { Interval = 700 })
                    {
                        user.Tick += (s, e) =>
                        {
                            if (Application.OpenForms.OfType<PercentageProgressBar>().Any()) { user.Stop(); handler.Stop(); }
                        };
                        user.Start();
                        Assert.Equal(PasswordPenaltyHandler.PasswordDowncountResult.Cancelled, handler.WaitForPasswordDowncountReady(0, 0));
                    }
                });
                Exception thrown = null;
                UnhandledExceptionEventHandler record = (s, e) => thrown = (Exception)e.ExceptionObject;
                AppDomain.CurrentDomain.UnhandledException += record;
                action.Master.Dispose();
                action.Master = null;
                System.Threading.Thread.Sleep(1000);
                AppDomain.CurrentDomain.UnhandledException -= record;
                Assert.Null(thrown);
            }
            Siemens.Automation.PMC.KernelSettings.Default.TimeoutForModbusTcp = timeout;
        }

        private class PenaltyAction : DeviceAction
        {
            public PenaltyAction() : base("Penalty") { }

            public override void Execute() { }
        }

        /// <summary>Answers the first read with 1, 1 and every later one as a broken network.</summary>
        private class CountDownReadFails : ModbusFunctionCaller
        {
            private bool m_Answered;

            protected override IModbusResponseWithData<T> ExecuteRead<T>(ICommunicationMaster master, IAddress address, ModbusFunctionCodes defaultCode)
            {
                var state = m_Answered ? CallStateEnum.NetworkBroken : CallStateEnum.Finished;
                m_Answered = true;
                return (IModbusResponseWithData<T>)(object)new ModbusResponseWithData<ushort[]>(new ModbusResponse(state), new ushort[] { 1, 1 });
            }
        }

        /// <summary>
        /// A UDC's channel pick list (its channels dictionary) with a new item added, its value still the placeholder: the list is
        /// filtered, the new item (which names no channel) left out and the UDC's channels kept.
        /// </summary>
        [Fact]
        public void NewItemInTheChannelsDictionaryIsFilteredOut()
        {
            var project = Siemens.Automation.PMC.Business.Project.NewProject();
            Siemens.Automation.PMC.Business.Commands.ICreatorCommand command = new Siemens.Automation.PMC.Business.Commands.CommandNewProjectItem(project.ObjectHandler, Siemens.Automation.PMC.Business.TypeId.UDC, Siemens.Automation.PMC.Business.InsertPosition.AsChild, null, "UDC", false);
            command.Do();
            var device = command.Handles.Single().GetBody<Device>();
            var property = device.ParameterSetProperties.GetAll<IProperty>().First();
            var item = DropDownListItem.NewItem();
            var list = device.GetParameterSet().GetDropDownCollection("ChannelsDictionary").Items.Cast<DropDownListItem>().Concat(new[] { item });

            var shown = list.Where(x => !x.IsFiltered(property, "ChannelsDictionary")).ToList();

            Assert.DoesNotContain(item, shown);
            Assert.NotEmpty(shown);
        }

        /// <summary>A device list CSV is read into rows after its header; a file that is not there gives no importer.</summary>
        [Fact]
        public void CsvDeviceListIsImported()
        {
            string file = Path.Combine(Path.GetTempPath(), "h3_devices.csv");
            File.WriteAllLines(file, new[] { "#;1.0;en-US;2026-01-01 10:00", "Meter1;PAC3200;10.0.0.1", "Meter2;PAC4200;10.0.0.2" });

            CsvTableImporter importer = CsvTableImporter.Create(file, new CsvReaderFactory());

            Assert.Equal("1.0", importer.CommonHeader.Version);
            Assert.Equal(2, importer.RowCount);
            Assert.Equal("Meter2", importer.GetCellValue(1, 0));
            Assert.Equal(new[] { "Meter1", "PAC3200", "10.0.0.1", null }, importer.GetRow(0));
            Assert.Single(importer.GetRows(1, importer.RowCount - 1));
            Assert.True(importer.Contains("10.0.0.2"));
            Assert.Null(CsvTableImporter.Create(Path.Combine(Path.GetTempPath(), "h3_missing.csv"), new CsvReaderFactory()));
        }

        /// <summary>An empty CSV file is read as no rows, and a value whose quote is not closed keeps the rest of its line.</summary>
        [Fact]
        public void CsvEmptyFileAndUnclosedQuoteAreImported()
        {
            string file = Path.Combine(Path.GetTempPath(), "h4_import.csv");
            File.WriteAllText(file, "");
            Assert.Equal(0, CsvTableImporter.Create(file, new CsvReaderFactory()).RowCount);

            File.WriteAllLines(file, new[] { "Meter1;PAC3200", "Meter2;\"PAC4200" });
            Assert.Equal(new[] { "Meter2", "PAC4200" }, CsvTableImporter.Create(file, new CsvReaderFactory()).GetRow(1));
        }

        /// <summary>A cell holding a quote or a line break is written quoted, its quotes doubled, so the row stays one row of two cells.</summary>
        [Fact]
        public void CsvCellsWithQuotesAndLineBreaksAreExportedQuoted()
        {
            string file = Path.Combine(Path.GetTempPath(), "h4_export.csv");
            var exporter = new CsvExporter(null, null, ";");
            exporter.AddRow(new[] { "Meter \"A\"", "Hall 1\nLeft" });

            Assert.True(exporter.ExportSilent(file));
            Assert.Equal("\"Meter \"\"A\"\"\";\"Hall 1\nLeft\"" + System.Environment.NewLine, File.ReadAllText(file));
        }

        /// <summary>A PAC4200 energy file of fewer than 65 days is read whole: one daily counter a row and the month's sum.</summary>
        [Fact]
        public void ShortEnergyCounterFileIsImported()
        {
            string file = Path.Combine(Path.GetTempPath(), "h4_energy.csv");
            File.WriteAllLines(file, new[] { "Date;Day;Tariff 1;Tariff 2", "01.06.2024;1;5,5;3", "02.06.2024;2;2;1", "03.06.2024;3;1;1" });

            var counters = new DailyMonthlyEnergyCounterReader(CsvTableImporter.Create(file, new CsvReaderFactory()), new CultureInfo("de-DE")).impDataCollection;

            Assert.Equal(new[] { 5.5, 2, 1 }, counters.DailyEnergyCounters.Select(x => x.WorkPortionTariff1).ToArray());
            Assert.Equal(new[] { 8.5 }, counters.MonthlyEnergyCounters.Select(x => x.WorkPortionTariff1).ToArray());
        }

        /// <summary>A temporary file's disposer given a further extension deletes the file of that extension beside it, and no other file of the folder.</summary>
        [Fact]
        public void FileDisposerDeletesOnlyItsOwnFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), "h1_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "other.bak"), "kept");
            var disposer = Siemens.Automation.PMC.Utils.FileDisposer.FromTemporaryFileName(dir, "export", "tmp").AddExtension("bak");
            File.WriteAllText(disposer.FileName, "data");
            File.WriteAllText(Path.ChangeExtension(disposer.FileName, "bak"), "backup");

            disposer.Dispose();

            Assert.Equal(new[] { "other.bak" }, Directory.GetFiles(dir).Select(Path.GetFileName).ToArray());
            Directory.Delete(dir, true);
        }

        private class Values : Siemens.Automation.PMC.Utils.IExpressionValueProvider
        {
            public double GetValue(string name) { return name == "Ir" ? 100 : name == "Ir_Factor" ? 2 : 0; }
        }

        /// <summary>An expression whose one name begins another's is worked out with each name's own value.</summary>
        [Fact]
        public void ExpressionWithNameStartingAnotherIsEvaluated()
        {
            Assert.Equal(200, Siemens.Automation.PMC.Utils.ExpressionEvaluator.Evaluate("Ir*Ir_Factor", new Values()));
        }

        /// <summary>A firmware version read from a device as three registers shows all five numbers after its letter.</summary>
        [Fact]
        public void FirmwareVersionFromRegistersShowsLastGroup()
        {
            Assert.Equal("V01.02.03.04_05", Siemens.Automation.PMC.Utils.PmcVersion.ConvertToVersionFormat(new ushort[] { 'V' << 8 | 1, 2 << 8 | 3, 4 << 8 | 5 }));
        }
    }
}
