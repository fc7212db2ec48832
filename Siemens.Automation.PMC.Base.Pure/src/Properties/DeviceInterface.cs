/*
 * A drop-down property whose offered items depend on the parameter set and whose selection drives
 * the PCInterface property. Items hides the item with value 1 when the parameter set reports no
 * RS485 interface. Adjust updates PCInterface both when a value is set and when the parameter set
 * is adjusted, in each case before the base handling runs.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Runtime.Serialization;
using log4net;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Properties;

namespace Siemens.Automation.PMC.Base.Properties
{
	public class DeviceInterfaceTypeConverter : DropDownListTypeConverter
	{
	}

	public class DeviceInterfaceTypeEditor : DropDownListTypeEditor
	{
	}

	[DataContract(Name = "DeviceInterface")]
	public class DeviceInterface : DropDownList
	{

		/// <summary>
		/// Copy of the base item list taken on the first read of Items; every later filtering pass
		/// starts from it instead of from the previous result.
		/// </summary>
		private List<DropDownListItem> m_InitialItems;

		[XmlIgnore]
		public override List<DropDownListItem> Items
		{
			get
			{
				if(m_InitialItems == null)
				{
					m_InitialItems = base.Items;
				}
				bool hasRS485 = this.ParameterSet.HasRS485Interface();
				m_Items = new List<DropDownListItem>();
				DropDownListItem item;
				if(hasRS485)
				{
					foreach(DropDownListItem i in m_InitialItems)				
					{
						item = i;
						m_Items.Add(item);
					}
				}
				else
				{
					foreach(DropDownListItem i in m_InitialItems)
					{
						item = i;
						// Without RS485 the item with value 1 is dropped, e.g. items with values
						// 0, 1 and 2 become 0 and 2.
						if(!item.ValueMember.Equals(1))
						{
							m_Items.Add(item);
						}
					}
				}
				return m_Items;
			}
		}

		public void Adjust(int value)
		{
				PCInterface ipcInterface = this.ParameterSet["PCInterface"] as PCInterface;
			// Value 0 forces PCInterface to Ethernet, and value 1 replaces it with "---" only if
			// it was Ethernet. Any other value leaves it unchanged.
			if(value == 0)
			{
				ipcInterface.Value = "Ethernet";
			}
			if(value == 1)
			{
				if(ipcInterface.Value.Equals("Ethernet"))
				{
					ipcInterface.Value = "---";
				}
			}
		}

		public override void AdjustParameterSet()
		{
			Adjust((int)this.Value );
			base.AdjustParameterSet();
		}

		public override void SetValue(object value)
		{
			Adjust((int) value);
			base.SetValue(value);
			this.ParameterSet.AdjustParameter((Property) this);
		}
	}
}
