/*
 * Represents one test run under a TestDataDevice: a named list of TestDataResult entries plus the
 * breaker parameters captured for that run. Its OID, deleted state, error flag and status icon are
 * derived from the non-deleted results, and the tree gets its children and cells from the same
 * filtered list. Reading Details writes the stored parameters into the parent's shared device and
 * shows that device's tree. CreateDevice instead builds a new device from the same parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Business.Properties.SnGTestDataModel;
using System.Xml.Serialization;
using static DevExpress.XtraTreeList.TreeList;
using DevExpress.XtraTreeList;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Devices.MCCB.Action;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests {
  public class TestDataReport : IVirtualTreeListDataForTestDataTree, IVirtualTreeListData, IMCCBCreator {
    public string Name { get; set; }
    [XmlIgnore]
    public uint OID {
      get {
        // Highest visible result OID, or 0. With results 4, 6 (deleted) and 9, this gives 9.
        return (TestDataResults.Count == 0 || !TestDataResults.Any(x => !x.IsDeleted)) ? 0 : TestDataResults.Where(result => !result.IsDeleted).Select(x => x.OID).Max();
      }
    }
    [XmlIgnore]
    public uint SmallestVisibleOid {
      get {
        // IsDeleted is true exactly when every result is deleted, so Min never sees an empty
        // sequence. With results 4, 6 (deleted) and 9, this gives 4.
        return (TestDataResults.Count == 0 || IsDeleted) ? 0 : TestDataResults.Where(result => !result.IsDeleted).Select(x => x.OID).Min();
      }
    }

    [XmlIgnore]
    internal TestDataDevice ParentDevice { get; set; }

    public List<TestDataResult> TestDataResults { get; set; }

    public List<TestDataResult> TestDataResultsPersistence { get; set; }

    [XmlIgnore]
    internal bool ContainsError {
      // Only Error counts here; Fail results do not set this flag.
      get { return TestDataResults.Any(x => !x.IsDeleted && x.Result == TestDataResult.ResultType.Error); }
    }

    /// <summary>
    /// This is meant as an internal information, to keep track of the fact that a device, on which a test was performed,
    /// lacked the hardware required to execute the test (typically the comCAN module)
    /// and additionally was found to have parameters that did not match the declined device description of the lacking functionality.
    /// </summary>
    [XmlIgnore]
    internal bool WrongHardWare { get; private set; }

    public TestDataReportParameters Parameters { get; set; }

    #region Constructors

    public TestDataReport() {
      TestDataResults = new List<TestDataResult>();
    }

    public TestDataReport(TestDataReport other)
      : this() {
      CopyPropertiesFromOtherReport(other);
    }

    public TestDataReport(TestRecord record, TestDataDevice parentDevice, string name = null)
      : this() {
      Name = name;
      ParentDevice = parentDevice;
      TestDataResults = new List<TestDataResult>();
      // The report starts with one result built from the record. Parameters below needs
      // ParentDevice.Device to be set, because its descriptor filters which ids are shown.
      TestDataResults.Add(new TestDataResult(record, this));

      Parameters = new TestDataReportParameters(record.BreakerParameters.ToList(), ParentDevice.Device.ParameterSetProperties);
    }

    #endregion Constructors

    public void AcceptVisitor(ITestDataVisitor visitor, params object[] parameters) {
      visitor.VisitTestDataReport(this, parameters);
    }

    public void AddResults(List<TestDataResult> resultsToAdd) {
      // Each result is reparented before being appended. It is not removed from any list it was
      // already in.
      foreach (TestDataResult res in resultsToAdd) { res.ParentReport = this; }
      TestDataResults.AddRange(resultsToAdd);
    }

    public override String ToString() {
      StringBuilder result = new StringBuilder();
      ((ITestDataVisitor)new ToStringVisitor()).VisitTestDataReport(this, result);
      return result.ToString();
    }

    #region IVirtualTreeListDataForTestDataTree

    [XmlIgnore]
    public bool IsDeleted {
      get { return TestDataResults.All(x => x.IsDeleted); }
      set { ; }
    }

    bool IVirtualTreeListDataForTestDataTree.IsDetailsReadOnly {
      get { return true; }
    }

    System.Collections.Generic.IEnumerable<IParameterSetItem> IVirtualTreeListDataForTestDataTree.Details {
      get {
        // No details are shown when nothing was captured or when any visible result is an Error.
        if (Parameters.Parameters.Count == 0 || ContainsError) {
          return new IParameterSetItem[0];
        }

        // This is recomputed on every read. It is true when the upload's device validation fails,
        // and in that case nothing is executed and no tree is returned.
        WrongHardWare = !(Parameters.UploadParametersIntoDevice(ParentDevice.Device));
        if (WrongHardWare) {
          return new IParameterSetItem[0];
        }

        // Adjusts the shared parent device after the upload and before its tree is returned, so
        // the tree shows the adjusted values.
        ParentDevice.Device.AdjustParameter();
        return ParentDevice.Device.ParameterSetProperties.GetTree();
      }
    }

    int IVirtualTreeListDataForTestDataTree.MainImageIndex {
      get { return 8; }
    }

    int IVirtualTreeListDataForTestDataTree.StatusImageIndex {
      get {
        // Error or Fail takes precedence over Aborted: results Aborted and Fail give 1.
        // All-deleted and all-other results both give 0.
        if (TestDataResults.All(x => x.IsDeleted)) {
          return 0;
        }

        if (TestDataResults.Where(x => !x.IsDeleted)
          .Any(x => x.Result == TestDataResult.ResultType.Error || x.Result == TestDataResult.ResultType.Fail)) {
          return 1;
        }

        if (TestDataResults.Where(x => !x.IsDeleted)
          .Any(x => x.Result == TestDataResult.ResultType.Aborted)) {
          return 2;
        }

        return 0;
      }
    }

    public IVirtualTreeListDataForTestDataTree GetCopy() {
      // The copy shares Parameters and ParentDevice but starts with an empty result list.
      return new TestDataReport(this);
    }

    public void SetProperties(IVirtualTreeListDataForTestDataTree other) {
      TestDataReport otherTestData = other as TestDataReport;
      if (otherTestData != null) {
        CopyPropertiesFromOtherReport(otherTestData);
      }
    }

    #endregion

    MCCBDevice IMCCBCreator.CreateDevice() {
      // The handle has no index or parent and gets a new object id, so the device is detached from
      // any project. The upload result is not checked before the device is returned.
      ProjectItemHandle handle = new ProjectItemHandle(null, null, ObjectId.New(), "MCCB", TypeId.Sentron3VA.Create());
      Parameters.UploadParametersIntoDevice(handle.GetRawBody<MCCBDevice>());
      // For example, report name "Test 2" and ETU serial "A1" give the type's default text
      // followed by "_Test 2_A1".
      handle.Name = TypeId.Sentron3VA.GetDefaultText() + "_" + Name + "_" + ParentDevice.SerialNumberEtu;
      return handle.GetRawBody<MCCBDevice>();
    }

    IDeviceLookup IMCCBCreator.DeviceLookup {
      // Device lookup is delegated to the parent device.
      get { return ParentDevice;}
    }

    #region IVirtualTreeListData

    void IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info) {
      info.Children = TestDataResults.Where(result => !result.IsDeleted).ToList();
    }

    void IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info) {
      switch (info.Column.Name) {
        case "colName":
          info.CellData = Name;
          break;
        case "colDetails":
          // Shows the number of visible results in parentheses, for example "(3)".
          info.CellData = String.Format("({0})", TestDataResults.Count(result => !result.IsDeleted));
          break;
        case "colOID":
          info.CellData = OID;
          break;
        case "colStatusImageIndex":
          info.CellData = ((IVirtualTreeListDataForTestDataTree)this).StatusImageIndex;
          break;
      }
    }

    void IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info) {
      if (info.Column.Name == "colName") {
        Name = (String)info.NewCellData;
      }
    }

    #endregion



    #region Copying

    private void CopyPropertiesFromOtherReport(TestDataReport other) {
      // Copies references only; TestDataResults is left as it is.
      Parameters = other.Parameters;
      ParentDevice = other.ParentDevice;
      Name = other.Name;
    }
    #endregion Copying
  }
}
