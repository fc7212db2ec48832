/*
 * Represents a SEM3 device and registers how new instances are created. The static constructor
 * starts loading the parameter set and dependencies in the background, in the current language,
 * and registers a factory in DeviceFactory. ParameterSet and ParameterDependencies block on that
 * load until it has finished, and rethrow if it failed. The Ethernet description carries only
 * name, host and port.
 */
using System;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using log4net;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.SEM3
{
	internal class SEM3Device : Device
	{
		private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;
		#region Methods

		// ReSharper disable once UnusedMember.Global
		[UsedImplicitly]
		public static bool IsParameterSetLoaded => m_ParameterTask.IsCompleted;

		static SEM3Device()
		{
		    var currentLanguage = Languages.GetCurrentLanguage();
            m_ParameterTask = Task.Factory.StartNew(() => InitializeParameterData(currentLanguage, "SEM3"));
			DeviceFactory.Add(TypeId.SEM3, () =>
			{
				var device = new SEM3Device();
				device.InitializeNewDevice(ParameterSet);
				return device;
			});
		}

		/// <summary>
		/// Creates a new device, initialized with the parameterset
		/// </summary>
		/// <returns>A new device</returns>
		public new static SEM3Device NewItem()
		{
			return DeviceFactory.GetNewItem<SEM3Device>();
		}

		// ReSharper disable once UnusedMember.Global
        [UsedImplicitly]
		public static void Initialize()
		{
		}

		/// <summary>
		/// Gets the standard device action
		/// </summary>
		public override DeviceAction GetStandardDeviceAction()
		{
			// The dependency lookup key StandardDeviceActionTestDevice is tried first. When it
			// yields no DeviceAction, a SEM3DeviceAction named Standard is used instead.
			return DependencyLookup.Get("StandardDeviceActionTestDevice", this) as DeviceAction ?? new SEM3DeviceAction(this, "Standard");
		}

		public override EthernetInterface GetEthernetInterface()
		{
			return new EthernetInterface
			{
                DeviceName = ParameterSetProperties.Get("Name").ToString(),
				HostAddress = Handle.Communication.Tcp.HostAddress,
				Port = Handle.Communication.Tcp.Port
			};
		}

		#endregion
	    #region Properties

		internal static ParameterDependencies ParameterDependencies => m_ParameterTask.Result.Item2;
	    public static ParameterSet ParameterSet => m_ParameterTask.Result.Item1;
        internal override ParameterDependencies GetParameterDependencies() => ParameterDependencies;

        public override ParameterSet GetParameterSet() => ParameterSet;
	    #endregion
	}
}
