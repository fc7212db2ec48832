/*
 * Describes a module as a WCF data contract and builds one from an XML element. Name,
 * ModuleReference and IsSelected come from attributes, and IdentNumber and Slot come from a nested
 * ParameterList child. DisplayName falls back to Name when its own value is empty.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Ipc
{
    [DataContract]
    public class TpfModule
    {
        /// <summary>
        /// Backing value for DisplayName; null or empty means the getter returns Name.
        /// </summary>
        private string m_DisplayName;

        [DataMember]
        public string Name { get; set; }
	
        [DataMember]
        public string ModuleReference { get; set; }
	
        [DataMember]
        public bool IsSelected { get; set; }
	
        [DataMember]
        public string IdentNumber { get; set; }
	
        [DataMember]
        public int SlotNumber { get; set; }
	
        /// <summary>
        /// CreateInstance never reads this, so it stays 0 unless it is set or deserialized.
        /// </summary>
        [DataMember]
        public int ModbusAddress { get; set; }

        [DataMember]
        public string DisplayName
        {
            get { return !String.IsNullOrEmpty(m_DisplayName) ? m_DisplayName : Name; }
            set { m_DisplayName = value; }
        }
        
        /// <summary>
        /// A null element gives the defaults: empty Name and IdentNumber, not selected, slot 0,
        /// ModbusAddress 0 and a null ModuleReference.
        /// </summary>
        public static TpfModule CreateInstance(XElement element)
        {
            var tpfModule = new TpfModule { Name = "", IsSelected = false, IdentNumber = "", SlotNumber = 0 };

            if (element != null)
            {
                tpfModule.Name = element.GetAttributeValue("Name", "");
                tpfModule.ModuleReference = element.GetAttributeValue("ModuleReference", "");
                // Boolean.Parse accepts "true" or "false" in any letter case and throws
                // FormatException for anything else.
                tpfModule.IsSelected = element.Attribute("IsSelected") != null ? Boolean.Parse(element.Attribute("IsSelected").Value) : false;
                // The match is on LocalName, so a namespace on the element is ignored; only the
                // first such child is used.
                var parameterListElement = element.Elements().ToList().FirstOrDefault(x => x.Name.LocalName == "ParameterList");

                if (parameterListElement != null)
                {
                    tpfModule.IdentNumber = ReadParameterListElement(parameterListElement, "IdentNumber");
                    var slot = ReadParameterListElement(parameterListElement, "Slot");
                    // An empty slot keeps 0; a Value of "3" gives 3, and a non-numeric value
                    // throws FormatException.
                    tpfModule.SlotNumber = !String.IsNullOrEmpty(slot) ? Int32.Parse(slot) : tpfModule.SlotNumber;
                }
            }

            return tpfModule;
        }

        /// <summary>
        /// Returns the Value attribute of the first child whose Name attribute equals elementName.
        /// </summary>
        private static string ReadParameterListElement(XElement parameterListElement, string elementName)
        {
            var element = parameterListElement.Elements().FirstOrDefault(y => y.GetAttributeValue("Name", "") == elementName);
            return element.GetAttributeValue("Value", "");
        }
    }
}
