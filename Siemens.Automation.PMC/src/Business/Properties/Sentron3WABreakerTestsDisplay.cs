/*
 * Defines a display item whose CreateControl builds its matching cockpit control, and whose
 * NewItem returns a visible instance whose ID and name both come from one new GUID.
 */
using System;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests;

namespace Siemens.Automation.PMC.Business.Properties
{
    using log4net;
    using System.Xml.Serialization;

    [Serializable, Localized(new[] { "Text" })]
    public class Sentron3WABreakerTestsDisplay : Display
    {
        public static Item NewItem()
        {
            var item = new Sentron3WABreakerTestsDisplay { Visible = true,ID= Guid.NewGuid() };
            item.m_Name =  item.ID.ToString();

            // When ParameterSet.GetFactory returns null the item keeps a null parameter set and no
            // empty "_Text" resource is registered for its name.
            if ((item.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                item.ParameterSet.AddResource(item.m_Name + "_Text", "");
            }
            return item;
        }

        public override DisplayControl CreateControl(bool configurationMode)
        {
            // The configuration mode flag is passed unchanged to the new control.
            return new Sentron3WABreakerTestsDisplayControl(this, configurationMode);
        }
    }
}
