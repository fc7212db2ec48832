using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using DevExpress.XtraTreeList;
using IVirtualTreeListDataAbstractClass = DevExpress.XtraTreeList.TreeList.IVirtualTreeListData;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using SnGTestDataModel = Siemens.Automation.PMC.Business.Properties.SnGTestDataModel;
using Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    /// <summary>
    /// This class represents the data-structure of a test-report.
    /// In combination with descriptors, it can this way be exchanged with the Communication and also be used in the Storage View.
    /// </summary>
    public class TestDataReportParameter
    {
        /// <summary>
        /// The parameter Id according to the parameter set instance it belongs to!
        /// </summary>
        public ushort DataPointId { get; set; }

        [XmlArray]
        /// <remarks>This format is Modbus specific and therefore mainly used for communication via Modbus!</remarks>
        public ushort[] ModbusData { get; set; }
        

        [XmlIgnore]
        public byte[] ModbusDataByteArray
        {
            get
            {
                // A deserialized parameter without data yields an empty array rather than null, so
                // callers can always take Length.
                if (ModbusData == null)
                {
                    return new byte[0];
                }

                // Each word becomes two bytes in BitConverter order, which is the machine's byte
                // order. On a little-endian machine the word 0x1234 gives 0x34 then 0x12, which
                // reverses the byte-array constructor. A value built from an odd byte count comes
                // back with its zero pad byte, so the result is one byte longer than the input.
                var modbusDataBytes = new byte[ModbusData.Length*2];
                for (var i = 0; i < ModbusData.Length; ++i)
                {
                    var modbusDataInBytes = BitConverter.GetBytes(ModbusData[i]);
                    modbusDataBytes[i*2] = modbusDataInBytes[0];
                    modbusDataBytes[i*2 + 1] = modbusDataInBytes[1];
                }
                return modbusDataBytes;
            }
        }

        // for deserialization
        public TestDataReportParameter()
        {
        }

        public TestDataReportParameter(ushort dataPointId, byte[] data)
        {
            DataPointId = dataPointId;

            // An odd byte count rounds up to one more word, so 5 bytes give 3 words and 4 bytes
            // give 2; an empty array gives no words.
            ModbusData = new ushort[data.Length/2 + (data.Length%2)];

            int i = 0;
            // The loop stops before the last byte when the count is odd, so ToUInt16 never reads
            // past the end of the array.
            for (; i < data.Length - 1; i+=2)
            {
                ModbusData[i/2] = BitConverter.ToUInt16(data, i);
            }
            if (i < data.Length)
            {
                // The leftover odd byte is padded with a zero second byte. On a little-endian
                // machine the byte 0xAB becomes the word 0x00AB.
                ModbusData[i / 2] = BitConverter.ToUInt16(new byte[] {data[i], 0}, 0);
            }
        }

        public TestDataReportParameter(SnGTestDataModel.TestBreakerParameter parameter)
        {
            DataPointId = parameter.DataPointId;
            // A parameter with no data gets an empty word array, so equality checks and
            // serialization never see a null ModbusData.
            ModbusData = parameter.Data.Any() ? parameter.GetModbusData() : new ushort[0];
        }
    }


    public class TestDataReportParameters : IEquatable<TestDataReportParameters>
    {
        [XmlIgnore]
        public Dictionary<ushort, TestDataReportParameter> ShownParameters { get; set; }

        [XmlIgnore]
        public Dictionary<ushort, TestDataReportParameter> Parameters { get; set; }

        public class TupleOfIdAndParameter
        {
            public ushort SourceId { get; set; }
            public TestDataReportParameter Parameter { get; set; }

            // for deserialization
            public TupleOfIdAndParameter()
            {
            }
        }

        /// <summary>
        /// These lists stand in for the XML-ignored dictionaries when the object is serialized. The
        /// dictionaries stay null after deserialization until something rebuilds them from these
        /// lists.
        /// </summary>
        public List<TupleOfIdAndParameter> ShownParameterListForSerialization { get; set; }
        public List<TupleOfIdAndParameter> ParameterListForSerialization { get; set; }
        
        public TestDataReportParameters()
        {
        }

        public TestDataReportParameters(IEnumerable<SnGTestDataModel.TestBreakerParameter> parameters,
                                        ParameterSetInstances descriptor)
        {
            try
            {
                // ToDictionary throws on duplicate DataPointIds as well as on enumeration
                // failures. Either way the result is an empty dictionary, so ShownParameters also
                // ends up empty.
                Parameters = parameters.ToDictionary(x => x.DataPointId,
                                                     x => new TestDataReportParameter(x));
            }
            catch(Exception)
            {
                // FDT communication can exit parameter scanning while a reset test data action is in progress!
                Parameters = new Dictionary<ushort, TestDataReportParameter>();
            }

            ShownParameters = new Dictionary<ushort, TestDataReportParameter>();
            // Only non-internal descriptor properties whose SourceID has a read value are shown.
            // SourceID is cast to ushort, so it must fit 0..65535 to match a key.
            foreach (var property in descriptor.GetAll().OfType<IDeviceProperty>().Where(y => !y.Internal))
            {
                if (Parameters.ContainsKey((ushort) property.SourceID))
                {
                    // Both dictionaries hold the same parameter object, so a change made through
                    // one is seen through the other.
                    ShownParameters[(ushort) property.SourceID] = Parameters[(ushort) property.SourceID];
                }
            }
        }

        /// <summary>
        /// Only the shown parameters take part in equality, so internal parameters may differ
        /// between two equal instances. A null on either side gives false, even when both are null.
        /// </summary>
        bool IEquatable<TestDataReportParameters>.Equals(TestDataReportParameters other)
        {
            if (ShownParameters == null || other.ShownParameters == null)
            {
                return false;
            }

            if (ShownParameters.Count != other.ShownParameters.Count)
            {
                return false;
            }

            // The words are compared in order, so the same words in a different order are not
            // equal.
            return ShownParameters.Keys.All(key => other.ShownParameters.ContainsKey(key) 
                                                                && other.ShownParameters[key].ModbusData.SequenceEqual(ShownParameters[key].ModbusData));
        }

        /// <summary>
        /// If any of the parameters is read-only relative to the master and the callbacks expect these as an optional posibility, they need to be passed in as parameters.
        /// </summary>
        /// <param name="visitor">Visitor instance to be called on this method</param>
        /// <param name="parameters">List of parameters for the visitor</param>
        public virtual void AcceptVisitor(ITestDataVisitor visitor, params object[] parameters)
        {
            visitor.VisitTestDataReportParameters(this, parameters);
        }
    }
}

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    /// <summary>
    /// This class represents a single test-result of a test-report.
    /// </summary>
    /// <remarks>
    /// In combination with descriptors, it can this way be exchanged with the Communication and also be used in the Storage View.
    /// </remarks>
    public class TestDataResult : IVirtualTreeListDataForTestDataTree, IVirtualTreeListDataAbstractClass
    {
        public enum TestType
        {
            SelfTestWithoutTrip,
            SelfTestWithTrip
        }

        public enum ResultType
        {
            Unknown,
            Pass,
            Fail,
            Error,
            Aborted
        }

        public TestType Type { get; set; }

        private string m_TestTypeText;

        public string TestTypeText
        {
            get
            {
                // An explicitly set text wins. Otherwise the text follows Type on every read, so
                // changing Type after construction also changes the shown name.
                if (String.IsNullOrEmpty(m_TestTypeText))
                {
                    switch (Type)
                    {
                        case TestType.SelfTestWithoutTrip:
                            return Resource.SelfTestWithoutTripText;
                        case TestType.SelfTestWithTrip:
                            return Resource.SelfTestWithTripText;
                    }
                }
                // Reached only for an empty custom text with a Type outside the two known values,
                // which returns that null or empty text.
                return m_TestTypeText;
            }
            set { m_TestTypeText = value; }
        }

        public ResultType Result { get; set; }


        private DateTime m_Time;

        public DateTime Time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }

        public UInt32 OID { get; set; }

        [XmlIgnore]
        internal TestDataReport ParentReport { get; set; }

        [XmlElement("TestLog")]
        public ParameterCollection TestLogDataPersister { get; set; }

        [XmlIgnore]
        public Business.Devices.Device TestLogDevice { get; set; }

        public TestDataResult(TestDataReport parentReport = null)
        {
            // This is the creation moment shown in the colDetails cell. The Time property
            // reads and writes the same value.
            m_Time = DateTime.Now;
            TestLogDevice = TestLogV2.NewItem();
            ParentReport = parentReport;
        }


        private void CopyParametersFromOtherResult(TestDataResult other)
        {
            // Copying m_Time keeps the displayed time of the source, and TestLogDevice is shared
            // by reference rather than cloned. TestTypeText reads through the getter, so the copy
            // gets a fixed text even when the source was only deriving it from Type.
            this.m_Time = other.m_Time;
            this.TestLogDevice = other.TestLogDevice;
            this.Type = other.Type;
            this.TestTypeText = other.TestTypeText;
            this.Result = other.Result;
            this.OID = other.OID;
            this.ParentReport = other.ParentReport;
            this.IsDeleted = other.IsDeleted;
        }

        /// <summary>
        /// This does not chain to the default constructor, so no new TestLogV2 item is created
        /// here; the log comes from the source.
        /// </summary>
        public TestDataResult(TestDataResult other)
        {
            CopyParametersFromOtherResult(other);
        }

        public TestDataResult(SnGTestDataModel.TestRecord record, TestDataReport parentReport = null)
            : this(parentReport)
        {
            ParentReport = parentReport;

            // Evaluations other than Pass, Fail and Aborted leave Result at Unknown.
            switch (record.TestResultData.ResultStructure.ResultEvaluation)
            {
                case SnGTestDataModel.TestResultStructure.ResultEvaluationType.Pass:
                    Result = ResultType.Pass;
                    break;
                case SnGTestDataModel.TestResultStructure.ResultEvaluationType.Fail:
                    Result = ResultType.Fail;
                    break;
                case SnGTestDataModel.TestResultStructure.ResultEvaluationType.Aborted:
                    Result = ResultType.Aborted;
                    break;
            }

            // The log created by the chained constructor is replaced here, so the record data is
            // written into a fresh item.
            TestLogDevice = TestLogV2.NewItem();
            var testLog = TestLogDevice as TestLogV2;

            // Test type and evaluation are stored as upper-case tags, which look like the tags
            // used to filter or mark logs.
            testLog.Tags.Add(new string[] {record.TestResultData.TestType.ToString().ToUpper()});
            testLog.Tags.Add(new string[] {record.TestResultData.ResultStructure.ResultEvaluation.ToString().ToUpper()});

            testLog.ParameterSetProperties.Get<IProperty>("Result").SetValueRaw(record.TestResultData.ResultStructure.ResultEvaluation);
            testLog.ParameterSetProperties.Get<IProperty>("MEMORY_TEST_Result").SetValueRaw(record.TestResultData.ResultStructure.ResultEvaluationMemoryTest);
            testLog.ParameterSetProperties.Get<IProperty>("TRANSDUCER_TEST_Result").SetValueRaw(record.TestResultData.ResultStructure.ResultEvaluationTransducerTest);
            testLog.ParameterSetProperties.Get<IProperty>("OPTION_LOG_TEST_Result").SetValueRaw(record.TestResultData.ResultStructure.ResultEvaluationOptionPlugTest);
            testLog.ParameterSetProperties.Get<IProperty>("MEASURING_CIRCUIT_Result").SetValueRaw(record.TestResultData.ResultStructure.ResultEvaluationMeasuringCircuitTest);
            
            testLog.ParameterSetProperties.Get<IProperty>("TRIP_TEST/RESULT").SetValueRaw(record.TestResultData.Is3WABreakerTripped);
            testLog.ParameterSetProperties.Get<IProperty>("TRIP_TEST/CONFIRMED_BY").SetValueRaw(record.TestResultData.IsBssAvaiable.Value);

            var compound = testLog.ParameterSetProperties.Get<ICompound>("Etu_ETU_ERROR_FLAGS");
            // The 32-bit state word is loaded into the compound as a whole. Only the elements
            // whose bit reads true are made visible afterwards, and elements that are false keep
            // their current visibility.
            compound.TransportValue = TransportValueConverter.UInt32ToTransportValue(record.TestResultData.ResultStructure.StateAndResult);

            foreach (var element in compound.GetActiveCompoundElements())
            {
                if (element.Value.ToBool())
                {
                    element.SetVisible(true);
                }
            }
            
            // Both known test types read TrippingTime, so both rely on ResultStructure being a
            // TripTestResultStructure.
            switch (record.TestResultData.TestType)
            {
                case SnGTestDataModel.TestTypeType.SelfTestWithoutTrip:
                    Type = TestType.SelfTestWithoutTrip;
                    //record.TestResultData.ResultStructure is the base class => cast into TestResultStructureWithStates to show the Values for Showing in the Test Data Details!
                    SetTripTestValues(record, testLog);
                    break;
                case SnGTestDataModel.TestTypeType.SelfTestWithTrip:
                    Type = TestType.SelfTestWithTrip;
                    testLog.Tags.Add(new string[] {"SelfTestWithTrip"});
                    SetTripTestValues(record, testLog);

                    break;
            }
        }

        private static void SetTripTestValues(SnGTestDataModel.TestRecord record, TestLogV2 testLog)
        {
            // This is a direct cast, so any other structure type throws InvalidCastException here.
            var record_ResultStructure_Cast = (SnGTestDataModel.TripTestResultStructure)record.TestResultData.ResultStructure;

            testLog.ParameterSetProperties.Get<IProperty>("TrippingTime").SetValueRaw(record_ResultStructure_Cast.TrippingTime);
        }

        public bool IsDeleted { get; set; }

        #region IVirtualTreeListData implementation

        /// <summary>
        /// The details tree of a single result is always read-only.
        /// </summary>
        bool IVirtualTreeListDataForTestDataTree.IsDetailsReadOnly
        {
            get
            {
                return true;
            }
        }
        
        [XmlIgnore]
        IEnumerable<IParameterSetItem> IVirtualTreeListDataForTestDataTree.Details
        {
            get
            {
                return TestLogDevice.ParameterSetProperties.GetTree();
            }
        }

        int IVirtualTreeListDataForTestDataTree.MainImageIndex
        {
            get
            {
                // The image indexes must match the image list used by the tree; -1 shows no image.
                switch (Type)
                {
                    case TestType.SelfTestWithoutTrip:
                        return 0;
                    case TestType.SelfTestWithTrip:
                        return 1;
                    default:
                        return -1;
                }
            }
        }

        int IVirtualTreeListDataForTestDataTree.StatusImageIndex
        {
            get
            {
                // Only Pass and Aborted have a status image. Fail, Error and Unknown all fall
                // through to -1.
                switch (Result)
                {
                    case ResultType.Pass:
                        return 0;
                    case ResultType.Aborted:
                        return 2;
                    default:
                        return -1;
                }
            }
        }

        public IVirtualTreeListDataForTestDataTree GetCopy()
        {
            return new TestDataResult(this);
        }

        public void SetProperties(IVirtualTreeListDataForTestDataTree other)
        {
            TestDataResult otherTestDataResult = other as TestDataResult;
            if (otherTestDataResult != null)
            {
                CopyParametersFromOtherResult(otherTestDataResult);
            }
        }

        void IVirtualTreeListDataAbstractClass.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
        {
            // A result is a leaf and never has child nodes.
            info.Children = new object[0] ; 
        }

        void IVirtualTreeListDataAbstractClass.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
        {
            switch (info.Column.Name)
            {
                case "colName":
                    info.CellData = TestTypeText;
                    break;
                case "colDetails": 
                    // The time is formatted with the current thread culture, so the same record
                    // reads differently on machines with different regional settings.
                    info.CellData = m_Time.ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
                    break;
                case "colOID":
                    info.CellData = OID;
                    break;
                case "colStatusImageIndex":
                    info.CellData = ((IVirtualTreeListDataForTestDataTree)this).StatusImageIndex;
                    break;
            }
        }

        /// <summary>
        /// Any edit in the tree renames the test. A null edit clears the custom text, and the text
        /// then falls back to the name derived from Type.
        /// </summary>
        void IVirtualTreeListDataAbstractClass.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
        {
            TestTypeText = (string)info.NewCellData;
        }

        #endregion

        /// <summary>
        /// If any of the parameters is read-only relative to the master and the callbacks expect these as an optional posibility, they need to be passed in as parameters.
        /// </summary>
        /// <param name="visitor">Visitor instance to be called on this method</param>
        /// <param name="parameters">List of parameters for the visitor</param>
        public virtual void AcceptVisitor(ITestDataVisitor visitor, params object[] parameters)
        {
            visitor.VisitTestDataResult(this, parameters);
        }

        public override string ToString()
        {
            // Deleted results get a "d" suffix, for example "17d, ".
            return String.Format("{0}{1}, ", OID, (IsDeleted ? "d" : ""));
        }
    }
}

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    /// <summary>
    /// Container for Test Data for one Sentron 3WA Device
    /// </summary>
    /// <remarks>
    /// Used only for SERIALIZATION!
    /// Enables direct access between Test Data Cockpit and Packets that don't know each other.
    /// Only contains deleted flag for report to retain key information about Reports
    /// that will not be Uploaded at all (e.g. if the Report contains no test data).
    /// </remarks>
    [XmlRoot("TestData")]
    public class TestDataRoot : IVirtualTreeListDataAbstractClass
    {
        /// <summary>
        /// Define a little wrapper, which sets the Last Oid Upload actively only if really changed
        /// </summary>
        [DebuggerDisplay("No of elements = {m_MaxOIDs.Count}")]
        public class MaxOIDContainer
        {
            /// <summary>
            /// This wrapper decides if the actual value is higher or lower than the saved value
            /// </summary>
            /// <param name="orderAndSerialNumber">Ident-Number of the actual connected Sentron WA 3 Breaker</param>
            /// <param name="maxOid">Maximum OID Uploaded</param>
            public void SetMaxOid(string orderAndSerialNumber, UInt32 maxOid)
            {
                // The stored value only rises. A lower or equal value, such as one from a
                // re-upload or a reset device, is ignored. A key not yet known reads as 0, so for
                // a new key any value above 0 is stored.
                if (GetMaxOid(orderAndSerialNumber) < maxOid)
                {
                    m_MaxOIDs[orderAndSerialNumber] = maxOid;
                }
            }

            public class OIDContainerData
            {
                public string TdIm0 { get; set; }
                public UInt32 MaxOid { get; set; }
            }

            [XmlIgnore]
            public Dictionary<string, UInt32> Data
            {
                get { return m_MaxOIDs; }
            }

            public List<OIDContainerData> MaxOidData { get; set; }

            public UInt32 GetMaxOid(SnGTestDataModel.TestLogFile.IM0 tdim0)
            {
                // The key is the order number directly followed by the serial number, with no
                // separator, so different splits of the same characters map to the same key.
                return GetMaxOid((tdim0.OrderNumber) + (tdim0.SerialNumber));
            }
            public void SetMaxOid(SnGTestDataModel.TestLogFile.IM0 tdim0, UInt32 maxOid)
            {
                SetMaxOid((tdim0.OrderNumber) + (tdim0.SerialNumber), maxOid);
            }

            /// <summary>
            /// The dictionary is XML-ignored, so this list must be filled before serializing or no
            /// maximum values are written.
            /// </summary>
            public void PrepareXmlSerialization()
            {
                MaxOidData = new List<OIDContainerData>();
                foreach (var pair in m_MaxOIDs)
                {
                    MaxOidData.Add(new OIDContainerData() {TdIm0 = pair.Key, MaxOid = pair.Value});
                }
            }
            public void AfterDeserialization()
            {
                // A missing list keeps the current entries, but a present list replaces all of
                // them. Duplicate keys in the list keep the last value.
                if (MaxOidData != null)
                {
                    m_MaxOIDs.Clear();
                    MaxOidData.ForEach(x => m_MaxOIDs[x.TdIm0] = x.MaxOid);
                }
            }

            private readonly Dictionary<string, UInt32> m_MaxOIDs = new Dictionary<string, UInt32>();

            private UInt32 GetMaxOid(string orderAndSerialNumber)
            {
                UInt32 res;
                m_MaxOIDs.TryGetValue(orderAndSerialNumber, out res);

                return res;
            }
        }


        /// <summary>
        /// TestDataDevices: Device-data for all connected shared-devices!
        /// Is only supposed to be shared with the Sentron 3WA device!
        /// ATTENTION: As the class is handled as a packet in the Projects as well as an internal device, it has to have a deletion-flag.
        ///            This flag is used on the UI-side to hide items FROM THIS LIST that are already flagged as 'to be deleted' within the Project itself.
        ///            As a result of the special SN-G download characteristics, there are an exceptions for this behavior.
        ///               They are:
        ///                 1) duplicate reports
        ///                 2) zero-size reports
        ///                     => upload the report (even if it already exists!), but set the checkbox for this report to 'do not upload, merely flag as deleted!
        ///            As the user then has to be able to unhide those in order to download them the device treats them separately from the Project-Packet.
        ///            I e be careful with change the 'rules of the game' that are in place since the report has to exist at least once before it is downloaded in order for the checkbox to get the proper value!
        ///            For the common use-case to advance one week (or several) nothing in particular has to be observed...
        /// * Use-Case for first download:
        ///   1) Upload All
        /// * Typical Use-Case here:
        ///   1) Full backup
        ///   2) Save project to disk (can be opened with different version of PMC)
        ///   3) Continue working by pressing the button 'Delete'
        ///   4) Advance time some weeks and upload everything again
        /// * Use-Cases to download single reports:
        ///   Just remember that the report has to be uploaded at least once in order for the checkbox to show up!
        ///   1) Upload All
        ///      1.1) Hide one report in the data-tree to only show the report to be downloaded 
        ///      1.2) Full backup
        ///      1.3) Full backup again
        ///   2) Upload All
        ///      2.1) Delete report normally
        ///      2.2) Hide one report in the data-tree to only show the report to be downloaded
        ///      2.3) Full backup
        /// </summary>
        [XmlIgnore]
        public List<TestDataDevice> TestDataDevices { get; set; }

        [XmlIgnore]
        public Business.Project Project { get; set; }

        public MaxOIDContainer MaxOid { get; set; }

        [XmlIgnore]
        public List<TestDataDevice> VisibleTestDataDevices
        {
            get
            {
                // A fresh list is returned, so adding to it does not change TestDataDevices.
                return (new List<TestDataDevice>(TestDataDevices.Where(x => !x.IsDeleted)));
            }
        }

        /// <summary>
        /// Deprecated! Set it from outside directly during serialization!
        /// </summary>
        public List<TestDataDevice> TestDataDevicesPersistence { get; set; }


        [XmlIgnore]
        public Business.Devices.Sentron3WA.Sentron3WADevice Parent { get; set; }

        public class ChangedElementEventArgs : EventArgs
        {
            public SnGTestDataModel.TestLogFile.IM0 sentron3WAIm0 { get; private set; }
            public UInt32 LastUploadedOid { get; private set; }

            public ChangedElementEventArgs(SnGTestDataModel.TestLogFile.IM0 sentron3WAiM0, UInt32 lastOid)
            {
                sentron3WAIm0 = sentron3WAiM0;
                LastUploadedOid = lastOid;
            }
        }


        // deserialization
        public TestDataRoot()
        {
        }

        public TestDataRoot(Business.Devices.Sentron3WA.Sentron3WADevice device)
        {
            TestDataDevices = new List<TestDataDevice>();
        }

        public TestDataRoot(ITestDataVisitor mergeVisitor, SnGTestDataModel.TestLogFileV2 testLogFile, Business.Devices.Sentron3WA.Sentron3WADevice device)
        {
            TestDataDevices = new List<TestDataDevice>();

            mergeVisitor.VisitTestDataRoot(this, testLogFile, new List<TestDataResult>());
        }

        public void AcceptVisitor(ITestDataVisitor visitor, params object[] parameters)
        {
            visitor.VisitTestDataRoot(this, parameters);

            // Change notification is only sent when a merge brings in a new log file, so
            // parameters must hold at least one element in that case.
            if (visitor is MergeVisitor && parameters[0] is SnGTestDataModel.TestLogFileV2)
            {
                FireCollectionChangedEvent();
            }

            // Merging and reorganizing mark the project dirty so that the changes get saved.
            if(visitor is MergeVisitor || visitor is ReorganizerVisitor)
            {
                SetDirtyFlag();
            }
        }

        public void Delete(List<TestDataResult> itemsToBeDeleted)
        {
            // An empty list causes neither a notification nor a dirty project.
            if (itemsToBeDeleted.Count > 0)
            {
                itemsToBeDeleted.ForEach(x => x.IsDeleted = true);
                FireCollectionChangedEvent();
                SetDirtyFlag();
            }
        }

        public void UnDelete(List<TestDataResult> itemsToBeUnDeleted)
        {
            if (itemsToBeUnDeleted.Count > 0)
            {
                itemsToBeUnDeleted.ForEach(x => x.IsDeleted = false);
                FireCollectionChangedEvent();
                SetDirtyFlag();
            }
        }

        public bool AllIsDeleted()
        {
            // This is true when there are no results at all.
            return TestDataDevices.SelectMany(x => x.TestDataReports).SelectMany(y => y.TestDataResults).All(z => z.IsDeleted);
        }

        public void UpdateDeviceMapping(Business.Project project)
        {
            TestDataDevices.ForEach(delegate(TestDataDevice testDataDevice)
            {
                // A device that is no longer in the project index loses its mapping, and
                // Guid.Empty marks it as unmapped. The device's data itself is kept.
                if(!(project.Index.Items.Contains(ObjectId.FromGuid(testDataDevice.DeviceId))))
                {
                    // remove mapping
                    testDataDevice.DeviceId = Guid.Empty;
                }
            });

            FireCollectionChangedEvent();
        }

        public void FireCollectionChangedEvent(ChangedElementEventArgs changedElement = null)
        {
            NotificationHandler.Instance.TriggerTestDataTreeChangedFor3WA(changedElement);
        }

        public void SetDirtyFlag()
        {
            // Without an attached project the changes are not flagged for saving.
            if(Project != null)
            {
               Project.IsDirty = true;
            }
        }

        public void PreparePrinting()
        {
        }

        public void PrepareXmlSerialization()
        {
            ITestDataVisitor visitor = new PrepareXmlSerializationVisitor();

            // Must run before XML serialization so the persisted lists reflect the current
            // in-memory state.
            visitor.VisitTestDataRoot(this, null);
        }

        public void AfterDeserialization()
        {
            ITestDataVisitor visitor = new FinishXmlDeserializationVisitor();

            // Must run after XML deserialization to rebuild the in-memory state from the persisted
            // lists.
            visitor.VisitTestDataRoot(this, null);
        }

        public string DetailedInfo()
        {
            ITestDataVisitor detailedToStringVisitor = new DetailedToStringVisitor();
            var detailsBuilder = new StringBuilder();

            detailedToStringVisitor.VisitTestDataRoot(this, detailsBuilder);
            
            return detailsBuilder.ToString();
        }

        public override string ToString()
        {
            ITestDataVisitor toStringVisitor = new ToStringVisitor();
            var detailsBuilder = new StringBuilder();

            toStringVisitor.VisitTestDataRoot(this, detailsBuilder);

            return detailsBuilder.ToString();
        }

        #region IVirtualTreeListData implementation
        
        void IVirtualTreeListDataAbstractClass.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
        {
            // Devices flagged as deleted are hidden from the tree but stay in TestDataDevices.
            info.Children = new List<TestDataDevice>(TestDataDevices.Where(x => !x.IsDeleted));
        }

        // should never be called
        void IVirtualTreeListDataAbstractClass.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
        {
        }

        void IVirtualTreeListDataAbstractClass.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
        {
        }
        #endregion
    }
}
