/*
 * Describes the universal Modbus gateway device type. The static constructor starts the background
 * load of its parameter set and dependencies and registers a factory under TypeId.UMG, which
 * NewItem uses through DeviceFactory. Unlike the other device types here, it overrides no last
 * configuration property, and it exposes an Ethernet interface built from its settings.
 */
using System;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.UniversalModbusGateway
{
	public class UniversalModbusGatewayDevice : Device
	{
		private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

		static UniversalModbusGatewayDevice()
		{
			var language = Languages.GetCurrentLanguage();

			m_ParameterTask = Task.Factory.StartNew(() => InitializeParameterData(language, "UniversalModbusGateway"));

			DeviceFactory.Add(TypeId.UMG, () =>
			{
				var umg = new UniversalModbusGatewayDevice();
				umg.InitializeNewDevice(ParameterSet);
				return umg;
			});
		}

		internal static ParameterDependencies ParameterDependencies
		{
			get { return m_ParameterTask.Result.Item2; }
		}

		public static ParameterSet ParameterSet
		{
			get { return m_ParameterTask.Result.Item1; }
		}

		[UsedImplicitly]
		public static bool IsParameterSetLoaded
		{
			get { return m_ParameterTask.IsCompleted; }
		}

		public static UniversalModbusGatewayDevice NewItem()
		{
			return DeviceFactory.GetNewItem<UniversalModbusGatewayDevice>();
		}

		[UsedImplicitly]
		public static void Initialize()
		{
		}

		public override DeviceAction GetStandardDeviceAction()
		{
			// Looks up an override under the StandardDeviceActionTestDevice key and falls back to
			// the gateway's own action.
			return DependencyLookup.Get("StandardDeviceActionTestDevice", this) as DeviceAction ??
				   new UniversalModbusGatewayDeviceAction(this, "Standard");
		}

		public override EthernetInterface GetEthernetInterface()
		{
			// The device name comes from the Name parameter, and the host and port come from the
			// handle's TCP settings, so Handle must already carry communication data.
			return new EthernetInterface
			{
				DeviceName = ParameterSetProperties.Get("Name").ToString(),
				HostAddress = Handle.Communication.Tcp.HostAddress,
				Port = Handle.Communication.Tcp.Port
			};
		}

		internal override ParameterDependencies GetParameterDependencies()
		{
			return ParameterDependencies;
		}

		public override ParameterSet GetParameterSet()
		{
			return ParameterSet;
		}
	}
}
