/*
 * Declares a data contract type named String that adds nothing to Property.
 */
using System;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
    [DataContract(Name = "String")]
    public class String : Property
    {
    }
}
