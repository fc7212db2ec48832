/*
 * Row model for one found device in the search grid. It holds candidate project handles and the
 * selected one. A selection that is not among the candidates falls back to a "---" placeholder
 * handle. Handles offers that placeholder first, so the grid's inline editor always has a way to
 * clear the choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls.DeviceSearch
{
    
    public class SearchDevice
    {
        private IProjectItemHandle m_SelectedHandle;

        public TypeId TypeId { get; set; }

        public string Name
        {
            get
            {
                return m_SelectedHandle.Name;
            }
            set
            {
                // A name with no matching candidate selects the placeholder, and Name then reads
                // "---".
                IProjectItemHandle foundHandle = m_DeviceHandles.FirstOrDefault(x => x.Name == value);
                m_SelectedHandle = foundHandle ?? m_DefaultHandle;
            }
        }
        public IEnumerable<IProjectItemHandle> Handles
        {
            get
            {
                // The placeholder always comes first, ahead of the real candidates.
                var collection = new List<IProjectItemHandle>{m_DefaultHandle};
                if (m_DeviceHandles != null)
                {
                    collection.AddRange(m_DeviceHandles);
                }
                return collection;
            }
        }

        public IProjectItemHandle SelectedHandle
        {
            get { return m_SelectedHandle; }
            set
            {
                // Only a current candidate can become selected. Null or unknown handles select the
                // placeholder.
                this.m_SelectedHandle = value != null && m_DeviceHandles.Contains(value) ? value : m_DefaultHandle;
            }
        }

        protected readonly IProjectItemHandle m_DefaultHandle = new ProjectItemHandle(null, null, default(ObjectId), "---", TypeId.Empty); //This is needed for the InlineEdit in the grid because it is not possible to clear the cell at usage time!
        private readonly List<IProjectItemHandle> m_DeviceHandles = new List<IProjectItemHandle>();
        
        public SearchDevice() 
        {
            // The candidate list is still empty here, so this always selects the placeholder.
            this.SelectedHandle = m_DefaultHandle;
        }


        public virtual void SetHandles(IEnumerable<IProjectItemHandle> handlesToAdd)
        {
            m_DeviceHandles.Clear();
            if (handlesToAdd == null)
            {
                this.SelectedHandle = m_DefaultHandle;
                return;
            }
            var p = handlesToAdd.ToList();
            m_DeviceHandles.AddRange(p);
            // The previous selection survives only if it is among the new candidates. Otherwise
            // the row returns to "---".
            if (!p.Contains(SelectedHandle))
            {
                //We took a new handle-> refresh
                this.SelectedHandle = m_DefaultHandle;
            }
        }


        public void ResetHandles()
        {
            m_DeviceHandles.Clear();
            this.SelectedHandle = m_DefaultHandle;
        }
    }
}
