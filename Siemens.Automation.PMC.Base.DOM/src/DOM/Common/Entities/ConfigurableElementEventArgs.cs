/*
 * Event data holding one ConfigurableElement, given at construction and kept in a private field.
 */
using System;

using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
	public class ConfigurableElementEventArgs : EventArgs
	{
		private ConfigurableElement element;

		public ConfigurableElementEventArgs(ConfigurableElement element)
		{
			this.element = element;
		}
	}
}
