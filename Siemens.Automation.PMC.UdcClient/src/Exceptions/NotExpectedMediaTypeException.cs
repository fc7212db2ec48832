/*
 * Exception for a reply whose content type was not the expected one. The message is formatted once
 * in the constructor and quotes both types, e.g. expected application/problem+json, actual
 * "text/html". An absent actual type prints as bare null.
 */
using System;

namespace Siemens.Automation.PMC.UdcClient.Exceptions
{
    internal class NotExpectedMediaTypeException : System.Exception
    {
        private readonly string _actual;
        private readonly string _expected;

        public override string Message { get; }

        internal NotExpectedMediaTypeException(string expected, string actual)
        {
            _expected = expected;
            _actual = actual;

            Message = string.Format("ContenType \"{0}\" was expected but it was {1} instead.", _expected,
              _actual == null ? "null" : '"' + _actual + '"');
        }
    }
}
