/*
 * A DevExpress text editor that turns mouse presses on its icon area into an icon-click event
 * raised through its repository item, then lets the normal text-editor mouse handling run.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Siemens.Automation.PMC.Controls
{
	public class CustomIconTextEdit : DevExpress.XtraEditors.TextEdit
	{
		static CustomIconTextEdit()
		{
			RepositoryItemCustomIconTextEdit.RegisterCustomIconTextEdit();
		}
		
		public CustomIconTextEdit()
		{
			
		}
		
		public override string EditorTypeName
		{
			get { return "CustomIconTextEdit"; }
		}
		
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public new RepositoryItemCustomIconTextEdit Properties
		{
			get { return base.Properties as RepositoryItemCustomIconTextEdit; }
		}
		
		protected override void OnMouseDown( System.Windows.Forms.MouseEventArgs e)
		{
			CustomIconTextEditViewInfo viewInfo = ViewInfo as CustomIconTextEditViewInfo;
			if(viewInfo.IsIconClick(e.Location)){
				// Coordinates are made relative to the icon's top-left corner, so a press at (25,
				// 8) with IconRect at (20, 3) is reported as (5, 5).
				int x = e.X - viewInfo.IconRect.Left;
				int y = e.Y - viewInfo.IconRect.Top;
				MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta);
				Properties.RaiseIconClick(args);
			}

			base.OnMouseDown(e);
		}		
		
		public event IconClickEventHandler IconClick
		{
			add{
				Properties.IconClick += value;
			}
			remove{
				Properties.IconClick -= value;				
			}
		}
	}
}
