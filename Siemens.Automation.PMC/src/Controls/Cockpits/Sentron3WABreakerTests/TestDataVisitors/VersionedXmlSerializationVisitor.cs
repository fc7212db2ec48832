using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests.TestDataVisitors
{
  /// <summary>
  /// Writes the test data model as nested XML; each Visit method appends its element to the
  /// XElement passed as parameters[0].
  /// </summary>
  public class VersionedXmlSerializationVisitor : ITestDataVisitor
  {
    void ITestDataVisitor.VisitTestDataRoot(TestDataRoot root, params object[] parameters)
    {
      if (parameters == null)
        return;
      XElement parameter = (XElement) parameters[0];
      XElement element1 = new XElement((XName) "Root");
      parameter.Add((object) element1);
      // MaxOid is written as an empty element.
      XElement element2 = new XElement((XName) "MaxOid");
      element1.Add((object) element2);
      // Items marked deleted are left out here and at the report and result levels, so they are
      // dropped on save.
      foreach (TestDataDevice testDataDevice in root.TestDataDevices.Where<TestDataDevice>((Func<TestDataDevice, bool>) (x => !x.IsDeleted)))
        testDataDevice.AcceptVisitor((ITestDataVisitor) this, (object) element1);
    }

    void ITestDataVisitor.VisitTestDataDevice(TestDataDevice device, params object[] parameters)
    {
      if (parameters == null)
        return;
      XElement parameter = (XElement) parameters[0];
      XElement element = new XElement((XName) "device");
      parameter.Add((object) element);
      DeviceSerializationHelper.ToXml(device.MasterData, element);
      foreach (TestDataReport testDataReport in device.TestDataReports.Where<TestDataReport>((Func<TestDataReport, bool>) (x => !x.IsDeleted)))
        testDataReport.AcceptVisitor((ITestDataVisitor) this, (object) element);
    }

    void ITestDataVisitor.VisitTestDataReport(TestDataReport report, params object[] parameters)
    {
      if (parameters == null)
        return;
      XElement parameter = (XElement) parameters[0];
      XElement content = new XElement((XName) "Report");
      // An empty name writes no Name element; on load it then reads back through GetValue of a
      // missing element.
      if (!string.IsNullOrEmpty(report.Name))
        content.Add((object) new XElement((XName) "Name", (object) new XCData(report.Name)));
      // The report element is added before the parameters and results, so Parameters precedes
      // every Result.
      parameter.Add((object) content);
      report.Parameters.AcceptVisitor((ITestDataVisitor) this, (object) content);
      foreach (TestDataResult testDataResult in report.TestDataResults.Where<TestDataResult>((Func<TestDataResult, bool>) (x => !x.IsDeleted)))
        testDataResult.AcceptVisitor((ITestDataVisitor) this, (object) content);
    }

    void ITestDataVisitor.VisitTestDataReportParameters(
      TestDataReportParameters reportParameter,
      params object[] parameters)
    {
      if (parameters == null)
        return;
      ((XElement) parameters[0]).Add((object) VersionedXmlSerializationVisitor.ParametersToXml(reportParameter.Parameters, reportParameter.ShownParameters));
    }

    void ITestDataVisitor.VisitTestDataResult(TestDataResult result, params object[] parameters)
    {
      if (parameters == null)
        return;
      XElement parameter = (XElement) parameters[0];
      // Enum values are written by name and read back by the deserializer's GetAttributeValue
      // calls.
      XElement content = new XElement((XName) "Result", (object) new XAttribute((XName) "type", (object) result.Type), (object) new XAttribute((XName) "result", (object) result.Result), (object) new XAttribute((XName) "dateTime", (object) result.Time), (object) new XAttribute((XName) "oid", (object) result.OID));
      DeviceSerializationHelper.ToXml(result.TestLogDevice, content);
      parameter.Add((object) content);
    }

    private static XElement ParametersToXml(
      Dictionary<ushort, TestDataReportParameter> parameters,
      Dictionary<ushort, TestDataReportParameter> shownParameters)
    {
      XElement content = new XElement((XName) "Parameters");
      foreach (KeyValuePair<ushort, TestDataReportParameter> parameter in parameters)
      {
        // v records membership in shownParameters so the shown subset can be rebuilt on load.
        XElement element = new XElement((XName) "P", (object) new XAttribute((XName) "sId", (object) parameter.Value.DataPointId), (object) new XAttribute((XName) "v", (object) shownParameters.ContainsKey(parameter.Value.DataPointId)));
        element.SetValue((object) Convert.ToBase64String(parameter.Value.ModbusDataByteArray));
        content.Add((object) element);
      }
      return content;
    }
  }
}
