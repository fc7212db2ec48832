/*
 * Feeds a DevExpress lookup editor with a bindable list of the gateway's Sentron3WA devices plus
 * one blank "---" entry. The constructor binds the list as the editor's data source (Name shown,
 * Id as value), adds the columns, hides Id and any caller-named columns, and subscribes to the
 * popup events. Before the popup opens, devices already chosen in other rows of the container are
 * taken out of the list so one device can't be picked twice; when it closes, Refresh adds them
 * back. While the popup is open, each mouse move marks the device whose Id is the popup's current
 * value. Dispose unsubscribes these handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    /// <summary>
    /// One lookup entry wrapping a project item handle; a null handle is the blank entry, with
    /// Guid.Empty as Id, "---" as name and empty strings elsewhere.
    /// </summary>
    public class DeviceMapping
    {
        [UsedImplicitly]
        public Guid Id => Handle?.ObjectId.ToGuid() ?? Guid.Empty;

        [UsedImplicitly]
        public string Name => Handle?.Name ?? "---";

        [UsedImplicitly]
        public string OrderNumber => Handle?.Communication.OrderNumber.Trim() ?? "";

        [UsedImplicitly]
        public string SerialNumber => Handle?.Communication.SerialNumber.Trim() ?? "";

        [UsedImplicitly]
        public string PlantIdentifier => Handle?.Communication.PlantIdentifier.Trim() ?? "";

        [UsedImplicitly]
        public string LocationIdentifier => Handle?.Communication.LocationIdentifier.Trim() ?? "";

        internal IProjectItemHandle Handle { get; private set; }

        public DeviceMapping(IProjectItemHandle deviceHandle)
        {
            Handle = deviceHandle;
        }
    }

    public class DeviceMappings : BindingList<DeviceMapping>, IDisposable
    {
        private readonly Device m_Gateway;
        private readonly RepositoryItemLookUpEdit m_RepositoryItemLookUpEdit;
        private readonly IDeviceMappingContainer m_Container;

        public DeviceMappings(Device gateway, RepositoryItemLookUpEdit repositoryItemLookUpEdit, IDeviceMappingContainer container, params string[] columnsToHide)
        {
            m_Gateway = gateway;
            m_RepositoryItemLookUpEdit = repositoryItemLookUpEdit;
            m_Container = container;

            // These strings must match the DeviceMapping property names, because the editor reads
            // the values by name.
            m_RepositoryItemLookUpEdit.DisplayMember = "Name";
            m_RepositoryItemLookUpEdit.ValueMember = "Id";
            m_RepositoryItemLookUpEdit.DataSource = this;
            // nameof keeps the column field names in step with the DeviceMapping properties.
            foreach(string name in new[] {nameof(DeviceMapping.Id), nameof(DeviceMapping.Name), nameof(DeviceMapping.OrderNumber), nameof(DeviceMapping.SerialNumber), nameof(DeviceMapping.PlantIdentifier), nameof(DeviceMapping.LocationIdentifier)})
            {
                m_RepositoryItemLookUpEdit.Columns.Add(new LookUpColumnInfo(name));
            }

            // Id is always hidden. Each name in columnsToHide is looked up among the six columns
            // added above.
            foreach(string colName in columnsToHide.Concat(new[] {nameof(DeviceMapping.Id)}))
            {
                m_RepositoryItemLookUpEdit.Columns[colName].Visible = false;
            }

            m_RepositoryItemLookUpEdit.QueryPopUp += OnQueryPopUp;
            m_RepositoryItemLookUpEdit.Popup += OnPopup;
            m_RepositoryItemLookUpEdit.CloseUp += OnCloseUp;

            // Id gets no caption since it is never visible.
            ApplyResources();
        }

        public void ApplyResources()
        {
            m_RepositoryItemLookUpEdit.Columns[nameof(DeviceMapping.Name)].Caption = Resource.TdTestsDisplayControl_NameColumnCaption;
            m_RepositoryItemLookUpEdit.Columns[nameof(DeviceMapping.OrderNumber)].Caption = Resource.TdTestsDisplayControl_OrderNumberColumnCaption;
            m_RepositoryItemLookUpEdit.Columns[nameof(DeviceMapping.SerialNumber)].Caption = Resource.TdTestsDisplayControl_SerialNumberColumnCaption;
            m_RepositoryItemLookUpEdit.Columns[nameof(DeviceMapping.PlantIdentifier)].Caption = Resource.TdTestsDisplayControl_PlantIdentifierColumnCaption;
            m_RepositoryItemLookUpEdit.Columns[nameof(DeviceMapping.LocationIdentifier)].Caption = Resource.TdTestsDisplayControl_LocationIdentifierColumnCaption;
        }

        public void Dispose()
        {
            m_RepositoryItemLookUpEdit.QueryPopUp -= OnQueryPopUp;
            m_RepositoryItemLookUpEdit.Popup -= OnPopup;
            m_RepositoryItemLookUpEdit.CloseUp -= OnCloseUp;
        }

        /// <summary>
        /// Adds every Sentron3WA item of the gateway that is not listed yet and returns this list
        /// for chaining. The constructor leaves the list empty, so callers fill it by calling this.
        /// </summary>
        public DeviceMappings Refresh()
        {
            return Refresh(m_Gateway.Handle.Index.Items.Where(x => x.TypeId == TypeId.Sentron3WA));
        }

        private void OnQueryPopUp(object sender, EventArgs e)
        {
            var currentLookup = m_Container.GetFocusedDeviceLookup();
            // The focused row is left out, so the device it already holds stays in its own
            // choices.
            var otherDeviceLookups = m_Container.GetDeviceLookups().Where(x => x != currentLookup).Select(x => ObjectId.FromGuid(x.DeviceId)).ToHashSet();

            // Refresh only adds entries and never removes any, so devices chosen in other rows are
            // removed from the list first.
            foreach(var mapping in this.Where(x => x.Handle != null && otherDeviceLookups.Contains(x.Handle.ObjectId)).ToList())
            {
                Remove(mapping);
            }
            // Adds back devices that were removed earlier but are no longer chosen elsewhere.
            // Example: rows A and B hold devices D1 and D2; focusing A removes D2 and keeps D1,
            // and after close-up D2 is added again.
            Refresh(m_Gateway.Handle.Index.Items.Where(x => x.TypeId == TypeId.Sentron3WA)
                .Where(x => !otherDeviceLookups.Contains(x.ObjectId)));
        }

        /// <summary>
        /// The handler is removed again in OnCloseUp, so reopening the popup does not attach it
        /// twice.
        /// </summary>
        private void OnPopup(object sender, EventArgs e)
        {
            ((PopupLookUpEditForm)((IPopupControl)sender).PopupWindow).MouseMove += OnMouseMove;
        }

        private void OnCloseUp(object sender, CloseUpEventArgs e)
        {
            ((PopupLookUpEditForm)((IPopupControl)sender).PopupWindow).MouseMove -= OnMouseMove;
            // Restores the devices removed before the popup opened.
            Refresh();
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            var popupWindow = (PopupLookUpEditForm)sender;
            // Only a Guid current value marks devices; an unset value marks nothing.
            var currentValue = popupWindow.CurrentValue as Guid?;
            if (currentValue.HasValue)
            {
                MarkDevices(currentValue.Value);
            }
        }

        /// <summary>
        /// Finds the entry by Id and issues CommandMarkItems for its handle through the shared
        /// CommandProcessor; an Id with no entry marks nothing.
        /// </summary>
        private void MarkDevices(Guid currentId)
        {
            var currentMapping = this.FirstOrDefault(x => x.Id == currentId);
            if (currentMapping != null)
            {
                CommandProcessor.Instance.Do(new CommandMarkItems(currentMapping.Handle));
            }
        }

        /// <summary>
        /// Keeps exactly one blank entry: it is added only when every entry has a handle, so on an
        /// empty list it becomes the first entry. Devices are then added if no entry holds the same
        /// handle reference. Example: list [blank, D1] and devices [D1, D2] gives [blank, D1, D2].
        /// </summary>
        private DeviceMappings Refresh(IEnumerable<IProjectItemHandle> devices)
        {
            if (this.All(x => x.Handle != null))
            {
                Add(new DeviceMapping(null));
            }

            foreach(var device in devices)
            {
                if (this.All(x => x.Handle != device))
                {
                    Add(new DeviceMapping(device));
                }
            }

            return this;
        }
    }
}
