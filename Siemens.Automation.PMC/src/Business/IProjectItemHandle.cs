/*
 * In-memory handle for a project item. It carries identity (ObjectId, TypeId, Name), links to a
 * parent and separately to a gateway parent, and edit-state flags. The item's ProjectItem body is
 * reached through GetBody or GetRawBody, loaded via LoadBody and released via Evict. It also
 * exposes PropertyChanged together with an OnPropertyChanged entry point.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    ///     项目Item在内存的句柄
    /// </summary>
    public interface IProjectItemHandle : ISuspendChanges, IServiceProvider
    {
        event PropertyChangedEventHandler PropertyChanged;

        EditStatusEnum EditStatus { get; set; }
        bool IsAdjusted { get; set; }
        bool IsBodyLoaded { get; }
        bool IsDeleted { get; set; }
        bool IsLoading { get; set; }
        bool IsUDCGateway { get; }
        bool IsModified { get; }
        bool IsNull { get; }
        bool IsPinned { get; set; }
        bool IsResetToDefaults { get; set; }
        ObjectId ObjectId { get; set; }
        string NameAndObjId { get; }
        TypeId TypeId { get; }
        string Name { get; set; }
        /// <summary>
        /// The parent is named both by string and by ObjectId, and the gateway parent below follows
        /// the same pattern.
        /// </summary>
        string Parent { get; set; }
        ObjectId ParentId { get; set; }
        string GatewayParent { get; set; }
        ObjectId GatewayParentId { get; set; }
        CommunicationParameters Communication { get; set; }
        /// <summary>
        /// State holds ProjectItemState flags; IsAdjusted, IsModified, IsDeleted and
        /// IsResetToDefaults share names with those flags.
        /// </summary>
        ProjectItemState State { get; set; }
        Index Index { get; set; }
        ProjectItemHandleLinks Links { get; }

        string ToString();

        /// <summary>
        /// Each body accessor has a typed form, constrained to reference types, and an untyped form
        /// that returns ProjectItem.
        /// </summary>
        T GetBody<T>() where T : class;
        ProjectItem GetBody();
        T GetRawBody<T>() where T : class;
        ProjectItem GetRawBody();
        IProjectItemHandle GetParent();
        IProjectItemHandle GetGatewayParent();
        IEnumerable<IProjectItemHandle> GetChildren();
        IEnumerable<IProjectItemHandle> GetGatewayChildren();
        IProjectItemHandle GetUDCGateway();
        ProjectItem LoadBody(LoadContext loadContext);
        /// <summary>
        /// Evict reports success as bool, and IsBodyLoaded tells whether a body is currently held.
        /// </summary>
        bool Evict();
        bool IsCompatiblePackage(string package);
        void OnPropertyChanged(string propertyName);
        void OnSaved(IProjectItemStorage newStorage);
        void OnSetParameter(string parameterName, IParameterSetItemValue value);
        /// <summary>
        /// Both flags default to true, so SetModified() with no arguments marks the item modified
        /// and also changes its edit state.
        /// </summary>
        void SetModified(bool isModified = true, bool changeEditState = true);
    }
}
