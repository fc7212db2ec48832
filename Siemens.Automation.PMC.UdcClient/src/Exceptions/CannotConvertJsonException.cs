/*
 * Exception that carries the target type and the raw JSON text that could not be converted.
 * Message is rebuilt on each read and puts the data in quotes on its own line.
 */
using System;

namespace Siemens.Automation.PMC.UdcClient.Exceptions
{
    internal class CannotConvertJsonException : Exception
    {
        private readonly string _jsonContent;
        private readonly Type _typeToConvert;

        internal CannotConvertJsonException(Type typeToCovert, string jsonContent)
        {
            _jsonContent = jsonContent;
            _typeToConvert = typeToCovert;
        }

        public override string Message => "Cannot convert data to type " + _typeToConvert.Name + ". Data: " + "\r\n\"" + _jsonContent + "\"";
    }
}
