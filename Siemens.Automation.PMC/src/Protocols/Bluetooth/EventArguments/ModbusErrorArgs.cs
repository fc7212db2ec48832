/*
 * Event arguments carrying an error message and the exception behind it.
 */
using System;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.EventArguments
{
    public class ModbusErrorArgs : EventArgs
    {
        /// <summary>
        /// The parameterless constructor leaves a blank Exception here and ErrorMessage null;
        /// ErrorMessage can still be set afterwards.
        /// </summary>
        public Exception ErrorException { get; private set; } = new Exception();
        public string ErrorMessage { get; set; }

        public ModbusErrorArgs()
        {
        }

        public ModbusErrorArgs(string errorMessage, Exception errorException)
        {
            ErrorMessage = errorMessage;
            ErrorException = errorException;
        }
    }
}
