using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using log4net;

using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using System.Reflection;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    /// <summary>
    /// Object that controls all <see cref="TreeModel"/>s within a <see cref="ProjectBase"/>
    /// </summary>
    /// <remarks></remarks>
    [Serializable]
    public class TreeModelDirector : IObservableObject, ILifecycle
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// List of <see cref="TreeModel"/>s
        /// </summary>
        /// <remarks></remarks>
        private List<TreeModel> treeModels = new List<TreeModel>();

        /// <summary>
        /// <see cref="ProjectBase"/>
        /// </summary>
        /// <remarks></remarks>
        private ProjectBase projectBase;

        /// <summary>
        /// Eventhandler to notify about changed property
        /// </summary>
        /// <remarks></remarks>
        private EventHandler<PropertyChangedEventArgs> propertyChanged;

        /// <summary>
        /// Initialize a new instance of a <see cref="TreeModelDirector"/> with the given <see cref="ProjectBase"/>
        /// </summary>
        /// <param name="projectBase"><see cref="ProjectBase"/> that needs the <see cref="TreeModelDirector"/></param>
        /// <remarks></remarks>
        public TreeModelDirector(ProjectBase projectBase)
        {
            this.projectBase = projectBase;
            // The project decides which tree models exist; each is then linked back to this
            // director so it can route updates.
            treeModels.AddRange (projectBase.CreateTreeModels ());
            foreach (TreeModel treeModel in treeModels)
                treeModel.TreeModelDirector = this;
        }

        /// <summary>
        /// Create a command to update all tree models with changes of another
        /// </summary>
        /// <param name="command"><see cref="CmdTreeModel"/> that contains changes</param>
        /// <param name="destinationParentNode"><see cref="BaseNode"/> in a <see cref="TreeModel"/> that is linked to the <see cref="ConfigurableElement"/> updated in <paramref name="command"/></param>
        /// <remarks></remarks>
        public void CreateTreeModelUpdateCommand(CmdTreeModel command, BaseNode destinationParentNode)
        {
            // Only master commands are spread to other trees; the follow-up commands created for
            // them stop here, which prevents endless fan-out.
            if (!command.IsMasterCommand)
            {
                return;
            }

            // Commands from a tree this director does not manage are ignored.
            if (!treeModels.Contains(command.TreeModel))
            {
                return;
            }

            foreach (TreeModel model in treeModels)
            {
                // The originating tree already holds the change, so only the other trees get an
                // update command.
                if (!object.ReferenceEquals(model, command.TreeModel))
                {
                    model.CreateCommandToUpdateTreeModel(command, destinationParentNode);
                }
            }
        }

        /// <summary>
        /// Get a specific <see cref="TreeModel"/> 
        /// </summary>
        /// <param name="treeModelType">The tree model type</param>
        public TreeModel GetTreeModel(TreeTypeEnum treeModelType)
        {
            foreach (TreeModel tm in treeModels)
            {
                if (tm.Type == treeModelType)
                {
                    return tm;
                }
            }

            // Returns null when no tree of that type exists, and each typed property below then
            // yields null too.
            return null;
        }

        public EDTTree EDTTree
        {
            get { return GetTreeModel (TreeTypeEnum.EDT) as EDTTree; }
        }

        public HardwareTree HWTree
        {
            get { return GetTreeModel (TreeTypeEnum.HW) as HardwareTree; }
        }

        public MediumTree MediumTree
        {
            get { return GetTreeModel (TreeTypeEnum.Medium) as MediumTree; }
        }

        public TaskTree TaskTree
        {
            get { return GetTreeModel (TreeTypeEnum.Task) as TaskTree; }
        }

        public TariffTree TariffTree
        {
            get { return GetTreeModel (TreeTypeEnum.Tariff) as TariffTree; }
        }

        public CostcenterTree CostcenterTree
        {
            get { return GetTreeModel (TreeTypeEnum.Costcenter) as CostcenterTree; }
        }

        public MessageSystemTree MessageSystemTree
        {
            get { return GetTreeModel (TreeTypeEnum.MessageSystemTree) as MessageSystemTree; }
        }


        /// <summary>
        /// Get all <see cref="TreeModel"/>s
        /// </summary>
        public ReadOnlyCollection<TreeModel> TreeModels
        {
            get
            {
                return this.treeModels.AsReadOnly();
            }
        }

        /// <summary>
        /// Get the <see cref="ProjectBase"/>
        /// </summary>
        public ProjectBase ProjectBase
        {
            get
            {
                return this.projectBase;
            }
        }

        /// <summary>
        /// Get or set the dirty flag.
        /// </summary>
        public bool Dirty
        {
            // The director counts as dirty as soon as any single tree is dirty.
            get
            {
                foreach (TreeModel tm in treeModels)
                {
                    if (tm.Dirty)
                    {
                        return true;
                    }
                }
                return false;
            }

            set
            {
                foreach (TreeModel tm in treeModels)
                {
                    tm.Dirty = value;
                }
            }
        }

        public event EventHandler<PropertyChangedEventArgs> PropertyChanged
        {
            // Synchronized locks on this instance, so adding and removing handlers is serialized
            // across threads.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                propertyChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                propertyChanged -= value;
            }
        }

        /// <summary>
        /// Forwards loading to every tree in list order.
        /// </summary>
        public void OnLoad(ProjectBase prj)
        {
            foreach (TreeModel tm in treeModels)
            {
                tm.OnLoad(prj);
            }
        }

    }
}
