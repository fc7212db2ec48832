using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Type-to-filter of the tree lists: a typed character opens the auto-filter row on a column
    /// and starts its text; the filter editor keeps the keys it edits with.
    /// </summary>
    public static class TreeListFilteringExtensions
    {
        public static void HandleFilteringKeyPress(this TreeList treeList, KeyPressEventArgs e, string fieldName)
        {
            if (char.IsControl(e.KeyChar) || treeList.FocusedNode == treeList.Nodes.AutoFilterNode)
            {
                return;
            }
            treeList.OptionsView.ShowAutoFilterRow = true;
            treeList.FocusedNode = treeList.Nodes.AutoFilterNode;
            treeList.FocusedColumn = treeList.Columns[fieldName];
            treeList.ShowEditor();
            var editor = treeList.ActiveEditor as TextEdit;
            if (editor != null)
            {
                editor.Text = e.KeyChar.ToString();
                editor.SelectionStart = editor.Text.Length;
            }
            e.Handled = true;
        }

        /// <summary>
        /// True for the keys the filter editor handles itself (caret moves and deletes), so the
        /// tree list does not move its focus on them.
        /// </summary>
        public static bool HandleEditorKeyDown(this TextEdit editor, Keys keyCode)
        {
            switch (keyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                case Keys.Back:
                    return true;
            }
            return false;
        }

        public static void MuteTextChangeEvent(this TextEdit textEdit, EventHandler eventHandler)
        {
            textEdit.TextChanged -= eventHandler;
        }

        public static void UnMuteTextChangeEvent(this TextEdit textEdit, EventHandler eventHandler)
        {
            textEdit.TextChanged += eventHandler;
        }

        public static bool Contains(this string text, string value, StringComparison comparisonType)
        {
            return text.IndexOf(value, comparisonType) >= 0;
        }
    }
}
