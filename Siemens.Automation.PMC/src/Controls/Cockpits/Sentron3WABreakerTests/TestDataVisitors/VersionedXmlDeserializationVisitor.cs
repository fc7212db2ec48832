/*
 * Rebuilds the breaker test-data tree from XML by visiting it top-down. Each level's visit method
 * receives its XML element as parameters[0]. It creates the child objects, hands each child its
 * own element through AcceptVisitor, and then attaches the child to the parent collection. The
 * chain runs Root, device, Report, Parameters and Result, matching the element names the
 * serialization visitor writes.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.MasterData;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests.TestDataVisitors
{
  internal class VersionedXmlDeserializationVisitor : ITestDataVisitor
  {
    void ITestDataVisitor.VisitTestDataRoot(TestDataRoot root, params object[] parameters)
    {
      // When no parameter array is passed, nothing is read and the root stays unchanged.
      if (parameters == null)
        return;
      XElement element = XElementExtensions.GetElement((XElement) parameters[0], (XName) "Root");
      if (element == null)
        return;
      // Created once before the loop, this single anonymous device is shared by every deserialized
      // TestDataDevice.
      Business.Devices.Sentron3WA.Sentron3WADevice anonymousDevice = TestDataDevice.CreateAnonymousDevice(null);
      foreach (XElement element1 in XElementExtensions.GetElements(element, (XName) "device"))
      {
        TestDataDevice testDataDevice = new TestDataDevice()
        {
          Parent = root,
          Device = anonymousDevice
        };
        // The device is filled from its element before it is added, so the root collection only
        // receives populated entries.
        testDataDevice.AcceptVisitor(this, element1);
        root.TestDataDevices.Add(testDataDevice);
      }
    }

    void ITestDataVisitor.VisitTestDataDevice(TestDataDevice device, params object[] parameters)
    {
      if (parameters == null)
        return;
      XElement parameter = (XElement) parameters[0];
      // Master data is created fresh and tagged FOR_TEST rather than read from the device element.
      device.MasterData = MasterDataDevice.NewItem();
      device.MasterData.Tags.Add(new string[] { "FOR_TEST" });
      foreach (XElement element in parameter.Elements((XName) "Report"))
      {
        TestDataReport testDataReport = new TestDataReport()
        {
          ParentDevice = device
        };
        testDataReport.AcceptVisitor(this, element);
        device.TestDataReports.Add(testDataReport);
      }
      // A missing DeviceGuid element becomes an empty string. TryParse fails on that, or on any
      // malformed text, and leaves result at Guid.Empty, which then becomes the device id.
      Guid result = Guid.Empty;
      string input = parameter.Element((XName) "DeviceGuid")?.Value;
      if (input == null)
        input = "";
      Guid.TryParse(input, out result);
      device.DeviceId = result;
    }

    void ITestDataVisitor.VisitTestDataReport(TestDataReport report, params object[] parameters)
    {
      if (parameters == null)
        return;
      XElement parameter = (XElement) parameters[0];
      report.Name = XElementExtensions.GetValue(XElementExtensions.GetElement(parameter, (XName) "Name"));
      report.Parameters = new TestDataReportParameters();
      // The visit receives the Report element itself; VisitTestDataReportParameters then descends
      // into its Parameters child.
      report.Parameters.AcceptVisitor(this, parameter);
      foreach (XElement element in parameter.Elements((XName) "Result"))
      {
        // The result is built with a null parent and then linked to this report through
        // ParentReport.
        TestDataResult testDataResult = new TestDataResult((TestDataReport) null)
        {
          ParentReport = report
        };
        testDataResult.AcceptVisitor(this, element);
        report.TestDataResults.Add(testDataResult);
      }
    }

    void ITestDataVisitor.VisitTestDataReportParameters(
      TestDataReportParameters reportParameters,
      params object[] parameters)
    {
      if (parameters == null)
        return;
      ParametersFromXml(reportParameters, ((XElement) parameters[0]).Element((XName) "Parameters"));
    }

    void ITestDataVisitor.VisitTestDataResult(TestDataResult result, params object[] parameters)
    {
      if (parameters == null)
        return;
      XElement parameter = (XElement) parameters[0];
      // Each attribute read passes a default: SelfTestWithoutTrip, Unknown, the zero DateTime and
      // 0.
      result.Type = XElementExtensions.GetAttributeValue<TestDataResult.TestType>(parameter, "type", TestDataResult.TestType.SelfTestWithoutTrip);
      result.Result = XElementExtensions.GetAttributeValue<TestDataResult.ResultType>(parameter, "result", TestDataResult.ResultType.Unknown);
      result.Time = XElementExtensions.GetAttributeValue<DateTime>(parameter, "dateTime", new DateTime());
      result.OID = XElementExtensions.GetAttributeValue<uint>(parameter, "oid", 0U);
      result.TestLogDevice = TestLogV2.NewItem();
      // Type and result names are stored upper-cased as tags. For example, ResultType.Unknown adds
      // the tag UNKNOWN.
      result.TestLogDevice.Tags.Add(new string[] { result.Type.ToString().ToUpper() });
      result.TestLogDevice.Tags.Add(new string[] { result.Result.ToString().ToUpper() });
      DeviceSerializationHelper.FillParametersFromXml(parameter.Element((XName) "Properties"), result.TestLogDevice);
    }

    /// <summary>
    /// Every P element is decoded from Base64 and stored by its sId in the full parameter map.
    /// Elements whose v attribute is true go into the shown map as the same object. For example,
    /// sId=5 v=true and sId=7 v=false give Parameters {5,7} and ShownParameters {5}. A repeated sId
    /// overwrites the earlier entry, and a missing sId is stored under key 0.
    /// </summary>
    private static void ParametersFromXml(TestDataReportParameters reportParameters, XElement parameterNode)
    {
      Dictionary<ushort, TestDataReportParameter> dictionary = new Dictionary<ushort, TestDataReportParameter>();
      Dictionary<ushort, TestDataReportParameter> source = new Dictionary<ushort, TestDataReportParameter>();
      foreach (XElement element in parameterNode.Elements((XName) "P"))
      {
        ushort attributeValue = XElementExtensions.GetAttributeValue<ushort>(element, "sId", (ushort) 0);
        TestDataReportParameter dataReportParameter = new TestDataReportParameter(attributeValue, Convert.FromBase64String(element.Value));
        dictionary[attributeValue] = dataReportParameter;
        if (XElementExtensions.GetAttributeValue<bool>(element, "v", false))
          source[attributeValue] = dataReportParameter;
      }
      reportParameters.Parameters = dictionary;
      reportParameters.ShownParameters = source;
    }
  }
}
