/*
 * Sets one property value as an undoable step. A property named Name is routed through
 * CommandSetProjectItemName, which is built in the constructor and whose result Do ignores. Other
 * properties get the value directly.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using System;
using System.Linq;
using IProperty = Siemens.Automation.PMC.Business.Properties.IProperty;


namespace Siemens.Automation.PMC.Business.Commands
{
	public class CommandSetItemValue : CommandBase
	{
		private readonly IProperty m_Property;
		private readonly object m_Value;
		private readonly ICommand m_CommandSetItemName;

		public CommandSetItemValue(IProperty property, object value)
			: base(() => Resources.CommandSetItemValue_Text, CommandType.Normal)
		{
			m_Property = property;
			m_Value = value;

			if (m_Property.Name == "Name")
			{
				// The value must then be a string or null, or the cast throws InvalidCastException
				// during construction.
				m_CommandSetItemName = new CommandSetProjectItemName(m_Property.Device.Project.Index, m_Property.Device.Handle, (string)m_Value, true);
			}
		}

		protected override CommandResult Do()
		{
			if (m_CommandSetItemName != null)
			{
				m_CommandSetItemName.Do();
			}
			else
			{
				m_Property.SetValue(m_Value);
			}

			return CommandResult.Success;
		}

		protected override bool Undo()
		{
			// The base returns false, which is what Undo and Redo report. The device still
			// re-adjusts the property and raises a parameter-set change.
			bool success = base.Undo();
			m_Property.Device.AdjustProperty(m_Property);
			m_Property.Device.TriggerParameterSetChanged();
			return success;
		}

		protected override bool Redo()
		{
			bool success = base.Redo();
			m_Property.Device.AdjustProperty(m_Property);
			m_Property.Device.TriggerParameterSetChanged();
			return success;
		}
	}
}
