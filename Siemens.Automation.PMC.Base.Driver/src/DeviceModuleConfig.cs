using System;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Base.Driver
{
  /// <summary>
  /// read-only DriverInfo property set from free XML Attribute by Framework/Plug-In
  /// </summary>

  [Serializable]
  public abstract class DeviceModuleConfig : BusinessObject, IDeviceModuleConfig
  {
    #region MemberVariable
    /// <summary>
    /// Module id kept apart from DriverInfo. It is only read and written through ID, never derived.
    /// </summary>
    protected int id = 0;

    /// <summary>
    /// protect <see cref="DriverInfo"/> access against changes by too many public methods
    /// </summary>
    protected DriverInfo driverInfo = null;

    protected PropertyProvider parameterProvider = null;
    protected DeviceActionProvider actionProvider = null;
    /// <summary>
    /// either switched by Framework or Plug-In
    /// </summary>
    protected DeviceDemoModeEnum demoMode = DeviceDemoModeEnum.Off;

    /// <summary>
    /// either switched by Framework or Plug-In
    /// </summary>
    protected bool active = true;

    /// <summary>
    /// contains the last read/saved configuration by <see cref="DeviceModuleConfig.Configuration"/>
    /// </summary>
    protected string lastConfiguration = string.Empty;


    /// <summary>
    /// event handler for device module configuration property change
    /// </summary>
    [NonSerialized]
    private EventHandler<DeviceConfigurationChangedEventArgs> _PropertyChanged;

    #endregion MemberVariable

    #region Property

    /// <summary>
    /// set the module register driver info
    /// </summary>
    public DriverInfo DriverInfo
    {
      // Publicly this can only be set. It is read back only through the explicit
      // IDeviceModuleConfig.DriverInfo.
      set { driverInfo = value; }
    }

    /// <summary>
    /// creates class instance
    /// </summary>
    /// <param name="di">driver informations</param>
    public DeviceModuleConfig(DriverInfo di)
    {
      driverInfo = di;
    }

    /// <summary>
    /// device name identifies a device module configuration, should only allow alphanumeric
    /// by <see cref="ParameterProvider"/>
    /// </summary>
    public virtual string Name
    {
      // Returns an empty string when there is no provider yet or it has no NAME parameter.
      get
      {
        string value = string.Empty;
        if (parameterProvider != null)
        {
          Property p = null;
          if (parameterProvider.TryGetParameter(EntityPropertyEnum.Name.ToString(), out p))
            value = p.Text;
        }
        return value;
      }
      // Does nothing when there is no provider or no NAME parameter, so a name set before
      // Configuration is loaded is lost.
      set { if (parameterProvider != null) { Property p = null; if (parameterProvider.TryGetParameter(EntityPropertyEnum.Name.ToString(), out p)) p.Value = value; } }
    }

    /// <summary>
    /// module register cannot carry out the business objects id, cause <see cref="DriverInfo"/> dependences
    /// </summary>
    public virtual int ID
    {
      get { return this.id; }
      set { this.id = value; }
    }

    /// <summary>
    /// get the module register driver info
    /// </summary>
    DriverInfo IDeviceModuleConfig.DriverInfo { get { return this.driverInfo; } }

    /// <summary>
    /// Initialization with and save under <see cref="SerializerHelpers.SerializeObjectToDataContract"/>
    /// </summary>
    public virtual string Configuration
    {
      get
      {
        // Reading the configuration also refreshes lastConfiguration, so the "old" value of the
        // next change event is whatever was last read or written.
        lastConfiguration = SerializerHelpers.SerializeObjectToDataContract(parameterProvider);
        return lastConfiguration;
      }
      set
      {
        lastConfiguration = value;
        PropertyProvider pp = SerializerHelpers.DeserializeObjectFromDataContract(parameterProvider != null ? parameterProvider.GetType() : typeof(PropertyProvider), value) as PropertyProvider;
        if (parameterProvider == null)
        {
          parameterProvider = pp;
          // Only the provider created here is subscribed. A provider assigned through the
          // protected ParameterProvider setter raises no change events here.
          parameterProvider.ConfigurationChanged += OnParameterProviderChanged;
        }
        else
        {
          // With the same parameter count the whole parameter set is swapped. Otherwise only
          // values are copied onto existing parameters, key by key. Either way the subscribed
          // provider instance stays in place.
          if (pp.ParameterCount == parameterProvider.ParameterCount)
            parameterProvider.Parameters = pp.Parameters;
          else
          {
            foreach (string k in pp.Parameters.Keys) { Property p = null; if (parameterProvider.TryGetParameter(k, out p)) p.Value = pp.Parameters[k].Value; }
          }
          // A DeviceParameterProvider keeps 013's parameters apart from Parameters: their values are copied, key by key.
          DeviceParameterProvider joined = pp as DeviceParameterProvider;
          var e = joined != null ? joined.GetParameters() : null;
          Siemens.Automation.PMC.Base.Interfaces.IDeviceParameter dp;
          while (e != null && e.MoveNext())
            if (((DeviceParameterProvider)parameterProvider).TryGetParameter(e.Current.Name, out dp)) dp.Value = e.Current.Value;
        }
      }

    }

    public virtual IPropertyProvider ParameterProvider
    {
      get { return this.parameterProvider; }
      protected set { this.parameterProvider = value as PropertyProvider; }
    }

    /// <summary>
    /// demomode is non persistent, mostly raised from project user
    /// </summary>
    public virtual DeviceDemoModeEnum DemoMode
    {
      get { return this.demoMode; }
      set { this.demoMode = value; }
    }

    /// <summary>
    /// The backing delegate is NonSerialized, so handlers are not serialized and must be added
    /// again after deserialization.
    /// </summary>
    public event EventHandler<DeviceConfigurationChangedEventArgs> PropertyChanged { add { _PropertyChanged += value; } remove { _PropertyChanged -= value; } }

    public virtual BusinessObject GetBusinessObject()
    {
      return this;
    }
    public virtual bool Active
    {
      get { return active; }
      set { this.active = value; }
    }
    public virtual int LicensePoints
    {
      get { return 0; }
    }
    public virtual Slot1ModuleType DeviceModuleType
    {
      get { return Slot1ModuleType.Unknown; }
    }

    #endregion Property

    /// <summary>
    /// fire the property to be configuration changed
    /// </summary>
    /// <param name="e">changed infos</param>
    public void FireChangedDeviceConfiguration(DeviceConfigurationChangedEventArgs e) { if (_PropertyChanged != null) _PropertyChanged(this, e); }

    #region Callback
    /// <summary>
    /// callback of <see cref="PropertyProvider.PropertyChanged"/> by <see cref="ParameterProvider"/>, and fire a <see cref="FireChangedDeviceConfiguration"/>
    /// </summary>
    /// <param name="sender">instance <see cref="PropertyProvider"/></param>
    /// <param name="arg">changed info</param>
    protected virtual void OnConfigurationPropertyChanged(object sender, DeviceConfigurationChangedEventArgs arg)
    {
      FireChangedDeviceConfiguration(arg);
    }

    /// <summary>
    /// callback from <see cref="DeviceModuleConfig.ParameterProvider"/>, fire <see cref="DeviceConfigurationChangedEventArgs"/> with property
    /// <see cref="EntityPropertyEnum.Configuration"/>
    /// </summary>
    /// <param name="sender">instance from class <see cref="PropertyProvider"/></param>
    /// <param name="e">event information</param>
    protected virtual void OnParameterProviderChanged(object sender, ParameterProviderChangedEventArgs e)
    {
      if (e.FireEvent)
      {
        // Captured before this.Configuration is read below, because that getter overwrites
        // lastConfiguration with the new state.
        string oldConfiguration = this.lastConfiguration;
        FireChangedDeviceConfiguration(new DeviceConfigurationChangedEventArgs(ChangeTypeEnum.Change, EntityPropertyEnum.Configuration.ToString(), oldConfiguration, this.Configuration, null, DeviceConfigurationChangedFlags.UpdateConfiguration));
      }
    }
    #endregion Callback
  }
}
