/*
 * Marks an object with a settable Dirty flag and raises PropertyChanged events for listeners.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Events;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    public interface IObservableObject
    {
        bool Dirty { get; set; }
        event EventHandler<PropertyChangedEventArgs> PropertyChanged;
    }
}
