/*
 * Copies, moves, deletes, exports, imports and pastes project items for one project. Every copy
 * path goes through a byte stream: selected handles are put into a new temporary project, and that
 * project is saved to a memory stream, the clipboard or a file. Reading reverses this. The stream
 * is opened as a second project. An optional load-options dialog runs. Then all its items get
 * fresh object ids and move into the target project. The temporary project and its stream stay
 * alive until the index finishes loading, and that step's callback disposes them. Most mutating
 * methods run inside a recording scope from the project's notification handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.CsvExportImport.CsvExport;
using Siemens.Automation.PMC.Business.MassParameterization.ExportImport;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    public class ObjectHandlerProject
    {
        /// <summary>
        /// Owning project; every added or copied item is attached to it, and its index receives the
        /// inserted handles.
        /// </summary>
        private readonly Project m_Project;
        /// <summary>
        /// Clipboard format names carry the current project format version. Data placed under
        /// another version's name does not match, so pasting ignores it. This name is built the
        /// same way as the one written in CopyItemToClipboard.
        /// </summary>
        private readonly string m_FromLibrary = typeof(LibraryItemSerializer).FullName + "_" + Project.CurrentProjectFormatVersion;
        /// <summary>
        /// Copy and cut use separate format names so that pasting can tell them apart and choose a
        /// different default load option for each.
        /// </summary>
        private readonly string m_FromCopyProject = "PMC_Project_" + CopySource.Copy + "_" + Project.CurrentProjectFormatVersion;
        private readonly string m_FromCutProject = "PMC_Project_" + CopySource.Cut + "_" + Project.CurrentProjectFormatVersion;

        internal ObjectHandlerProject(Project project)
        {
            m_Project = project;
        }

        /// <summary>
        /// Attaches the item to the project before indexing it. An empty name falls back to the
        /// default text of the item's type id.
        /// </summary>
        internal IProjectItemHandle AddProjectItem(ProjectItem newItem, InsertPosition insertPosition, IProjectItemHandle target, string name = "")
        {
            newItem.Project = m_Project;
            return m_Project.Index.AddItem(newItem, insertPosition, target, string.IsNullOrEmpty(name) ? TypeId.FromType(newItem.GetType()).GetDefaultText() : name);
        }

        /// <summary>
        /// Null is ignored. The payload is a LibraryItemSerializer, and the item text is also set
        /// as plain text; the true flag keeps the data on the clipboard after the application
        /// exits.
        /// </summary>
        internal void CopyItemToClipboard(LibraryItemTypeId item)
        {
            if (item != null)
            {
                var serializer = new LibraryItemSerializer(item);

                var data = new DataObject(typeof(LibraryItemSerializer).FullName + "_" + Project.CurrentProjectFormatVersion, serializer);
                data.SetText(item.Text);
                Clipboard.SetDataObject(data, true);
            }
        }

        /// <summary>
        /// Deep-copies a single item by round-tripping it through its XML storage form, then
        /// rebuilds handle state that the XML does not carry.
        /// </summary>
        internal ProjectItem CopyProjectItem(ProjectItem source)
        {
            using (m_Project.NotificationHandler.GetService<INotificationHandler>().StartRecording())
            {
                var result = StorageFormat.CreateProjectItemFromXml(StorageFormat.GetProjectItemXml(source, source.Handle.TypeId));
                result.Project = m_Project;
                // The new handle has no parent and uses the id of the deserialized item, so it is
                // not yet placed in the tree.
                result.Handle = new ProjectItemHandle(m_Project.Index, null, ObjectId.FromGuid(result.ID), result.Name, result);

                // Links are read into an array first and then added to the copy's own link set, so
                // the copy points at the same targets as the source.
                foreach (var link in source.Handle.Links.GetLinks().ToArray())
                {
                    result.Handle.Links.Add(link.TargetId, link.RelationId);
                }

                // Devices also get a clone of their tag collection and the same Modbus address,
                // which are held outside the XML copy.
                var device = source as Devices.Device;
                if (device != null)
                {
                    var cloneDevice = (Devices.Device)result;
                    cloneDevice.Tags = device.Tags.Clone();
                    cloneDevice.Handle.Communication.ModbusAddress = device.Handle.Communication.ModbusAddress;
                }

                return result;
            }
        }

        internal IEnumerable<IProjectItemHandle> CopyProjectItems(LoadOptionsType loadOptionsType, IEnumerable<IProjectItemHandle> sourceHandles, InsertPosition insertPosition, IProjectItemHandle targetHandle, IFeedbackProgressToken progressToken)
        {
            // Null handles and the master-data item (TypeId.Project) are dropped, because the
            // master-data item cannot be duplicated into another position.
            var filteredHandles = sourceHandles.Where(x => x != null && (x.TypeId != TypeId.Project));

            // This stream is not disposed here. CreateProjectItemsFromStream takes it over and
            // closes it when loading completes.
            var stream = new MemoryStream();
            CopyProjectItemsToStream(filteredHandles, stream, progressToken);
            return CreateProjectItemsFromStream(loadOptionsType, stream, insertPosition, targetHandle, progressToken);
        }

        /// <summary>
        /// Serializes the handles to a byte array under the copy or cut format name, chosen by
        /// copySource, and places it on the clipboard once the progress run is done.
        /// </summary>
        internal void CopyProjectItemsToClipboard(IEnumerable<IProjectItemHandle> handles, IFeedbackProgressToken progressToken, CopySource copySource = CopySource.Copy)
        {
            var handlesToCopy = handles.Where(x => x.TypeId != TypeId.Project).ToArray();
            var dataObject = new DataObject();

            // Progress range is one step per handle plus one for the final step after the bytes
            // are stored; for 4 handles that is 5 steps.
            progressToken.Start(handlesToCopy.Length + 1, 100, () =>
            {
                using (var stream = new MemoryStream())
                {
                    CopyProjectItemsToStream(handlesToCopy, stream, progressToken);
                    dataObject.SetData(copySource == CopySource.Copy ? m_FromCopyProject : m_FromCutProject, stream.ToArray());
                    // The text form is the handles' object ids, passed with "|" to the ToString
                    // extension on the sequence.
                    dataObject.SetText(handlesToCopy.Select(x => x.ObjectId).ToString("|"));
                    progressToken.Progress();
                }
            });

            Clipboard.SetDataObject(dataObject, true);
        }

        /// <summary>
        /// With no target given, the new item goes under the master-data item, as a child by
        /// default.
        /// </summary>
        internal IProjectItemHandle CreateProjectItem(TypeId typeId, InsertPosition insertPosition = InsertPosition.AsChild, IProjectItemHandle target = null, string name = "")
        {
            using (m_Project.NotificationHandler.GetService<INotificationHandler>().StartRecording())
            {
                var automationElement = typeId.Create<ProjectItem>();
                var dropTarget = target ?? m_Project.MasterData.Handle;
                return AddProjectItem(automationElement, insertPosition, dropTarget, name);
            }
        }

        /// <summary>
        /// Each handle is marked deleted, its communication identifier is unloaded and all its
        /// links are removed before the index drops it. The master-data item is never deleted.
        /// </summary>
        internal void DeleteProjectItems(params IProjectItemHandle[] handles)
        {
            using (m_Project.NotificationHandler.GetService<INotificationHandler>().StartRecording())
            {
                // A lazy query; it is enumerated once by the loop and again by RemoveItems.
                var items = handles.Where(x => x.TypeId != TypeId.Project);
                foreach (var item in items)
                {
                    item.IsDeleted = true;
                    item.Communication.OnExternalIdentifierUnloading();
                    item.Links.RemoveAll();
                }
                m_Project.Index.RemoveItems(items);
            }
        }

        /// <summary>
        /// PowerManager and MassParameterization formats use their own exporters. Any other export
        /// type writes the native format, which is a full saved project file, and then offers to
        /// open it.
        /// </summary>
        internal void ExportProjectItems(IEnumerable<IProjectItemHandle> handles, string fileName, IFeedbackProgressToken progressToken, FeedbackHandler.ExportType exportType)
        {
            if (exportType == FeedbackHandler.ExportType.PowerManager)
            {
                var exporter = new PowermanagerExport();
                exporter.Export(handles, fileName, progressToken);
            }
            else if (exportType == FeedbackHandler.ExportType.MassParameterization)
            {
                var factory = new CsvTableExporterFactory();
                var exporter = new MassParameterizationExporter(factory, fileName);
                exporter.Export(handles, m_Project.ProjectName);
            }
            else
            {
                var handlesToCopy = handles.Where(x => x.TypeId != TypeId.Project).ToArray();
                progressToken.Start(handlesToCopy.Length + 1, 100, () =>
                {
                    // FileMode.Create overwrites an existing file of the same name.
                    using (var stream = new FileStream(fileName, FileMode.Create))
                    {
                        CopyProjectItemsToStream(handlesToCopy, stream, progressToken);
                    }
                    FeedbackHandler.ShowOpenExportDialog(fileName);
                });
            }
        }

        /// <summary>
        /// Relocates existing handles within this project instead of copying them.
        /// </summary>
        internal void MoveProjectItems(IEnumerable<IProjectItemHandle> handles, InsertPosition insertPosition, IProjectItemHandle target)
        {
            using (m_Project.NotificationHandler.GetService<INotificationHandler>().StartRecording())
            {
                // A null target means the master-data item.
                if (target == null)
                {
                    target = m_Project.MasterData.Handle;
                }
                // The master-data item is the root, so items can only go inside it, never before
                // or after it.
                if (target.TypeId == TypeId.Project)
                {
                    insertPosition = InsertPosition.AsChild;
                }
                // Only the top-most selected items are moved. An item whose parent is also
                // selected moves along with that parent. Selecting A and its child B passes just A
                // to UpdateItems.
                var insideCloud = handles.Select(x => x.ObjectId).ToHashSet();
                var sourceHandles = handles.Where(x => !insideCloud.Contains(x.ParentId));
                m_Project.Index.UpdateItems(sourceHandles, insertPosition, target);
            }
        }

        /// <summary>
        /// Reads a file written by the native export and adds its items relative to the target.
        /// </summary>
        internal IEnumerable<IProjectItemHandle> ImportProjectItems(string fileName, InsertPosition insertPosition, IProjectItemHandle targetHandle, IFeedbackProgressToken progressToken)
        {
            using (m_Project.NotificationHandler.GetService<INotificationHandler>().StartRecording())
            {
                // The stream is closed by CreateProjectItemsFromStream once loading has finished.
                var stream = new MemoryStream(File.ReadAllBytes(fileName));
                // A null progress token is replaced by the empty token.
                return CreateProjectItemsFromStream(LoadOptionsType.Import, stream, insertPosition, targetHandle, progressToken ?? FeedbackProgressToken.Empty);
            }
        }

        /// <summary>
        /// Transfers items that match filter from another project into the target's project. Each
        /// item is renumbered with a new id so that it cannot collide with existing items. Its
        /// links are then rewritten to follow the new ids.
        /// </summary>
        internal IEnumerable<IProjectItemHandle> MoveProjectItemsFromProject(Disposer<Project> fromProjectDisposer, Func<IProjectItemHandle, bool> filter, InsertPosition insertPosition, IProjectItemHandle targetHandle, IFeedbackProgressToken progressToken)
        {
            var project = fromProjectDisposer.Value;
            var handles = project.Index.Items.Where(filter).ToArray();
            // Maps each old object id to its new id; the second pass uses it to rewrite links.
            var oldToNew = new Dictionary<ObjectId, ObjectId>(handles.Length);

            // Two passes over n handles plus one insert step: 3 items give 7 progress steps.
            progressToken.Start(handles.Length * 2 + 1, 100, () =>
            {
                foreach (var item in handles)
                {
                    // Both the source index's lookup and the handle itself get the new id, so
                    // later index lookups stay consistent.
                    var newId = ObjectId.New();
                    oldToNew.Add(item.ObjectId, newId);
                    project.Index.UpdateItemObjectId(item, newId);
                    item.ObjectId = newId;

                    // On stop the captured handles variable is set to an empty array, which
                    // changes what the final return yields.
                    if (progressToken.IsStopped)
                    {
                        handles = new ProjectItemHandle[0];
                        return;
                    }

                    progressToken.Progress();
                }

                foreach (var item in handles)
                {
                    foreach (var link in item.Links.GetLinks().ToArray())
                    {
                        ObjectId newId;
                        // A link to another moved item is rewritten to that item's new id. For
                        // example, if B linked to A and A got id X, B now links to X.
                        if (oldToNew.TryGetValue(link.TargetId, out newId))
                        {
                            item.Links.RemoveUni(link.TargetId, link.RelationId);
                            item.Links.AddUni(newId, link.RelationId);
                        }
                        else
                        {
                            // Since the moved ProjectItem is a copy of the original item that was deleted when switching states
                            // we need to delete links. See FailIfVariantIsMovedToOtherParentNotSameId
                            item.Links.RemoveUni(link.TargetId, link.RelationId);
                        }
                    }

                    if (progressToken.IsStopped)
                    {
                        handles = new ProjectItemHandle[0];
                        return;
                    }

                    progressToken.Progress();
                }

                // Insertion uses the index of the target's own project, not the source project.
                targetHandle.Index.Project.Index.AddItems(handles, insertPosition, targetHandle);
                progressToken.Progress();
            });
            return handles;
        }

        /// <summary>
        /// Tries library data first, then project copy or cut data. If neither format is present,
        /// or the payload is missing, it returns an empty array.
        /// </summary>
        internal IEnumerable<IProjectItemHandle> PasteItemFromClipboard(InsertPosition insertPosition, IProjectItemHandle targetHandle, LoadOptionsType loadOptionsType, IFeedbackProgressToken progressToken)
        {
            using (m_Project.NotificationHandler.GetService<INotificationHandler>().StartRecording())
            {
                // 1. If something is copied from library
                if (Clipboard.ContainsData(m_FromLibrary))
                {
                    var automationItem = Clipboard.GetData(m_FromLibrary) as LibraryItemSerializer;
                    if (automationItem != null)
                    {
                        // A library item is not deserialized as content; a fresh item of its type
                        // is created at the target.
                        var result = CreateProjectItem(automationItem.GetTypeId(), insertPosition, targetHandle);
                        return new[] { result };
                    }
                }
                // 2. If something is copied from project
                else if (Clipboard.ContainsData(m_FromCopyProject) || Clipboard.ContainsData(m_FromCutProject))
                {
                    string dataType;

                    if (Clipboard.ContainsData(m_FromCopyProject))
                    {
                        dataType = m_FromCopyProject;
                        // An unset option defaults to Copy for copied data.
                        if (loadOptionsType == LoadOptionsType.NotSet)
                        {
                            loadOptionsType = LoadOptionsType.Copy;
                        }
                    }
                    else
                    {
                        dataType = m_FromCutProject;
                        if (loadOptionsType == LoadOptionsType.NotSet)
                        {
                            // Cut data defaults to None, so CreateProjectItemsFromStream shows no
                            // load dialog and uses no load context.
                            loadOptionsType = LoadOptionsType.None;
                        }
                    }

                    var data = Clipboard.GetData(dataType) as byte[];
                    if (data != null)
                    {
                        //  Keep memory stream open until project is loaded
                        // It will be closed in "CreateProjectItemsFromStream" after loading
                        using (var stream = Disposer.Create(new MemoryStream(data)))
                        {
                            var result = CreateProjectItemsFromStream(loadOptionsType, stream.Value, insertPosition, targetHandle, progressToken ?? FeedbackProgressToken.Empty);
                            // After a successful call the stream is detached, so leaving the using
                            // block does not close it. It is disposed only if loading throws
                            // first.
                            stream.Detach();
                            return result;
                        }
                    }
                }

                return new ProjectItemHandle[0];
            }
        }

        /// <summary>
        /// The serialized form is a complete project. The handles are added into a new project, and
        /// that project is saved to the stream.
        /// </summary>
        private void CopyProjectItemsToStream(IEnumerable<IProjectItemHandle> handles, Stream stream, IFeedbackProgressToken progressToken)
        {
            using (var projectToCopy = Project.NewProject())
            {
                projectToCopy.Index.AddItems(handles);
                projectToCopy.Save(stream, progressToken);
            }
        }

        /// <summary>
        /// Takes ownership of stream: it is closed, along with the temporary project, in the
        /// StartLoading callback.
        /// </summary>
        private IEnumerable<IProjectItemHandle> CreateProjectItemsFromStream(LoadOptionsType loadOptionsType, MemoryStream stream, InsertPosition insertPosition, IProjectItemHandle targetHandle, IFeedbackProgressToken progressToken)
        {
            // The writer leaves the position at the end, so the stream is rewound before reading.
            stream.Position = 0;
            using (var project = Disposer.Create(Project.Open(stream)))
            {
                LoadContext loadContext = null;
                if (loadOptionsType != LoadOptionsType.None)
                {
                    // The dialog is told whether any TD500 items are present in the incoming data.
                    bool hasTDs = project.Value.Index.Items.Any(x => x.TypeId == TypeId.TD500);
                    using (var loadOptions = new LoadOptions(loadOptionsType))
                    {
                        loadOptions.TryShowDialog(hasTDs);
                        loadContext = loadOptions.LoadContext;
                    }
                }

                // Every item of the temporary project is moved, since the filter accepts all.
                var result = MoveProjectItemsFromProject(project, x => true, insertPosition, targetHandle, progressToken);
                var fromProject = project.Value;
                // Detaching keeps the using block from disposing the temporary project; the
                // StartLoading callback disposes it once loading ends.
                project.Detach();

                fromProject.Index.StartLoading(loadContext, () =>
                {
                    fromProject.Dispose();
                    stream.Dispose();
                });
                return result;
            }
        }
    }
}
