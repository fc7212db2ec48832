using System.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Layout of the CustomIconTextEdit: a 16x16 icon at the left, vertically centred.
    /// </summary>
    public class CustomIconTextEditViewInfo : TextEditViewInfo
    {
        private const int c_IconSize = 16;

        public CustomIconTextEditViewInfo(RepositoryItem item)
            : base(item)
        {
        }

        public new RepositoryItemCustomIconTextEdit Item
        {
            get { return base.Item as RepositoryItemCustomIconTextEdit; }
        }

        public object ImageList
        {
            get { return Item.ImageList; }
        }

        public int ImageIndex
        {
            get { return Item.ImageIndex; }
        }

        public Rectangle IconRect
        {
            get { return new Rectangle(Bounds.Left + 2, Bounds.Top + (Bounds.Height - c_IconSize) / 2, c_IconSize, c_IconSize); }
        }

        public bool IsIconClick(Point point)
        {
            return IconRect.Contains(point);
        }
    }
}
