/*
 * Exception whose fixed message says that conflicting device property settings prevent setting a
 * gateway.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class GatewayConflictException : Exception
    {
        public override string Message
        {
            get { return "Gateway cannot be set because of conflicting property settings on device."; }
        }
    }
}
