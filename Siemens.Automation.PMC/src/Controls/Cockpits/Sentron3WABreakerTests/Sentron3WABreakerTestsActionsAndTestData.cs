/*
 * Runs breaker tests on a connected device and records their logs as test data for a tree view.
 * The actions class connects the device's channel, has the device-actions class run the test, and
 * works out whether the breaker tripped, either from a status read or by asking the user. It then
 * hands the result to the commands class, which queues an upload command and repeats it while the
 * user picks Retry after a corrupted log. A background task builds an anonymous device in an
 * in-memory project at construction, and Close waits for it. TestDataDevice and TestDataReport are
 * the device and report levels of the test-data tree and hide deleted entries from it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraTreeList;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties.SnGTestDataModel;
using static Siemens.Automation.PMC.Business.Properties.SnGTestDataModel.TestLogFile;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;
using System.Timers;
using log4net;


namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    /// <summary>
    /// Drives one test run from the UI: connect, execute, decide the trip state, upload the log,
    /// disconnect. It also forwards deletions of selected results to the commands object.
    /// </summary>
    internal class Sentron3WABreakerTestsDisplayControlActions
    {
        private readonly ISentron3WABreakerTestsDisplayControlUI m_UI;
        private readonly ISentron3WABreakerTestsDisplayControlDeviceActions m_3WADeviceActions;
        private readonly ISentron3WABreakerTestsDisplayControlCommands m_Sentron3WACommands;

        private readonly Project m_Project;

        private readonly Sentron3WADevice m_sentron3WADevice;
        /// <summary>
        /// Started in the constructor and read through Result when a log is uploaded, which blocks
        /// until the device exists. Close waits for it and disposes it.
        /// </summary>
        private readonly Task<Sentron3WADevice> m_DeviceUsedInsteadOfUnknownDevices;
        /// <summary>
        /// Used only to read the BSS status compound directly from the device after a self test
        /// with trip.
        /// </summary>
        private Sentron3WADeviceAction deviceAction;

        /// <summary>
        /// Chains to the other constructor, which first creates the default device-actions and
        /// commands objects and starts the background task. These two assignments then replace
        /// those defaults with the injected ones.
        /// </summary>
        internal Sentron3WABreakerTestsDisplayControlActions(ISentron3WABreakerTestsDisplayControlUI ui,
            ISentron3WABreakerTestsDisplayControlDeviceActions deviceAction,
            ISentron3WABreakerTestsDisplayControlCommands commands,
            Project project,
            Sentron3WADevice sentron3WADevice)
            : this(ui, project, sentron3WADevice)
        {
            m_3WADeviceActions = deviceAction;
            m_Sentron3WACommands = commands;
        }

        internal Sentron3WABreakerTestsDisplayControlActions(ISentron3WABreakerTestsDisplayControlUI ui,
            Project project,
            Sentron3WADevice sentron3WADevice)
        {
            m_UI = ui;
            m_Project = project;
            m_sentron3WADevice = sentron3WADevice;
            // Runs on a thread-pool task so that constructing the control does not wait for the
            // in-memory project and device to be built.
            m_DeviceUsedInsteadOfUnknownDevices = Task.Factory.StartNew(() => TestDataDevice.CreateAnonymousDevice(project.Application));

            m_3WADeviceActions = new Sentron3WABreakerTestsDisplayControlDeviceActions(m_sentron3WADevice);
            m_Sentron3WACommands = new Sentron3WABreakerTestsDisplayControlCommands();
            deviceAction = new Sentron3WADeviceAction(m_sentron3WADevice, "");
        }


        /// <summary>
        /// Order matters: the test runs only after a successful connect, and the trip state is only
        /// determined after the test succeeded. The finally block disconnects on every path once
        /// the connect has worked, including failures and exceptions.
        /// </summary>
        internal void RunTestAndRefresh(Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action.TestType testName)
        {
            Sentron3WADeviceAction sentron3WAAction = null;
            // Returns early without calling Disconnect, because the try/finally starts only after
            // the channel reports itself connected.
            if (!m_sentron3WADevice.CommunicationChannel.Connect(x => sentron3WAAction = (Sentron3WADeviceAction)x).IsConnected())
            { return; }

            try
            {
                DeviceActionResult result = m_3WADeviceActions.ExecuteTest(testName);
                // A failed test or one stopped by the user uploads no log, but the finally block
                // still disconnects.
                if (result == DeviceActionResult.Failed || result == DeviceActionResult.StoppedByUser)
                {
                    return;
                }


                // The LED test ends here without any log upload.
                if (testName != TestType.LedTest)
                {
                    bool isBreakerTripped = false;
                    // Fetched for every test except the LED test, because the upload command
                    // receives this property as well.
                    var bssAvailable = m_sentron3WADevice.ParameterSetProperties.Get<IProperty>("ModuleBSS");
                    // Unless the test being run is SelfTestWithTrip, isBreakerTripped stays false
                    // and the log is uploaded as not tripped.
                    if (testName == TestType.SelfTestWithTrip)
                    {
                        // Takes the automatic path only when the property's value string equals
                        // the value member of the drop-down entry whose value member is "1". Any
                        // other value falls through to asking the user.
                        if (bssAvailable.Value.ToString() == bssAvailable.GetDropDownList().FindItemByValueMember("1").ValueMember)
                        {
                            var bssSatus = m_sentron3WADevice.ParameterSetChannels.Get<ICompound>("Bss_BSS_STATUS");
                            ushort[] outValue;
                            // If the read fails, the compound keeps its previous transport value,
                            // so the trip state is only taken from a successful read.
                            if (deviceAction.ReceiveFromDevice(bssSatus, out outValue))
                            {
                                bssSatus.TransportValue = outValue;
                                // The element is read after TransportValue is assigned, so it
                                // reflects the fresh read. The breaker counts as tripped when the
                                // main-contacts-closed element is false.
                                isBreakerTripped = !m_sentron3WADevice.ParameterSetChannels.Get<ICompoundElement>("Bss_BSS_STATUS_MAIN_CONTACTS_CLOSED").Value.ToBool();
                            }
                        }
                        else
                        {
                            // Any answer other than Yes leaves isBreakerTripped false.
                            var result12 = FeedbackHandler.Show(Resource.AskUserIfBreakerIsTripped, "", PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                            if (result12 == DialogResult.Yes)
                            {
                                isBreakerTripped = true;
                            }
                        }



                    }
                    // Result blocks until the background device creation has finished. If that
                    // task faulted, Result throws an AggregateException, and the finally block
                    // still disconnects.
                    UploadTestLog(m_DeviceUsedInsteadOfUnknownDevices.Result, testName, isBreakerTripped, bssAvailable);
                }

            }
            finally
            {
                m_sentron3WADevice.CommunicationChannel.Disconnect();
            }
        }

        /// <summary>
        /// Passes the live device and the anonymous copy to the upload command, along with the test
        /// type, trip state and BSS property.
        /// </summary>
        internal void UploadTestLog(Sentron3WADevice sentron3WADeviceCopy, TestType testType, bool isBreakerTripped, IProperty isBssAvaiable)
        {
            m_Sentron3WACommands.CommandUpload3WALog(m_sentron3WADevice, sentron3WADeviceCopy, testType, isBreakerTripped, isBssAvaiable);

        }

        /// <summary>
        /// Wait rethrows if the creation task faulted, and in that case Dispose is not reached.
        /// </summary>
        internal void Close()
        {
            m_DeviceUsedInsteadOfUnknownDevices.Wait();
            m_DeviceUsedInsteadOfUnknownDevices.Dispose();
        }

        /// <summary>
        /// An empty selection issues no command, so nothing is added to the command processor.
        /// </summary>
        internal void DeleteSelectedData(List<TestDataResult> selection)
        {
            if (selection.Count > 0)
            {
                m_Sentron3WACommands.CommandDeleteData(m_sentron3WADevice.TestData, selection);
            }
        }
    }

    /// <summary>
    /// Wraps test-data operations in commands run through the shared command processor.
    /// </summary>
    internal class Sentron3WABreakerTestsDisplayControlCommands : ISentron3WABreakerTestsDisplayControlCommands
    {

        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The test type, trip state and BSS property are stored on the live device before the
        /// command is built, so the upload command can read them from there.
        /// </summary>
        public void CommandUpload3WALog(Sentron3WADevice Sentron3WADevice, Sentron3WADevice Sentron3WADeviceCopy, TestType testType, bool isBreakerTripepd, IProperty isBSSAvaiable)
        {
            Sentron3WADevice.TestType = testType;
            Sentron3WADevice.isBreakerTripped = isBreakerTripepd;
            Sentron3WADevice.isBssAvaible = isBSSAvaiable;
            // The lambda builds a new upload command each time it runs, so each retry executes a
            // fresh command instance.
            Upload3WALog(() =>
            { CommandProcessor.Instance.Do(new CommandUpload3WALog(new DeviceActionRunner(), Sentron3WADevice, Sentron3WADeviceCopy, new MergeVisitor(), new ReorganizerVisitor(), testType)); });
        }

        /// <summary>
        /// Loops until the action completes or the user declines to retry. A corrupted log is
        /// logged and answered with a Retry/Cancel box: Retry runs the action again, and Cancel
        /// leaves the loop with nothing uploaded. Exceptions of any other type propagate to the
        /// caller.
        /// </summary>
        private static void Upload3WALog(System.Action action)
        {
            while (true)
            {
                try
                {
                    action();
                }
                catch (CorruptedTdTestLogFileException e)
                {
                    s_Logger.ErrorFormat("TestLogFile corrupted at {0} when uploading from TD", e.Message);
                    if (Siemens.Automation.PMC.Utils.FeedbackHandler.Show(Resource.CorruptedTestLogRetryQuestion_CAT_MESSAGE, "", PmcFeedbackBoxButton.RetryCancel, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK) == DialogResult.Retry)
                    {
                        continue;
                    }
                    break;
                }
                break;
            }
        }

        /// <summary>
        /// Deletion goes through the command processor together with a reorganizer visitor.
        /// </summary>
        public void CommandDeleteData(TestDataRoot testDataRoot, List<TestDataResult> itemsToDelete)
        {

            CommandProcessor.Instance.Do(new CommandDeleteTestDataSentron3WA(testDataRoot, itemsToDelete, new ReorganizerVisitor()));
        }


        public void CommandMarkItems(Project project, params Guid[] itemNames)
        {
            CommandProcessor.Instance.Do(new CommandMarkItems(project, itemNames));
        }

    }

    /// <summary>
    /// Executes the device's test command while controlling whether messages, confirmations, the
    /// progress bar and device validation are shown or performed.
    /// </summary>
    internal class Sentron3WABreakerTestsDisplayControlDeviceActions : ISentron3WABreakerTestsDisplayControlDeviceActions
    {
        private readonly Sentron3WADevice m_Sentron3WADevice;

        public bool SuppressMessages { get; set; }
        public bool SuppressValidation { get; set; }

        internal Sentron3WABreakerTestsDisplayControlDeviceActions(Sentron3WADevice Sentron3WADevice)
        {
            m_Sentron3WADevice = Sentron3WADevice;
            // Both flags default to true, so tests run without messages, confirmation, progress
            // bar or device validation unless a caller changes them.
            SuppressMessages = true;
            SuppressValidation = true;

        }

        public DeviceActionResult ExecuteTest(TestType testType)
        {
            // Looks the command up by key in the parameter set's command dictionary. The as-cast
            // yields null when the entry is not a Command.
            return ExecuteDeviceAction(m_Sentron3WADevice.GetParameterSet().DictionaryCommands["ExecuteTestSentron3WADeviceAction"] as Siemens.Automation.PMC.Business.Properties.Command, testType);
        }

        /// <summary>
        /// Returns StoppedByUser when the action's status is stopped, otherwise Failed when the
        /// device reports the command did not succeed, otherwise Succeeded. The stop check comes
        /// first, so a stopped run is never reported as Failed.
        /// </summary>
        private DeviceActionResult ExecuteDeviceAction(Siemens.Automation.PMC.Business.Properties.Command command, TestType test)
        {
            DeviceAction deviceAction = null;

            m_Sentron3WADevice.CmdDeviceAction(command, (action) =>
                {
                    deviceAction = action;
                    action.DisableCommunicationError = SuppressMessages;
                    action.DisableConfirmation = SuppressMessages;
                    action.DisableProgressBar = SuppressMessages;
                    // Validation is switched off only when suppression is on. When
                    // SuppressValidation is false, the action keeps its own ValidateDevice
                    // setting.
                    if (SuppressValidation)
                    {
                        action.ValidateDevice = !SuppressValidation;
                    }

                    // Only an execute-test action receives the test type; other action types are
                    // left as they are.
                    var deviceCopyAction = action as ExecuteTestSentron3WADeviceAction;
                    {
                        if (deviceCopyAction != null)
                        { deviceCopyAction.CurrentTestType = test; ;
                        }
                    }

                });

            if (deviceAction.Status.IsStopped) { return DeviceActionResult.StoppedByUser; }

            if (!m_Sentron3WADevice.CmdDeviceActionSucceed) { return DeviceActionResult.Failed; }

            return DeviceActionResult.Succeeded;


        }
    }

    /// <summary>
    /// Device level of the test-data tree. It holds identity data, master data and the list of
    /// reports, and supplies child nodes and cell values to the DevExpress virtual tree.
    /// </summary>
    public class TestDataDevice : IVirtualTreeListDataForTestDataTree, DevExpress.XtraTreeList.TreeList.IVirtualTreeListData, IDeviceLookup
    {

        public IM0 Sentron3WAIm0 { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public TestDataRoot Parent { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public Sentron3WADevice Device { get; set; }

        [System.Xml.Serialization.XmlArray]
        public string SerialNumber { get; set; }
        public string OrderNumber { get; set; }
        /// <summary>
        /// Not serialized; the serialized reports are held in TestDataReportsPersistence.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<TestDataReport> TestDataReports { get; set; }
        public List<TestDataReport> TestDataReportsPersistence { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        internal string NextTestReportName
        {
            get
            {
                // Numbers the report by the count of all reports, deleted ones included. With two
                // existing reports, the resource string is formatted with 3.
                return String.Format(Resource.TestDataReportName, this.TestDataReports.Count + 1);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        internal bool ContainsError
        {
            get
            {
                // Deleted reports are ignored, so a device whose only erroneous report is deleted
                // reports no error.
                return TestDataReports.Any(x => !x.IsDeleted && x.ContainsError);
            }
        }


        [System.Xml.Serialization.XmlIgnore]
        public Dictionary<uint, TestDataResult> AllResults
        {
            get
            {
                // Results are keyed by OID with indexer assignment, so a duplicate OID does not
                // throw; the last result met wins. If reports A and B both hold OID 5, B's result
                // is kept.
                var results = new Dictionary<uint, TestDataResult>();
                foreach (var result in this.TestDataReports.SelectMany(x => x.TestDataResults).Where(x => !x.IsDeleted))
                {
                    results[result.OID] = result;
                }
                return results;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Siemens.Automation.PMC.Business.Devices.MasterData.MasterDataDevice MasterData { get; set; }

        /// <summary>
        /// The master data is written under the XML element "MasterData" through this property,
        /// while the MasterData property itself is ignored.
        /// </summary>
        [System.Xml.Serialization.XmlElement("MasterData")]
        public ParameterCollection MasterDataPersister { get; set; }

        /// <summary>
        /// Starts with an empty report list; XmlSerializer also needs a public parameterless
        /// constructor.
        /// </summary>
        public TestDataDevice()
        {
            this.TestDataReports = new List<TestDataReport>();
        }



        /// <summary>
        /// A shallow copy: parent and device are shared, and only the fields in
        /// CopyPropertiesFromOtherDevice are taken over. Reports start empty.
        /// </summary>
        public TestDataDevice(TestDataDevice otherDevice)
            : this()
        {
            CopyPropertiesFromOtherDevice(otherDevice);
        }

        public TestDataDevice(Sentron3WADevice device, TestDataRoot root)
        {
            this.MasterData = this.CreateMasterData(root);
            this.TestDataReports = new List<TestDataReport>();
            this.Device = device;
            this.Parent = root;
        }

        void CopyPropertiesFromOtherDevice(TestDataDevice otherDevice)
        {
            this.Parent = otherDevice.Parent;
            this.Device = otherDevice.Device;
            this.SerialNumber = otherDevice.SerialNumber;
            this.DeviceId = otherDevice.DeviceId;
            this.OrderNumberEtu = otherDevice.OrderNumberEtu;
        }

        /// <summary>
        /// The ETU serial and order numbers are read from the device copy's parameter set, so that
        /// device must already hold those properties.
        /// </summary>
        public TestDataDevice(string serialNumber, string orderNumber, Sentron3WADevice deviceCopy, TestDataRoot root)
        {


            this.MasterData = this.CreateMasterData(root);
            this.TestDataReports = new List<TestDataReport>();
            this.SerialNumber = serialNumber;
            this.OrderNumber = orderNumber;
            this.SerialNumberEtu = deviceCopy.ParameterSetProperties.Get<IDeviceProperty>("Etu_IDENT_BREAKER_SERIAL_NUMBER").Value.ToString();
            this.OrderNumberEtu = deviceCopy.ParameterSetProperties.Get<IDeviceProperty>("Etu_IDENT_BREAKER_ORDER_ID").Value.ToString();
            this.Device = deviceCopy;
            this.Parent = root;

        }


        /// <summary>
        /// Returns the project's own master data object rather than a new one. It tags that object
        /// and stamps inspection date and time with the same current moment, so every device built
        /// from the same root shares it.
        /// </summary>
        public Siemens.Automation.PMC.Business.Devices.MasterData.MasterDataDevice CreateMasterData(TestDataRoot root)
        {
            var devices = root.Project.MasterData;
            devices.Tags.Add("FOR_TEST");
            var currentTime = DateTime.Now;
            devices.ParameterSetProperties.Get<IProperty>(@"Inspection/Date").SetValueRaw(currentTime);
            devices.ParameterSetProperties.Get<IProperty>(@"Inspection/Time").SetValueRaw(currentTime);

            return devices;
        }

        public void AcceptVisitor(ITestDataVisitor visitor, params object[] parameters)
        {
            visitor.VisitTestDataDevice(this, parameters);
        }

        /// <summary>
        /// Builds a new device in its own in-memory project and adds it as a child of a project
        /// handle with an empty object id. The application may be null.
        /// </summary>
        public static Sentron3WADevice CreateAnonymousDevice(IApplication application = null)
        {
            var project = new Project(new StorageInMemory());
            project.Application = application;
            var testData = TypeId.Sentron3WA.Create<Sentron3WADevice>();
            testData.Project = project;
            project.Index.AddItem(testData, InsertPosition.AsChild, new ProjectItemHandle(project.Index, null, ObjectId.Empty, "DUMMY", TypeId.Project));
            return testData;
        }


        /// <summary>
        /// The string is produced by a ToStringVisitor writing into the builder.
        /// </summary>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            ((ITestDataVisitor)new ToStringVisitor()).VisitTestDataDevice(this, sb);
            return sb.ToString();
        }

        /// <summary>
        /// Also true when there are no reports at all, because All over an empty list returns true.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return TestDataReports.All(x => x.IsDeleted);
            }
        }

        public Guid DeviceId { get; set; }

        /// <summary>
        /// The details of the device level are editable and come from the master data tree. Its
        /// main image index is 2 and its status index is -1.
        /// </summary>
        bool IVirtualTreeListDataForTestDataTree.IsDetailsReadOnly { get { return false; } }
        IEnumerable<Siemens.Automation.PMC.Business.Properties.IParameterSetItem> IVirtualTreeListDataForTestDataTree.Details { get { return this.MasterData.ParameterSetProperties.GetTree(); } }
        int IVirtualTreeListDataForTestDataTree.MainImageIndex { get { return 2; } }
        int IVirtualTreeListDataForTestDataTree.StatusImageIndex { get { return -1; } }
        public IVirtualTreeListDataForTestDataTree GetCopy() { return new TestDataDevice(this); }
        [System.Xml.Serialization.XmlIgnore]
        public string OrderNumberComCan { get { return ""; } }
        [System.Xml.Serialization.XmlIgnore]
        public string SerialNumberComCan { get { return ""; } }

        public string OrderNumberEtu { get; set; }
        public string SerialNumberEtu { get; set; }

        /// <summary>
        /// Objects that are not TestDataDevice are ignored.
        /// </summary>
        public void SetProperties(IVirtualTreeListDataForTestDataTree other) { TestDataDevice otherDevice = other as TestDataDevice; if (otherDevice != null) { CopyPropertiesFromOtherDevice(otherDevice); } }
        void DevExpress.XtraTreeList.TreeList.IVirtualTreeListData.VirtualTreeGetChildNodes(DevExpress.XtraTreeList.VirtualTreeGetChildNodesInfo info)
        {
            info.Children = this.TestDataReports.Where(report => !report.IsDeleted).ToList();
        }
        void DevExpress.XtraTreeList.TreeList.IVirtualTreeListData.VirtualTreeGetCellValue(DevExpress.XtraTreeList.VirtualTreeGetCellValueInfo info)
        {
            // Columns not listed leave CellData unchanged. The name column shows DeviceId and the
            // details column shows the ETU order number.
            switch (info.Column.Name)
            {
                case "colName":
                    info.CellData = this.DeviceId;
                    break;

                case "colDetails":
                    info.CellData = this.OrderNumberEtu;
                    break;

                case "colOID":
                    info.CellData = "";
                    break;

                case "colStatusImageIndex":
                    info.CellData = ((IVirtualTreeListDataForTestDataTree)this).StatusImageIndex;
                    break;            
            }
        }
        void DevExpress.XtraTreeList.TreeList.IVirtualTreeListData.VirtualTreeSetCellValue(DevExpress.XtraTreeList.VirtualTreeSetCellValueInfo info)
        {
            // The Name cell's look-up maps the test data to a project device by its id.
            if (info.Column.Name == "colName" && info.NewCellData is Guid deviceId)
            {
                this.DeviceId = deviceId;
            }
        }

    }

    /// <summary>
    /// Report level of the test-data tree. Its children are the non-deleted results, and its
    /// status, id and deleted state are derived from them.
    /// </summary>
    public class TestDataReport : IVirtualTreeListDataForTestDataTree, DevExpress.XtraTreeList.TreeList.IVirtualTreeListData
    {
        public string Name { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public uint OID
        {
            get
            {
                // The highest OID among non-deleted results, or 0 when there are none. For results
                // with OIDs 4 (deleted), 7 and 5, this gives 7.
                return this.TestDataResults.Count > 0 && this.TestDataResults.Any(x => !x.IsDeleted) ? this.TestDataResults.Where(result => !result.IsDeleted).Select(x => x.OID).Max() : 0;
            }

        }

        [System.Xml.Serialization.XmlIgnore]
        internal TestDataDevice ParentDevice { get; set; }
        public List<TestDataResult> TestDataResults { get; set; }
        public List<TestDataResult> TestDataResultsPersistence { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        internal bool ContainsError
        {
            get
            {
                // Only results marked Error count here; Fail does not.
                return TestDataResults.Any(x => !x.IsDeleted && x.Result == TestDataResult.ResultType.Error);
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        internal bool WrongHardWare { get; private set; }


        public TestDataReportParameters Parameters { get; set; }

        public TestDataReport()
        {
            this.TestDataResults = new List<TestDataResult>();
        }

        public TestDataReport(TestDataReport other) : this()
        {
            CopyPropertiesFromOtherReport(other);
        }


        /// <summary>
        /// Creates a report holding exactly one result from the record. The parent device and its
        /// Device must be set, because the parameters are bound to that device's property set.
        /// </summary>
        public TestDataReport(Siemens.Automation.PMC.Business.Properties.SnGTestDataModel.TestRecord record, TestDataDevice parentDevice, string name = null)
            : this()
        {
            this.Name = name;
            this.ParentDevice = parentDevice;
            this.TestDataResults = new List<TestDataResult>();
            this.TestDataResults.Add(new TestDataResult(record, this));
            this.Parameters = new TestDataReportParameters(record.BreakerParameters.ToList(), this.ParentDevice.Device.ParameterSetProperties);
        }

        public void AcceptVisitor(ITestDataVisitor visitor, params object[] parameters)
        {
            visitor.VisitTestDataReport(this, parameters);
        }

        /// <summary>
        /// Parents are assigned before the results are added, so each added result points to this
        /// report.
        /// </summary>
        public void AddResults(List<TestDataResult> resultsToAdd)
        {
            foreach (var testDataResult in resultsToAdd)
            {
                testDataResult.ParentReport = this;
            }

            this.TestDataResults.AddRange(resultsToAdd);
        }

        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            ((ITestDataVisitor)new ToStringVisitor()).VisitTestDataReport(this, sb);
            return sb.ToString();
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool IsDeleted { get { return TestDataResults.All(x => x.IsDeleted); } set { } }
        bool IVirtualTreeListDataForTestDataTree.IsDetailsReadOnly { get { return true; } }
        IEnumerable<Siemens.Automation.PMC.Business.Properties.IParameterSetItem> IVirtualTreeListDataForTestDataTree.Details
        {
            get
            {
                // Details are empty when there are no parameters or a result has an error.
                // Otherwise the parent device's parameters are adjusted and its whole property
                // tree is shown read-only.
                if (Parameters.Parameters.Count == 0 || this.ContainsError)
                {
                    return new Siemens.Automation.PMC.Business.Properties.IParameterSetItem[] { };
                }
                else
                {
                    ParentDevice.Device.AdjustParameter();
                    return ParentDevice.Device.ParameterSetProperties.GetTree();                                     
                }
            }
        }
        int IVirtualTreeListDataForTestDataTree.MainImageIndex { get { return 3; } }
        int IVirtualTreeListDataForTestDataTree.StatusImageIndex
        {
            get
            {
                // Returns 0 when all results are deleted or none has a problem, 1 when any live
                // result is Error or Fail, and 2 when the only problem is Aborted. Error and Fail
                // take precedence: live results Aborted and Fail give 1.
                if (this.TestDataResults.All(x => x.IsDeleted))
                {
                    return 0;
                }
                if (this.TestDataResults.Where(x => !x.IsDeleted).Any(x => x.Result == TestDataResult.ResultType.Error || x.Result == TestDataResult.ResultType.Fail))
                {
                    return 1;
                }
                if (this.TestDataResults.Where(x => !x.IsDeleted).Any(x => x.Result == TestDataResult.ResultType.Aborted))
                {
                    return 2;
                }
                return 0;
            }
        }

        public IVirtualTreeListDataForTestDataTree GetCopy()
        {
            return new TestDataReport(this);
        }

        public void SetProperties(IVirtualTreeListDataForTestDataTree other)
        {
            TestDataReport otherReport = other as TestDataReport;
            if (otherReport != null) { CopyPropertiesFromOtherReport(otherReport); }
        }

        void DevExpress.XtraTreeList.TreeList.IVirtualTreeListData.VirtualTreeGetChildNodes(DevExpress.XtraTreeList.VirtualTreeGetChildNodesInfo info)
        {
            info.Children = this.TestDataResults.Where(result => !result.IsDeleted).ToList();
        }

        void DevExpress.XtraTreeList.TreeList.IVirtualTreeListData.VirtualTreeGetCellValue(DevExpress.XtraTreeList.VirtualTreeGetCellValueInfo info)
        {
            switch (info.Column.Name)
            {
                case "colName":
                    info.CellData = this.Name;
                    break;

                case "colDetails":
                    // Shows the count of non-deleted results in parentheses, for example "(3)".
                    info.CellData = string.Format("({0})", this.TestDataResults.Count(result => !result.IsDeleted));
                    break;

                case "colOID":
                    info.CellData = "";
                    break;

                case "colStatusImageIndex":
                    info.CellData = ((IVirtualTreeListDataForTestDataTree)this).StatusImageIndex;
                    break;
            }
        }

        void DevExpress.XtraTreeList.TreeList.IVirtualTreeListData.VirtualTreeSetCellValue(DevExpress.XtraTreeList.VirtualTreeSetCellValueInfo info)
        {
            switch (info.Column.Name)
            {
                case "colName":
                    // The cast throws if the new cell data is not a string; a null value is
                    // accepted.
                    this.Name = (string)info.NewCellData;
                    break;
            }
        }

        /// <summary>
        /// Copies only the parent device and the name; results and parameters are not copied.
        /// </summary>
        private void CopyPropertiesFromOtherReport(TestDataReport other)
        {
            this.ParentDevice = other.ParentDevice;
            this.Name = other.Name;
        }
    }
}
