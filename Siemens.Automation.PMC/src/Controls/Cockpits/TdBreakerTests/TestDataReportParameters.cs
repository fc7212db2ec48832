/*
 * Holds the breaker parameters captured for one report, keyed by data point id, together with the
 * subset whose ids match non-internal properties of a device description. The two dictionaries are
 * skipped by the XML serializer, and the TupleOfIdAndParameter lists are the serialized form.
 * Equality compares only that shown subset, word by word, while UploadParametersIntoDevice passes
 * the full set to a configuration-read action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Devices.MCCB.Action;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.SnGTestDataModel;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests {
  public class TestDataReportParameters: IEquatable<TestDataReportParameters> {
    /// <summary>
    /// XmlSerializer cannot write Dictionary types, so id-and-parameter pairs in lists are used for
    /// the serialized form.
    /// </summary>
    public class TupleOfIdAndParameter {
      public ushort SourceId { get; set; }
      public TestDataReportParameter Parameter { get; set; }
    }

    [XmlIgnore]
    public Dictionary<ushort, TestDataReportParameter> ShownParameters { get; set; }

    [XmlIgnore]
    public Dictionary<ushort, TestDataReportParameter> Parameters { get; set; }

    public List<TupleOfIdAndParameter> ShownParameterListForSerialization {get; set; }

    public List<TupleOfIdAndParameter> ParameterListForSerialization { get; set; }

    /// <summary>
    /// Just for serialisation - PLEASE DO NOT USE
    /// </summary>
    public TestDataReportParameters() { }

    public TestDataReportParameters(IEnumerable<TestBreakerParameter> parameters, ParameterSetInstances descriptor) {
      try {
        // ToDictionary throws on a duplicate data point id. The catch then drops every parameter,
        // not just the duplicate, and it does the same for any exception thrown while building an
        // entry.
        Parameters = parameters.ToDictionary(x => x.DataPointId, x => new TestDataReportParameter(x));
      } catch (Exception) {
        Parameters = new Dictionary<ushort, TestDataReportParameter>();
      }
      ShownParameters = new Dictionary<ushort, TestDataReportParameter>();
      // Only non-internal properties are kept, and SourceID is cast to ushort before the lookup.
      // Both dictionaries hold the same parameter objects.
      foreach (IDeviceProperty property in descriptor.GetAll().OfType<IDeviceProperty>().Where(y => !y.Internal)) {
        if (Parameters.ContainsKey((ushort)property.SourceID)) {
          ShownParameters[(ushort)property.SourceID] = Parameters[(ushort)property.SourceID];
        }
      }      
    }

    bool IEquatable<TestDataReportParameters>.Equals(TestDataReportParameters other) {
      if (ShownParameters == null || other.ShownParameters == null) { return false; }
      // Equal counts plus every key being present in the other means the key sets match. Only
      // ModbusData is then compared per key, not DataPointId.
      if (ShownParameters.Count != other.ShownParameters.Count) { return false; }
      return ShownParameters.Keys.All(key => other.ShownParameters.ContainsKey(key) && other.ShownParameters[key].ModbusData.SequenceEqual(ShownParameters[key].ModbusData));
    }

    public virtual void AcceptVisitor(ITestDataVisitor visitor, params object[] parameters) {
      visitor.VisitTestDataReportParameters(this, parameters);
    }

    public bool UploadParametersIntoDevice(MCCBDevice targetDevice) {
      // The action gets all captured parameters, not just the shown ones. If validation fails, it
      // returns false without executing anything.
      ReadConfigurationFromTdBreakerTestParameters myAction = new ReadConfigurationFromTdBreakerTestParameters(targetDevice, "", Parameters.Values.ToList());
      if (!myAction.DeviceValidation()) { return false; }
      myAction.Execute();
      return true;
    }
  }
}
