using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business.Properties
{
	/// <summary>
	/// A channel that forwards its settings to another channel found by name; almost every member
	/// reads through Link and falls back to a neutral default when the target is missing.
	/// </summary>
	[Serializable]
	[Localized("Text", "Description")]
	[DebuggerDisplay("Name = {Name}")]
	public class ChannelLink : Channel
	{
		private string m_ChannelName = "";

		private Channel m_ParameterSetChannel;

		private Channel m_Link;

		public ChannelLink() : base(CHNL_IMAGE_INDEX)
		{
		}

		/// <summary>
		/// Creates a new ChannelLink.
		/// </summary>
		/// <returns>New ChannelLink</returns>
		public static ChannelLink NewItem()
		{
			var instance = new ChannelLink { ID = Guid.NewGuid() };

			instance.m_Name = instance.ID.ToString();

			if ((instance.ParameterSet = ParameterSet.GetFactory()) != null)
			{
				instance.ParameterSet.AddResource(instance.m_Name + "_Text", "");

				instance.ParameterSet.AddResource(instance.m_Name + "_Description", "");

			}

			return instance;
		}

		#region ParameterSetChannel

		/// <summary>
		/// Gets or sets the channel.
		/// </summary>
		/// <value>The channel.</value>
		[XmlIgnore]
		[Category("Cockpit")]
		[TypeConverter(typeof(Siemens.Automation.PMC.Controls.TreeSelector.NameTypeConverter))]
		[Editor(typeof(Siemens.Automation.PMC.Controls.TreeSelector.NameEditor), typeof(UITypeEditor))]
		[Siemens.Automation.PMC.Controls.TreeSelector.Item(new []{ typeof(Channel), typeof(ChannelLink) })]
        [Siemens.Automation.PMC.Controls.TreeSelector.Tree( new []{"Channel","HardwareChannel"})]
		[DisplayName("Channel")]
		public Channel ParameterSetChannel
		{
			get
			{
				// Resolved lazily from the stored name and cached.
				if ((null == m_ParameterSetChannel) && !string.IsNullOrEmpty(m_ChannelName))
				{
					if (ParameterSet.DictionaryChannels.ContainsKey(m_ChannelName))
					{
						m_ParameterSetChannel = ParameterSet.DictionaryChannels[m_ChannelName] as Channel;
					}
					else
					{
						// clear the channel name, it refers to an invalid channel
						m_ChannelName = "";
					}
				}

				return m_ParameterSetChannel;
			}
			set
			{
				m_ParameterSetChannel = value;
				// Clears the cached target so Link resolves the new channel next time.
				m_Link = null;

				if (null != value)
				{
					m_ChannelName = m_ParameterSetChannel.Name;
				}
				else
				{
					m_ChannelName = "";
				}
			}
		}

		#endregion
		#region ChannelName

		/// <summary>
		/// Gets or sets the ChannelName
		/// </summary>
		/// <value>
		/// The name of the linked Channel.
		/// </value>
		[XmlAttribute("Channel")]
		[Browsable(false)]
		public string ChannelName
		{
			get
			{
				// Backfills the name from the object when only the object was set.
				if ((m_ChannelName == "") && (null != ParameterSetChannel))
				{
					return m_ChannelName = ParameterSetChannel.Name;
				}
				return m_ChannelName;
			}
			set { m_ChannelName = value; }
		}

		#endregion

		#region Link

		/// <summary>
		/// Gets the target for this channel link.
		/// </summary>
		/// <value>The target.</value>
		[XmlIgnore]
		[Browsable(false)]
		private Channel Link
		{
			get
			{
				// Link is resolved separately from ParameterSetChannel and caches its own copy; it
				// is reset only by the ParameterSetChannel setter.
				if ((m_Link == null) && !string.IsNullOrEmpty(ChannelName) &&
				    ParameterSet.DictionaryChannels.ContainsKey(ChannelName))
				{
					m_Link = ParameterSet.DictionaryChannels[ChannelName] as Channel;
					if (null != m_Link)
					{
						// The link shares the target's item collection instead of copying it, so
						// changes to either show in both.
						Items = m_Link.Items;
					}
				}
				return m_Link;
			}
		}

		#endregion

		#region ReadOnly

		/// <summary>
		/// Gets a value indicating whether this item is read only.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public override bool ReadOnly
		{
			// A link without a target is read-only.
			get { return (Link == null || Link.ReadOnly); }
		}

		/// <summary>
		/// Gets the drop down collection.
		/// </summary>
		/// <value>The drop down collection.</value>
		[XmlIgnore]
		[Browsable(false)]
		public override DropDownCollection DropDownCollection
		{
			get
			{
				if (null != Link)
				{
					return Link.DropDownCollection;
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the name of the drop down list.
		/// </summary>
		/// <value>The name of the drop down list.</value>
		[XmlIgnore]
		[Browsable(false)]
		public override string DropDownListName
		{
			get
			{
				if (null != Link)
				{
					return Link.DropDownListName;
				}
				return "";
			}
		}

		#endregion

		#region Visible

		/// <summary>
		/// Gets a value indicating whether this item is visible.
		/// </summary>
		[XmlIgnore]
		[Browsable(true)]
		public override bool Visible
		{
			// A link without a target is never visible or active.
			get { return (null != Link) && (Link.Visible); }
		}

		#endregion

		#region Active

		/// <summary>
		/// Gets a value indicating whether this item is active.
		/// </summary>
		[XmlIgnore]
		[Category("Device Interface")]
		public override bool Active
		{
			get { return (null != Link) && Link.Active; }
		}

		#endregion

		#region MODBUS Interface

		/// <summary>
		/// Gets the register address for this IO channel.
		/// </summary>
		[XmlIgnore]
		[Category("MODBUS Interface")]
		public override ushort RegisterAddress
		{
			get
			{
				if (null != Link)
				{
					return Link.RegisterAddress;
				}
				return 0;
			}
		}

		/// <summary>
		/// Gets the register address for the second IO channel.
		/// </summary>
		[XmlIgnore]
		[Category("MODBUS Interface")]
		public override ushort RegisterAddress2
		{
			get
			{
				if (null != Link)
				{
					return Link.RegisterAddress2;
				}
				return 0;
			}
		}

		/// <summary>
		/// Gets the number of registers used by this IO channel.
		/// </summary>
		[XmlIgnore]
		[Category("MODBUS Interface")]
		public override ushort RegisterCount
		{
			get
			{
				if (null != Link)
				{
					return Link.RegisterCount;
				}
				return 0;
			}
		}

		#endregion

		#region PROFIBUS Interface

		/// <summary>
		/// Gets the data set for this IO channel.
		/// </summary>
		[XmlIgnore]
		[Category("PROFIBUS Interface")]
		public override ushort DataSet
		{
			get
			{
				if (null != Link)
				{
					return Link.DataSet;
				}
				return 0;
			}
		}

		/// <summary>
		/// Gets the byte offset for this IO channel.
		/// </summary>
		[XmlIgnore]
		[Category("PROFIBUS Interface")]
		public override ushort Offset
		{
			get
			{
				if (null != Link)
				{
					return Link.Offset;
				}
				return 0;
			}
		}

		/// <summary>
		/// Gets the number of bytes used by this IO channel.
		/// </summary>
		[XmlIgnore]
		[Category("PROFIBUS Interface")]
		public override ushort ByteCount
		{
			get
			{
				if (null != Link)
				{
					return Link.ByteCount;
				}
				return 0;
			}
		}

		#endregion
		
		#region Device Interface

		/// <summary>
		/// Gets a value indicating whether this channel can send its value to the device
		/// </summary>
		/// <value>
		/// <c>true</c> if this channel can send its value to the device; otherwise, <c>false</c>.
		/// </value>
		[XmlIgnore]
		[Category("Device Interface")]
		public override bool CanSend
		{
			get { return (null != Link) && Link.CanSend; }
		}

		/// <summary>
		/// Gets a value indicating whether this channel can read the current value from the device.
		/// </summary>
		/// <value>
		/// <c>true</c> if this channel can read the current value from the device; otherwise, <c>false</c>.
		/// </value>
		[XmlIgnore]
		[Category("Device Interface")]
		public override bool CanReceive
		{
			get { return (null != Link) && Link.CanReceive;}
		}

		/// <summary>
		/// Gets the min limit for this channel
		/// </summary>
		/// <value>
		/// The min limit.
		/// </value>
		[XmlIgnore]
		[Category("Device Interface")]
		public override int MinLimit
		{
			get
			{
				if (null != Link)
				{
					return Link.MinLimit;
				}
				return 0;
			}
		}

		/// <summary>
		/// Gets the max limit for this channel
		/// </summary>
		/// <value>
		/// The max limit.
		/// </value>
		[XmlIgnore]
		[Category("Device Interface")]
		public override int MaxLimit
		{
			get
			{
				if (null != Link)
				{
					return Link.MaxLimit;
				}
				return 0;
			}
		}

		/// <summary>
		/// Gets the source id.
		/// </summary>
		/// <value>
		/// The source id.
		/// </value>
		[XmlIgnore]
		[Category("Device Interface")]
		public override int SourceID
		{
			get
			{
				if (null != Link)
				{
					return Link.SourceID;
				}
				return 0;
			}
		}

		/// <summary>
		/// Gets the type indicating data format used in the transportation.
		/// </summary>
		/// <value>
		/// Indication transportation measurement data format
		/// </value>
		[XmlIgnore]
		[Category("Device Interface")]
		public override MeasurementFormatType FormatType
		{
			get
			{
				if (null != Link)
				{
					return Link.FormatType;
				}
				return MeasurementFormatType.None;
			}
		}

		#endregion

		#region Interval

		/// <summary>
		/// Gets the time interval.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		[ReadOnly(true)]
		public override string TimeInterval
		{
			get
			{
				if (null != Link)
				{
					return Link.TimeInterval;
				}
				return "";
			}
		}

		/// <summary>
		/// Gets or sets the Interval as TimeSpan
		/// </summary>
		/// <value>
		/// The interval.
		/// </value>
		[XmlIgnore]
		[Category("Channel Specific")]
		public override TimeSpan Interval
		{
			get
			{
				if (null != Link)
				{
					return Link.Interval;
				}
				return TimeSpan.Zero;
			}
			set
			{
				if (null != Link)
				{
					// Setters write to the target channel; with no target the value is dropped.
					Link.Interval = value;
				}
			}
		}

		/// <summary>
		/// Gets the XmlInterval
		/// </summary>
		/// <value>
		/// The the time interval for xml serialization
		/// </value>
		[XmlIgnore]
		[Browsable(false)]
		[ReadOnly(true)]
		public override string XmlInterval
		{
			get
			{
				if (null != Link)
				{
					// Returns the target's TimeInterval, not its XmlInterval.
					return Link.TimeInterval;
				}
				return "";
			}
		}

		#endregion
		#region MeasurementType

		/// <summary>
		/// Gets or sets MeasurementType for this Channel
		/// </summary>
		[XmlIgnore]
		[Category("Channel Specific")]
		public override MeasurementType MeasurementType
		{
			get
			{
				if (null != Link)
				{
					return Link.MeasurementType;
				}
				return MeasurementType.None;
			}
			set
			{
				if (null != Link)
				{
					Link.MeasurementType = value;
				}
			}
		}

		#endregion

		#region DisplayFormat

		/// <summary>
		/// Gets or sets the display format.
		/// </summary>
		/// <value>
		/// The display format.
		/// </value>
		[XmlIgnore]
		[Category("Channel Specific")]
		public override DisplayFormatType DisplayFormat
		{
			get
			{
				if (null != Link)
				{
					return Link.DisplayFormat;
				}
				return DisplayFormatType.Scale;
			}
			set
			{
				if (null != Link)
				{
					Link.DisplayFormat = value;
				}
			}
		}

		#endregion

		#region Unit

		/// <summary>
		/// Gets the unit.
		/// </summary>
		/// <value>
		/// The unit.
		/// </value>
		[XmlIgnore]
		[Category("Channel Specific")]
		public override string Unit
		{
			get
			{
				if (null != Link)
				{
					return Link.Unit;
				}
				return "";
			}
		}

		#endregion

		#region PhaseType

		/// <summary>
		/// Gets or sets the phase type.
		/// </summary>
		/// <value>The phase type.</value>
		[XmlIgnore]
		[Category("Channel Specific")]
		public override PhaseType PhaseType
		{
			get
			{
				if (null != Link)
				{
					return Link.PhaseType;
				}
				return PhaseType.None;
			}
			set
			{
				if (null != Link)
				{
					Link.PhaseType = value;
				}
			}
		}

		#endregion

		#region Scale

		/// <summary>
		/// Gets the scale.
		/// </summary>
		[XmlIgnore]
		[Category("Channel Specific")]
		public override int Scale
		{
			get
			{
				if (null != Link)
				{
					return Link.Scale;
				}
				return 0;
			}
		}

		#endregion

		#region Tags

		/// <summary>
		/// Gets the tags of this channel.
		/// </summary>
		/// <value>
		/// The tags.
		/// </value>
		[XmlIgnore]
		[Category("Channel Specific")]
		public override string Tags
		{
			get
			{
				if (null != Link)
				{
					return Link.Tags;
				}
				return "";
			}
		}

		#endregion

		#region TagExpression

		/// <summary>
		/// Gets the TagExpression.
		/// </summary>
		/// <value>
		/// The TagExpression.
		/// </value>
		[XmlIgnore]
		[Category("Channel Specific")]
		public override string TagExpression
		{
			get
			{
				if (null != Link)
				{
					return Link.TagExpression;
				}
				return "";
			}
		}

		#endregion

		#region ReadOnlyTags

		/// <summary>
		/// Gets the read only tags of this channel.
		/// </summary>
		/// <value>
		/// The ReadOnly tags.
		/// </value>
		[XmlIgnore]
		[Category("Common")]
		public override string ReadOnlyTags
		{
			get
			{
				if (null != Link)
				{
					return Link.ReadOnlyTags;
				}
				return "";
			}
		}

		#endregion

		#region ReadOnlyTagExpression

		/// <summary>
		/// Gets the ReadOnlyTagExpression.
		/// </summary>
		/// <value>
		/// The ReadOnlyTagExpression.
		/// </value>
		[XmlIgnore]
		[Category("Common")]
		public override string ReadOnlyTagExpression
		{
			get
			{
				if (null != Link)
				{
					return Link.ReadOnlyTagExpression;
				}
				return "";
			}
		}

		#endregion

		#region SupportedConnectionTypes

		/// <summary>
		/// Gets the supported connection types.
		/// </summary>
		/// <value>
		/// The supported connection types.
		/// </value>
		[XmlIgnore]
		[Category("Support")]
		[DisplayName("Connection Types")]
		public override string SupportedConnectionTypes
		{
			get
			{
				if (null != Link)
				{
					return Link.SupportedConnectionTypes;
				}
				return "";
			}
		}

		#endregion

		#region SetActive

		/// <summary>
		/// Sets the active state of the linked channel
		/// </summary>
		/// <param name="active">if set to <c>true</c> the linked channel is active; otherwise <c>false</c>.</param>
		public override void SetActive(bool active)
		{
			// Only the target's state changes; with no target this does nothing.
			if (null != Link)
			{
				Link.SetActive(active);
			}
		}

		#endregion
		#region ResourceNameExist

		/// <summary>
		/// Returns true if this item with the specified name exists 
		/// (i.e. not the same item)
		/// otherwise false
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		public override bool ResourceNameExist(string name)
		{
			bool exist = base.ResourceNameExist(name);

			// A name also counts as taken when a Description resource already uses it, which
			// covers the resources NewItem registers.
			exist = exist || ParameterSet.ResourceContainsKey(name + "_Description");

			return exist;
		}

		#endregion

		private const int CHNL_IMAGE_INDEX = 4;

	}
}
