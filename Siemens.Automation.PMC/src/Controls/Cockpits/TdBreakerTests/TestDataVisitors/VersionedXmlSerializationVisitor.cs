/*
 * Writes the test data tree into XML in the layout VersionedXmlDeserializationVisitor reads back.
 * Each visit builds its own element, appends it to the parent element received in parameters[0],
 * and passes the new element to its children through AcceptVisitor. Devices, reports and results
 * flagged IsDeleted are skipped, so they do not survive a save and load. Byte data goes out as
 * base64, and a null parameters array makes a visit do nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests.TestDataVisitors
{
  public class VersionedXmlSerializationVisitor : ITestDataVisitor
  {
    void ITestDataVisitor.VisitTestDataRoot(TestDataRoot root, params object[] parameters)
    {
      if (parameters == null)
      {
        return;
      }

      var xa = (XElement) parameters[0];
      var xRoot = new XElement("Root");
      xa.Add(xRoot);

      var xMaxOids = new XElement("MaxOid");
      xRoot.Add(xMaxOids);

      // Each key is written as CDATA text and its value as an invariant maxoid attribute, which
      // the reader gets back through the element's Value.
      foreach (var maxOid in root.MaxOid.Data)
      {
        xMaxOids.Add(new XElement("E",
          new XAttribute("maxoid", maxOid.Value.ToString(CultureInfo.InvariantCulture)),
          new XCData(maxOid.Key)
        ));
      }

      foreach (var device in root.TestDataDevices.Where(x => !x.IsDeleted))
      {
        device.AcceptVisitor(this, xRoot);
      }
    }

    void ITestDataVisitor.VisitTestDataDevice(TestDataDevice device, params object[] parameters)
    {
      if (parameters == null)
      {
        return;
      }

      var xToolRoot = (XElement) parameters[0];
      // IM0 is serialized little-endian to match the reader's decoding at offset 0, and the Guid
      // is written in its standard text form so TryParse can read it back.
      var xDevice = new XElement("Device",
          new XElement("IM0", Convert.ToBase64String(device.TDIm0.GetBinary(Endianess.LittleEndian).ToArray())),
          new XElement("Serial", Convert.ToBase64String(device.SerialNumber.ToArray())),
          new XElement("DeviceGuid", device.DeviceId)
        );
      // The device element is attached first; master-data properties are then added, followed by
      // one Report per non-deleted report.
      xToolRoot.Add(xDevice);

      DeviceSerializationHelper.ToXml(device.MasterData, xDevice);
      foreach (var report in device.TestDataReports.Where(x => !x.IsDeleted))
      {
        report.AcceptVisitor(this, xDevice);
      }
    }

    void ITestDataVisitor.VisitTestDataReport(TestDataReport report, params object[] parameters)
    {
      if (parameters == null)
      {
        return;
      }

      var xDevice = (XElement)parameters[0];
      var xReport = new XElement("Report");

      // Name is omitted when null or empty, so such reports have no Name element.
      if (!string.IsNullOrEmpty(report.Name))
      {
        xReport.Add(new XElement("Name", new XCData(report.Name)));
      }
      
      // The Report is attached before its children, so Parameters always comes ahead of the Result
      // elements inside it.
      xDevice.Add(xReport);
      report.Parameters.AcceptVisitor(this,xReport);

      foreach (var result in report.TestDataResults.Where(x => !x.IsDeleted))
      {
        result.AcceptVisitor(this, xReport);
      }
    }

    void ITestDataVisitor.VisitTestDataReportParameters(TestDataReportParameters reportParameter,
      params object[] parameters)
    {
      if (parameters == null)
      {
        return;
      }

      var xReport = (XElement) parameters[0];
      var xParameters = ParametersToXml(reportParameter.Parameters, reportParameter.ShownParameters);
      xReport.Add(xParameters);
    }

    void ITestDataVisitor.VisitTestDataResult(TestDataResult result, params object[] parameters)
    {
      if (parameters == null)
      {
        return;
      }

      var xReport = (XElement) parameters[0];
      // The enums are written as their names, and the DateTime goes through XAttribute's XML
      // formatting so the reader's attribute lookup can parse it back.
      var xResult = new XElement("Result",
        new XAttribute("type", result.Type),
        new XAttribute("result", result.Result),
        new XAttribute("dateTime", result.Time),
        new XAttribute("oid", result.OID));

      DeviceSerializationHelper.ToXml(result.TestLogDevice, xResult);
      xReport.Add(xResult);
    }

    /// <summary>
    /// Writes one P per entry of parameters, e.g. id 5 present in both maps gives sId="5" v="true"
    /// with base64 Modbus bytes as text. Ids found only in shownParameters are never written.
    /// </summary>
    private static XElement ParametersToXml(Dictionary<UInt16, TestDataReportParameter> parameters, Dictionary<UInt16, TestDataReportParameter> shownParameters)
    {
      var xElem = new XElement("Parameters");
      foreach (var parameter in parameters)
      {
        var xParam = new XElement("P",
          new XAttribute("sId", parameter.Value.DataPointId),
          new XAttribute("v", shownParameters.ContainsKey(parameter.Value.DataPointId)));
        xParam.SetValue(Convert.ToBase64String(parameter.Value.ModbusDataByteArray));
        xElem.Add(xParam);
      }

      return xElem;
    }
  }
}
