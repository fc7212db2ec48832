/*
 * Serializable class whose only constructor is private and ignores both arguments.
 */
using System;

namespace Siemens.Automation.PMC.Business
{
    [Serializable()]
    public class BridgeFwx
    {
        BridgeFwx(string devive, string type) { }
    }
}
