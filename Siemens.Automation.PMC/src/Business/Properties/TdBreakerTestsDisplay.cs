/*
 * Creates display items that show breaker tests: NewItem gives each item a fresh GUID as both ID
 * and name and registers an empty text resource, and CreateControl builds the matching control.
 */
using System;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Properties
{
    [Serializable]
    [Localized("Text")]
    public class TdBreakerTestsDisplay : Display
    {
        public static new Item NewItem()
        {
            TdBreakerTestsDisplay item = new TdBreakerTestsDisplay {Visible = true};
            item.ID = Guid.NewGuid();
            item.m_Name = item.ID.ToString();

            // When the factory returns null, no text resource is added, but the item is still
            // returned.
            if ((item.ParameterSet = ParameterSet.GetFactory()) != null)
                item.ParameterSet.AddResource(item.m_Name + "_Text", "");

            return item;
        }

        public override DisplayControl CreateControl(bool configurationMode)
        {
            return new TdBreakerTestsDisplayControl(this, configurationMode);
        }
    }
}
