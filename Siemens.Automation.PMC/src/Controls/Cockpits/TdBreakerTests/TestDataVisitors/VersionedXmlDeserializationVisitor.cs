/*
 * Rebuilds an in-memory test data tree from XML by descending through Root, Device, Report,
 * Parameters and Result elements. Each visit method reads its XML element from parameters[0],
 * fills the given object, then creates child objects with a back-reference to it and hands each
 * one its own child element through AcceptVisitor. A null parameters array makes any visit return
 * without changing anything. The element layout mirrors what VersionedXmlSerializationVisitor
 * writes, including little-endian IM0 data and base64 byte values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using Siemens.Automation.PMC.Business.Devices;
using IM0 = Siemens.Automation.PMC.Business.Properties.SnGTestDataModel.TestLogFile.IM0;
using Siemens.Automation.PMC.Business.Devices.MasterData;
using Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests.TestDataVisitors
{
  class VersionedXmlDeserializationVisitor : ITestDataVisitor
  {
    void ITestDataVisitor.VisitTestDataRoot(TestDataRoot root, params object[] parameters)
    {
      if (parameters == null)
      {
        return;
      }

      // The passed element is the container, and the tree starts at its Root child; without one
      // the method returns before MaxOid is reset, so the old root contents stay.
      var xRoot = ((XElement) parameters[0]).GetElement("Root");
      if (xRoot == null)
      {
        return;
      }

      // MaxOid is replaced, not merged, with each E element's text used as the key and its maxoid
      // attribute parsed invariantly, e.g. maxoid="42" gives 42; a missing or non-numeric
      // attribute throws.
      root.MaxOid = new TestDataRoot.MaxOIDContainer();
      foreach (var maxOidElement in xRoot.GetElement("MaxOid").GetElements("E"))
      {
        root.MaxOid.SetMaxOid(maxOidElement.Value,
          UInt32.Parse(maxOidElement.Attribute("maxoid").Value, CultureInfo.InvariantCulture));
      }

      // A single anonymous device is created once and shared by every device read here.
      var testDataDeviceAssociatedPmcDevice = TestDataDevice.CreateAnonymousDevice();
      foreach (var childDeviceElem in xRoot.GetElements("Device"))
      {
        var testDataChildDevice = new TestDataDevice
        {
          Parent = root,
          Device = testDataDeviceAssociatedPmcDevice
        };
        // The Device element travels as the only parameter, so the device visit sees it as
        // parameters[0].
        testDataChildDevice.AcceptVisitor(this, childDeviceElem);
        root.TestDataDevices.Add(testDataChildDevice);
      }
    }

    void ITestDataVisitor.VisitTestDataDevice(TestDataDevice device, params object[] parameters)
    {
      if (parameters == null)
      {
        return;
      }

      var xDeviceData = (XElement) parameters[0];

      // IM0 and Serial are base64 and required; a missing element throws on .Value. IM0 is decoded
      // from offset 0 as little-endian, matching how the serializer writes it.
      device.TDIm0 = new IM0(Convert.FromBase64String(xDeviceData.Element("IM0").Value), 0, Endianess.LittleEndian);
      device.SerialNumber = Convert.FromBase64String(xDeviceData.Element("Serial").Value);

      // Master data always starts fresh and carries the FOR_TEST tag before the stored properties
      // are applied.
      device.MasterData = MasterDataDevice.NewItem();
      device.MasterData.Tags.Add("FOR_TEST");
      DeviceSerializationHelper.FillParametersFromXml(xDeviceData.Element("Properties"), device.MasterData);
      foreach (var reportElem in xDeviceData.Elements("Report"))
      {
        var testDataChildDevice = new TestDataReport { ParentDevice = device };
        testDataChildDevice.AcceptVisitor(this, reportElem);
        device.TestDataReports.Add(testDataChildDevice);
      }

      // DeviceGuid is optional; when it is missing or unparsable, TryParse leaves Guid.Empty, so
      // the device gets an empty id.
      var btchGuid = Guid.Empty;
      Guid.TryParse(xDeviceData.Element("DeviceGuid")?.Value ?? "", out btchGuid);
      device.DeviceId = btchGuid;
    }

    void ITestDataVisitor.VisitTestDataReport(TestDataReport report, params object[] parameters)
    {
      if (parameters == null)
      {
        return;
      }

      var xReport = (XElement) parameters[0];
      report.Name = xReport.GetElement("Name").GetValue();
      report.Parameters = new TestDataReportParameters();
      // The Report element itself is passed on, because the parameters visit looks up its
      // Parameters child.
      report.Parameters.AcceptVisitor(this, xReport);
      foreach (var resultElem in xReport.Elements("Result"))
      {
        var testDataChildDevice = new TestDataResult { ParentReport = report };
        testDataChildDevice.AcceptVisitor(this, resultElem);
        report.TestDataResults.Add(testDataChildDevice);
      }
    }

    void ITestDataVisitor.VisitTestDataReportParameters(TestDataReportParameters reportParameters,
      params object[] parameters)
    {
      if (parameters == null)
      {
        return;
      }

      // If the Parameters child is missing, this is null and ParametersFromXml throws when it
      // enumerates it.
      var xParameters = ((XElement) parameters[0]).Element("Parameters");

      ParametersFromXml(reportParameters, xParameters);
    }

    void ITestDataVisitor.VisitTestDataResult(TestDataResult result, params object[] parameters)
    {
      if (parameters == null)
      {
        return;
      }

      var xResult = (XElement) parameters[0];

      // Unknown, DateTime.MinValue and 0 are the fallbacks passed for absent attributes.
      result.Type = xResult.GetAttributeValue("type", TestDataResult.TestType.Unknown);
      result.Result = xResult.GetAttributeValue("result", TestDataResult.ResultType.Unknown);
      result.Time = xResult.GetAttributeValue("dateTime", DateTime.MinValue);
      result.OID = xResult.GetAttributeValue("oid", (UInt32) 0);
      result.TestLogDevice = TestLog.NewItem();
      // The upper-cased type and result names become tags, e.g. a result of Unknown adds
      // "UNKNOWN".
      result.TestLogDevice.Tags.Add(result.Type.ToString().ToUpper());
      result.TestLogDevice.Tags.Add(result.Result.ToString().ToUpper());
      DeviceSerializationHelper.FillParametersFromXml(xResult.Element("Properties"), result.TestLogDevice);
    }

    /// <summary>
    /// Both maps are built from scratch and replace the previous ones. With a duplicate sId the
    /// later P wins in the full map, while the shown map keeps whichever flagged entry came last.
    /// </summary>
    static void ParametersFromXml(TestDataReportParameters reportParameters, XElement parameterNode)
    {
      var parameters = new Dictionary<UInt16, TestDataReportParameter>();
      var shownParameters = new Dictionary<UInt16, TestDataReportParameter>();
      foreach (var p in parameterNode.Elements("P"))
      {
        // A P without sId is stored under id 0.
        var id = p.GetAttributeValue("sId", (UInt16) 0);
        var valObj = new TestDataReportParameter(id, Convert.FromBase64String(p.Value));
        parameters[id] = valObj;

        var shown = p.GetAttributeValue("v", false);
        if (shown)
        {
          shownParameters[id] = valObj;
        }
      }

      reportParameters.Parameters = parameters;
      reportParameters.ShownParameters = shownParameters;
    }
  }
}
