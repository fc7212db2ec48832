/*
 * Keeps a bindable list that feeds a lookup editor's dropdown with the gateway's Sentron3VA
 * project items plus one empty placeholder entry. The constructor binds the list as the editor's
 * data source, adds its columns and hooks the popup events, which Dispose unhooks. Before each
 * popup opens, devices chosen in other rows of the container are removed, so only free devices are
 * offered. When the popup closes, Refresh adds them back. While the popup is open, mouse movement
 * marks the hovered device's project item through a command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    public class DeviceMappings : BindingList<DeviceMapping>,IDisposable
    {
        private readonly Device m_Gateway;
        private readonly RepositoryItemLookUpEdit m_RepositoryItemLookUpEdit;
        private readonly IDeviceMappingContainer m_Container;

        public DeviceMappings(Device gateway,RepositoryItemLookUpEdit repositoryItemLookUpEdit,IDeviceMappingContainer container,params String[] columnsToHide)
        {
            m_Gateway=gateway;
            m_RepositoryItemLookUpEdit=repositoryItemLookUpEdit;
            m_Container=container;
            m_RepositoryItemLookUpEdit.DisplayMember="Name";
            m_RepositoryItemLookUpEdit.ValueMember="Id";
            // Binding the list itself means every later Add or Remove reaches the dropdown through
            // BindingList change notifications.
            m_RepositoryItemLookUpEdit.DataSource=this;
            foreach(var column in new[] {"Id","Name","OrderNumber","SerialNumber","PlantIdentifier","LocationIdentifier"})
                m_RepositoryItemLookUpEdit.Columns.Add(new LookUpColumnInfo(column));
            // Each name in columnsToHide must be one of the six columns added above. Id is always
            // hidden because it is the value member.
            foreach(var column in columnsToHide.Concat(new[] {"Id"}))
                m_RepositoryItemLookUpEdit.Columns[column].Visible=false;
            m_RepositoryItemLookUpEdit.QueryPopUp+=OnQueryPopUp;
            m_RepositoryItemLookUpEdit.Popup+=OnPopup;
            m_RepositoryItemLookUpEdit.CloseUp+=OnCloseUp;
            // Captions can only be set once the columns exist. The method is public, so it can run
            // again to re-caption.
            ApplyResources();
        }

        public void ApplyResources()
        {
            m_RepositoryItemLookUpEdit.Columns["Name"].Caption=Properties.Resource.TdTestsDisplayControl_NameColumnCaption;
            m_RepositoryItemLookUpEdit.Columns["OrderNumber"].Caption=Properties.Resource.TdTestsDisplayControl_OrderNumberColumnCaption;
            m_RepositoryItemLookUpEdit.Columns["SerialNumber"].Caption=Properties.Resource.TdTestsDisplayControl_SerialNumberColumnCaption;
            m_RepositoryItemLookUpEdit.Columns["PlantIdentifier"].Caption=Properties.Resource.TdTestsDisplayControl_PlantIdentifierColumnCaption;
            m_RepositoryItemLookUpEdit.Columns["LocationIdentifier"].Caption=Properties.Resource.TdTestsDisplayControl_LocationIdentifierColumnCaption;
        }

        public void Dispose()
        {
            m_RepositoryItemLookUpEdit.QueryPopUp-=OnQueryPopUp;
            m_RepositoryItemLookUpEdit.Popup-=OnPopup;
            m_RepositoryItemLookUpEdit.CloseUp-=OnCloseUp;
        }

        /// <summary>
        /// Adds only the items that are missing and returns this, so calls can be chained.
        /// </summary>
        public DeviceMappings Refresh()
        {
            return Refresh(m_Gateway.Handle.Index.Items.Where(x=>x.TypeId==TypeId.Sentron3VA));
        }

        private void OnQueryPopUp(object sender,EventArgs e)
        {
            var currentDeviceLookup=m_Container.GetFocusedDeviceLookup();
            // Devices already chosen in other rows are removed from the list and left out of the
            // additions, so one device cannot be picked twice. The focused row keeps its own device.
            var otherDeviceLookups=m_Container.GetDeviceLookups().Where(x=>x!=currentDeviceLookup).Select(x=>ObjectId.FromGuid(x.DeviceId)).ToHashSet();
            // The matches are copied with ToList before removal, because removing from the list
            // while enumerating it would fail. The placeholder has no handle and is never removed.
            foreach(var mapping in this.Where(x=>x.Handle!=null&&otherDeviceLookups.Contains(x.Handle.ObjectId)).ToList())
                Remove(mapping);
            // Re-adds free devices that are not listed, for example a device released in another
            // row since the last popup.
            Refresh(m_Gateway.Handle.Index.Items.Where(x=>x.TypeId==TypeId.Sentron3VA).Where(x=>!otherDeviceLookups.Contains(x.ObjectId)));
        }

        private void OnPopup(object sender,EventArgs e)
        {
            ((PopupLookUpEditForm)((DevExpress.Utils.Win.IPopupControl)sender).PopupWindow).MouseMove+=OnMouseMove;
        }

        private void OnCloseUp(object sender,DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
        {
            ((PopupLookUpEditForm)((DevExpress.Utils.Win.IPopupControl)sender).PopupWindow).MouseMove-=OnMouseMove;
            // Restores the devices removed in OnQueryPopUp, so the full list stays in place until
            // the next popup.
            Refresh();
        }

        private void OnMouseMove(object sender,MouseEventArgs e)
        {
            var popUp=(PopupLookUpEditForm)sender;
            // Hovering an entry marks the matching project item; an unset value marks nothing.
            if(popUp.CurrentValue is Guid currentId)
                MarkDevices(currentId);
        }

        private void MarkDevices(Guid currentId)
        {
            // Finds the first mapping whose Id equals the hovered value. When nothing matches,
            // nothing is marked.
            var mapping=this.FirstOrDefault(x=>x.Id==currentId);
            if(mapping!=null)
                CommandProcessor.Instance.Do(new CommandMarkItems(mapping.Handle));
        }

        /// <summary>
        /// Adds a placeholder only when every entry has a handle, so there is at most one. It then
        /// adds each device not already present, compared by handle reference, and never removes
        /// anything. Example: with [placeholder, A] and devices {A, B}, only B is added.
        /// </summary>
        private DeviceMappings Refresh(IEnumerable<IProjectItemHandle> devices)
        {
            if(this.All(x=>x.Handle!=null))
                Add(new DeviceMapping(null));
            foreach(var device in devices)
            {
                if(this.All(x=>x.Handle!=device))
                    Add(new DeviceMapping(device));
            }
            return this;
        }
    }
}
