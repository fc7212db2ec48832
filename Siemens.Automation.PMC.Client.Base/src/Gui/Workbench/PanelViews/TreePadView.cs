// Written from its callers (TreePresenter, BasePanelPresenter and the panel views): the pad holding a presenter's tree
// and its context menu (commands cmdCut, cmdCopy, cmdPaste, cmdDelete, named as TreePresenter passes them to EnableUICommands).
// A right click on the tree raises ContextMenuPopupEvent, on which the view hosting the pad shows its own menu; the
// tree opens no menu of its own (TreePresenter then raises the event for the Apps key too).
using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    /// <summary>
    /// Pad with the tree of a tree presenter.
    /// </summary>
    public class TreePadView : UserControl
    {
        private TreeView treeView;
        private ContextMenuStrip contextMenu;

        public event ContextMenuEventHandler ContextMenuDeleteEvent;
        public event ContextMenuEventHandler ContextMenuCutEvent;
        public event ContextMenuEventHandler ContextMenuPasteEvent;
        public event ContextMenuEventHandler ContextMenuCopyEvent;
        public event ContextMenuPopupEventHandler ContextMenuPopupEvent;

        public TreePadView()
        {
            treeView = new TreeView();
            treeView.Dock = DockStyle.Fill;
            contextMenu = new ContextMenuStrip();
            AddCommand("cmdCut", "Cut", delegate { if (ContextMenuCutEvent != null) ContextMenuCutEvent(this, EventArgs.Empty); });
            AddCommand("cmdCopy", "Copy", delegate { if (ContextMenuCopyEvent != null) ContextMenuCopyEvent(this, EventArgs.Empty); });
            AddCommand("cmdPaste", "Paste", delegate { if (ContextMenuPasteEvent != null) ContextMenuPasteEvent(this, EventArgs.Empty); });
            AddCommand("cmdDelete", "Delete", delegate { if (ContextMenuDeleteEvent != null) ContextMenuDeleteEvent(this, EventArgs.Empty); });
            contextMenu.Opening += delegate { TriggerContextMenuPopupEvent(); };
            treeView.MouseUp += delegate(object sender, MouseEventArgs e) { if (e.Button == MouseButtons.Right) TriggerContextMenuPopupEvent(); };
            Controls.Add(treeView);
        }

        private void AddCommand(string name, string text, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            item.Name = name;
            item.Click += click;
            contextMenu.Items.Add(item);
        }

        public TreeView TreeView
        {
            get { return treeView; }
        }

        /// <summary>True when the tree opens the pad's own context menu.</summary>
        public bool HasContextMenu
        {
            get { return treeView.ContextMenuStrip != null; }
        }

        /// <summary>Enables or disables the context menu command of the given name.</summary>
        public void EnableUICommands(string command, bool enabled)
        {
            ToolStripItem[] items = contextMenu.Items.Find(command, false);
            foreach (ToolStripItem item in items)
                item.Enabled = enabled;
        }

        public void TriggerContextMenuPopupEvent()
        {
            if (ContextMenuPopupEvent != null)
                ContextMenuPopupEvent(this, EventArgs.Empty);
        }
    }
}
