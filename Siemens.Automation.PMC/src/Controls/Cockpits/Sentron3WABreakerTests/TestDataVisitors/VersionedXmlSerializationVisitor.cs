/*
 * Writes the breaker test-data tree to XML by visiting it top-down. Each visit appends a new
 * element to the parent element passed as parameters[0] and hands that element to its children.
 * The result is Root, device, Report, Parameters and Result nesting, with entries flagged
 * IsDeleted left out at every level. The element and attribute names are the ones the
 * deserialization visitor reads back.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests.TestDataVisitors
{
  public class VersionedXmlSerializationVisitor : ITestDataVisitor
  {
    void ITestDataVisitor.VisitTestDataRoot(TestDataRoot root, params object[] parameters)
    {
      if (parameters == null)
        return;
      XElement parameter = (XElement) parameters[0];
      XElement element1 = new XElement((XName) "Root");
      parameter.Add(element1);
      // MaxOid is written as an empty element, and the deserialization visitor does not read it.
      XElement element2 = new XElement((XName) "MaxOid");
      element1.Add(element2);
      foreach (TestDataDevice testDataDevice in root.TestDataDevices.Where<TestDataDevice>(x => !x.IsDeleted))
        testDataDevice.AcceptVisitor(this, element1);
    }

    void ITestDataVisitor.VisitTestDataDevice(TestDataDevice device, params object[] parameters)
    {
      if (parameters == null)
        return;
      XElement parameter = (XElement) parameters[0];
      XElement element = new XElement((XName) "device");
      parameter.Add(element);
      // Master data is written into the device element. On reading, the deserializer replaces it
      // with new master data tagged FOR_TEST.
      DeviceSerializationHelper.ToXml(device.MasterData, element);
      foreach (TestDataReport testDataReport in device.TestDataReports.Where<TestDataReport>(x => !x.IsDeleted))
        testDataReport.AcceptVisitor(this, element);
    }

    void ITestDataVisitor.VisitTestDataReport(TestDataReport report, params object[] parameters)
    {
      if (parameters == null)
        return;
      XElement parameter = (XElement) parameters[0];
      XElement content = new XElement((XName) "Report");
      // The name is written as CDATA only when it is non-empty, so a null or empty name leaves no
      // Name element.
      if (!string.IsNullOrEmpty(report.Name))
        content.Add(new XElement((XName) "Name", new XCData(report.Name)));
      parameter.Add(content);
      // Parameters are written before the results, and both attach inside this Report element.
      report.Parameters.AcceptVisitor(this, content);
      foreach (TestDataResult testDataResult in report.TestDataResults.Where<TestDataResult>(x => !x.IsDeleted))
        testDataResult.AcceptVisitor(this, content);
    }

    void ITestDataVisitor.VisitTestDataReportParameters(
      TestDataReportParameters reportParameter,
      params object[] parameters)
    {
      if (parameters == null)
        return;
      ((XElement) parameters[0]).Add(VersionedXmlSerializationVisitor.ParametersToXml(reportParameter.Parameters, reportParameter.ShownParameters));
    }

    void ITestDataVisitor.VisitTestDataResult(TestDataResult result, params object[] parameters)
    {
      if (parameters == null)
        return;
      XElement parameter = (XElement) parameters[0];
      // The type, result, dateTime and oid attributes carry exactly the names the deserializer
      // reads with its defaults.
      XElement content = new XElement((XName) "Result", new XAttribute((XName) "type", result.Type), new XAttribute((XName) "result", result.Result), new XAttribute((XName) "dateTime", result.Time), new XAttribute((XName) "oid", result.OID));
      DeviceSerializationHelper.ToXml(result.TestLogDevice, content);
      parameter.Add(content);
    }

    private static XElement ParametersToXml(
      Dictionary<ushort, TestDataReportParameter> parameters,
      Dictionary<ushort, TestDataReportParameter> shownParameters)
    {
      XElement content = new XElement((XName) "Parameters");
      foreach (KeyValuePair<ushort, TestDataReportParameter> parameter in parameters)
      {
        // The sId comes from each parameter's DataPointId, and v records whether that id is in
        // shownParameters. The bytes are stored as Base64. For example, Parameters {5,7} with
        // shown {5} gives P sId=5 v=true and P sId=7 v=false.
        XElement element = new XElement((XName) "P", new XAttribute((XName) "sId", parameter.Value.DataPointId), new XAttribute((XName) "v", shownParameters.ContainsKey(parameter.Value.DataPointId)));
        element.SetValue(Convert.ToBase64String(parameter.Value.ModbusDataByteArray));
        content.Add(element);
      }
      return content;
    }
  }
}
