using System;
using Siemens.Automation.PMC.Controls.Cockpits;

namespace Siemens.Automation.PMC.Business.Properties
{
    [Serializable, Localized("Text")]
    public sealed class BdsOverviewDisplay : Display
    {
        /// <summary>
        /// The ID doubles as the internal name, so the text resource key is "&lt;guid&gt;_Text".
        /// </summary>
        public static new Item NewItem()
        {
            // create the basic item...
            var item = new BdsOverviewDisplay { Visible = true, ID = Guid.NewGuid() };
            // set its internal name
            item.m_Name = item.ID.ToString();
            // if allowed, create the item parameters...
            if ((item.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                // the text property is being set by the IEC parser later on
                item.ParameterSet.AddResource(item.m_Name + "_Text", "");
            }
            // return the decorated Display-Item
            return item;
        }

        /// <summary>
        /// Creates a control which implements the displays logic
        /// </summary>
        /// <param name="configurationMode">if true, the LayoutControl will return
        /// the object below the mouse when called GetElementUnderMouse so that
        /// the object can be selected there.</param>
        /// <returns></returns>
        public override DisplayControl CreateControl(bool configurationMode)
        {
            // Each call returns a new control.
            return new BdsOverviewDisplayControl(this, configurationMode);
        }
    }
}
