/*
 * Defines the PAC3200T device type. The static constructor captures the current UI language and
 * loads the PAC3200T parameter set and dependencies under that language on a background task. It
 * also registers a DeviceFactory entry that builds new devices from the loaded set. The
 * ParameterSet and ParameterDependencies getters block until that task finishes. Instance members
 * supply the standard action, the Ethernet interface (direct or through a UDC gateway), the Step 7
 * interface, pulse-divider drop-down filtering, a lazily created cloud data object and channel
 * descriptors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200T
{
	public class PAC3200TDevice : Device, IPacFirmwareCheckerProvider, ICloudDataProvider
	{
		private static readonly System.Threading.Tasks.Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;
		/// <summary>
		/// Reading Result blocks the caller until the background load completes, and rethrows any
		/// load failure wrapped in an AggregateException.
		/// </summary>
		internal static ParameterDependencies ParameterDependencies { get { return m_ParameterTask.Result.Item2; } }
		public static ParameterSet ParameterSet { get { return m_ParameterTask.Result.Item1; } }

		[UsedImplicitly]
		public static bool IsParameterSetLoaded { get { return m_ParameterTask.IsCompleted; } }

		internal override Siemens.Automation.PMC.Business.Properties.IParameterSetItem LastConfigProperty { get { return ParameterSetProperties.Get("BasicSettings"); } }

		public PacFirmwareChecker FirmwareChecker { get { return new PacFirmwareChecker(); } }

		static PAC3200TDevice()
		{
			// get current language ...
			Language currentLanguage = Languages.GetCurrentLanguage();

			// ... and then set it on separate thread
			m_ParameterTask = System.Threading.Tasks.Task<Tuple<ParameterSet, ParameterDependencies>>.Factory.StartNew(() =>
			{
				// The captured language is applied on the task's thread before loading, so the
				// data loads under the language that was current when the type was initialized.
				Languages.SetCurrentLanguage(currentLanguage);

				return ProjectItem.InitializeParameterData(currentLanguage, "PAC3200T");
			});


			DeviceFactory.Add(TypeId.PAC3200T, () =>
			{
				var device = new PAC3200TDevice();
				device.InitializeNewDevice(ParameterSet);
				return device;
			});

		}

		[UsedImplicitly]
		public static void Initialize() { }

		public static PAC3200TDevice NewItem()
		{
			return DeviceFactory.GetNewItem<PAC3200TDevice>();
		}



		public override DeviceAction GetStandardDeviceAction()
		{
			// A DependencyLookup entry under this key overrides the default; a missing entry, or
			// one that is not a DeviceAction, falls back to a plain PAC3200TDeviceAction.
			return (DependencyLookup.Get("StandardDeviceActionPac3200T", this) as DeviceAction) ?? new PAC3200TDeviceAction(this, "Standard");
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

			// Behind a UDC gateway, the direct interface is wrapped in a gateway interface. If the
			// UDC itself has a gateway parent, the PC interface and the gateway are taken from one
			// level up.
			if (this.Handle.GetGatewayParent().IsNotNull() && this.Handle.GetGatewayParent().TypeId == TypeId.UDC)
			{
				string pcInterface = this.Handle.Communication.PCInterface;
				var gatewayProxy = this.Handle.GetGatewayParent();

				// CMR Communication Module Router is additionally plugged between
				if (gatewayProxy != null && gatewayProxy.GetGatewayParent() != null)
				{
					pcInterface = gatewayProxy.Communication.PCInterface;
					gatewayProxy = gatewayProxy.GetGatewayParent();
				}

				ethInterface.ExternalIdentifier = Handle.Communication.ExternalIdentifier;

				return GetEthernetGatewayInterface(ethInterface, pcInterface, gatewayProxy);
			}

			return ethInterface;
		}


		public override Step7Interface GetStep7Interface()
		{
			return new Step7Interface
			{
				DeviceReference = this.PropertiesAccess.GetString("TpfDeviceCommReference", ""),
				FlexibleAccess = true,
				CommServerProgId = this.Project.CommServerProgId
			};
		}



		internal override IDropDownList GetFilteredDropDownCollection(IProperty property)
		{
			string dropDownListName = property.DropDownListName;

			// Only pulse-divider lists are filtered, by unit name in the item names.
			// DigitalInputPulseUnit 0 gives kwh and any other value gives kvarh.
			// DigitalOutputCounterSource 0 or 1 gives kwh, and 2 or more gives kvarh.
			if (dropDownListName == "PulseDividerList")
			{
				string unitText = null;  // either "kwh" or "kvarh";
				switch (property.Name)
				{
					case "DigitalInputPulseDivider":
						var digInUnit = this.GetProperty<IDeviceProperty>("DigitalInputPulseUnit");
						unitText = (digInUnit.Value.ToInt() == 0) ? "kwh" : "kvarh";
						break;

					case "DigitalOutputPulseDivider":
						var digOutCounterSource = this.GetProperty<IDeviceProperty>("DigitalOutputCounterSource");
						unitText = (digOutCounterSource.Value.ToInt() < 2) ? "kwh" : "kvarh";
						break;
				}

				// Other property names leave unitText null and fall through to the base filter.
				if (!string.IsNullOrEmpty(unitText))
				{
					IEnumerable<Item> collectionToChange = property.DropDownCollection.GetAllItems();
					return DropDownListInstance.Create(property, collectionToChange.Where(x => x.Name.Contains(unitText)).Cast<DropDownListItem>(), new string[0]);
				}
			}

			return base.GetFilteredDropDownCollection(property);

		}

		internal override ParameterDependencies GetParameterDependencies()
		{
			return ParameterDependencies;
		}


		public override Siemens.Automation.PMC.Business.Properties.ParameterSet GetParameterSet()
		{
			return ParameterSet;
		}

		public ICloudData CloudData
		{
			get
			{
				// Created on first access and reused after that.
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
