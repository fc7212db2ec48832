using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Janus.Windows.UI;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Dock;

using log4net;

using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// Navigation panel view that hosts a child view and the edit commands.
    /// </summary>
    public partial class PconfNaviView : BaseViewControl
    {
        /// <summary>
        /// holds the constant string values for all elements in the popup menu
        /// of the custom view.
        /// </summary>
        public const string MenuCmdCopy = "cmdCopy";
        public const string MenuCmdCut = "cmdCut";
        public const string MenuCmdPaste = "cmdPaste";
        public const string MenuCmdDelete = "cmdDelete";

        /// <summary>
        /// Delegate used for event CommandManager_CommandClickEvent.
        /// </summary>
        public delegate void CommandManager_CommandClickEventHandler(object sender, CommandEventArgs e);

        /// <summary>
        /// Delegate used for event ContextMenuPopupEvent.
        /// </summary>
        public delegate void ContextMenuPopupEventHandler(object sender, System.EventArgs e);

        /// <summary>
        /// Raised for clicks from both command managers, so listeners should tell commands apart by
        /// the event args rather than by the sender.
        /// </summary>
        public event CommandManager_CommandClickEventHandler CommandManager_CommandClickEvent;

        #region Constructors and destructors

        public PconfNaviView()
        {
            InitializeComponent();
        }

        #endregion

        
        /// <summary>
        /// Here you get the main command manager of the view.
        /// </summary>
        public override UICommandManager ControlCommandManager
        {
            get
            {
                return this.mainCommandManager;
            }
        }


        #region Overridden methods
        /// <summary>
        /// handles the initial tasks that are executed when the view is loaded.
        /// (calls the base method)
        /// <seealso cref="BaseViewControl.OnLoad"/>
        /// </summary>
        /// <param name="e">Event Args</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            object workbenchView = WorkbenchSingleton.Instance.WorkbenchView;
        }
        #endregion

        /// <summary>
        /// Dummy function to show the button for the given key.
        /// </summary>
        /// <param name="key">the key for the button.</param>
        public void ShowButton(string key, bool show) 
        {
            switch (key)
            {
                case "AnyKey":
                    break;
                default:
                    MessageBox.Show("The function or method is not implemented yet!");
                    break;
            }
        }

        /// <summary>
        /// Dummy function to enable the button for the given key.
        /// </summary>
        /// <param name="key">the key for the button.</param>
        public void EnableButton(string key, bool enable)
        {
            switch (key)
            {
                case "AnyKey":
                    break;
                default:
                    MessageBox.Show("The function or method is not implemented yet!");
                    break;
            }
        }

        /// <summary>
        /// Dummy function to select the button for the given key.
        /// </summary>
        /// <param name="key">the key for the button.</param>
        public void SelectButton(string key)
        {
            switch (key)
            {
                case "AnyKey":
                    break;
                default:
                    MessageBox.Show("The function or method is not implemented yet!");
                    break;
            }
        }


        /// <summary>
        /// Add the control to the UI Page.
        /// </summary>
        /// <remarks>To avoid an exception, the given Control must not be in the Controls collection 
        /// of this control container.</remarks>
        /// <param name="control"></param>
        public void AddView(Control control)
        {
            uiPager.ChildControl = control;
            
            
            // Controls that are not a TreePadView are still hosted but never open this panel's
            // context menu.
            TreePadView tpv = control as TreePadView;
            if (tpv != null)
            {
                // Removing before adding keeps exactly one subscription when the same view is
                // passed in again, so one popup request never opens the menu twice.
                tpv.ContextMenuPopupEvent -= new Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.ContextMenuPopupEventHandler(this.treePadView_ContextMenuPopupEvent);
                tpv.ContextMenuPopupEvent += new Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.ContextMenuPopupEventHandler(this.treePadView_ContextMenuPopupEvent);
            }
        }

        public void RemoveView(Control control)
        {
            base.Controls.Remove(control);

            TreePadView tpv = control as TreePadView;
            // Removing a handler that was never added is a no-op, so this is harmless for views
            // that never went through AddView.
            if (tpv != null)
                tpv.ContextMenuPopupEvent -= new Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.ContextMenuPopupEventHandler(this.treePadView_ContextMenuPopupEvent);
        }

        private void treePadView_ContextMenuPopupEvent(object sender, System.EventArgs e)
        {
            // The context menu belongs to mainCommandManager and its entries reuse the main
            // command keys, so its clicks arrive at mainCommandManager_CommandClick.
            this.ContextMenuCustView.Show();
        }

        #region private methodes

        /// <summary>
        /// Event handling for the command toolbars.
        /// The events are fired as good as the UI commands exist and if you have a single
        /// event handler function for all command bars, you dont need to differ from which command
        /// bar the event was fired and check the event arg instead.
        /// </summary>
        /// <param name="sender">the sender of the event.</param>
        /// <param name="e">the event arguments</param>
        private void commandManager_CommandClick(object sender, CommandEventArgs e)
        {
            // With no listeners attached the click is simply dropped.
            if (CommandManager_CommandClickEvent != null)
                CommandManager_CommandClickEvent(sender, e);
        }

        /// <summary>
        /// Switch the UI command with the provided key on/off where true=on, false=off.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="enable"></param>
        public void EnableUICommands(string key, bool enable)
        {
            // An unknown key does nothing; checking first avoids the indexer lookup on a missing
            // key.
            if (mainCommandManager.Commands.Contains(key))
            {
                UICommand tmpCommand = mainCommandManager.Commands[key];
                if (tmpCommand != null)
                {
                    // The state is set explicitly to True or False and never back to Default. For
                    // example, EnableUICommands(MenuCmdPaste, false) affects the Edit menu entry
                    // and the context-menu entry, since both are built with the "cmdPaste" key.
                    if (enable)
                        tmpCommand.Enabled = InheritableBoolean.True;
                    else
                        tmpCommand.Enabled = InheritableBoolean.False;
                }
            }
        }
        #endregion

        /// <summary>
        /// Same forwarding as commandManager_CommandClick, so listeners get menu and context-menu
        /// clicks through the one event.
        /// </summary>
        private void mainCommandManager_CommandClick(object sender, CommandEventArgs e)
        {
            if (CommandManager_CommandClickEvent != null)
                CommandManager_CommandClickEvent(sender, e);
        }

    }
}
