/*
 * Represents one tested breaker in the test-data tree. It holds the breaker's identification (raw
 * serial number bytes, ETU order and serial strings, and a chosen project device id), a stamped
 * copy of the project master data, and its child TestDataReport entries. The tree's children,
 * cells and status, as well as the device's OID, error flag and deleted state, are all derived
 * from the non-deleted reports. TestDataReports is not serialized; TestDataReportsPersistence is
 * the list the XML serializer writes and reads. Device creation is handed to the report with the
 * highest OID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices.MasterData;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.SnGTestDataModel;
using Siemens.Automation.PMC.Properties;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using static DevExpress.XtraTreeList.TreeList;
using DevExpress.XtraTreeList;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.MCCB.Action;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests {
  public class TestDataDevice : IVirtualTreeListDataForTestDataTree, IVirtualTreeListData, IDeviceLookup, IMCCBCreator {
    public TestLogFile.IM0 TDIm0 { get; set; }
    [XmlIgnore]
    public TestDataRoot Parent { get; set; }
    [XmlIgnore]
    public MCCBDevice Device { get; set; }
    [XmlIgnore]
    public uint OID {
      get {
        // Returns the highest OID among non-deleted reports, or 0 when there are none. The Any
        // guard keeps Max off an empty sequence, which would throw. For example, reports with OIDs
        // 3 (deleted), 5 and 4 give 5.
        return (TestDataReports.Count == 0 || !TestDataReports.Any(x => !x.IsDeleted)) ? 0 : TestDataReports.Where(r => !r.IsDeleted).Select(x => x.OID).Max();
      }
    }

    [XmlArray]
    public byte[] SerialNumber { get; set; }

    [XmlIgnore]
    public List<TestDataReport> TestDataReports { get; set; }

    public List<TestDataReport> TestDataReportsPersistence { get; set; }

    [XmlIgnore]
    internal string NextTestReportName {
      // Counts deleted reports as well, so with two reports, one of them deleted, the resource
      // format receives 3.
      get { return String.Format(Resource.TestDataReportName, TestDataReports.Count + 1); }
    }

    [XmlIgnore]
    internal bool ContainsError {
      get { return TestDataReports.Any(x => !x.IsDeleted && x.ContainsError); }
    }

    [XmlIgnore]
    public Dictionary<uint, TestDataResult> AllResults {
      get {
        Dictionary<uint, TestDataResult> tmp = new Dictionary<uint, TestDataResult>();
        // Results with equal OIDs overwrite each other, so the later one in report order wins. A
        // deleted report has only deleted results, so its results are filtered out here anyway.
        foreach (TestDataResult result in TestDataReports.SelectMany(x => x.TestDataResults)
            .Where(x => !x.IsDeleted)) {
          tmp[result.OID] = result;
        }

        return tmp;
      }
    }

    [XmlIgnore]
    public MasterDataDevice MasterData { get; set; }

    [XmlElement("MasterData")]
    public ParameterCollection MasterDataPersister { get; set; }

    #region Constructors

    public TestDataDevice() {
      // XmlSerializer needs this parameterless constructor. The list is created so that the
      // derived properties never see null, while MasterData stays null.
      TestDataReports = new List<TestDataReport>();
    }

    public TestDataDevice(TestDataDevice otherDevice)
      : this() {
      // The copy gets a fresh empty report list and no MasterData or TDIm0. Only the six
      // properties in CopyPropertiesFromOtherDevice are taken, as shared references.
      CopyPropertiesFromOtherDevice(otherDevice);
    }

    private void CopyPropertiesFromOtherDevice(TestDataDevice otherDevice) {
      Parent = otherDevice.Parent;
      Device = otherDevice.Device;
      SerialNumber = otherDevice.SerialNumber;
      DeviceId = otherDevice.DeviceId;
      OrderNumberEtu = otherDevice.OrderNumberEtu;
      SerialNumberEtu = otherDevice.SerialNumberEtu;
    }

    public TestDataDevice(byte[] serialNumber, TestBreakerParameter im0Data, MCCBDevice device, TestDataRoot root, TestLogFile.IM0 tdim0) {
      MasterData = CreateMasterData(root);
      TestDataReports = new List<TestDataReport>();
      // The endian-swapped IM0 data is written into the device before the serial and order number
      // elements are read below, so those strings reflect it. When Length2 is 0 they keep whatever
      // the device already held.
      if (im0Data.Length2 > 0) {
        device.ParameterSetProperties.Get<ICompound>("IDENT_BREAKER_IM0_DATA_ORIG").TransportValue = im0Data.GetDataWithEndianSwap();
      }

      SerialNumber = serialNumber;
      SerialNumberEtu = device.ParameterSetProperties.Get<ICompoundElement>("IDENT_BREAKER_IM0_DATA_ORIG_SerialNumber").Value.ToString();
      OrderNumberEtu = device.ParameterSetProperties.Get<ICompoundElement>("IDENT_BREAKER_IM0_DATA_ORIG_OrderNumber").Value.ToString();

      Device = device;
      Parent = root;
      TDIm0 = tdim0;

    }

    #endregion Constructors

    public MasterDataDevice CreateMasterData(TestDataRoot root) {
      // Copies the master data of the owning project, so root.Parent.Project must be set. The copy
      // is tagged FOR_TEST, and its inspection date and time are both taken from the same moment.
      MasterDataDevice masterData = (MasterDataDevice)root.Parent.Project.ObjectHandler.CopyProjectItem(root.Parent.Project.MasterData);

      masterData.Tags.Add("FOR_TEST");
      DateTime now = DateTime.Now;
      masterData.ParameterSetProperties.Get<IProperty>("Inspection/Date").SetValueRaw(now);
      masterData.ParameterSetProperties.Get<IProperty>("Inspection/Time").SetValueRaw(now);
      return masterData;
    }

    public void AcceptVisitor(ITestDataVisitor visitor, params object[] parameters) {
      visitor.VisitTestDataDevice(this, parameters);
    }

    /// <summary>
    /// Create a device, which is not attached to a project and has no name
    /// </summary>
    /// <param name="application"></param>
    /// <returns></returns>
    public static MCCBDevice CreateAnonymousDevice(IApplication application = null) {
      // The project lives only in memory. The device is added to the index under a handle with
      // ObjectId.Empty named DUMMY, so that it has an index entry without being part of a real
      // project.
      Project project = new Project(new StorageInMemory());
      project.Application = application;
      MCCBDevice device = TypeId.Sentron3VA.Create<MCCBDevice>();
      device.Project = project;
      project.Index.AddItem(device, InsertPosition.AsChild, new ProjectItemHandle(project.Index, null, ObjectId.Empty, "DUMMY", TypeId.Project), "");
      return device;
    }

    public override String ToString() {
      StringBuilder result = new StringBuilder();
      ((ITestDataVisitor)new ToStringVisitor()).VisitTestDataDevice(this, result);
      return result.ToString();
    }



    #region IVirtualTreeListDataForTestDataTree

    public bool IsDeleted {
      // All over an empty list is true, so a device without reports also counts as deleted. The
      // setter discards the value.
      get { return TestDataReports.All(x => x.IsDeleted); }
      set { ; }
    }

    bool IVirtualTreeListDataForTestDataTree.IsDetailsReadOnly {
      get { return false; }
    }

    System.Collections.Generic.IEnumerable<IParameterSetItem> IVirtualTreeListDataForTestDataTree.Details {
      // Reads MasterData, which is null after the parameterless and copy constructors until it is
      // assigned.
      get { return MasterData.ParameterSetProperties.GetTree(); }
    }

    int IVirtualTreeListDataForTestDataTree.MainImageIndex {
      get { return 7; }
    }

    int IVirtualTreeListDataForTestDataTree.StatusImageIndex {
      get { return -1; }
    }

    public IVirtualTreeListDataForTestDataTree GetCopy() {
      // GetCopy and SetProperties both go through CopyPropertiesFromOtherDevice, so they move the
      // same set of properties.
      return new TestDataDevice(this);
    }

    public void SetProperties(IVirtualTreeListDataForTestDataTree other) {
      TestDataDevice otherTestData = other as TestDataDevice;
      // Any other node type is ignored without error.
      if (otherTestData != null) {
        CopyPropertiesFromOtherDevice(otherTestData);
      }
    }
    public Guid DeviceId { get; set; }

    [XmlIgnore]
    public string OrderNumberComCan => "";

    [XmlIgnore]
    public string SerialNumberComCan => "";

    public string OrderNumberEtu { get; set; }

    public string SerialNumberEtu { get; set; }

    #endregion IVirtualTreeListDataForTestDataTree


    #region IVirtualTreeListData

    void IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info) {
      info.Children = TestDataReports.Where(report => !report.IsDeleted).ToList();
    }

    void IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info) {
      // The name column shows the DeviceId Guid rather than a text name. Unknown column names
      // leave CellData untouched.
      switch (info.Column.Name) {
        case "colName":
          info.CellData = DeviceId;
          break;
        case "colDetails":
          info.CellData = OrderNumberEtu;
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
      // The Name cell's look-up maps the test data to a project device by its id.
      if (info.Column.Name == "colName" && info.NewCellData is Guid deviceId) {
        // Other columns and values that are not a Guid are ignored.
        DeviceId = deviceId;
      }
    }

    #endregion

    #region IMCCBCreator
    MCCBDevice IMCCBCreator.CreateDevice() {
      if (TestDataReports.Count > 0) {
        // Takes the top OID over all reports, deleted ones included. A report's OID is 0 when it
        // has no visible results, and on ties First picks the earliest in list order. Max is
        // evaluated inside the predicate for every report checked.
        return ((IMCCBCreator)(TestDataReports.First(rep => rep.OID == TestDataReports.Max(x => x.OID)))).CreateDevice();
      }

      return null;
    }

    IDeviceLookup IMCCBCreator.DeviceLookup {
      // The device acts as its own lookup.
      get { return this; }
    }
    #endregion

  }
}
