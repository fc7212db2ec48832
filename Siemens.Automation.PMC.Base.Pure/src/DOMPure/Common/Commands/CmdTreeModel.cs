using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Commands
{
    /// <summary>
    /// A command on one tree model. The commands that carry the change into the other tree models
    /// of the project run with it and are undone with it.
    /// </summary>
    [Serializable]
    public abstract class CmdTreeModel : CommandBase
    {
        #region instance variables
        private TreeModel treeModel;
        private bool isMasterCommand;
        private List<CommandBase> treeModelUpdateCommands = new List<CommandBase>();
        private List<TreeModel> treeModelsToBeRefreshed = new List<TreeModel>();
        #endregion instance variables

        public CmdTreeModel(TreeModel treeModel, bool isMasterCommand, object navigationObject)
            : base(navigationObject)
        {
            this.treeModel = treeModel;
            this.isMasterCommand = isMasterCommand;
            // Every tree model of the director is listed for refresh, including this one; a
            // model without a director lists none.
            if (treeModel.TreeModelDirector != null)
            {
                this.treeModelsToBeRefreshed.AddRange(treeModel.TreeModelDirector.TreeModels);
            }
        }

        #region properties
        public TreeModel TreeModel
        {
            get { return treeModel; }
            set { treeModel = value; }
        }

        public IList<CommandBase> TreeModelUpdateCommands
        {
            get { return treeModelUpdateCommands; }
        }

        public IList<TreeModel> TreeModelsToBeRefreshed
        {
            get { return treeModelsToBeRefreshed; }
        }

        public bool IsMasterCommand
        {
            get { return isMasterCommand; }
        }
        #endregion properties

        #region public methods
        public void AddUpdateCommands(CommandBase cmd)
        {
            TreeModelUpdateCommands.Add(cmd);
        }
        #endregion public methods

        #region CommandBase related methods
        protected override void Execute()
        {
            // The commands run in list order and each is recorded only after it succeeds, so a
            // failure rolls back the earlier ones in reverse order.
            foreach (CommandBase commandBase in TreeModelUpdateCommands)
            {
                commandBase.ExecuteCommand();
                this.AddNewExecutedCommandForRollback(commandBase);
            }
        }

        protected override void UnExecute()
        {
            // Unexecution keeps the forward order.
            foreach (CommandBase commandBase in TreeModelUpdateCommands)
            {
                commandBase.UnExecuteCommand();
                this.AddNewUnExecutedCommandForRollback(commandBase);
            }
        }
        #endregion CommandBase related methods
    }
}
