/*
 * Object with a settable Dirty flag and a PropertyChanged event.
 */
using System;

using Siemens.Automation.PMC.Base.Datatypes.Events;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
	public interface IObservableObject
	{
		bool Dirty { get; set; }

		event EventHandler<PropertyChangedEventArgs> PropertyChanged;
	}
}
