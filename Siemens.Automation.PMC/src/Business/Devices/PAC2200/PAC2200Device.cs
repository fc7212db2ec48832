using System;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200
{
	/// <summary>
	/// The PAC2200 measuring device (Ethernet or RS485 variant); its parameter data is loaded in
	/// the background like that of its sibling, the PAC3200T.
	/// </summary>
	public class PAC2200Device : Device, IPacFirmwareCheckerProvider, ICloudDataProvider
	{
		private static readonly System.Threading.Tasks.Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;
		internal static ParameterDependencies ParameterDependencies { get { return m_ParameterTask.Result.Item2; } }
		public static ParameterSet ParameterSet { get { return m_ParameterTask.Result.Item1; } }

		[UsedImplicitly]
		public static bool IsParameterSetLoaded { get { return m_ParameterTask.IsCompleted; } }

		internal override IParameterSetItem LastConfigProperty { get { return ParameterSetProperties.Get("BasicSettings"); } }

		public PacFirmwareChecker FirmwareChecker { get { return new PacFirmwareChecker(); } }

		static PAC2200Device()
		{
			Language currentLanguage = Languages.GetCurrentLanguage();

			m_ParameterTask = System.Threading.Tasks.Task<Tuple<ParameterSet, ParameterDependencies>>.Factory.StartNew(() =>
			{
				Languages.SetCurrentLanguage(currentLanguage);
				return ProjectItem.InitializeParameterData(currentLanguage, "PAC2200");
			});

			DeviceFactory.Add(TypeId.PAC2200, () =>
			{
				var device = new PAC2200Device();
				device.InitializeNewDevice(ParameterSet);
				return device;
			});
		}

		/// <summary>
		/// Empty on purpose: calling it forces the static constructor to run.
		/// </summary>
		[UsedImplicitly]
		public static void Initialize() { }

		public static PAC2200Device NewItem()
		{
			return DeviceFactory.GetNewItem<PAC2200Device>();
		}

		public override DeviceAction GetStandardDeviceAction()
		{
			return (DependencyLookup.Get("StandardDeviceActionPac2200", this) as DeviceAction) ?? new PAC2200DeviceAction(this, "Standard");
		}

		public override EthernetInterface GetEthernetInterface()
		{
			EthernetInterfaceWithDhcp ethInterface = new EthernetInterfaceWithDhcp
			{
				DeviceName = this.Handle.Name,
				HostAddress = this.Handle.Communication.Tcp.HostAddress,
				Port = this.Handle.Communication.Tcp.Port,
				Gateway = this.Handle.Communication.Tcp.Gateway.ToString(),
				SubnetMask = this.Handle.Communication.Tcp.SubnetMask.ToString(),
				Protocol = this.Handle.Communication.Tcp.Protocol,
				Dhcp = this.Handle.Communication.Tcp.Dhcp
			};

			// Behind a UDC gateway the device is reached through the gateway's Ethernet interface.
			if (this.Handle.GetGatewayParent() != null && this.Handle.GetGatewayParent().TypeId == TypeId.UDC)
			{
				string pcInterface = this.Handle.Communication.PCInterface;
				var gatewayProxy = this.Handle.GetGatewayParent();

				if (gatewayProxy.GetGatewayParent() != null)
				{
					pcInterface = gatewayProxy.Communication.PCInterface;
					gatewayProxy = gatewayProxy.GetGatewayParent();
				}

				ethInterface.ExternalIdentifier = Handle.Communication.ExternalIdentifier;

				return GetEthernetGatewayInterface(ethInterface, pcInterface, gatewayProxy);
			}

			return ethInterface;
		}

		internal override ParameterDependencies GetParameterDependencies()
		{
			return ParameterDependencies;
		}

		public override ParameterSet GetParameterSet()
		{
			return ParameterSet;
		}

		public ICloudData CloudData
		{
			get
			{
				if (this.m_CloudData == null)
				{
					this.m_CloudData = new CloudData();
				}
				return this.m_CloudData;
			}
		}
		private ICloudData m_CloudData;

		public override IChannelDescriptor GetChannelDescriptor(IChannel channel)
		{
			return new PacChannelDescriptor(channel, this);
		}
	}
}
