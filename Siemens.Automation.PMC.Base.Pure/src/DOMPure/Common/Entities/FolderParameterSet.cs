/*
 * Loads a parameter set stored as XML with an XmlSerializer bound to FolderParameterSet, and
 * accepts every property on validation.
 */
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Properties;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities
{
    public class FolderParameterSet : ParameterSet
    {
        public static ParameterSet Open(string filename)
        {
            XmlSerializer ser = new XmlSerializer(typeof(FolderParameterSet));
            return Open(filename, ser);
        }

        /// <summary>
        /// Every property name, FolderName included, reaches the same exit: errMsg is set to null
        /// and true is returned, so no value is rejected.
        /// </summary>
        public override bool ValidateProperty(Property property, out string errMsg)
        {
            switch (property.Name)
            {
                case "FolderName":
                default:
                    break;
            }

            errMsg = null;
            return true;
        }
    }
}
