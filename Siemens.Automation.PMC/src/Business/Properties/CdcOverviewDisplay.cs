/*
 * Defines a display item whose control is a CdcOverviewDisplayControl and whose NewItem creates a
 * visible instance whose ID and name come from one new GUID.
 */
using System;

namespace Siemens.Automation.PMC.Business.Properties
{
    using Siemens.Automation.PMC.Controls.Cockpits;
    using System.Xml.Serialization;

    [Serializable, Localized(new[] { "Text" })]
    public sealed class CdcOverviewDisplay : Display
    {
        public static Item NewItem()
        {
            var item = new CdcOverviewDisplay { Visible = true, ID = Guid.NewGuid() };
            item.m_Name = item.ID.ToString();

            // The factory's parameter set is stored even when null; only a non-null set gets an
            // empty "<name>_Text" resource.
            if ((item.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                item.ParameterSet.AddResource(item.m_Name + "_Text", "");
            }
            return item;
        }

        public override DisplayControl CreateControl(bool configurationMode)
        {
            return new CdcOverviewDisplayControl(this, configurationMode);
        }
    }
}
