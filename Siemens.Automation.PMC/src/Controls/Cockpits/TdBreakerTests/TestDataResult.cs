/*
 * Wraps one breaker test record as a leaf node in a virtual tree list of test data. Building from
 * a TestRecord maps the record's result evaluation and test type onto the local enums. It then
 * fills a new TestLog device's parameter set with the record's values, branching by test type into
 * the meter, transformer or trip-test setters. The tree list reads cells, images and read-only
 * details through the explicit interface members. Copying runs through
 * CopyParametersFromOtherResult, which the copy constructor and SetProperties share. MCCB device
 * creation and device lookup are handed to ParentReport, so it must be set before those members
 * are used.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.SnGTestDataModel;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Properties;
using DevExpress.XtraTreeList;
using static DevExpress.XtraTreeList.TreeList;
using CDressPropertyCollection = System.Collections.Generic.List<Siemens.Automation.PMC.Business.Properties.IParameterSetItem>;
using TestDataResultType = Siemens.Automation.PMC.Business.Properties.SnGTestDataModel.TestResultStructure.ResultEvaluationType;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    /// <summary>
    /// Represents the result of a test.
    /// </summary>
    public class TestDataResult : IVirtualTreeListDataForTestDataTree, IVirtualTreeListData, IMCCBCreator
    {
        /// <summary>
        /// Describes the test type.
        /// </summary>
        public enum TestType
        {
            /// <summary>
            /// The unknown test type
            /// </summary>
            Unknown,

            /// <summary>
            /// The meter test type
            /// </summary>
            MeterTest,

            /// <summary>
            /// The transformer test type
            /// </summary>
            TransformerTest,

            /// <summary>
            /// The L test type
            /// </summary>
            LTest,

            /// <summary>
            /// The S test type
            /// </summary>
            STest,

            /// <summary>
            /// The I test test type
            /// </summary>
            ITest,

            /// <summary>
            /// The N test test type
            /// </summary>
            NTest,

            /// <summary>
            /// The G test test type
            /// </summary>
            GTest
        }

        /// <summary>
        /// Describes the result of the test.
        /// </summary>
        public enum ResultType
        {
            /// <summary>
            /// The unknown result
            /// </summary>
            Unknown,

            /// <summary>
            /// The positive result
            /// </summary>
            Pass,

            /// <summary>
            /// The negative result
            /// </summary>
            Fail,

            /// <summary>
            /// The incorrect result 
            /// </summary>
            Error,

            /// <summary>
            /// The test was aborted and therefore the result is undeterminable
            /// </summary>
            Aborted
        }

        /// <summary>
        /// Backs Time and the "colDetails" cell; the constructor taking a parent report stamps it
        /// with DateTime.Now, while the parameterless constructor leaves it at default(DateTime).
        /// </summary>
        private DateTime m_Time;
        /// <summary>
        /// Explicit display text for the test type; while it is null or empty, the TestTypeText
        /// getter derives a localized text from Type instead.
        /// </summary>
        private string m_TestTypeText;

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public TestType Type { get; set; }

        /// <summary>
        /// Gets or sets the type text.
        /// </summary>
        /// <value>
        /// The type text.
        /// </value>
        public string TestTypeText
        {
            get
            {
                // A non-empty stored text always wins. Otherwise each named Type maps to its
                // resource string, e.g. Type = STest with no stored text gives
                // Resource.TestDataResultSTest. Only a Type value outside the named members falls
                // through to the stored null or empty text.
                return string.IsNullOrEmpty(this.m_TestTypeText)
                           ? this.Type == TestType.Unknown
                                 ? Resource.Unknown
                                 : this.Type == TestType.MeterTest
                                       ? Resource.TestDataResultMeterTest
                                       : this.Type == TestType.TransformerTest
                                             ? Resource.TestDataResultTransformerTest
                                             : this.Type == TestType.LTest
                                                   ? Resource.TestDataResultLTest
                                                   : this.Type == TestType.STest
                                                         ? Resource.TestDataResultSTest
                                                         : this.Type == TestType.ITest
                                                               ? Resource.TestDataResultITest
                                                               : this.Type == TestType.NTest
                                                                     ? Resource.TestDataResultNTest
                                                                     : this.Type == TestType.GTest
                                                                           ? Resource.TestDataResultGTest
                                                                           : this.m_TestTypeText
                           : this.m_TestTypeText;
            }
            set
            {
                // Storing null or an empty string brings back the text derived from Type.
                this.m_TestTypeText = value;
            }
        }

        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        /// <value>
        /// The result.
        /// </value>
        public ResultType Result { get; set; }

        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>
        /// The time.
        /// </value>
        public DateTime Time
        {
            get
            {
                return this.m_Time;
            }
            set
            {
                this.m_Time = value;
            }
        }

        /// <summary>
        /// Gets or sets the OID.
        /// </summary>
        /// <value>
        /// The OID.
        /// </value>
        public uint OID { get; set; }

        /// <summary>
        /// Gets or sets the parent report.
        /// </summary>
        /// <value>
        /// The parent report.
        /// </value>
        [XmlIgnore]
        internal TestDataReport ParentReport { get; set; }

        /// <summary>
        /// Gets or sets the test log device.
        /// </summary>
        /// <value>
        /// The test log device.
        /// </value>
        [XmlIgnore]
        public Device TestLogDevice { get; set; }


        /// <summary>
        /// Itializes a new instance of <see cref="TestDataResult"/>
        /// </summary>
        public TestDataResult()
        {
        }

        /// <summary>
        /// Itializes a new instance of <see cref="TestDataResult"/>
        /// </summary>
        public TestDataResult(TestDataReport parentReport = null) {
            // Unlike the parameterless constructor, this one stamps the creation time and gives
            // the result a new TestLog device, so Details and the value setters have a parameter
            // set to work on.
            this.m_Time = DateTime.Now;
            this.TestLogDevice = TestLog.NewItem();
            ParentReport = parentReport;
        }

        /// <summary>
        /// Itializes a new instance of <see cref="TestDataResult"/>
        /// </summary>
        public TestDataResult(TestDataResult other)
        {
            // TestLogDataPersister is not among the copied members, so a copy starts with it
            // unset.
            CopyParametersFromOtherResult(other);
        }

        private void CopyParametersFromOtherResult(TestDataResult other)
        {
            this.m_Time = other.m_Time;
            this.TestLogDevice = other.TestLogDevice;
            this.Type = other.Type;
            // This copies through the getter, so a source with no stored text hands its derived
            // resource text to the copy as stored text; changing Type on the copy later no longer
            // changes its displayed text.
            this.TestTypeText = other.TestTypeText;
            this.Result = other.Result;
            this.OID = other.OID;
            this.ParentReport = other.ParentReport;
            this.IsDeleted = other.IsDeleted;
        }

        /// <summary>
        /// Itializes a new instance of <see cref="TestDataResult"/>
        /// </summary>
        public TestDataResult(Siemens.Automation.PMC.Business.Properties.SnGTestDataModel.TestRecord record, TestDataReport parentReport = null)
            : this(parentReport)
        {
            this.ParentReport = parentReport;
            // ParentReport is already set by the chained constructor; the OID comes straight from
            // the record's result data.
            this.OID = record.TestResultData.OID;

            // Reserved becomes Unknown. Any evaluation value not listed throws
            // ArgumentOutOfRangeException, and construction fails.
            switch (record.TestResultData.ResultStructure.ResultEvaluation)
            {
                case TestDataResultType.Pass:
                    this.Result = ResultType.Pass;
                    break;
                case TestDataResultType.Fail:
                    this.Result = ResultType.Fail;
                    break;
                case TestDataResultType.Error:
                    this.Result = ResultType.Error;
                    break;
                case TestDataResultType.Aborted:
                    this.Result = ResultType.Aborted;
                    break;
                case TestDataResultType.Reserved:
                    this.Result = ResultType.Unknown;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Replaces the device the chained constructor created with another new TestLog.
            // testLog is that same object, seen as TestLog so Tags and the static setters below
            // can use it.
            this.TestLogDevice = TestLog.NewItem();
            var testLog = this.TestLogDevice as TestLog;
            // Tags are the upper-cased enum member names, e.g. test type LTest with evaluation
            // Pass adds "LTEST" and "PASS".
            testLog.Tags.Add(record.TestResultData.TestType.ToString().ToUpper());
            testLog.Tags.Add(record.TestResultData.ResultStructure.ResultEvaluation.ToString().ToUpper());
            // The evaluation enum value is stored raw in the "Result" property.
            this.TestLogDevice.ParameterSetProperties.Get<IProperty>(@"Result").SetValueRaw(record.TestResultData.ResultStructure.ResultEvaluation);

            // The 32-bit StateAndResult word is converted into the transport form of the
            // "TD_STATE_AND_RESULT" compound.
            this.TestLogDevice.ParameterSetProperties.Get<ICompound>(@"TD_STATE_AND_RESULT").TransportValue =
                TransportValueConverter.UInt32ToTransportValue(record.TestResultData.ResultStructure.StateAndResult);

            // Invalid and Reserved both become Unknown and get no type-specific values. L, S, I, N
            // and G tests share the trip-time setter. Each setter casts ResultStructure to its
            // concrete type, so a structure that does not match the test type throws
            // InvalidCastException. An unlisted type throws ArgumentOutOfRangeException.
            switch (record.TestResultData.TestType)
            {
                case TestTypeType.Invalid:
                case TestTypeType.Reserved:
                    this.Type = TestType.Unknown;
                    break;
                case TestTypeType.MeterTest:
                    this.Type = TestType.MeterTest;
                    SetMeterTestValues(record, testLog);
                    break;
                case TestTypeType.TransformerTest:
                    this.Type = TestType.TransformerTest;
                    SetTransformerTestValues(record, testLog);
                    break;
                case TestTypeType.LTest:
                    this.Type = TestType.LTest;
                    SetTripTestValues(record, testLog);
                    break;
                case TestTypeType.STest:
                    this.Type = TestType.STest;
                    SetTripTestValues(record, testLog);
                    break;
                case TestTypeType.ITest:
                    this.Type = TestType.ITest;
                    SetTripTestValues(record, testLog);
                    break;
                case TestTypeType.NTest:
                    this.Type = TestType.NTest;
                    SetTripTestValues(record, testLog);
                    break;
                case TestTypeType.GTest:
                    this.Type = TestType.GTest;
                    SetTripTestValues(record, testLog);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Gets or sets the test log data persister.
        /// </summary>
        /// <value>
        /// The test log data persister.
        /// </value>
        [XmlElement("TestLog")]
        public ParameterCollection TestLogDataPersister { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is deleted.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is deleted; otherwise, <c>false</c>.
        /// </value>
        public bool IsDeleted { get; set; }


        #region IVirtualTreeListDataForTestDataTree-Members

        /// <summary>
        /// Details of a test result can never be edited in the tree.
        /// </summary>
        bool IVirtualTreeListDataForTestDataTree.IsDetailsReadOnly
        {
            get { return true; }
        }

        [XmlIgnore]
        IEnumerable<IParameterSetItem> IVirtualTreeListDataForTestDataTree.Details
        {
            // Shows the TestLog device's parameter tree. It needs TestLogDevice to be set, which
            // the parameterless constructor does not do.
            get { return this.TestLogDevice.ParameterSetProperties.GetTree(); }
        }

        int IVirtualTreeListDataForTestDataTree.MainImageIndex
        {
            get
            {
                // Unknown, and any unnamed value, returns -1 instead of a TestDataImage index.
                switch (Type)
                {
                    case TestType.MeterTest:
                        return (int)TestDataImage.MeterTest;
                    case TestType.TransformerTest:
                        return (int)TestDataImage.TransformerTest;
                    case TestType.LTest:
                        return (int)TestDataImage.LTest;
                    case TestType.STest:
                        return (int)TestDataImage.STest;
                    case TestType.ITest:
                        return (int)TestDataImage.ITest;
                    case TestType.NTest:
                        return (int)TestDataImage.NTest;
                    case TestType.GTest:
                        return (int)TestDataImage.GTest;
                    default:
                        return -1;
                }
            }
        }


        int IVirtualTreeListDataForTestDataTree.StatusImageIndex
        {
            get
            {
                // Fail and Error share the Fail image; Unknown and Aborted share the Unknown
                // image. Only an unnamed value returns -1.
                switch (Result)
                {
                    case ResultType.Pass:
                        return (int)TestDataResultImage.Pass;
                    case ResultType.Fail:
                    case ResultType.Error:
                        return (int)TestDataResultImage.Fail;
                    case ResultType.Unknown:
                    case ResultType.Aborted:
                        return (int)TestDataResultImage.Unknown;
                    default:
                        return -1;
                }
            }
        }


        /// <summary>
        /// Goes through the copy constructor, so the same members are copied as in SetProperties.
        /// </summary>
        public IVirtualTreeListDataForTestDataTree GetCopy()
        {
            return new TestDataResult(this);
        }



        public void SetProperties(IVirtualTreeListDataForTestDataTree other)
        {
            // Only another TestDataResult is copied from; any other implementation, or null,
            // leaves this instance unchanged.
            var otherAsOID = other as TestDataResult;

            if (otherAsOID != null)
            {
                CopyParametersFromOtherResult(otherAsOID);
            }
        }


        MCCBDevice IMCCBCreator.CreateDevice()
        {
            // Creation is delegated to the parent report. A null ParentReport throws
            // NullReferenceException, and one that does not implement IMCCBCreator fails the cast.
            return ((IMCCBCreator)ParentReport).CreateDevice();
        }

        IDeviceLookup IMCCBCreator.DeviceLookup
        {
            // Lookups go through the device that owns the parent report, so both ParentReport and
            // its ParentDevice must be set.
            get { return this.ParentReport.ParentDevice; }
        }

        #endregion


        #region IVirtualTreeListData-Members



        /// <summary>
        /// Gives an empty array rather than null, so GetChildRecords can enumerate the children of
        /// this leaf without a null check.
        /// </summary>
        void IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
        {
            // this record has no children
            info.Children = new object[0];
        }

        void IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
        {
            // Dispatches on the column's Name; a column not listed leaves CellData as it was.
            // "colDetails" shows the time formatted in the current thread's culture.
            switch (info.Column.Name)
            {
                case "colName":
                    info.CellData = this.TestTypeText;
                    break;
                case "colDetails":
                    info.CellData = this.m_Time.ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
                    break;
                case "colOID":
                    info.CellData = this.OID;
                    break;
                case "colStatusImageIndex":
                    info.CellData = ((IVirtualTreeListDataForTestDataTree) this).StatusImageIndex;
                    break;
            }
        }

        void IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
        {
            // Every edited cell, whatever its column, writes into TestTypeText. A value that is
            // not a string throws InvalidCastException, and null clears the stored text.
            this.TestTypeText = (string) info.NewCellData;
        }

        #endregion

        #region Implementation of Visitable
        /// <summary>
        /// Lets the visitor visit current object
        /// </summary>
        /// <param name="visitor">visitor</param>
        /// <param name="parameters">params</param>
        public virtual void AcceptVisitor(ITestDataVisitor visitor, params object[] parameters)
        {
            // Double dispatch: the visitor receives this object typed as TestDataResult, together
            // with the caller's extra parameters.
            visitor.VisitTestDataResult(this, parameters);
        }
        #endregion

        public override string ToString()
        {
            // OID, then "d" when deleted, then a comma and a space. For example, OID 42 that is
            // deleted gives "42d, ", which lets several results be concatenated into one list.
            return string.Format("{0}{1}, ", this.OID, this.IsDeleted ? "d" : "");
        }

        private static void SetMeterTestValues(TestRecord record, TestLog testLog)
        {
            // Meter tests record only the L1 current, under the "MeterTestResults" group.
            var resultStructure = (MeterTestResultStructure)record.TestResultData.ResultStructure;
            testLog.ParameterSetProperties.Get<IProperty>(@"MeterTestResults/CurrentL1").SetValueRaw(resultStructure.CurrentL1);
        }

        private static void SetTransformerTestValues(TestRecord record, TestLog testLog)
        {
            var resultStructure = (TransformerTestResultStructure)record.TestResultData.ResultStructure;

            // Four measured values go into the "TransformerTestResults" group. The property paths
            // must match the names defined in the TestLog parameter set.
            testLog.ParameterSetProperties.Get<IProperty>(@"TransformerTestResults/CurrentL1").SetValueRaw(resultStructure.CurrentL1);
            testLog.ParameterSetProperties.Get<IProperty>(@"TransformerTestResults/ResistanceRogowski").SetValueRaw(resultStructure.ResistanceRogowskiCoil);
            testLog.ParameterSetProperties.Get<IProperty>(@"TransformerTestResults/ResistanceEnergyTransformers").SetValueRaw(resultStructure.ResistanceEnergyTransformer);
            testLog.ParameterSetProperties.Get<IProperty>(@"TransformerTestResults/WakupTime").SetValueRaw(resultStructure.WakeupTime);
        }

        private static void SetTripTestValues(TestRecord record, TestLog testLog)
        {
            // L, S, I, N and G tests all store just the tripping time.
            var resultStructure = (TripTestResultStructure)record.TestResultData.ResultStructure;
            testLog.ParameterSetProperties.Get<IProperty>(@"TrippingTime").SetValueRaw(resultStructure.TrippingTime);
        }
    }

    /// <summary>
    /// Tree helpers for any IVirtualTreeListData node, not only for test results.
    /// </summary>
    public static class IVirtualTreeListDataExtensions
    {
        /// <summary>
        /// A lazy pre-order walk: nothing runs until enumeration starts. The node itself is yielded
        /// first when it is a T, then each child's subtree in turn. A TestDataResult yields only
        /// itself, because it reports no children. Every child must implement IVirtualTreeListData,
        /// or the cast throws InvalidCastException.
        /// </summary>
        public static IEnumerable<T> GetChildRecords<T>(this IVirtualTreeListData node) where T : class
        {
            var thisAsOID = node as T;
            if (thisAsOID != null)
                yield return thisAsOID;

            // The info object only carries the child list that the node fills in; the walk reads
            // info.Children straight afterwards.
            var info = new VirtualTreeGetChildNodesInfo(null);
            node.VirtualTreeGetChildNodes(info);
            foreach (var child in info.Children)
                foreach (var r in GetChildRecords<T>((IVirtualTreeListData)child))
                    yield return r;
        }
    }
}
