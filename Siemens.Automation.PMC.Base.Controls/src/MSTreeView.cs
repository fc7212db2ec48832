namespace Siemens.Automation.PMC.Base.Controls
{
    using System;
    using System.Windows.Forms;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.ComponentModel;

    public class MSTreeView : System.Windows.Forms.TreeView
    {
        #region Public Methods..
        /// <summary>
        /// Default constructor sets all the colors for the nodes.
        /// </summary>
        public MSTreeView()
        {
            //Create an instance of the arraylist object.
            selectedNodes = new ArrayList();

            //By default multi select is set to true.
            multiSelect = true;

            //By default show always selected node is set to false.
            showAlwaysSelectedNodes = false;

            //Save the default colors specified in the IDE.
            backColor = this.BackColor;
            // The node colours are reset to these values when a node is deselected.
            foreColor = this.ForeColor;
            selBackColor = SystemColors.Highlight;
            selForeColor = SystemColors.HighlightText;
        }
        #endregion

        #region Public Properties

        [Description("Gets or sets the selected nodes as ArrayList")]
        [Category("Selection")]
        public ArrayList SelectedNodes
        {
            get
            {
                return this.selectedNodes;
            }
            set
            {
                // The old nodes are unpainted through DeSelectAll. ClearNodes only empties the
                // list, so the order of these two calls does not matter for the colours.
                this.ClearNodes();
                this.DeSelectAll();
                // The given list is stored as it is, not copied. Changes made to it later by the
                // caller show up in the selection, but nothing repaints the nodes until the next
                // paint.
                this.selectedNodes = value;
                // A null value fails here, because PaintSelectedNodes enumerates the list.
                this.PaintSelectedNodes();
            }
        }


        /// <summary>
        /// When set to false, the selection shrinks to lastNode, which is only set by an earlier
        /// Shift-click. If lastNode is null, the current multi-selection is kept.
        /// </summary>
        [Description("Decides the multi select characteristics of a MSTreeView Control.")]
        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool MultiSelect 
        {
            set
            {
                multiSelect = value;
                //Reset the selection only if the last node selected is not null.
                if (!multiSelect && lastNode != null)
                {
                    //Clear the collection as the multi select property is set to false.
                    this.ClearNodes();

                    //Deselect all other selected nodes.
                    this.DeSelectAll();

                    //Add the node to the collection.
                    this.AddNode(lastNode);
                    
                    //Paint the selected nodes.
                    this.PaintSelectedNodes();
                }
            }
            get
            {
                return multiSelect;
            }
        }

        [Description("Decides the select behavior on lost focus event.")]
        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool ShowAlwaysSelectedNodes 
        {
            // Every node is reset and the selection repainted, so the new setting shows at once,
            // whether or not the control has focus.
            set
            {
                showAlwaysSelectedNodes = value;
                if (selectedNodes != null)
                {
                    DeSelectAll();
                    PaintSelectedNodes();
                }
            }
            get
            {
                return showAlwaysSelectedNodes;
            }
        }



        #endregion

        #region Protected Overrides
        
        /// <summary>
        /// Override for the onkeyup event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Ctrl+A is handled on key up, after the base class has processed the key.
            base.OnKeyUp (e);

            //Check if the ctlr-A keys are pressed
            bool ctrlA = (e.Control && (e.KeyCode == Keys.A));

            //Check if the multi select is set to true.
            if (multiSelect)
            {
                //Select all nodes if the above condition is true.
                if (ctrlA)
                {
                    // Ctrl+A clears the list before adding nodes, so every node is added once.
                    this.ClearNodes();
                    SelectAllNodes(Nodes);                    
                }                
            }            
        }

        /// <summary>
        /// Override for on before select.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            //Pause drawing operations to avoid flicker.
            this.BeginUpdate();

            //Call the base class to do the other things.
            base.OnBeforeSelect(e);

            //A cancelled selection never reaches OnAfterSelect, so resume drawing here.
            if (e.Cancel)
            {
                this.EndUpdate();
                return;
            }

            //Check for multi select only.
            if (multiSelect)
            {
                //Check if the control key is pressed.
                bool controlKeyPressed = (Control.ModifierKeys == Keys.Control);

                //Check if shift key is pressed.
                bool shiftKeyPressed = (Control.ModifierKeys == Keys.Shift);
 
                //Check if the control is pressed and the the node is already selected
                //and do the deselect stuff.
                if (controlKeyPressed && selectedNodes.Contains(e.Node))
                {
                    //Deslect the nodes in the list.
                    this.DeselectNodesInList();

                    //Remove the particular node.
                    selectedNodes.Remove(e.Node);

                    //Paint selected nodes.
                    this.PaintSelectedNodes();

                    //End updating the nodes.
                    this.EndUpdate();

                    //Cancel the event.
                    e.Cancel = true;

                    //return from the place
                    return;
                }
                
                //Check if the shift key is pressed and the node is already 
                //selected as in windows explorer and do the stuff.
                if (!shiftKeyPressed)
                {                    
                    //Save the first node.
                    this.firstNode = e.Node;
                }
                else
                {                   
                    //Save the last node.
                    this.lastNode = e.Node;
                }                
            }
            else
            {
                //Save the first node.
                this.firstNode = e.Node;
            }            
        }

        /// <summary>
        /// Override for after select event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
                     
            //Check if the control key is pressed.
            bool controlKeyPressed = (Control.ModifierKeys == Keys.Control);

            //Check if shift key is pressed.
            bool shiftKeyPressed = (Control.ModifierKeys == Keys.Shift);

            //check if this is multi select.
            if (multiSelect)
            {
                //Check if the control key is pressed.
                if (controlKeyPressed )
                {
                    //Check for nodes.,
                    if (!selectedNodes.Contains(e.Node))
                    {
                        //Add the node if it is not there already.
                        this.AddNode(e.Node);
                    }
                    else
                    {
                        //Deselect nodes in the list.
                        this.DeselectNodesInList();
                    
                        //Remove it from the list of selected nodes.
                        selectedNodes.Remove(e.Node);               
                    }
                
                    //Paint the selected nodes list.
                    this.PaintSelectedNodes();

                    // A Ctrl-click moves the anchor, so the next Shift-click builds its range from
                    // this node.
                    firstNode = e.Node;

                }
                else if (shiftKeyPressed)
                {
                    //Select the nodes in between, no matter what button
                    // u have pressed.
                    
                    //Get the first and the last node.
                    TreeNode upperNode = firstNode ?? e.Node;
                    // If no anchor has been set yet, upperNode falls back to this node, and the
                    // range is just the clicked node.
                    TreeNode bottomNode = e.Node;

                    //Check if the upper node is really higher.
                    bool foundCorrectOrder = IsUpperReallyHigher(upperNode, bottomNode);
                    // The walk below only moves forward, so upperNode must come before bottomNode
                    // in tree order. Without the swap, a Shift-click above the anchor would select
                    // from the anchor down to the end.
                    if (!foundCorrectOrder)
                    {
                        //Swap the nodes.
                        TreeNode temp;
                        temp = upperNode;
                        upperNode = bottomNode;
                        bottomNode = temp;
                    }

                    //Set a temp variable.
                    TreeNode tmpNode = upperNode;

                    //clear the collection
                    this.ClearNodes();

                    //Select all the nodes in between the last and the first.
                    bool lastDone = (tmpNode == bottomNode);
                    // The walk follows NextVisibleNode from the upper node, so nodes inside
                    // collapsed parents are skipped and never join a Shift range. If bottomNode is
                    // never reached, the walk stops at the last visible node.
                    while (true)
                    {
                        //Check if the node is already there
                        if (selectedNodes.Contains(tmpNode))
                        {
                            //Do nothing.

                        }
                        else
                        {
                            //Add the node.
                            this.AddNode(tmpNode);
                        }

                        if (lastDone)
                            break;

                        //Move to the next visible node.
                        tmpNode = tmpNode.NextVisibleNode;

                        //Check for null.
                        if (tmpNode == null)
                            break;

                        // lastDone turns true on the step that reaches bottomNode, so that node is
                        // still added on the next pass before the loop breaks. If upperNode equals
                        // bottomNode, only that one node is added.
                        lastDone = (tmpNode == bottomNode);
                    }
                    //Set the back color and fore color for the selected nodes.
                    DeSelectAll();
                    this.PaintSelectedNodes();
                }
                else
                {
                    //If the collection is not null just deselect all the nodes.
                    if (selectedNodes != null && selectedNodes.Count > 0)
                    {
                        //Deselect all nodes
                        this.DeselectNodesInList();

                        //Clear nodes
                        this.ClearNodes();
                    }

                    //Add the node
                    this.AddNode(e.Node);

                    //Paint selected nodes.
                    this.PaintSelectedNodes();
                }
            }
            else
            {
                //If the collection is not null just deselect all the nodes.
                if (selectedNodes != null && selectedNodes.Count > 0)
                {
                    //Deselect all nodes
                    this.DeselectNodesInList();

                    //Clear nodes
                    this.ClearNodes();
                }

                //Add the node
                this.AddNode(e.Node);

                //Paint selected nodes.
                this.PaintSelectedNodes();
            }

            //Call the base class to do other things.
            base.OnAfterSelect(e);

            //Resume drawing.
            this.EndUpdate();
        }

        /// <summary>
        /// Override for the lost focus event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            //Let the base class do its thing first.
            base.OnLostFocus (e);

            //Check if we want to show the selected nodes.
            if (!showAlwaysSelectedNodes)
            {
                //Deselect all nodes.
                DeSelectAll();
            }
        }

        /// <summary>
        /// Override for the gotfocus event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            // When the selection is hidden on focus loss, it is repainted here. If it is always
            // shown, it was never unpainted, so no repaint is needed.
            base.OnGotFocus (e);

            //Check if the showAlways select property is not true.
            if (!showAlwaysSelectedNodes)
            {
                //Paint the selected nodes.
                this.PaintSelectedNodes();
            }

        }

        #endregion

        #region Private Methods.

        /// <summary>
        /// This function checks if the upper node is really higher in the scheme of things.
        /// </summary>
        /// <param name="upperNode">The upper node</param>
        /// <param name="bottomNode">The bottom node</param>
        /// <returns>bool, true if upper node is above bottom node.</returns>
        private bool IsUpperReallyHigher(TreeNode upperNode, TreeNode bottomNode)
        {
            //Check if they are equal
            if (upperNode == bottomNode)
            {
                //Return true
                return true;
            }

            //Create the two lists. 
            IList<int> nodeLevelUpper = new List<int>();
            // Each list holds the node's index path from the root down. A node at index 2 under
            // root 1 has the path [1,2].
            IList<int> nodeLevelBottom = new List<int>();

            //Add the index for the node derived from collection index.
            nodeLevelUpper.Add(upperNode.Index);
            nodeLevelBottom.Add(bottomNode.Index);

            //Find the traversing path for upper node;
            TreeNode tmpNode = upperNode;

            //bool value
            bool upperNodeFlag = true;
            
            //Iterate through all parent nodes and get the relevant number
            while (upperNodeFlag)
            {
                //Get the current nodes parent.
                tmpNode = tmpNode.Parent;

                //Check if the node exists.
                upperNodeFlag = (tmpNode != null);

                //Check for true.
                if (upperNodeFlag)
                    nodeLevelUpper.Insert(0,tmpNode.Index);
            }
    

            //Same stuff as above for the lower node ie bottom node.
            tmpNode = bottomNode;
            // The flag is reused here for the bottom node's walk up to the root.
            upperNodeFlag = true;
            
            // This walk ends when Parent is null, so the last index inserted comes from a root
            // node.
            while (upperNodeFlag)
            {
                tmpNode = tmpNode.Parent;
                upperNodeFlag = (tmpNode != null);
                if (upperNodeFlag)
                    nodeLevelBottom.Insert(0,tmpNode.Index);
            }

            //Get the max of the parent lists... bit redundant, coz both the lists are _not_ same size.
            int maxNumber  = System.Math.Max(nodeLevelBottom.Count, nodeLevelUpper.Count) - 1;
            // Both stay at -1 until the loop sets them from the index paths.
            int upperTmpNode  = -1;
            int bottomTmpNode = -1;

            //Loop stuff.
            for (int i = 0 ; i <= maxNumber ; i++)
            {
                //Get the values
                if (i < nodeLevelUpper.Count)
                {
                    upperTmpNode = nodeLevelUpper[i];
                }
                else
                {
                    //Specify -1 if previous condition is false.
                    upperTmpNode = -1;
                }
                if (i < nodeLevelBottom.Count)
                {
                    bottomTmpNode = nodeLevelBottom[i];
                }
                else
                {
                    //Specify -1 if the previous condition is false
                    bottomTmpNode = -1;
                }

                //Check the actual stuff.
                if (upperTmpNode < bottomTmpNode)
                {
                    return true;
                }

                //Return false.
                if (upperTmpNode > bottomTmpNode)
                {
                    return false;
                }
            }
            //Return true.
            return true;
        }

        /// <summary>
        /// Function to paint the nodes.
        /// </summary>
        private void PaintSelectedNodes()
        {
            //Iterate through all the nodes and paint it.
            foreach (TreeNode tNode in selectedNodes)
            {
                //Change the color.
                tNode.BackColor = SystemColors.Highlight;
                tNode.ForeColor = SystemColors.HighlightText;
            }//end for
        }
        
        /// <summary>
        /// DeSelect all nodes.
        /// </summary>
        private void DeSelectAll()
        {
            //Call the overloaded function
            this.DeSelectAll(this.Nodes);
        }


        private void DeSelectAll(TreeNodeCollection nodes)
        {
            //Iterate through the root nodes.

            foreach (TreeNode tNode in nodes) 
            {
                //Check for child nodes.
                if (tNode.Nodes.Count > 0)
                {
                    //DeSelect all nodes.
                    this.DeSelectAll(tNode.Nodes);
                }

                // backColor and foreColor are captured in the constructor. Colours changed later
                // in the designer are not picked up here.
                tNode.BackColor = this.backColor;
                tNode.ForeColor = this.foreColor;
            }//end for
        }

        /// <summary>
        /// Add this node to the nodelist
        /// </summary>
        /// <param name="node"></param>
        private void AddNode(TreeNode node)
        {
            // The list takes duplicates. Callers check Contains first where duplicates matter.
            this.selectedNodes.Add(node);
        }

        /// <summary>
        /// Clear this list.
        /// </summary>
        private void ClearNodes()
        {
            this.selectedNodes.Clear();
        }

        /// <summary>
        /// Deselect the nodes in the list.
        /// </summary>
        private void DeselectNodesInList()
        {
            //Check for an empty list
            if (this.selectedNodes.Count == 0)
            {
                // An empty list means there is nothing to unpaint.
                return;
            }

            //Iterate through all nodes and change the color to where it was.
            foreach (TreeNode tNode in selectedNodes)
            {
                // Only nodes in the list are reset, unlike DeSelectAll, which walks the whole
                // tree.
                tNode.BackColor = this.backColor;
                tNode.ForeColor = this.foreColor;
            }//end for
        }

        /// <summary>
        /// This walks the Nodes property, not the nodes parameter, so it always starts from the
        /// root nodes.
        /// </summary>
        private void SelectAllNodes(TreeNodeCollection nodes)
        {
            //Iterate through the root nodes.
            foreach (TreeNode tNode in Nodes) 
            {
                //Add the node to the collection.
                this.AddNode (tNode);
    
                // Check for child nodes.
                if (tNode.Nodes.Count > 0)
                {
                    //Recursive call.
                    this.SelectAllNodesInNode(tNode.Nodes, tNode); 
                }
            }//end for

            // Paint the selected nodes list.
            PaintSelectedNodes();
        }

        /// <summary>
        /// The children come from node.Nodes. The nodes argument is not read. The list is repainted
        /// after every subtree, so the painting runs more than once during a single Ctrl+A.
        /// </summary>
        private void SelectAllNodesInNode(TreeNodeCollection nodes, TreeNode node)
        {
            // Iterate through all the sub nodes and select.
            foreach(TreeNode tNode in node.Nodes)
            {
                // Add the node to the arraylist.
                AddNode(tNode);
  
                // Check for child nodes.
                if (tNode.Nodes.Count > 0)
                {
                    // Recursive call to this function.
                    this.SelectAllNodesInNode(tNode.Nodes, tNode);
                }
            }//end for

            // Paint the selected nodes list.
            PaintSelectedNodes();
        }
        #endregion

        #region Private Variables.

        private Color backColor;
        private Color foreColor;

        // color selected backgroudn color
        private Color selBackColor;
        // color selected foreground color
        private Color selForeColor;

        // the selected nodes are stored here 
        private ArrayList selectedNodes;

        // the first node that is selected 
        private TreeNode firstNode;
        // the last node that is selected
        private TreeNode lastNode;

        // multi select.
        private bool multiSelect;

        //Paint the selected nodes always.
        private bool showAlwaysSelectedNodes;
        #endregion Private Variables.
    }
}
