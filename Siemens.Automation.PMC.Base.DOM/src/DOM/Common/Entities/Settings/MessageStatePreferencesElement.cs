/*
 * Holds the display preferences for one message state as a configuration element: a key name, a
 * background colour and a foreground colour. It also stores the state as a text enum name, which
 * is turned into a MessageStateTypeEnum value each time it is read. All stored values live in the
 * base class property bag, under the string keys declared below.
 */
using System.Configuration;
using System.Drawing;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
	public sealed class MessageStatePreferencesElement : ConfigurationElement
	{
		/// <summary>
		/// These constants must match the names in the ConfigurationProperty attributes, because
		/// the indexers look up the declared properties by these strings.
		/// </summary>
		public const string NameProperty= "Name";
		public const string EnumValueNameProperty = "EnumValueName";
		public const string ColorBackgroundProperty = "ColorBackground";
		public const string ColorForegroundProperty = "ColorForeground";
		[ConfigurationProperty("Name", IsKey = true, IsRequired = true)]
		public string Name
		{
			get 
			{
				return (string)this[MessageStatePreferencesElement.NameProperty]; 
			}
			set 
			{ 
				this[MessageStatePreferencesElement.NameProperty] = value; 
			}
		}

		[ConfigurationProperty("ColorBackground", IsRequired = true)]
		public Color ColorBackground
		{
			get 
			{
				return (Color)this[MessageStatePreferencesElement.ColorBackgroundProperty]; 
			}
			set 
			{ 
				this[MessageStatePreferencesElement.ColorBackgroundProperty] = value; 
			}
		}

		[ConfigurationProperty("ColorForeground", IsRequired = true)]
		public Color ColorForeground
		{
			get 
			{
				return (Color)this[MessageStatePreferencesElement.ColorForegroundProperty]; 
			}
			set 
			{ 
				this[MessageStatePreferencesElement.ColorForegroundProperty] = value; 
			}
		}
		[ConfigurationProperty("EnumValueName", IsRequired = true)]
		public string EnumValueName
		{
			get
			{
				return (string)this[MessageStatePreferencesElement.EnumValueNameProperty];
			}
			set
			{
				this[MessageStatePreferencesElement.EnumValueNameProperty] = value;
			}
		}

		/// <summary>
		/// Derived only, never stored. Enum.Parse is case-sensitive here and throws if
		/// EnumValueName is null or names no enum member.
		/// </summary>
		public MessageStateTypeEnum MessageStateType
		{
			get
			{
				return 
					(MessageStateTypeEnum)MessageStateTypeEnum.Parse(
					typeof(MessageStateTypeEnum), this.EnumValueName);
			}

		}
	}
}
