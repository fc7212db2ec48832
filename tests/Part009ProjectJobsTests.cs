using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.CsvExportImport;
using Siemens.Automation.PMC.Business.CsvExportImport.CsvImport;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Business.Update;
using IProperty = Siemens.Automation.PMC.Business.Properties.IProperty;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>The project jobs of 009's Business core, run as 030's main window runs them: through its ProjectHandler and the CommandProcessor.</summary>
    [Collection("009 project jobs")]
    public class Part009ProjectJobsTests : IDisposable
    {
        private readonly TestFeedback m_Feedback = new TestFeedback();
        private readonly ProjectHandler m_Handler;
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "h1_" + Guid.NewGuid().ToString("N"));

        public Part009ProjectJobsTests()
        {
            Directory.CreateDirectory(m_Dir);
            AppDomain.CurrentDomain.SetData("FeedbackHandler", m_Feedback);
            var app = new TestApplication();
            m_Handler = app.ProjectHandler = new ProjectHandler(app);
            m_Handler.CreateProject(new NewProject("", "", "Plant")); 
        }

        public void Dispose()
        {
            m_Handler.CloseProject();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
            Directory.Delete(m_Dir, true);
        }

        private Project Project => m_Handler.Project;

        private IProjectItemHandle Add(TypeId typeId, IProjectItemHandle target, string name)
        {
            var command = new CommandNewProjectItem(Project.ObjectHandler, typeId, InsertPosition.AsChild, target, name);
            Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
            return ((ICreatorCommand)command).Handles.Single();
        }

        private static string Tree(Project project)
        {
            return string.Join(";", project.Index.Items.Select(x => x.TypeId + ":" + x.Name + "<" + x.Parent));
        }

        /// <summary>A new project with a folder and two PAC3220 is saved as .splx, closed and opened again with the same tree and the LED colour kept; an empty file is reported and the project open before comes back.</summary>
        [Fact]
        public void ProjectIsSavedClosedAndOpenedAgain()
        {
            var folder = Add(TypeId.Folder, Project.MasterData.Handle, "Hall");
            var meter = Add(TypeId.PAC3220, folder, "Meter1");
            Add(TypeId.PAC3220, folder, "Meter2");
            // the LED colour chosen in the cockpit is saved as the device's colour number
            Assert.True(CommandProcessor.Instance.Do(new CommandSetItemValue(meter.GetBody().GetProperty<IProperty>("ColorOnProp"), Color.Blue)).IsSuccess());
            string tree = Tree(Project);
            string file = Path.Combine(m_Dir, "plant.splx");

            m_Feedback.FileNames.Enqueue(file);
            Assert.True(CommandProcessor.Instance.Do(new CommandSaveProject(m_Handler, CommandSaveProject.Query.SaveAs)).IsSuccess());
            Assert.True(File.Exists(file));
            m_Handler.CloseProject();
            Assert.Null(m_Handler.Project);

            Assert.True(m_Handler.OpenProject(file));
            Assert.Equal(tree, Tree(Project));
            Assert.Equal(file, Project.FileName);
            var reopened = Project.Index.Items.Single(x => x.Name == "Meter1").GetBody();
            Assert.Equal(5, reopened.GetProperty<IProperty>("Color_on").Value.ToInt());

            string empty = Path.Combine(m_Dir, "empty.splx");
            File.WriteAllBytes(empty, new byte[0]);
            m_Feedback.Messages.Clear();
            CommandProcessor.Instance.Do(new CommandOpenProject(m_Handler, empty));
            // an empty file is reported as of a wrong format, and the project open before comes back
            Assert.Equal(string.Format(Siemens.Automation.PMC.Properties.Resource.ErrorMsgWrongFileFormat_CAT_MESSAGE, "", empty), m_Feedback.Messages.Last());
            Assert.Equal(file, Project.FileName);
            Assert.Equal(tree, Tree(Project));
        }

        /// <summary>A device copied and pasted is there twice; undo takes the paste back and redo brings it again; a paste of an empty clipboard does nothing.</summary>
        [Fact]
        public void DeviceIsCopiedPastedUndoneAndRedone()
        {
            var folder = Add(TypeId.Folder, Project.MasterData.Handle, "Hall");
            var meter = Add(TypeId.PAC3220, folder, "Meter1");
            Func<int> meters = () => folder.GetChildren().Count(x => x.TypeId == TypeId.PAC3220);
            // the user ticked "don't show again" in the load options of a paste
            KernelSettings.Default.DialogsToIgnore.Set(DialogId.LoadOptions, new DialogStateLoadOptions(true, false, false, false, false));

            // on the window thread, which handles the X clipboard's answers (on another thread they may reach it first)
            WindowThread.Run(() =>
            {
                Clipboard.Clear();
                Assert.Equal(CommandResult.Canceled, CommandProcessor.Instance.Do(new CommandPasteItemFromClipboard(Project.ObjectHandler, InsertPosition.AsChild, folder)));
                Assert.Equal(1, meters());

                Assert.True(CommandProcessor.Instance.Do(new CommandCopyProjectItemsToClipboard(Project.ObjectHandler, new[] { meter })).IsSuccess());
                Assert.True(CommandProcessor.Instance.Do(new CommandPasteItemFromClipboard(Project.ObjectHandler, InsertPosition.AsChild, folder)).IsSuccess());
                // given up again: with an owner, the workbench's clipboard poll on this thread asks it, and another thread reading X events may take the answer
                Clipboard.Clear();
            });
            Assert.Equal(2, meters());
            Assert.Equal(1, folder.GetChildren().Count(x => x.Name == "Meter1"));

            CommandProcessor.Instance.Do(new CommandUndo());
            Assert.Equal(1, meters());
            CommandProcessor.Instance.Do(new CommandRedo());
            Assert.Equal(2, meters());
            CommandProcessor.Instance.Do(new CommandUndo());
            CommandProcessor.Instance.Do(new CommandUndo());
            Assert.Equal(0, meters());
        }

        /// <summary>A device exported as a project file (the tree's Export) is imported into another folder as a new device of its type, its name made unique in the project.</summary>
        [Fact]
        public void DeviceIsExportedAndImportedAsProjectFile()
        {
            var meter = Add(TypeId.PAC3220, Add(TypeId.Folder, Project.MasterData.Handle, "Hall"), "Meter1");
            var store = Add(TypeId.Folder, Project.MasterData.Handle, "Store");
            KernelSettings.Default.DialogsToIgnore.Set(DialogId.LoadOptions, new DialogStateLoadOptions(true, false, false, false, false));
            string file = Path.Combine(m_Dir, "meter.splx");

            m_Feedback.FileNames.Enqueue(file);
            m_Feedback.Selection = 1;
            Assert.True(CommandProcessor.Instance.Do(new CommandExportProjectItems(Project, new[] { meter })).IsSuccess());
            Assert.True(CommandProcessor.Instance.Do(new CommandImportProjectItems(Project.ObjectHandler, InsertPosition.AsChild, store, file)).IsSuccess());
            var imported = Assert.Single(store.GetChildren());
            Assert.Equal(TypeId.PAC3220, imported.TypeId);
            Assert.Equal("Meter1 #2", imported.Name);
            Assert.NotEqual(meter.ObjectId, imported.ObjectId);
        }

        /// <summary>The device list is exported for the power manager as CSV and read back by the CSV importer; a device it can't take is named in a warning.</summary>
        [Fact]
        public void DeviceListIsExportedAsCsvAndImported()
        {
            var folder = Add(TypeId.Folder, Project.MasterData.Handle, "Hall");
            var atc = Add(TypeId.ATC6300, folder, "Switch1");
            atc.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(System.Net.IPAddress.Loopback);
            Add(TypeId.PAC3220, folder, "Meter1");

            m_Feedback.FileNames.Enqueue(Path.Combine(m_Dir, "devices.csv"));
            m_Feedback.Selection = 2;
            Assert.True(CommandProcessor.Instance.Do(new CommandExportProjectItems(Project, Project.Index.Items.ToArray())).IsSuccess());
            Assert.Equal(string.Format(Siemens.Automation.PMC.Properties.Resource.WarningMsgNotPowermanagerDevices_CAT_MESSAGE, "Meter1 "), m_Feedback.Messages.First());

            var importer = CsvTableImporter.Create(Path.Combine(m_Dir, "PM_devices.csv"), new CsvReaderFactory());
            // a line of column names, then one line per device the power manager takes
            Assert.Equal(2, importer.RowCount);
            Assert.Equal(Siemens.Automation.PMC.Properties.Resource.PowerManagerExport_DP_name, importer.GetCellValue(0, 0));
            Assert.Equal(new[] { "Switch1", "pmDevATC6300", "Hall", "127.0.0.1", "FALSE", "0", "tcp", atc.Communication.Tcp.Port.ToString() }, importer.GetRow(1));
        }

        /// <summary>The update check, pointed through its setting at a stand-in on 127.0.0.1, reports a newer version; a server without the inventory is reported as not reachable.</summary>
        [Fact]
        public void UpdateCheckReportsNewerVersion()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var ns = UpdateCheckerPublic.TargetNameSpace;
            string inventory = new XDocument(new XElement(ns + "Inventory", new XElement(ns + "Product", new XElement(ns + "Name", "Powerconfig"), new XElement(ns + "ProductVersion", "V99.1")))).ToString();
            bool hasInventory = false;
            using (var server = new System.Net.HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                server.BeginGetContext(Serve, null);
                void Serve(IAsyncResult ar)
                {
                    System.Net.HttpListenerContext context;
                    try { context = server.EndGetContext(ar); } catch (Exception) { return; }
                    server.BeginGetContext(Serve, null);
                    byte[] body = System.Text.Encoding.ASCII.GetBytes(inventory);
                    context.Response.StatusCode = hasInventory ? 200 : 404;
                    if (hasInventory) context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
                KernelSettings.Default.UpdateXmlLocation = "http://127.0.0.1:" + port + "/inventory.xml";
                m_Feedback.Answer = DialogResult.Cancel;

                UpdateCheckerPublic.RunUpdateCheckSync(true);
                Assert.Equal(Siemens.Automation.PMC.Properties.Resource.PcfgUpdate_Error_DownloadLocationNotAvailable_CAT_MESSAGE, m_Feedback.Messages.First());

                hasInventory = true;
                m_Feedback.Messages.Clear();
                UpdateCheckerPublic.RunUpdateCheckSync(true);
                Assert.Contains(string.Format(Siemens.Automation.PMC.Properties.Resource.PcfgUpdate_Success_NewUpdateAvailable_CAT_MESSAGE, "V99.1", System.Globalization.CultureInfo.CurrentUICulture.Parent.Name, Environment.NewLine), m_Feedback.Messages);
            }
        }

        /// <summary>An ATC5300 parameter file opens as a new project holding the controller with the file's values; a file of another revision is refused with its numbers.</summary>
        [Fact]
        public void AtcParameterFileIsImported()
        {
            string file = Path.Combine(m_Dir, "atc.par");
            string other = Path.Combine(m_Dir, "other.par");
            File.WriteAllLines(file, new[] { "[ID=ATC5300 Rev.07] [MOD=00] [PAR=02] [HWR=00]", "P1.01 400", "P1.05 50", "P9.99 1" });
            File.WriteAllLines(other, new[] { "[ID=ATC5300 Rev.08] [MOD=00] [PAR=02] [HWR=00]", "P1.01 400" });

            Assert.True(CommandProcessor.Instance.Do(new CommandOpenProject(m_Handler, file)).IsSuccess());
            var atc = Project.Index.Items.Single(x => x.TypeId == TypeId.ATC5300);
            Assert.Equal(Project.MasterData.Handle.ObjectId, atc.ParentId);
            Assert.Equal(400, atc.GetBody().GetProperty<IProperty>("NominalVoltage").Value.ToInt());
            Assert.Equal(50, atc.GetBody().GetProperty<IProperty>("NominalFrequency").Value.ToInt());
            Assert.Equal(7, atc.GetBody().GetProperty<IProperty>("SoftwareRevision").Value.ToInt());
            Assert.True(Project.IsDirty);

            Assert.Equal(CommandResult.Canceled, CommandProcessor.Instance.Do(new CommandImportATCDevices(Project.ObjectHandler, InsertPosition.AsChild, Project.MasterData.Handle, other)));
            Assert.Equal(string.Format(Siemens.Automation.PMC.Properties.Resource.ErrorMsgNotSupportedATCVersion_CAT_MESSAGE, "08", "02", "00"), m_Feedback.Messages.Last());
        }

        /// <summary>A project of format V3.9 is converted step by step to the current format when opened, keeping its tree; a file of a newer format is refused.</summary>
        [Fact]
        public void OldProjectIsConvertedToCurrentVersion()
        {
            var folder = Add(TypeId.Folder, Project.MasterData.Handle, "Hall");
            Add(TypeId.PAC3220, folder, "Meter1");
            string tree = Tree(Project);
            string file = Path.Combine(m_Dir, "old.splx");
            string newer = Path.Combine(m_Dir, "newer.splx");
            Assert.True(Project.Save(file).IsSuccess);
            m_Handler.CloseProject();
            File.Copy(file, newer);
            SetFormat(file, "13.0");
            SetFormat(newer, "21.0");

            Assert.False(m_Handler.OpenProject(newer));
            Assert.Equal(new ProjectErrorCode(ProjectErrorCode.ErrorCode.NewFileFormat, newer, "").ErrorText, m_Feedback.Messages.Last());

            m_Feedback.Messages.Clear();
            Assert.True(m_Handler.OpenProject(file));
            Assert.Equal(string.Format(Siemens.Automation.PMC.Properties.Resource.WarningMsgOldVersionWarning_CAT_MESSAGE, file), m_Feedback.Messages.First());
            Assert.Equal(tree, Tree(Project));
            m_Handler.CloseProject();
            Assert.Equal(Siemens.Automation.PMC.Business.Project.CurrentProjectFormatVersion, GetFormat(file));
        }

        private static void SetFormat(string file, string format)
        {
            using (var package = System.IO.Packaging.Package.Open(file, FileMode.Open, FileAccess.ReadWrite))
            {
                var part = package.GetPart(new Uri("/Version.xml", UriKind.Relative));
                XDocument document;
                using (var stream = part.GetStream()) document = XDocument.Load(stream);
                document.Element("Version").Element("Format").Value = format;
                using (var stream = part.GetStream(FileMode.Create, FileAccess.Write)) document.Save(stream);
            }
        }

        private static string GetFormat(string file)
        {
            using (var package = System.IO.Packaging.Package.Open(file, FileMode.Open, FileAccess.Read))
            using (var stream = package.GetPart(new Uri("/Version.xml", UriKind.Relative)).GetStream())
            {
                return new Version(XDocument.Load(stream).Element("Version").Element("Format").Value).ToString(2);
            }
        }

        /// <summary>
        /// A planning tool's transfer file (a zip with TransferFile.xml) opens as a new project with its distribution boards as folders and
        /// its breakers (3WL, 3WL10s at 400 and 1000 A, 3VL, 3VA) in them, each with the ETU and ratings its order number gives and its trip unit's settings; a zip without the schema is reported
        /// as such (not as an unknown error).
        /// </summary>
        [Fact]
        public void TransferFileIsImported()
        {
            XNamespace ns = "http://www.vendor.example/simaris/TransferFile";
            Func<string, string, string, object, XElement> breaker = (name, mlfb, nominal, settings) => new XElement(ns + "AbstractDevice", new XAttribute("DeviceName", name), new XAttribute("mrpdfull", mlfb), new XAttribute("nominalcurrent", nominal), settings);
            Func<string, string, string, XElement> tripUnit = (unit, setting, value) => new XElement(ns + "circuitbreaker", new XElement(ns + unit, new XElement(ns + setting, new XAttribute("value", value))));
            var xml = new XElement(ns + "TransferFile", new XAttribute("ProjectName", "Plant A"), new XAttribute("User", "Planner1"),
                new XElement(ns + "AbstractDevice", new XAttribute("DeviceName", "Main board"), breaker("Q1", "3WL12254EB311AA2", "1000", tripUnit("TripUnitS", "T", "0.2")), breaker("Q4", "3WL10062AE120AA0", "400", null), breaker("Q5", "3WL10102AE320AA0", "1000", new XElement(ns + "circuitbreaker", new XElement(ns + "TripUnitL", new XElement(ns + "Characteristic", new XAttribute("characteristic", "I2T"))),
                    new XElement(ns + "TripUnitS", new XElement(ns + "state", new XAttribute("state", "OFF"))), new XElement(ns + "TripUnitG", new XElement(ns + "state", new XAttribute("state", "ON")), new XElement(ns + "Characteristic", new XAttribute("characteristic", "STANDARD")), new XElement(ns + "I", new XAttribute("value", "600"))))),
                    new XElement(ns + "AbstractDevice", new XAttribute("DeviceName", "Feeder 1"), new XAttribute("ratedcurrent", "630"),
                        breaker("Q2", "3VL47311UH360AA0", "630", tripUnit("TripUnitL", "I", "504")), breaker("Q3", "3VA21105KQ310AA0", "100", null))));
            string xsd = "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" targetNamespace=\"" + ns.NamespaceName + "\"><xs:element name=\"TransferFile\" /></xs:schema>";
            string file = Path.Combine(m_Dir, "plant.sx");
            string broken = Path.Combine(m_Dir, "broken.sx");
            using (var zip = new System.IO.Compression.ZipArchive(File.Create(file), System.IO.Compression.ZipArchiveMode.Create))
            {
                using (var writer = new StreamWriter(zip.CreateEntry("TransferFile.xml").Open())) writer.Write(xml.ToString());
                using (var writer = new StreamWriter(zip.CreateEntry("TransferFile.xsd").Open())) writer.Write(xsd);
            }
            using (var zip = new System.IO.Compression.ZipArchive(File.Create(broken), System.IO.Compression.ZipArchiveMode.Create))
            {
                using (var writer = new StreamWriter(zip.CreateEntry("TransferFile.xml").Open())) writer.Write(xml.ToString());
            }

            Assert.True(CommandProcessor.Instance.Do(new CommandOpenProject(m_Handler, file)).IsSuccess());
            Assert.Equal("Plant A", Project.MasterData.GetProperty<IProperty>("Name").Value.ToString());
            Assert.Equal("Planner1", Project.MasterData.GetProperty<IProperty>("Planner/Name").Value.ToString());
            Assert.Equal(new[] { "Main board", "Feeder 1" }, Project.Index.Items.Where(x => x.TypeId == TypeId.Folder).Select(x => x.Name));
            Assert.Equal("Main board", Project.Index.Items.Single(x => x.Name == "Feeder 1").GetParent().Name);
            Assert.Contains("630", Project.Index.Items.Single(x => x.Name == "Feeder 1").GetBody().GetProperty<IProperty>("Description").Value.ToString());
            Func<string, string, string> value = (name, property) => Project.Index.Items.Single(x => x.Name == name).GetBody().GetProperty<IProperty>(property).Value.ToString();
            Assert.Equal(new object[] { TypeId.Sentron3WL, "Main board", "ETU45B", "2", "4", "1", "1000", "3WL1225-4EB31-1AA2" }, new object[] { Project.Index.Items.Single(x => x.Name == "Q1").TypeId, Project.Index.Items.Single(x => x.Name == "Q1").GetParent().Name,
                Siemens.Automation.PMC.Business.Devices.Sentron3WL.Sentron3WLDevice.ParameterSet.GetDropDownCollection("CONFIG ETU").FindItemByValueMember(value("Q1", "ETU")).Name, value("Q1", "FrameSize"), value("Q1", "Aic"), value("Q1", "Poles"), value("Q1", "In"), value("Q1", "EnvCatalogBreaker") });
            Assert.Equal(new object[] { "Feeder 1", "ETU40" }, new object[] { Project.Index.Items.Single(x => x.Name == "Q2").GetParent().Name,
                Siemens.Automation.PMC.Business.Devices.Sentron3VL.Sentron3VLDevice.ParameterSet.GetDropDownCollection("CONFIG ETU").FindItemByValueMember(value("Q2", "ETU")).Name });
            Assert.Equal(new[] { "3VA2110-5KQ3", "9", "3WL1006-2AE1", "400", "1000" }, new[] { value("Q3", "MLFB"), value("Q3", "EtuType"), value("Q4", "MLFB"), value("Q4", "In"), value("Q5", "In") });
            Assert.Equal(new[] { "200", "504" }, new[] { value("Q1", "ParatsdA"), value("Q2", "ParaIrA") });
            // the 3WL10's ground fault unit takes its own state and characteristic, not those of its S and L units
            Assert.Equal(new[] { "1", "0", "600" }, new[] { value("Q5", "G_CONFIGURATION_A/G_CONFIGURATION_BITFIELD_G_CONFIGURATION_PROTECTION_ENABLED"), value("Q5", "GF_I2t_ON_OFF_A"), value("Q5", "GF_ISD_ABS_A_Fixed") });

            Assert.Equal(CommandResult.Canceled, CommandProcessor.Instance.Do(new CommandImportSimarisDevices(Project.ObjectHandler, InsertPosition.AsChild, Project.MasterData.Handle, broken)));
            Assert.Contains(Siemens.Automation.PMC.Properties.Resource.SimarisOpenXmlError_DataMissingFromFile_CAT_MESSAGE, m_Feedback.Messages);
            Assert.DoesNotContain(Siemens.Automation.PMC.Properties.Resource.SimarisParseError_UnknownError_CAT_MESSAGE, m_Feedback.Messages);
        }

        /// <summary>
        /// A transfer file whose distribution board carries both its device name and its distribution name opens as a project with
        /// the board as a folder under its device name and its breaker in it (the import no longer fails with an unknown error).
        /// </summary>
        [Fact]
        public void TransferFileBoardWithDeviceAndDistributionNameIsImported()
        {
            XNamespace ns = "http://www.vendor.example/simaris/TransferFile";
            var xml = new XElement(ns + "TransferFile", new XAttribute("ProjectName", "Plant B"),
                new XElement(ns + "AbstractDevice", new XAttribute("DeviceName", "Main board"), new XAttribute("DistributionName", "Board A"),
                    new XElement(ns + "AbstractDevice", new XAttribute("DeviceName", "Q1"), new XAttribute("mrpdfull", "3VA21105KQ310AA0"), new XAttribute("nominalcurrent", "100"))));
            string file = Path.Combine(m_Dir, "board.sx");
            using (var zip = new System.IO.Compression.ZipArchive(File.Create(file), System.IO.Compression.ZipArchiveMode.Create))
            {
                using (var writer = new StreamWriter(zip.CreateEntry("TransferFile.xml").Open())) writer.Write(xml.ToString());
                using (var writer = new StreamWriter(zip.CreateEntry("TransferFile.xsd").Open())) writer.Write("<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" targetNamespace=\"" + ns.NamespaceName + "\"><xs:element name=\"TransferFile\" /></xs:schema>");
            }

            Assert.True(CommandProcessor.Instance.Do(new CommandOpenProject(m_Handler, file)).IsSuccess(), string.Join("|", m_Feedback.Messages));
            Assert.Equal(new[] { "Main board" }, Project.Index.Items.Where(x => x.TypeId == TypeId.Folder).Select(x => x.Name));
            Assert.Equal("Main board", Project.Index.Items.Single(x => x.Name == "Q1").GetParent().Name);
        }

        /// <summary>A transfer file's order number cell holding only "3V" is refused as an order number, not failing the import.</summary>
        [Fact]
        public void ShortOrderNumberIsRefused()
        {
            object parsed;
            Assert.False(new Siemens.Automation.PMC.Business.SimarisImport.ValueParsers.OrderNumberParser().TryParseValue("3V", out parsed));
        }

        /// <summary>
        /// The checks run over a project with a 3WL10 as the main window runs them: its Isd set at its Ii gives the check's message (and no other),
        /// set below it none; the checker is let go as the window does before a project closes, and Project > New and Open work after it.
        /// </summary>
        [Fact]
        public void ChecksRunOverA3WL10AndNewAndOpenWorkAfterThem()
        {
            var breaker = Add(TypeId.Sentron3WL10, Project.MasterData.Handle, "Q1");
            var ii = breaker.GetBody().GetProperty<IProperty>("INST_II_A");
            string file = Path.Combine(m_Dir, "breaker.splx");
            m_Feedback.FileNames.Enqueue(file);
            Assert.True(CommandProcessor.Instance.Do(new CommandSaveProject(m_Handler, CommandSaveProject.Query.SaveAs)).IsSuccess());
            var context = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            var checker = new ConsistencyChecker(Project).Run(0);
            System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            Func<Func<bool>, bool> waitFor = condition =>
            {
                checker.ForciblyRequestCheck();
                for (var until = DateTime.Now.AddSeconds(60); DateTime.Now < until && !condition(); ) System.Threading.Thread.Sleep(100);
                return condition();
            };

            // Isd (3 by default) at Ii
            Assert.True(CommandProcessor.Instance.Do(new CommandSetItemValue(ii, 3)).IsSuccess());
            Assert.True(waitFor(() => checker.Messages.ToArray().Any()));
            Assert.Equal(new[] { "Parameter set A: Isd is at or above Ii - Q1" }, checker.Messages.ToArray().Select(x => x.Message));
            Assert.True(CommandProcessor.Instance.Do(new CommandSetItemValue(ii, 10)).IsSuccess());
            Assert.True(waitFor(() => !checker.Messages.ToArray().Any()));
            checker.Dispose();

            m_Feedback.Answer = DialogResult.No;
            Assert.True(CommandProcessor.Instance.Do(new CommandCreateProject(m_Handler, new NewProject("", "", "Plant2"))).IsSuccess());
            Assert.DoesNotContain(Project.Index.Items, x => x.TypeId == TypeId.Sentron3WL10);
            Assert.True(CommandProcessor.Instance.Do(new CommandOpenProject(m_Handler, file)).IsSuccess());
            Assert.Equal("Q1", Project.Index.Items.Single(x => x.TypeId == TypeId.Sentron3WL10).Name);
        }

        /// <summary>A 3WL10 switched to ETU650 keeps its trip settings editable when its project is saved and opened again (the ETU's variant rules are applied on load).</summary>
        [Fact]
        public void Reopened3WL10KeepsItsEtuVariant()
        {
            var breaker = Add(TypeId.Sentron3WL10, Project.MasterData.Handle, "Q1").GetBody();
            Assert.True(breaker.GetProperty<IProperty>("ST_ISD_A_Fixed").ReadOnly);
            Assert.True(CommandProcessor.Instance.Do(new CommandSetItemValue(breaker.GetProperty<IProperty>("EtuType"), 3)).IsSuccess());
            string file = Path.Combine(m_Dir, "etu.splx");
            Assert.True(Project.Save(file).IsSuccess);
            m_Handler.CloseProject();

            Assert.True(m_Handler.OpenProject(file));
            var reopened = Project.Index.Items.Single(x => x.Name == "Q1").GetBody();
            Assert.Equal("ETU650", reopened.GetProperty<IProperty>("EtuType").ToString());
            Assert.False(reopened.GetProperty<IProperty>("ST_ISD_A_Fixed").ReadOnly);
            Assert.False(reopened.GetProperty<IProperty>("INST_II_A").ReadOnly);
        }

        /// <summary>Of two handles with one name, the one removed by position (as a bound list removes) is reported as deleted, and the other is still found by the name.</summary>
        [Fact]
        public void HandleRemovedByPositionIsReportedAndItsNamesakeStaysFound()
        {
            var items = new ProjectItemHandles(new[] { new ProjectItemHandle(null, null, ObjectId.New(), "Meter", TypeId.PAC3200), new ProjectItemHandle(null, null, ObjectId.New(), "Meter", TypeId.PAC3200) });
            var changes = new List<System.ComponentModel.ListChangedType>();
            items.ListChanged += (sender, e) => changes.Add(e.ListChangedType);
            ((System.Collections.IList)items).RemoveAt(0);
            Assert.Equal(System.ComponentModel.ListChangedType.ItemDeleted, Assert.Single(changes));
            Assert.Equal(1, items.Count);
            Assert.Same(items[0], items.Get("Meter"));
        }

        /// <summary>The parameters of a PAC4200 of a reopened project are exported for mass parameterization; the file's changed demand period is imported onto it, and into a device made anew; a file without devices changes nothing.</summary>
        [Fact]
        public void MassParametersAreExportedAndImported()
        {
            Add(TypeId.PAC4200, Add(TypeId.Folder, Project.MasterData.Handle, "Hall"), "Meter1");
            string file = Path.Combine(m_Dir, "mass.csv"), saved = Path.Combine(m_Dir, "plant.splx");
            Assert.True(Project.Save(saved).IsSuccess);
            m_Handler.CloseProject();
            Assert.True(m_Handler.OpenProject(saved));
            var folder = Project.Index.Items.Single(x => x.Name == "Hall");
            Func<int> demandPeriod = () => Project.Index.Items.Single(x => x.Name == "Meter1").GetBody().GetProperty<IProperty>("DemandPeriod").Value.ToInt();
            m_Feedback.FileNames.Enqueue(file);
            m_Feedback.Selection = 3;
            Assert.True(CommandProcessor.Instance.Do(new CommandExportProjectItems(Project, folder.GetChildren().Concat(new[] { folder }))).IsSuccess());
            Assert.Contains(File.ReadAllLines(file), x => x.StartsWith("103,") && x.EndsWith(",15,"));

            File.WriteAllLines(file, File.ReadAllLines(file).Select(x => x.Replace(",15,", ",45,")));
            Assert.True(CommandProcessor.Instance.Do(new CommandImportMassParameterizationDevices(file, folder, Project)).IsSuccess());
            Assert.Equal(45, demandPeriod());
            Assert.True(CommandProcessor.Instance.Do(new CommandDeleteProjectItem(Project.ObjectHandler, folder.GetChildren())).IsSuccess());
            Assert.True(CommandProcessor.Instance.Do(new CommandImportMassParameterizationDevices(file, folder, Project)).IsSuccess());
            Assert.Equal("Hall", Project.Index.Items.Single(x => x.Name == "Meter1").GetParent().Name);
            Assert.Equal(45, demandPeriod());

            File.WriteAllLines(file, new[] { File.ReadLines(file).First() });
            Assert.Equal(CommandResult.SuccessNoChange, CommandProcessor.Instance.Do(new CommandImportMassParameterizationDevices(file, folder, Project)));
        }

        /// <summary>The mass parameters of a PAC4200 imported again with gateway assignment: the command's handles are the device it imported.</summary>
        [Fact]
        public void MassParameterImportWithGatewayGivesItsDevices()
        {
            var folder = Add(TypeId.Folder, Project.MasterData.Handle, "Hall");
            Add(TypeId.PAC4200, folder, "Meter1");
            string file = Path.Combine(m_Dir, "mass.csv");
            m_Feedback.FileNames.Enqueue(file);
            m_Feedback.Selection = 3;
            Assert.True(CommandProcessor.Instance.Do(new CommandExportProjectItems(Project, folder.GetChildren().Concat(new[] { folder }))).IsSuccess());

            var import = new CommandImportMassParameterizationDevicesAndSetGateway(file, folder, Project);
            Assert.True(CommandProcessor.Instance.Do(import).IsSuccess());
            Assert.Equal("Meter1", ((ICreatorCommand)import).Handles.Single().Name);
        }

    }
}
