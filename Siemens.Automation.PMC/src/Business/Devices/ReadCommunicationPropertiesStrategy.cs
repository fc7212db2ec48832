/*
 * Reads from the device, in one read request, every parameter that matches an entry of a property
 * grid. Execute builds the address list lazily from the grid entry names, wraps it in
 * TrackableDeviceProperties and passes it to the base class DoLoad. FinalizeAction does nothing.
 */
using System.Collections.Generic;
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Business.Devices
{
  internal class ReadCommunicationPropertiesStrategy : DeviceActionStrategy
  {
    /// <summary>
    /// Grid entries whose names, with the first two characters removed, identify device parameters.
    /// </summary>
    private readonly PropertyGridProperties m_GridProperties;

    /// <summary>
    ///   Initializes a new instance of the <see cref="ReadCommunicationPropertiesStrategy" /> class.
    /// </summary>
    /// <param name="action">The action.</param>
    /// <param name="logger">The logger.</param>
    public ReadCommunicationPropertiesStrategy(DeviceAction action, ILog logger, PropertyGridProperties gridProperties)
      : base(action, logger)
    {
      m_GridProperties = gridProperties;
    }

    public override void FinalizeAction()
    {
    }

    /// <summary>
    ///   Reads the device properties that belong to the entries of the property grid
    /// </summary>
    public override void Execute()
    {
      TrackableDeviceProperties properties = new TrackableDeviceProperties(GetAddress(), m_Logger);

      // GetAddress is an iterator, so the parameter lookups run only when the address sequence is
      // enumerated.
      DoLoad(RequestTypeEnum.Read, properties);
    }

    private IEnumerable<IDeviceProperty> GetAddress()
    {
      foreach (PropertyGridProperty gridProperty in m_GridProperties)
      {
        // The name has a two-character prefix that Substring(2) strips, so names shorter than two
        // characters throw. A plain property is added only if CanReceive is true. A compound
        // element adds its Compound, so a single grid entry can produce two addresses.
        IDeviceProperty usableProperty = m_Action.Device.ParameterSetProperties.Get<IDeviceProperty>(gridProperty.Name.Substring(2));
        if (usableProperty != null && usableProperty.CanReceive) yield return usableProperty;

        ICompoundElement compound = m_Action.Device.ParameterSetProperties.Get<ICompoundElement>(gridProperty.Name.Substring(2));
        if (compound != null) yield return compound.Compound;
      }
    }
  }
}
