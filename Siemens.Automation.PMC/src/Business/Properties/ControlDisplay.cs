using System;
using System.Reflection;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Controls.Cockpits;

namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// ControlDisplay object simply creates the custom display according to the attribute class name
    /// </summary>
    [Serializable, Localized("Text")]
    public class ControlDisplay : Display
    {
        /// <summary>
        /// Type name resolved by full name in the executing assembly when the control is created.
        /// </summary>
        [XmlAttribute]
        public string ControlClassName { get; set; }

        public new static ControlDisplay NewItem()
        {
            // create the basic item...
            var item = new ControlDisplay { Visible = true, ID = Guid.NewGuid() };
            // set its internal name
            item.m_Name = item.ID.ToString();
            // if allowed, create the item parameters...
            if ((item.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                // the text property is being set by the IEC parser later on
                item.ParameterSet.AddResource(item.m_Name + "_Text", "");
            }
            //return the decorated Display-Item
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
            if (!string.IsNullOrEmpty(ControlClassName))
            {
                // Passing false returns null for an unknown name instead of throwing, so the code
                // falls back to a plain DisplayControl.
                var type = Assembly.GetExecutingAssembly().GetType(ControlClassName, false);
                if (type != null)
                {
                    // The resolved type needs a constructor taking (this display, bool); without
                    // one Activator throws at run time.
                    return (DisplayControl)Activator.CreateInstance(type, this, configurationMode);
                }
            }
            return new DisplayControl(this, configurationMode);
        }
    }
}
