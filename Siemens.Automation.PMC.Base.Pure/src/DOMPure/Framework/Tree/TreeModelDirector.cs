/*
 * Holds the tree models that a ProjectBase creates and treats them as one unit. The constructor
 * asks the project for its models and points each one back at this director. A master command on
 * one owned model is turned into update commands on every other model. The Dirty flag and the
 * post-load OnLoad call are fanned out across all models, and lookups pick a model by its tree
 * type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.DOMPure.Common.Commands;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.InterfacesPure;
using log4net;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework.Tree
{
    [DataContract(Name="TreeModelDirector")]
    public class TreeModelDirector : IObservableObject,ILifecycle
    {
        [DataMember(Name="TreeModelDirectorProjectBase")]
        private ProjectBase projectBase;

        [DataMember(Name = "TreeModelDirectorTreeModels")]
        private List<TreeModel> treeModels = new List<TreeModel>();

        [DataMember(Name = "TreeModelDirectorLogger")]
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TreeModelDirector(ProjectBase projectBase)
        {
            this.projectBase = projectBase;
            // projectBase must not be null, because CreateTreeModels is called on it directly.
            treeModels.AddRange(projectBase.CreateTreeModels());
            foreach (TreeModel current in treeModels) {
                current.TreeModelDirector = this;
            }
        }

        public void CreateTreeModelUpdateCommand(CmdTreeModel command, BaseNode destinationParentNode)
        {
            // Non-master commands and commands from a model this director does not hold are
            // ignored without error.
            if (!command.IsMasterCommand) {
                return;
            }
            if (!treeModels.Contains(command.TreeModel)) {
                return;
            }
            foreach (TreeModel current in treeModels) {
                // The source model is skipped by reference identity, so only the other models
                // build update commands from this command.
                if (!object.ReferenceEquals(current, command.TreeModel)) {
                    current.CreateCommandToUpdateTreeModel(command, destinationParentNode);
                }
            }
        }

        /// <summary>
        /// Returns the first model whose Type matches, or null when none does. If two models share
        /// a type, the later one is never returned.
        /// </summary>
        public TreeModel GetTreeModel(TreeTypeEnum treeModelType)
        {
            foreach (TreeModel tm in treeModels) {
                if (tm.Type == treeModelType) {
                    return tm;
                }
            }
            return null;
        }

        public EDTTree EDTTree
        {
            get
            {
                // Null when there is no EDT model or when that model is not an EDTTree, because
                // the as-cast hides a type mismatch. HWTree behaves the same way for HW.
                return GetTreeModel(TreeTypeEnum.EDT) as EDTTree;
            }
        }

        public HardwareTree HWTree
        {
            get
            {
                return GetTreeModel(TreeTypeEnum.HW) as HardwareTree;
            }
        }

        public ReadOnlyCollection<TreeModel> TreeModels
        {
            get
            {
                // A read-only wrapper over the live list: callers cannot add or remove models, but
                // later changes to the list show through.
                return this.treeModels.AsReadOnly();
            }
        }

        public ProjectBase ProjectBase
        {
            get
            {
                return this.projectBase;
            }
        }

        public bool Dirty
        {
            get
            {
                // True as soon as any model is dirty; false when no model is dirty or when there
                // are no models.
                foreach (TreeModel current in this.treeModels) {
                    if (current.Dirty) {
                        return true;
                    }
                }
                return false;
            }
            set
            {
                // Setting the property writes the same value to every model.
                foreach (TreeModel current in this.treeModels) {
                    current.Dirty = value;
                }
            }
        }

        public event EventHandler<PropertyChangedEventArgs> PropertyChanged;

        public void OnLoad(ProjectBase prj)
        {
            // Forwards the post-load notification to each model in list order, passing the root
            // project.
            foreach (TreeModel current in this.treeModels) {
            	current.OnLoad(prj);
            }
        }
    }
}
