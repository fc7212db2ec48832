using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Framework;
using System.Runtime.Serialization.Formatters.Binary;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    [Serializable]
    public abstract class CmdTreeModel : CommandBase
    {
        #region instance variables

        private TreeModel treeModel;

        /// <summary>
        /// Marks the command that executes and unexecutes first among the commands of several tree
        /// models.
        /// </summary>
        private bool isMasterCommand;

        private List<CommandBase> treeModelUpdateCommands = new List<CommandBase>();

        private List<TreeModel> treeModelsToBeRefreshed = new List<TreeModel>();
        #endregion instance variables

        /// <summary>
        /// 
        /// </summary>
        /// <param name="treeModel"></param>
        /// <param name="isMasterCommand"></param>
        /// <param name="navigationObject"></param>
        public CmdTreeModel(TreeModel treeModel, bool isMasterCommand, object navigationObject)
            : base(navigationObject)
        {
            this.treeModel = treeModel;
            this.isMasterCommand = isMasterCommand;
            //diger TreeModel larin hepsini de refreshlenecekler icine add ediyoruz ki hepsinde refresh edilip treemodeldirectordaki treemodel referansinin update edilmesi saglansin.
            //Ilk basta treemodeldirectoru doldurmasi lazim TreeDirectorManager add ettiginde.
            if (treeModel.TreeModelDirector != null)
            {
                // Every tree model of the director is listed for refresh, including this one; a
                // model without a director lists none.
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
        /// <summary>
        /// The master command must execute and unexecute first. This means that it sets the focus in an editor Or
        /// it calls the undo, reset method to the TreeModel that is the master treemodel.
        /// </summary>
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
            //move commands whose node is not in their tree model any more are removed
            IEnumerator<CommandBase> enumForUpdateCommands = TreeModelUpdateCommands.GetEnumerator();
            // Move commands whose node is no longer in their tree model are dropped. After each
            // removal the scan restarts from the start, because changing the list invalidates the
            // enumerator.
            while (enumForUpdateCommands.MoveNext())
            {
                CmdMoveNode moveCommand = enumForUpdateCommands.Current as CmdMoveNode;
                if (moveCommand != null)
                {
                    // Assumes every move command still has its node and data; a null there throws
                    // before anything is executed.
                    BaseNode baseNode = moveCommand.TreeModel.GetNodeWithDataID(moveCommand.NodeToBeMoved.Data.ID);
                    if (baseNode == null)
                    {
                        TreeModelUpdateCommands.Remove(moveCommand);
                        //enumerator invalidated. geriye listenin başından itibaren tekrar dönecek.
                        enumForUpdateCommands = TreeModelUpdateCommands.GetEnumerator();
                    }
                }
            }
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

            //execute ederken reverse order lazim olmadigi gibi syntetik ID leri bozuyordu. o sebeple reverse yapilmadi.
            foreach (CommandBase commandBase in TreeModelUpdateCommands)
            {
                // Unexecution keeps the forward order on purpose; reversing it broke synthetic
                // IDs.
                commandBase.UnExecuteCommand();
                this.AddNewUnExecutedCommandForRollback(commandBase);
            }
        }

        #endregion CommandBase related methods
    }
}
