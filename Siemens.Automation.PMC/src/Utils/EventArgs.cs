/*
 * Wraps one typed payload in an EventArgs subclass for event handlers.
 */
using System;

namespace Siemens.Automation.PMC.Utils
{
    public class EventArgs<T> : EventArgs
    {
        public readonly T Value;

        public EventArgs(T value)
        {
            Value = value;
        }
    }
}
