using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Controls.Cockpits;

namespace Siemens.Automation.PMC.Business.Properties
{
    [Serializable, Localized("Text")]
    public class ToolbarDisplay : Display
    {
        private readonly List<Cockpits.ToolbarDisplayItem> m_Items = new List<Cockpits.ToolbarDisplayItem>();

        /// <summary>
        /// IMPORTANT: the control has to be no members of the objects, else the clone methots will fail and recurse
        /// if one of the containing controls fires an (also copied) event
        /// </summary>
        [NonSerialized] private ToolbarDisplayControl m_Control;


        public new static Item NewItem()
        {
            // create the basic item...
            var item = new ToolbarDisplay { ID = Guid.NewGuid() };
            // set its internal name
            item.m_Name = item.ID.ToString();
            item.Visible = true;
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
            // The control is replaced on every call and refilled from m_Items in list order.
            m_Control = new ToolbarDisplayControl(this, configurationMode);
            var index = 0;
            foreach (var item in m_Items)
            {
                m_Control.AddToolbarElement(index++, item, null);
            }

            return m_Control;
        }

        /// <summary>
        /// m_Control must exist, so CreateControl has to run first, or these calls throw
        /// NullReferenceException.
        /// </summary>
        public void Add(Cockpits.ToolbarDisplayItem item, int index)
        {
            if (m_Items.Contains(item))
            {
                if (m_Items.IndexOf(item) != index)
                {
                    // Move Item
                    m_Control.MoveToolbarElement(m_Items.IndexOf(item), index);
                    m_Items.Remove(item);
                    m_Items.Insert(index, item);
                }
                return;
            }

            item.Toolbar = this;
            // A new item is inserted into the list at the same index the control gets (an index
            // past the end appends, as in the control), so the list order and the control order
            // stay the same.
            m_Items.Insert(Math.Min(index, m_Items.Count), item);
            m_Control.AddToolbarElement(index, item, null);
        }

        public void Remove(Cockpits.ToolbarDisplayItem item)
        {
            if (!m_Items.Contains(item))
            {
                return;
            }

            // The index is captured before removal so that the control removes the same position.
            var index = m_Items.IndexOf(item);
            m_Items.Remove(item);

            m_Control.RemoveToolbarElement(index);
        }

        public void Update(Cockpits.ToolbarDisplayItem item)
        {
            if (!m_Items.Contains(item))
            {
                return;
            }

            var index = m_Items.IndexOf(item);
            m_Control.UpdateToolbarElement(index, item, null);
        }
    }
}
