using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Settings of the CustomIconTextEdit: the icon (image list and index) drawn before the text,
    /// the icon click and the icon selection that lets handlers choose the icon per paint.
    /// </summary>
    public class RepositoryItemCustomIconTextEdit : RepositoryItemTextEdit
    {
        static RepositoryItemCustomIconTextEdit()
        {
            RegisterCustomIconTextEdit();
        }

        public static void RegisterCustomIconTextEdit()
        {
            if (EditorRegistrationInfo.Default.Editors.Exists(x => x.Name == "CustomIconTextEdit"))
            {
                return;
            }
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("CustomIconTextEdit", typeof(CustomIconTextEdit), typeof(RepositoryItemCustomIconTextEdit), typeof(CustomIconTextEditViewInfo), new CustomIconTextEditPainter(), true));
        }

        public override string EditorTypeName
        {
            get { return "CustomIconTextEdit"; }
        }

        public object ImageList { get; set; }

        public int ImageIndex { get; set; } = -1;

        public event IconClickEventHandler IconClick;

        public event EventHandler<OnIconSelectionEventArgs> OnIconSelection;

        public void RaiseIconClick(MouseEventArgs e)
        {
            IconClick?.Invoke(this, e);
        }

        public void RaiseOnIconSelection(OnIconSelectionEventArgs e)
        {
            OnIconSelection?.Invoke(this, e);
        }
    }
}
