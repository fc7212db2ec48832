/*
 * Wraps a Device so that dependency rules can read and change it through one interface. Channel
 * and parameter lookups, drop-down lists, filter checks and variant updates are all passed
 * straight to the wrapped device. Tag tests ask whether the device's Tags hold a name. The facade
 * keeps no state except the device reference, so every answer reflects the device at the moment of
 * the call.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TagExpressions;

namespace Siemens.Automation.PMC.Business.Devices
{
	public class DeviceParameterDependenciesFacade : IDeviceParameterDependenciesFacade, ITagEvaluator
	{
		private readonly Device m_Device;

		public Tags Tags
		{
			get
			{
				return m_Device.Tags;
			}
		}

		public Tags ReadOnlyTags
		{
			get
			{
				return m_Device.ReadOnlyTags;
			}
		}

		public IProjectItemHandle Handle
		{
			get
			{
				return m_Device.Handle;
			}
		}

		public DeviceParameterDependenciesFacade(Device device)
		{
			m_Device = device;
		}
		
		IChannel IDeviceParameterDependenciesFacade.GetChannel(string name)
		{
			return m_Device.ParameterSetChannels.Get<IChannel>(name);
		}

		IChannel IDeviceParameterDependenciesFacade.GetChannel(int sourceId)
		{
			return m_Device.ParameterSetChannels.GetBySourceId<IChannel>(sourceId);
		}

		IChannelDescriptor IDeviceParameterDependenciesFacade.GetChannelDescriptor(IChannel channel)
		{
			return m_Device.GetChannelDescriptor(channel);
		}

		DropDownCollection IDeviceParameterDependenciesFacade.GetDropDownList(string name)
		{
			return m_Device.ParameterSet.GetDropDownCollection(name);
		}

		/// <summary>
		/// Properties are searched before channels, so a property wins when a property and a
		/// channel share a name. The channel lookup runs only when the property lookup gives null.
		/// </summary>
		IParameterSetItem IDeviceParameterDependenciesFacade.GetParameterSetItem(string name)
		{
			IParameterSetItem parameterSetItem = m_Device.ParameterSetProperties.Get(name);
			if (parameterSetItem != null)
			{
				return parameterSetItem;
			}
			return m_Device.ParameterSetChannels.Get(name);
		}

		bool IDeviceParameterDependenciesFacade.IsDropDownListItemFiltered(IProperty property)
		{	
			return m_Device.IsDropDownListItemFiltered(property);
		}

		void IDeviceParameterDependenciesFacade.UpdateVariantValues()
		{
			m_Device.UpdateVariantValues();
		}

		/// <summary>
		/// A tag evaluates to true exactly when the device's Tags contain it; ReadOnlyTags are not
		/// consulted here.
		/// </summary>
		bool ITagEvaluator.GetValue(string tag)
		{
			return Tags.Contains(tag);
		}
	}
}
