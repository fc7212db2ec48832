/*
 * Holds the objects being moved between tree views by cut, copy and paste or by drag and drop, and
 * passes them through the Windows Forms clipboard, also to other client processes. The payload
 * lives in static dictionaries keyed by TransferType. A container instance counts as holding data
 * only while its containerGuid is the one last stored for its type, so each new SetObjects call
 * makes older containers invalid. For another process, the list is also written by BinaryFormatter
 * into a byte array, which SetClipboard places under its own clipboard format; GetClipboard and
 * IsValid call DeserializeInterProcessData, which reads the bytes back through a type-filtering
 * binder and installs the list in the dictionaries. Two named mutexes let a process tell whether
 * another client is running, and a 500 ms timer polls the clipboard to raise change events for the
 * clipboard container and for a cut node.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Framework;
using log4net;

namespace Siemens.Automation.PMC.Client.Base.Gui.Common
{
    /// <summary>
    /// This class contains methods for transfering data between tree views (drag and drop, copy, and paste).
    /// If this class is called between different client processes, you have to consider the following:
    ///    1. WinForm Clipboard functions are shared by all processes.
    ///    2. A single instance of this class is created in each client process.
    /// </summary>
    [Serializable()]
    internal class TransferContainer
    {
        /// <summary>
        /// Key of every shared static dictionary; the static constructor fills an entry for all
        /// three values, so reads with any of them find one.
        /// </summary>
        public enum TransferType // Never change the values of this enum. The values have to stay equal in different versions of this program!
        {
            Unknown = 0,
            CutAndPaste = 1,
            DragAndDrop = 2,
        }

        public readonly static ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// SetTreeModel sets only Known, Projection, ArchiveManagement or UserManagement; Unknown
        /// remains until it is called and makes IsValidBaseNode and AreValidBaseNodes fail.
        /// </summary>
        public enum TypeOfTreeModel // Never change the values of this enum. The values have to stay equal in different versions of this program!
        {
            Unknown = 0, 
            Known = 1,
            Project = 2, 
            StandardLibrary = 3, 
            CustomLibrary = 4,
            UserManagement = 5,
            ArchiveManagement = 6,
            Projection = 7,
        }

        /// <summary>
        /// Copied from the static processGuid in the constructor; as an instance field it travels
        /// with the container when it is serialized, so comparing it with the reading process's own
        /// processGuid tells whether the container came from elsewhere.
        /// </summary>
        private Guid processGuidOfContainer = Guid.Empty;
        private static Guid processGuid = Guid.NewGuid(); // Each Client has its on unique GUID. But all instances of a transfer container belonging to a client have the same GUID.

        /// <summary>
        /// Set from the tree model in SetTreeModel and reset to None by SetObjects; instance fields
        /// like this one travel with the container through the clipboard, unlike the static
        /// dictionaries.
        /// </summary>
        private TreeTypeEnum treeModelType = TreeTypeEnum.None;
        private ProjectTypeEnum projectType = ProjectTypeEnum.None;

        /// <summary>
        /// Taken from the project of the first entry in SetObjects when that entry is a BaseNode;
        /// stays Empty otherwise.
        /// </summary>
        private Guid projectGuid = Guid.Empty;
        /// <summary>
        /// Compared against lastContainerGuidDict for this container's transfer type by
        /// GetTreeModel, IsValid, SerializeInterProcessData and GetClipboard; a mismatch means
        /// another container has since replaced the shared data.
        /// </summary>
        private Guid containerGuid = Guid.Empty; // This guid identifies a single instance of a container. (This is needed because the clipboard events are called for all instances).

        private static Dictionary<TransferType, ArrayList> listOfObjectsDict = new Dictionary<TransferType, ArrayList>(); // Serializable objects which are transferred via drag and drop or the clipboard.
        /// <summary>
        /// Tree model of the current data per type; left null for data that arrived from another
        /// process.
        /// </summary>
        private static Dictionary<TransferType, Siemens.Automation.PMC.Base.DOM.Framework.Tree.TreeModel> lastTreeModelDict = new Dictionary<TransferType, Siemens.Automation.PMC.Base.DOM.Framework.Tree.TreeModel>();
        /// <summary>
        /// Set true only when DeserializeInterProcessData has installed the list from another
        /// process.
        /// </summary>
        private static Dictionary<TransferType, bool> isInterProcessDataDict = new Dictionary<TransferType, bool>();
        /// <summary>
        /// Guid of the container that currently owns the data of each type; ClearDict stores a
        /// fresh random guid that matches no container, which invalidates all existing ones.
        /// </summary>
        private static Dictionary<TransferType, Guid> lastContainerGuidDict = new Dictionary<TransferType, Guid>();

        /// <summary>
        /// Reset by SetObjects and then set by the public SetObject and SetObjects overloads before
        /// serialization; when true, both SerializeInterProcessData and DeserializeInterProcessData
        /// refuse, so cut data stays within its process.
        /// </summary>
        private bool cutAction = false;
        
        /// <summary>
        /// Static, so subscribers hear about changes once per process; PeriodicChecks raises it
        /// with a null sender when the guid of the container found on the clipboard changes,
        /// including to or from none.
        /// </summary>
        public static event ContainerOfClipboardChangedEventHandler ContainerOfClipboardChanged
        {
            add { containerOfClipboardChanged += value; }
            remove { containerOfClipboardChanged -= value; }
        }
        /// <summary>
        /// Raised by PeriodicChecks with a null sender when the ID of the cut base node on the
        /// clipboard changes, also when a cut appears or disappears.
        /// </summary>
        public static event CuttedBaseNodeChangedEventHandler CuttedBaseNodeChanged
        {
            add { cuttedBaseNodeChanged += value; }
            remove { cuttedBaseNodeChanged -= value; }
        }

        /// <summary>
        /// BinaryFormatter bytes of the list for another process; SetClipboard moves them into
        /// their own clipboard format and nulls this field before the container itself is stored.
        /// </summary>
        private byte[] streamOfDeserializedObjects;

        /// <summary>
        /// Fixed at construction; chooses which entry of the shared dictionaries this container
        /// reads and writes.
        /// </summary>
        private TransferType transferType;
        private TypeOfTreeModel typeOfTreeModel = TypeOfTreeModel.Unknown;

        /// <summary>
        /// At most one of the two is set: the first process to claim gets Mutex1, a second one
        /// Mutex2; a process that got neither keeps both null and retries in GetMutex.
        /// </summary>
        private static Mutex ownMutex1 = null;
        private static Mutex ownMutex2 = null;
        /// <summary>
        /// Guards the mutex fields, since GetMutex runs from the static constructor, from the timer
        /// and from IsOtherClientRunning.
        /// </summary>
        private static System.Object thisLock = new System.Object();

        /// <summary>
        /// Each instance gets a new containerGuid but holds no data until a SetObject, SetObjects
        /// or SetBaseNode call makes it the current owner for its transfer type.
        /// </summary>
        public TransferContainer(TransferType transferType)
        {
            containerGuid = Guid.NewGuid();
            processGuidOfContainer = TransferContainer.processGuid;
            this.transferType = transferType;
        }

        public TreeTypeEnum TreeModelType
        {
            get{ return treeModelType; }
        }

        public ProjectTypeEnum ProjectType
        {
            get { return projectType;  }
            set { projectType = value; }
        }

        public Guid ProjectGuid
        {
            get { return projectGuid; }
        }

        public bool CutAction
        {
            get { return cutAction; }
        }

        protected byte[] StreamOfDeserializedObjects
        {
            get { return streamOfDeserializedObjects; }
            set { streamOfDeserializedObjects = value; }
        }

        public Guid ContainerGuid
        {
            get { return containerGuid; }
        }

        /// <summary>
        /// Detaches the NodeRemoved handlers of the cut-and-paste list, empties the list for the
        /// given type and stores a fresh guid, so every existing container of that type stops being
        /// valid and GetTreeModel on it throws.
        /// </summary>
        public static void ClearDict(TransferType transferType)
        {
            UnregisterForBaseNodeRemove();
            listOfObjectsDict[transferType] = new ArrayList();
            lastTreeModelDict[transferType] = null;
            lastContainerGuidDict[transferType] = Guid.NewGuid();
            isInterProcessDataDict[transferType] = false;
        }

        /// <summary>
        /// The system clipboard is cleared only when this process holds cut-and-paste objects, so
        /// clipboard content from other applications survives when there is nothing of this program
        /// to drop; then all three types are reset.
        /// </summary>
        public static void ClearDictsAndClipboard()
        {
            if (listOfObjectsDict[TransferType.CutAndPaste].Count > 0)
            {
                Clipboard.Clear();
            }
            ClearDict(TransferType.CutAndPaste);
            ClearDict(TransferType.DragAndDrop);
            ClearDict(TransferType.Unknown);
        }

        /// <summary>
        /// Walks the cut-and-paste list and, for each BaseNode with a parent, first removes and
        /// then optionally re-adds the handler on the parent's NodeRemoved. Removing first keeps
        /// one subscription per parent: two cut siblings under parent P give remove, add, remove,
        /// add, leaving P with a single handler. Entries that are not BaseNodes or have no parent
        /// are skipped.
        /// </summary>
        private static void RegisterForBaseNodeRemove(bool register)
        {
            // The first ClearDict call from the static constructor runs before the cut-and-paste
            // key exists; this return avoids a KeyNotFoundException there.
            if (!listOfObjectsDict.ContainsKey(TransferType.CutAndPaste))
            {
                return;
            }
            foreach (object o in listOfObjectsDict[TransferType.CutAndPaste])
            {
                if (o is BaseNode)
                {
                    BaseNode bn = o as BaseNode;
                    if (bn.Parent != null)
                    {
                        bn.Parent.NodeRemoved -= new EventHandler<TreeStructureChangedEventArgs>(baseNode_NodeRemoved);
                        if (register)
                        {
                            bn.Parent.NodeRemoved += new EventHandler<TreeStructureChangedEventArgs>(baseNode_NodeRemoved);
                        }
                    }
                }
            }
        }

        private static void RegisterForBaseNodeRemove()
        {
            RegisterForBaseNodeRemove(true);
        }

        private static void UnregisterForBaseNodeRemove()
        {
            RegisterForBaseNodeRemove(false);
        }

        /// <summary>
        /// Any NodeRemoved raised by a parent of a cut entry clears the transfer data of every type
        /// and possibly the clipboard; detaching the handlers happens inside ClearDict.
        /// </summary>
        private static void baseNode_NodeRemoved(object sender, TreeStructureChangedEventArgs e) 
        {
            ClearDictsAndClipboard(); // The cutted node or a parent node of the cutted node has been deleted, therefore the cutted data has to be removed also.
        }

        #region Methods for copy and paste
        /// <summary>
        /// Gets the tree source which contains the object. Attention: You get null if the object was transfered from another process by the clipboard !!
        /// </summary>
        public TreeModel GetTreeModel()
        {
            // Only the container that last stored data for its type may read it; an older
            // container gets InvalidStateException rather than another container's tree model.
            if (lastContainerGuidDict[transferType] != containerGuid)
            {
                throw (new Siemens.Automation.PMC.Base.Datatypes.Exceptions.InvalidStateException());
            }
            // Data from another process has no tree model in this process.
            if (IsInterProcessCommunication())
            {
                return null;
            }
            else
            {
                return lastTreeModelDict[transferType];
            }
        }

        /// <summary>
        /// Call this before a copy operation. Attention: You get null if the object was transfered from another process by the clipboard !!
        /// </summary>
        protected void SetTreeModel(ProjectContainer activeProjectContainer, TreeModel treeModel)
        {
            // A null tree model is rejected with ArgumentException, which leaves the list already
            // stored by SetObjects in place.
            if (treeModel == null)
            {
                throw new ArgumentException();
            }

            // Any tree type other than the three special ones maps to Known; for example an
            // archive tree gives ArchiveManagement. The three special kinds are later excluded
            // from serialization.
            treeModelType = treeModel.Type;
            typeOfTreeModel = TypeOfTreeModel.Known;
            if (treeModel.Type == TreeTypeEnum.Projection)
            {
                typeOfTreeModel = TypeOfTreeModel.Projection;
            }
            if (treeModel.Type == TreeTypeEnum.ArchiveManagement)
            {
                typeOfTreeModel = TypeOfTreeModel.ArchiveManagement;
            }
            if (treeModel.Type == TreeTypeEnum.UserManagement)
            {
                typeOfTreeModel = TypeOfTreeModel.UserManagement;
            }
            lastTreeModelDict[transferType] = treeModel;
            // Without a director or a project base the project type stays None, which later makes
            // IsValidBaseNode and AreValidBaseNodes return false.
            projectType = ProjectTypeEnum.None;
            if (treeModel.TreeModelDirector != null && treeModel.TreeModelDirector.ProjectBase != null)
            {
                projectType = treeModel.TreeModelDirector.ProjectBase.ProjectType;
            }
        }

        /// <summary>
        /// processGuidOfContainer travels with the serialized container while processGuid is per
        /// process, so a container read from the clipboard in another client differs here.
        /// </summary>
        public bool IsInterProcessCommunication()
        {
            return (processGuidOfContainer != processGuid);
        }

        /// <summary>
        /// A null object yields an empty list, so the container becomes current but IsValid later
        /// reports false.
        /// </summary>
        protected void SetObject(object obj)
        {
            ArrayList l = new ArrayList();
            if (obj != null)
            {
                l.Add(obj);
            }
            SetObjects(l);
        }

        /// <summary>
        /// Makes this container the owner first, then swaps the list between unregister and
        /// register so the NodeRemoved handlers follow exactly the new cut-and-paste list, and
        /// resets every per-copy field. Callers that need a tree model or the cut flag set them
        /// afterwards, in the order used by the public overloads.
        /// </summary>
        protected void SetObjects(ArrayList listOfObjects)
        {
            if (listOfObjects == null)
            {
                listOfObjects = new ArrayList();
            }
            lastContainerGuidDict[transferType] = containerGuid;
            UnregisterForBaseNodeRemove();
            listOfObjectsDict[transferType] = listOfObjects;
            RegisterForBaseNodeRemove();
            lastTreeModelDict[transferType] = null;
            isInterProcessDataDict[transferType] = false;
            StreamOfDeserializedObjects = null;
            cutAction = false;
            treeModelType = TreeTypeEnum.None;
            projectType = ProjectTypeEnum.None;
            projectGuid = Guid.Empty;
            // Example: a list whose first entry is a BaseNode of project X yields X's guid; a
            // first entry of another type leaves Empty even if later entries are BaseNodes.
            if (listOfObjects.Count > 0)
            {
                BaseNode baseNode = listOfObjects[0] as BaseNode;
                if (baseNode != null && baseNode.Data.Project != null)
                {
                    projectGuid = baseNode.Data.Project.Guid;
                }               
            }
        }

        /// <summary>
        /// Order matters: SetObjects clears cutAction and the tree info, SetTreeModel fills the
        /// tree info, cutAction is set, and only then serialization runs, so it sees the final cut
        /// flag and tree type.
        /// </summary>
        public void SetObjects(ProjectContainer activeProjectContainer, ArrayList listOfObjects, TreeModel treeModel, bool cutAction)
        {
            SetObjects(listOfObjects);
            SetTreeModel(activeProjectContainer, treeModel);
            this.cutAction = cutAction;
            SerializeInterProcessData();
        }

        /// <summary>
        /// Same order as the list overload, for a single object.
        /// </summary>
        public void SetObject(ProjectContainer activeProjectContainer, object obj, TreeModel treeModel, bool cutAction)
        {
            SetObject(obj);
            SetTreeModel(activeProjectContainer, treeModel);
            this.cutAction = cutAction; 
            SerializeInterProcessData();
        }

        /// <summary>
        /// Takes the BaseNode from the TreeNode's Tag; a null node or a Tag that is not a BaseNode
        /// stores an empty list.
        /// </summary>
        public void SetBaseNode(ProjectContainer activeProjectContainer, TreeNode treeNode, TreeModel treeModel, bool cutAction)
        {
            this.SetObject(activeProjectContainer, this.GetBaseNodeOfTreeNode(treeNode), treeModel, cutAction);
        }

        /// <summary>
        /// Stores the node as a copy, not a cut.
        /// </summary>
        public void SetBaseNode(ProjectContainer activeProjectContainer, TreeNode treeNode, TreeModel treeModel)
        {
            this.SetBaseNode(activeProjectContainer, treeNode, treeModel, false);
        }

        public void SetBaseNode(ProjectContainer activeProjectContainer, BaseNode baseNode, TreeModel treeModel)
        {
            this.SetObject(activeProjectContainer, baseNode, treeModel, false);
        }

        /// <summary>
        /// Gets a single object which has been transfered via copy or drag.
        /// </summary>
        public object GetObject()
        {
            // Returns the entry only when exactly one is stored; with two or more it returns null,
            // so multi-selection callers must use GetObjects.
            ArrayList listOfObjects = null;
            if (!IsValid())
            {
                return null;
            }
            listOfObjects = listOfObjectsDict[transferType];
            if (listOfObjects.Count == 1)
            {
                return listOfObjects[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets a array of objects which have been transfered via copy or drag.
        /// </summary>
        public ArrayList GetObjects()
        {
            // Returns the shared list itself, not a copy, so changes by the caller alter what
            // later calls on the current container see.
            if (!IsValid())
            {
                return null;
            }
            if (listOfObjectsDict[transferType].Count < 1)
            {
                return null;
            }
            return listOfObjectsDict[transferType];
        }

        public int ObjectCount()
        {
            if (!IsValid())
            {
                return 0;
            }
            return listOfObjectsDict[transferType].Count;
        }
        
        /// <summary>
        /// Gets a base node which has been transfered via copy or drag.
        /// </summary>
        public BaseNode GetBaseNode()
        {
            if (!IsValidBaseNode())
            {
                return null;
            }
            return this.GetObject() as BaseNode;
        }

        /// <summary>
        /// Checks if the object is a base node, if it has the specified flag, if the tree type is known, 
        /// if the projecttype is valid, and if the isInterProcessData flag is set correctly.
        /// </summary>
        public bool IsValidBaseNode()
        {
            // Besides IsValid, the tree type, its mapped kind and the project type must all be
            // set, and exactly one entry must be stored, since GetObject returns null otherwise.
            if (!IsValid())
            {
                return false;
            }
            if (this.TreeModelType == TreeTypeEnum.None)
            {
                return false;
            }
            if (this.typeOfTreeModel == TypeOfTreeModel.Unknown)
            {
                return false;
            }
            if (this.ProjectType == ProjectTypeEnum.None)
            {
                return false;
            }
            return (this.GetObject() is BaseNode);
        }

        /// <summary>
        /// Gets a list of base nodes which have been transfered via copy or drag.
        /// </summary>
        public List<BaseNode> GetBaseNodes()
        {
            // Once AreValidBaseNodes passes, every entry is a BaseNode, because a null entry fails
            // the is-test, so the result contains no nulls.
            List<BaseNode> baseNodeList = new List<BaseNode>();
            if (!AreValidBaseNodes())
            {
                return null;
            }
            foreach (object o in listOfObjectsDict[transferType])
            {
                 baseNodeList.Add(o as BaseNode);
            }
            return baseNodeList;
        }

        /// <summary>
        /// Checks if the objects is a base node, if it has the specified flag, if the tree type is known, 
        /// if the projecttype is valid, and if the isInterProcessData flag is set correctly.
        /// </summary>
        public bool AreValidBaseNodes()
        {
            // Same checks as IsValidBaseNode but applied to every entry; an empty list passes the
            // loop and then fails the count test after it.
            if (!IsValid())
            {
                return false;
            }
            if (this.TreeModelType == TreeTypeEnum.None)
            {
                return false;
            }
            if (this.typeOfTreeModel == TypeOfTreeModel.Unknown)
            {
                return false;
            }
            if (this.ProjectType == ProjectTypeEnum.None)
            {
                return false;
            }
            foreach (object o in listOfObjectsDict[transferType])
            {
                if (!(o is BaseNode))
                {
                    return false;
                }
            }

            if (listOfObjectsDict[transferType].Count < 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tries to claim one of two named mutexes, only while this process holds neither. Mutex1
        /// is created first; if it already existed, that handle is closed and Mutex2 is tried.
        /// Example: the first client gets Mutex1, the second Mutex2, and a third gets neither and
        /// closes its handle in finally. Called again on every timer tick, so a client with neither
        /// can claim a name once it no longer exists.
        /// </summary>
        private static void GetMutex()
        {
            Mutex tmpMutex = null;
            try
            {
                lock (thisLock)
                {
                    bool isNew1 = false;
                    bool isNew2 = false;
                    if (ownMutex1 == null && ownMutex2 == null)
                    {
                        tmpMutex = new Mutex(true, TransferContainerMutex1, out isNew1);
                        if (isNew1)
                        {
                            ownMutex1 = tmpMutex;
                            tmpMutex = null;
                        }
                        else
                        {
                            if (tmpMutex != null)
                            {
                                tmpMutex.Close();
                                tmpMutex = null;
                            }
                            tmpMutex = new Mutex(true, TransferContainerMutex2, out isNew2);
                            if (isNew2)
                            {
                                ownMutex2 = tmpMutex;
                                tmpMutex = null;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            { // Nothing can happend here. But it will never happen anyway.
            }
            finally
            {
                if (tmpMutex != null)
                {
                    tmpMutex.Close();
                    tmpMutex = null;
                }
            }
        }

        /// <summary>
        /// A client holding one mutex checks whether the other name can be opened; success means a
        /// second client holds it. A client holding neither returns false, so it never serializes
        /// for others. With three clients, the first and second each see the other, while the third
        /// reports none.
        /// </summary>
        private static bool IsOtherClientRunning()
        {
            bool result = false;
            Mutex tmpMutex = null;
            GetMutex();
            try
            {
                lock (thisLock)
                {
                    if (ownMutex1 != null)
                    {

                        try
                        {
                            tmpMutex = Mutex.OpenExisting(TransferContainerMutex2);
                            result = true;
                        }
                        catch
                        {
                        }
                        finally
                        {
                            if (tmpMutex != null)
                            {
                                tmpMutex.Close();
                                tmpMutex = null;
                            }
                        }
                        return result;
                    }
                    if (ownMutex2 != null)
                    {

                        try
                        {
                            tmpMutex = Mutex.OpenExisting(TransferContainerMutex1);
                            result = true;
                        }
                        catch
                        {
                        }
                        finally
                        {
                            if (tmpMutex != null)
                            {
                                tmpMutex.Close();
                                tmpMutex = null;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            { // Nothing can happend here. But it will never happen anyway.
            }
            finally
            {
                if (tmpMutex != null)
                {
                    tmpMutex.Close();
                    tmpMutex = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true only after writing the bytes. It returns false without bytes when no other
        /// client runs, for projection, archive and user management trees, for standard library
        /// projects and for cuts, and throws InvalidStateException on a container that no longer
        /// owns the data. The list is wrapped in an outer ArrayList, which
        /// DeserializeInterProcessData unwraps with result[0]. A serialization failure is logged
        /// and leaves the stream null.
        /// </summary>
        public bool SerializeInterProcessData()
        { // This is necessary to support different windows versions and to ensure that also different version of a client application can communicate.
            if (!IsOtherClientRunning())
            {
                return false;
            }
            if (typeOfTreeModel == TypeOfTreeModel.Projection)
            {
                return false;
            }
            if (typeOfTreeModel == TypeOfTreeModel.ArchiveManagement)
            {
                return false;
            }
            if (typeOfTreeModel == TypeOfTreeModel.UserManagement)
            {
                return false;
            }
            if (this.ProjectType == ProjectTypeEnum.StandartLibraryProject)
            {
                return false; // Standard libraries may not be changed, this has to be ckeck by the remote client, and is checked when the data has been deserialized there.
            }
            if (lastContainerGuidDict[transferType] != containerGuid)
            {
                throw (new Siemens.Automation.PMC.Base.Datatypes.Exceptions.InvalidStateException());
            }
            if (this.CutAction)
            {
                return false;
            }
            // The wait cursor is restored in finally, even when serialization fails.
            Cursor previousCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ArrayList objectAList = new ArrayList();
                objectAList.Add(listOfObjectsDict[transferType]);
                try
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    MemoryStream memoryStream = new MemoryStream();
                    binaryFormatter.Serialize(memoryStream, objectAList);
                    StreamOfDeserializedObjects = memoryStream.ToArray();
                }
                catch (Exception e)
                {
                    logger.Error("Clipboard action failed (serialize)", e);
                    StreamOfDeserializedObjects = null;
                    return false;
                }
            }
            finally
            {
                Cursor.Current = previousCursor;
            }
            return true;
        }

        /// <summary>
        /// Returns this unchanged for a local container or for one whose data is already installed,
        /// so repeated IsValid calls deserialize only once. For a foreign container with bytes, it
        /// installs the unwrapped list as the current data of its type, with no tree model and the
        /// inter-process flag set. Null is returned when there are no bytes, for a cut, or when
        /// reading fails.
        /// </summary>
        public TransferContainer DeserializeInterProcessData()
        { // This is necessary to support different windows versions and to ensure that also different version of a client application can communicate.
            if (!this.IsInterProcessCommunication())
            {
                return this;
            }
            if (lastContainerGuidDict[transferType] == containerGuid)
            {
                return this;
            }
            if (StreamOfDeserializedObjects == null)
            {
                return null;
            }
            if (this.CutAction)
            {
                return null;
            }
            ArrayList result = new ArrayList();
            Cursor previousCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                // The binder rejects types outside the allowed set with SerializationException,
                // which lands in the catch below.
                binaryFormatter.Binder = new InterProcessDataBinder();
                MemoryStream memoryStream = new MemoryStream(StreamOfDeserializedObjects);
                memoryStream.Position = 0;
                result = (ArrayList)binaryFormatter.Deserialize(memoryStream);
                // Claims ownership before installing the list, so the guid check in IsValid and
                // GetClipboard then passes.
                lastContainerGuidDict[transferType] = containerGuid;
                UnregisterForBaseNodeRemove();
                listOfObjectsDict[transferType] = result[0] as ArrayList;
                RegisterForBaseNodeRemove();
                lastTreeModelDict[transferType] = null;
                isInterProcessDataDict[transferType] = true;
            }
            catch (Exception e)
            {
                // On failure the clipboard and the cut-and-paste data are dropped, so the next
                // timer tick finds nothing to read instead of the same bytes.
                logger.Error("Clipboard action failed (Deserialize)", e);
                StreamOfDeserializedObjects = null;
                Clipboard.Clear();
                ClearDict(TransferType.CutAndPaste);
                return null;
            }
            finally
            {
                Cursor.Current = previousCursor;
            }
            return this;
        }

        /// <summary>
        /// Resolves each type named in the stream and allows only those accepted by IsAllowedType;
        /// an unresolvable name also throws, since GetType is called with throwOnError false and
        /// returns null.
        /// </summary>
        private sealed class InterProcessDataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowedType(type))
                {
                    throw new SerializationException("Type not allowed: " + typeName);
                }
                return type;
            }

            /// <summary>
            /// Arrays are judged by their element type and generic types by each argument, and then
            /// the type itself must pass. Example: List&lt;Guid&gt; passes because Guid is listed
            /// and List&lt;&gt; lies in System.Collections.Generic of the core library;
            /// Dictionary&lt;string, Action&gt; fails because Action is a delegate.
            /// </summary>
            private static bool IsAllowedType(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowedType(type.GetElementType());
                }
                if (typeof(Delegate).IsAssignableFrom(type))
                {
                    return false;
                }
                if (type.IsGenericType)
                {
                    foreach (Type argument in type.GetGenericArguments())
                    {
                        if (!IsAllowedType(argument))
                        {
                            return false;
                        }
                    }
                }
                string ns = type.Namespace ?? string.Empty;
                // The application's own namespace prefix, any enum, any primitive and Color pass
                // regardless of assembly.
                if (ns.StartsWith("Siemens.Automation.PMC", StringComparison.Ordinal) || type.IsEnum || type.IsPrimitive || type == typeof(System.Drawing.Color))
                {
                    return true;
                }
                // Everything else must come from the core library or from the assembly defining
                // Uri and be in the explicit list below; a System.IO stream type, for instance, is
                // refused.
                if (type.Assembly != typeof(object).Assembly && type.Assembly != typeof(Uri).Assembly)
                {
                    return false;
                }
                return type == typeof(object) || type == typeof(string) || type == typeof(Guid) || type == typeof(DateTime)
                    || type == typeof(TimeSpan) || type == typeof(decimal) || type == typeof(Version) || type == typeof(Type)
                    || type.FullName == "System.UnitySerializationHolder" || ns == "System.Globalization"
                    || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                    || ns == "System.Collections" || ns == "System.Collections.Generic";
            }
        }

        /// <summary>
        /// Pre-order and depth-first: a root A with children B and C, where B has child D, gives A,
        /// B, D, C. The recursion depth equals the tree depth, and the start node must not be null.
        /// </summary>
        protected List<BaseNode> GetAllBaseNodes (BaseNode startBaseNode)
        {
            List<BaseNode> resultList = new List<BaseNode>();
            resultList.Add(startBaseNode);
            foreach (BaseNode bn in startBaseNode.Children)
            {
                resultList.AddRange(GetAllBaseNodes(bn));
            }
            return resultList;
        }

        /// <summary>
        /// Checks if the data in this instance is valid (if the object exists and if the isInterProcessData flag is set correctly).
        /// </summary>
        public bool IsValid()
        {
            // Lazily installs data from another process first, so this check can also replace the
            // shared list for the container's type.
            this.DeserializeInterProcessData();
            if (lastContainerGuidDict[transferType] != containerGuid)
            {
                return false;
            }
            if (listOfObjectsDict[transferType].Count <= 0)
            {
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Tree views keep the BaseNode in each TreeNode's Tag; any other Tag gives null.
        /// </summary>
        public BaseNode GetBaseNodeOfTreeNode(TreeNode treeNode)
        {
            if (treeNode == null)
            {
                return null;
            }
            return treeNode.Tag as BaseNode;
        }
        /// <summary>
        /// Puts three formats on one DataObject: the given text for other applications, the
        /// serialized list bytes when present, and the container itself. The container's stream is
        /// nulled before it is added, so the bytes are stored once, under their own format;
        /// GetClipboard puts them back. Passing true to SetDataObject keeps the data after this
        /// process exits. Failures are only logged.
        /// </summary>
        public static void SetClipboard(TransferContainer transferContainer, String text)
        {
            try
            {
                DataObject dataObject = new DataObject();
                dataObject.SetData(DataFormats.UnicodeText, text);
                if (transferContainer.StreamOfDeserializedObjects != null)
                {
                    dataObject.SetData(TransferContainer.ClipboardTagTransferContainerStream, transferContainer.StreamOfDeserializedObjects);
                }
                transferContainer.StreamOfDeserializedObjects = null;
                dataObject.SetData(TransferContainer.ClipboardTagTransferContainer, transferContainer);
                Clipboard.SetDataObject(dataObject, true);
            }
            catch (Exception e)
            {
                logger.Error("Clipboard action failed", e);
            }
        }

        /// <summary>
        /// Reads the container from the clipboard, reattaches the bytes only for a foreign
        /// container not yet installed, and lets DeserializeInterProcessData install them. The
        /// result is kept only if it now owns the cut-and-paste data; otherwise, and on any error,
        /// null is returned and the cut-and-paste data is reset with a fresh guid. Because the
        /// timer calls this on every tick, a clipboard without a container keeps resetting that
        /// data.
        /// </summary>
        public static TransferContainer GetClipboard()
        {
            TransferContainer transferContainer = null;
            try
            {
                IDataObject dataObject = Clipboard.GetDataObject();
                if (dataObject.GetDataPresent(TransferContainer.ClipboardTagTransferContainer))
                {
                    transferContainer = dataObject.GetData(TransferContainer.ClipboardTagTransferContainer) as TransferContainer;
                    if (transferContainer != null)
                    {
                        if (transferContainer.IsInterProcessCommunication() && transferContainer.StreamOfDeserializedObjects == null && lastContainerGuidDict[transferContainer.transferType] != transferContainer.containerGuid)
                        {
                            if (dataObject.GetDataPresent(TransferContainer.ClipboardTagTransferContainerStream))
                            {
                                transferContainer.StreamOfDeserializedObjects = dataObject.GetData(TransferContainer.ClipboardTagTransferContainerStream) as byte[];
                            }
                        }
                        if (transferContainer != null)
                        {
                            transferContainer = transferContainer.DeserializeInterProcessData();
                        }
                    }
                    // A container whose data was replaced after it was put on the clipboard is
                    // discarded here.
                    if (transferContainer != null && transferContainer.ContainerGuid != lastContainerGuidDict[TransferType.CutAndPaste])
                    {
                        transferContainer = null;
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("Clipboard action failed", e);
                Clipboard.Clear();
                ClearDict(TransferType.CutAndPaste);
                transferContainer = null;
            }
            if (transferContainer == null)
            {
                ClearDict(TransferType.CutAndPaste);
            }
            return transferContainer;
        }

        public delegate void ContainerOfClipboardChangedEventHandler(object sender, EventArgs e);
        static private event TransferContainer.ContainerOfClipboardChangedEventHandler containerOfClipboardChanged;

        public delegate void CuttedBaseNodeChangedEventHandler(object sender, EventArgs e);
        static private event TransferContainer.CuttedBaseNodeChangedEventHandler cuttedBaseNodeChanged;

        /// <summary>
        /// Custom clipboard format names for the container and for its serialized list.
        /// </summary>
        public const string ClipboardTagTransferContainer = "Siemens.Automation.PMC.Client.TransferContainer";
        public const string ClipboardTagTransferContainerStream = "Siemens.Automation.PMC.Client.TransferContainer.Stream";
        /// <summary>
        /// Mutex names shared by all clients, which is what lets IsOtherClientRunning see another
        /// one.
        /// </summary>
        public const string TransferContainerMutex1 = "Siemens.Automation.PMC.Client.TransferContainer.Mutex1";
        public const string TransferContainerMutex2 = "Siemens.Automation.PMC.Client.TransferContainer.Mutex2";

        static Guid lastGuidOfTransferContainer = Guid.Empty; // This variable is necessary to call the event 'containerOfClipboardChanged' only once for all instances.
        static int lastGuidOfCuttedBaseNode = IDGenerator.Empty; // This variable is necessary to call the event 'cuttedBaseNodeChanged' only once for all instances.
        /// <summary>
        /// Windows Forms timer, so PeriodicChecks runs through the message loop of the thread that
        /// created it.
        /// </summary>
        private static System.Windows.Forms.Timer clipboardTimer;
        /// <summary>
        /// Claims a mutex, creates an entry for every transfer type so dictionary reads never miss,
        /// and starts polling the clipboard every 500 ms. It runs on the first use of the class, so
        /// that thread's message loop drives the timer.
        /// </summary>
        static TransferContainer()
        {
            GetMutex();
            ClearDict(TransferType.CutAndPaste);
            ClearDict(TransferType.DragAndDrop);
            ClearDict(TransferType.Unknown);
           
            clipboardTimer = new System.Windows.Forms.Timer();
            clipboardTimer.Tick += new EventHandler(PeriodicChecks);
            clipboardTimer.Interval = 500;
            clipboardTimer.Start();
        }
        /// <summary>
        /// Stops the timer while working, so no further tick is raised while one is in progress,
        /// and restarts it in finally; each tick also retries GetMutex. The container guid, Empty
        /// when nothing valid is on the clipboard, is compared with the last one, so
        /// containerOfClipboardChanged fires once per change for the whole process. Errors clear
        /// the clipboard and the cut-and-paste data.
        /// </summary>
        static void PeriodicChecks(object sender, EventArgs e)
        {
            try
            {
                GetMutex();
                clipboardTimer.Stop();
                TransferContainer transferContainer = TransferContainer.GetClipboard();
                Guid g = Guid.Empty;
                BaseNode cuttedBaseNode = null;
                int cuttedBaseNodeGUID = IDGenerator.Empty;
                if (transferContainer != null)
                {
                    g = transferContainer.ContainerGuid;
                }
                if (lastGuidOfTransferContainer != g)
                {
                    if (containerOfClipboardChanged != null)
                    {
                        containerOfClipboardChanged(null, new EventArgs());
                    }
                }
                lastGuidOfTransferContainer = g;
                if (transferContainer != null)
                {
                    // Only a cut of a single valid BaseNode yields an ID; a copy, several nodes or
                    // no data gives IDGenerator.Empty. Example: cutting a node with ID 7 after a
                    // copy changes Empty to 7 and raises cuttedBaseNodeChanged once; later ticks
                    // see 7 again and stay silent.
                    if (transferContainer.IsValidBaseNode() && transferContainer.CutAction)
                    {
                        cuttedBaseNode = transferContainer.GetBaseNode();
                        if (cuttedBaseNode != null)
                        {
                            cuttedBaseNodeGUID = cuttedBaseNode.Data.ID;
                        }
                    }
                }
                if (lastGuidOfCuttedBaseNode != cuttedBaseNodeGUID)
                {
                    if (cuttedBaseNodeChanged != null)
                    {
                        cuttedBaseNodeChanged(null, new EventArgs());
                    }
                }
                lastGuidOfCuttedBaseNode = cuttedBaseNodeGUID;

            }
            catch (Exception exception)
            {
                logger.Error("Clipboard action failed", exception);
                Clipboard.Clear();
                TransferContainer.ClearDict(TransferContainer.TransferType.CutAndPaste);
            }
            finally
            {
                clipboardTimer.Start();
            }
        }


    }
}
