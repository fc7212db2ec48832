/*
 * Defines a separator cockpit item. Its NewItem gives it a GUID as ID and name, makes it visible,
 * and registers an empty '<name>_Text' resource when the parameter-set factory returns a set.
 */
using System;

namespace Siemens.Automation.PMC.Business.Properties
{
    [Serializable]
    [Localized("Text")]
    public class Separator : Cockpit
    {
        public static new Separator NewItem()
        {
            var retVal = new Separator {ID = Guid.NewGuid()};
            retVal.m_Name = retVal.ID.ToString();
            retVal.Visible = true;

            if ((retVal.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                retVal.ParameterSet.AddResource(retVal.m_Name + "_Text", "");
            }

            return retVal;
        }
    }
}
