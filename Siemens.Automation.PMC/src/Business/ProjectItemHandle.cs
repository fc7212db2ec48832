using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// Handle of a project item in the index. The body is read from the storage on first use and
    /// may be dropped again (Evict) while it is neither modified, pinned nor loading; a body made
    /// in memory (no storage) stays. GetBody adjusts a device that is not adjusted yet, GetRawBody
    /// does not.
    /// </summary>
    [DebuggerDisplay("{Name} ({ObjectId})")]
    public class ProjectItemHandle : IProjectItemHandle, INotifyPropertyChanged
    {
        public static readonly IProjectItemHandle Empty = new ProjectItemHandle(null, null, ObjectId.Empty, "", TypeId.Empty);

        private readonly object m_BodyLock = new object();
        private readonly ProjectItemHandleLinks m_Links;
        private readonly TypeId m_TypeId;
        private IProjectItemStorage m_Storage;
        private ObjectId m_StorageObjectId;
        private ProjectItem m_Body;
        private bool m_IsLoadContextApplied;
        private CommunicationParameters m_Communication;
        private string m_Name;

        public event PropertyChangedEventHandler PropertyChanged;

        public ProjectItemHandle(Index index, IProjectItemStorage storage, ObjectId objectId, string name, TypeId typeId)
        {
            Index = index;
            m_Storage = storage;
            ObjectId = objectId;
            m_StorageObjectId = objectId;
            m_Name = name;
            m_TypeId = typeId;
            m_Links = new ProjectItemHandleLinks(this);
        }

        public ProjectItemHandle(Index index, IProjectItemStorage storage, ObjectId objectId, string name, ProjectItem body)
            : this(index, storage, objectId, name, TypeId.FromType(body.GetType()))
        {
            // a new item is not in the storage until it is saved
            m_StorageObjectId = ObjectId.Empty;
            m_Body = body;
            m_Body.Handle = this;
        }

        public Index Index { get; set; }

        public ObjectId ObjectId { get; set; }

        public TypeId TypeId
        {
            get { return m_TypeId; }
        }

        public string Name
        {
            get { return m_Name; }
            set
            {
                if (m_Name == value) return;
                if (Index != null) Index.UpdateItemName(this, value);
                string oldName = m_Name;
                m_Name = value;
                if (m_Body != null) m_Body.Name = value;
                SetModified();
                OnPropertyChanged("Name");
                this.GetNotificationProvider().FireItemNameChanged(this, oldName, value);
            }
        }

        public string NameAndObjId
        {
            get { return string.Format("{0} ({1})", Name, ObjectId); }
        }

        public ProjectItemHandleLinks Links
        {
            get { return m_Links; }
        }

        public ObjectId ParentId
        {
            get { return m_Links.ParentId; }
            set { m_Links.ParentId = value; }
        }

        public ObjectId GatewayParentId
        {
            get { return m_Links.GatewayParentId; }
            set { m_Links.GatewayParentId = value; }
        }

        /// <summary>
        /// Name of the parent; setting a name not in the index clears the parent.
        /// </summary>
        public string Parent
        {
            get { return NameOf(GetParent()); }
            set { ParentId = IdOf(value); }
        }

        public string GatewayParent
        {
            get { return NameOf(GetGatewayParent()); }
            set { GatewayParentId = IdOf(value); }
        }

        public ProjectItemState State { get; set; }

        public EditStatusEnum EditStatus { get; set; }

        public bool IsAdjusted
        {
            get { return State.IsSet(ProjectItemState.IsAdjusted); }
            set { SetState(ProjectItemState.IsAdjusted, value); }
        }

        public bool IsDeleted
        {
            get { return State.IsSet(ProjectItemState.IsDeleted); }
            set { SetState(ProjectItemState.IsDeleted, value); }
        }

        public bool IsResetToDefaults
        {
            get { return State.IsSet(ProjectItemState.IsResetToDefaults); }
            set { SetState(ProjectItemState.IsResetToDefaults, value); }
        }

        public bool IsModified
        {
            get { return State.IsSet(ProjectItemState.IsModified); }
        }

        public bool IsBodyLoaded
        {
            get { return m_Body != null; }
        }

        public bool IsLoading
        {
            get { return Index != null && Index.IsLoading(this); }
            set { if (Index != null) Index.IsLoading(this, value); }
        }

        public bool IsPinned
        {
            get { return Index != null && Index.IsPinned(this); }
            set { if (Index != null) Index.IsPinned(this, value); }
        }

        public bool IsNull
        {
            get { return ReferenceEquals(this, Empty); }
        }

        /// <summary>
        /// True when a UDC gateway stands somewhere above the item in the gateway chain; the UDC
        /// itself is not behind one.
        /// </summary>
        public bool IsUDCGateway
        {
            get { return TypeId != TypeId.UDC && GetUDCGateway() != null; }
        }

        public int SuspendDependenciesCount { get; set; }

        /// <summary>
        /// Read from the storage on first use; an item without stored parameters gets them made
        /// for its type (from the body when it is loaded).
        /// </summary>
        public CommunicationParameters Communication
        {
            get
            {
                LoadCommunication();
                return m_Communication;
            }
            set
            {
                m_Communication = value;
                if (value != null) value.Handle = this;
            }
        }

        private void LoadCommunication()
        {
            if (m_Communication == null)
            {
                var communication = m_Storage != null && !m_StorageObjectId.IsEmpty ? m_Storage.LoadCommunicationParameter(TypeId, m_StorageObjectId) : null;
                if (communication == null)
                {
                    communication = m_Body != null ? CommunicationParameters.Create(TypeId, m_Body) : CommunicationParameters.Create(TypeId);
                }

                communication.Handle = this;
                // the loader and the UI thread may both read it: the first one read is kept
                Interlocked.CompareExchange(ref m_Communication, communication, null);
            }
        }

        public T GetBody<T>() where T : class
        {
            return GetBody() as T;
        }

        public ProjectItem GetBody()
        {
            var body = LoadBody(null);
            var device = body as Device;
            if (device != null && !IsAdjusted)
            {
                IsAdjusted = true;
                device.AdjustParameter();
            }
            return body;
        }

        public T GetRawBody<T>() where T : class
        {
            return GetRawBody() as T;
        }

        public ProjectItem GetRawBody()
        {
            return m_Body ?? LoadBody(null);
        }

        public ProjectItem LoadBody(LoadContext loadContext)
        {
            bool reset;
            lock (m_BodyLock)
            {
                if (m_Body == null && m_Storage != null)
                {
                    IsLoading = true;
                    try
                    {
                        // a pasted item has a new id but is read from the clipboard's project under its old one
                        var body = m_Storage.LoadProjectItem(m_StorageObjectId);
                        if (body != null)
                        {
                            body.Name = Name;
                            body.Handle = this;
                            body.Project = Index != null ? Index.Project : null;
                        }
                        m_Body = body;
                    }
                    finally
                    {
                        IsLoading = false;
                    }
                }

                // the parts the load options leave out are reset once, whichever thread read the body first
                reset = loadContext != null && m_Body != null && !m_IsLoadContextApplied;
                if (reset)
                {
                    m_IsLoadContextApplied = true;
                    IsLoading = true;
                }
            }

            // its communication is read while that storage is open (a pasted item's closes after loading), outside the
            // lock: an unsupported firmware's trace waits for the UI thread, which may be waiting here for the body; also
            // by a thread finding the body another one loaded, which may not have read it yet when the loader ends
            if (m_Body != null && m_Storage != null) LoadCommunication();

            // outside the lock: the reset's change notices wait for the UI thread, which may be waiting here for the body
            if (reset)
            {
                try
                {
                    loadContext.ResetProjectItemFields(m_Body);
                }
                finally
                {
                    IsLoading = false;
                }
            }

            if (Index != null) Index.Touch(this);
            return m_Body;
        }

        public bool Evict()
        {
            lock (m_BodyLock)
            {
                if (m_Body == null) return true;
                // the project's master data keeps the name of the file it was opened from or saved to
                if (m_Storage == null || !((IStorage)m_Storage).IsOpen || IsModified || IsPinned || IsLoading || TypeId == TypeId.Project) return false;
                m_Body = null;
                return true;
            }
        }

        public IProjectItemHandle GetParent()
        {
            return Find(ParentId);
        }

        public IProjectItemHandle GetGatewayParent()
        {
            return Find(GatewayParentId);
        }

        public IEnumerable<IProjectItemHandle> GetChildren()
        {
            if (Index == null) return Enumerable.Empty<IProjectItemHandle>();
            return Index.Items.Where(x => x.ParentId == ObjectId).ToArray();
        }

        public IEnumerable<IProjectItemHandle> GetGatewayChildren()
        {
            if (Index == null) return Enumerable.Empty<IProjectItemHandle>();
            return Index.Items.Where(x => x.GatewayParentId == ObjectId).ToArray();
        }

        /// <summary>
        /// The nearest UDC in the gateway chain above the item, or null.
        /// </summary>
        public IProjectItemHandle GetUDCGateway()
        {
            var gateway = GetGatewayParent();
            while (gateway != null && gateway.TypeId != TypeId.UDC)
            {
                gateway = gateway.GetGatewayParent();
            }
            return gateway;
        }

        /// <summary>
        /// Whether the module package fits the item's firmware by the type's data set map.
        /// </summary>
        public bool IsCompatiblePackage(string package)
        {
            return TypeId.GetParameterSet().CopacabanaDataSetFirmwareMapping.CheckCompatiblePackage(package, Communication.Firmware);
        }

        public void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The saved item reads from the new storage and is no longer modified.
        /// </summary>
        public void OnSaved(IProjectItemStorage newStorage)
        {
            m_Storage = newStorage;
            m_StorageObjectId = ObjectId;
            SetModified(false, false);
        }

        public void OnSetParameter(string parameterName, IParameterSetItemValue value)
        {
            SetModified();
            if (m_Communication != null) m_Communication.OnSetParameter(parameterName, value);
            OnPropertyChanged(parameterName);
        }

        public void SetModified(bool isModified = true, bool changeEditState = true)
        {
            SetState(ProjectItemState.IsModified, isModified);
            if (changeEditState && isModified) EditStatus = EditStatusEnum.Modified;
            if (isModified && Index != null) Index.Touch(this);
        }

        /// <summary>
        /// The gateway services (IGatewayDevice) come from the communication parameters.
        /// </summary>
        public object GetService(Type serviceType)
        {
            var provider = Communication as IServiceProvider;
            return provider != null ? provider.GetService(serviceType) : null;
        }

        public override string ToString()
        {
            return Name;
        }

        private void SetState(ProjectItemState flag, bool value)
        {
            State = value ? State | flag : State & ~flag;
        }

        private IProjectItemHandle Find(ObjectId objectId)
        {
            if (Index == null || objectId.IsEmpty) return null;
            var handle = Index.Items.Get(objectId);
            return handle == null || handle.IsNull ? null : handle;
        }

        private ObjectId IdOf(string name)
        {
            if (Index == null || string.IsNullOrEmpty(name)) return ObjectId.Empty;
            var handle = Index.Items.Get(name);
            return handle == null || handle.IsNull ? ObjectId.Empty : handle.ObjectId;
        }

        private static string NameOf(IProjectItemHandle handle)
        {
            return handle != null ? handle.Name : "";
        }
    }
}
