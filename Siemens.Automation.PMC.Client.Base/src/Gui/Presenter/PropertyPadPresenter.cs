/*
 * Drives a property view: it owns a PropView, pushes tree or grid selections into it as the
 * objects to display, and clears it when the active project closes. The close handler is attached
 * to one project container at a time, and Refresh detaches it from the old container before
 * attaching it to the new one. UIPosition captures and restores the displayed objects plus the
 * selected grid item, and ReadOnly is passed straight through to the view.
 */
namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter
{
    using System;
    using System.Windows.Forms;
    using Siemens.Automation.PMC.Client.Base.Gui;
    using Siemens.Automation.PMC.Client.Base.Gui.Common;
    using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
    using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
    using Siemens.Automation.PMC.Client.Base.Gui.Wrapper;
    using Siemens.Automation.PMC.Base.DOM.Framework.Tree;

    public class PropertyPadPresenter : IPresenter
    {
        PropView view;
        ProjectContainer activeProjectContainer;

        public PropertyPadPresenter(ProjectContainer projectContainer)
        {
            this.view = new PropView();
            view.EnableOwnStyles = true;
            this.activeProjectContainer = projectContainer;
            // Subscribes to the given container right away; a null container leaves the presenter
            // unsubscribed.
            RegisterAll();

        }

        #region IPresenter Members

        public void Refresh(ProjectContainer projectContainer)
        {
            // Unsubscribing before the swap keeps the old container from clearing this view when
            // it closes. Removing with a new delegate instance works because delegates compare
            // equal by target and method.
            UnRegisterAll();
            activeProjectContainer = projectContainer;

            RegisterAll();
        }

        /// <summary>
        /// Calling this twice on the same container subscribes twice, and the handler then runs
        /// twice per close.
        /// </summary>
        public void RegisterAll()
        {
            if (activeProjectContainer != null)
            {
                this.activeProjectContainer.ProjectClosed +=
                    new ProjectCloseHandler(ProjectContainer_ProjectClosed);
            }
        }

        public void UnRegisterAll()
        {
            if (activeProjectContainer != null)
            {
                this.activeProjectContainer.ProjectClosed -=
                    new ProjectCloseHandler(ProjectContainer_ProjectClosed);
            }
        }

        public void BeforeSelectionChanged(object sender, TreeViewEventArgs e)
        {
            // Shows the TreeNode itself, not the data of the BaseNode behind it.
            this.SetDisplayObjects = new object[] { e.Node };

        }

        public void SelectionChanged(object sender, CustomCollection selectedRows)
        {
            System.Collections.IDictionaryEnumerator iDicEnum = selectedRows.GetEnumerator();

            // work with objects
            object[] objArray = new object[selectedRows.Count];
            int count = 0;

            while (iDicEnum.MoveNext())
            {
                if (iDicEnum.Value is BaseNode)
                {
                    // BaseNode values are unwrapped to their Data, and any other value is shown as
                    // is. Example: a BaseNode holding entity X and a string s yield the array [X,
                    // s], in enumeration order.
                    objArray[count++] = ((BaseNode)iDicEnum.Value).Data;
                }
                else
                {
                    objArray[count++] = iDicEnum.Value;
                }
            }


            SetDisplayObjects = objArray;
        }

        private void ProjectContainer_ProjectClosed(object sender, System.EventArgs e)
        {
            this.view.DisplayedObject = null;
        }

        public UIPosition UIPosition
        {
            get 
            {
                return this.getUIPosition();
            }
            set 
            {
                this.setUIPosition(value);
            }
        }

        private UIPosition getUIPosition()
        {
            object selectedGridItem = null;
            object[] selectedObject = this.view.DisplayedObjects;
            // The selected grid item is captured only while the view has an active control;
            // otherwise the position holds null for it.
            if (this.view.ActiveControl != null)
            {
                selectedGridItem = this.view.PropertyGrid.SelectedGridItem;
            }
            return new UIPosition(selectedObject, selectedGridItem);
        }

        private void setUIPosition(UIPosition value)
        {
            if (value != null)
            {
                // The stored selection must be an object array, or the cast throws. The objects
                // are restored before the grid item.
                this.view.DisplayedObjects = (object[])value.SelectedObject;

                if (value.SelectedItem != null)
                {
                    this.view.PropertyGrid.SelectedGridItem = (GridItem)value.SelectedItem;
                }
            }
        }

        public object[] SetDisplayObjects
        {
            set 
            {
                this.view.DisplayedObjects = value;
            }
        }

        public PropView getView()
        {
            return this.view;
        }

        public bool ReadOnly
        {
            get
            {
                return this.view.ReadOnly;
            }
            set
            {
                this.view.ReadOnly = value;
            }
        }

        #endregion

        #region IPresenter Members


        public void Dispose()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
