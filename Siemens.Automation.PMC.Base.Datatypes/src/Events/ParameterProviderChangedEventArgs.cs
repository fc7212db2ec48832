/*
 * Event data holding one read-only flag, FireEvent, which the constructor sets once and nothing
 * changes afterwards.
 */
using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Events
{
    public class ParameterProviderChangedEventArgs : EventArgs
    {
        public readonly bool FireEvent;

        public ParameterProviderChangedEventArgs(bool fireEvent)
        {
            FireEvent = fireEvent;
        }
    }
}
