using DevExpress.XtraEditors.Drawing;
using DevExpress.Utils.Drawing;

namespace Siemens.Automation.PMC.Controls
{
	public class CustomIconTextEditPainter: TextEditPainter
	{
		public CustomIconTextEditPainter()
		{
		}

		/// <summary>
		/// Draws the content of a text editor including background, border and text.
		/// </summary>
		/// <param name="info">Area to draw</param>
		protected override void DrawContent(ControlGraphicsInfoArgs info)
		{
			// The icon is drawn after the base content so that it ends up on top of it.
			base.DrawContent (info);
		    DrawIcon(info);
		}		
		
		/// <summary>
		/// Draws the Custom Text Edit icon
		/// </summary>
		/// <param name="info">Area to draw</param>
		protected virtual void DrawIcon(ControlGraphicsInfoArgs info) 
		{			
			CustomIconTextEditViewInfo viewInfo = info.ViewInfo as CustomIconTextEditViewInfo;
			
			OnIconSelectionEventArgs args = new OnIconSelectionEventArgs(viewInfo.ImageList, viewInfo.ImageIndex);			
			// Handlers may change ImageIndex on args. What gets drawn comes from args after the
			// event, not from the view info.
			viewInfo.Item.RaiseOnIconSelection(args);
			
			// With no image list, or with index -1, the icon area is filled white instead, so it
			// is still painted.
			if (args.ImageList != null && args.ImageIndex != -1) 
			{
				info.Cache.Paint.DrawImage( info.Cache, args.ImageList, args.ImageIndex, viewInfo.IconRect, true);				                        
			} 
			else 
			{
				info.Graphics.FillRectangle( info.Cache.GetSolidBrush(System.Drawing.Color.White), viewInfo.IconRect);
			}
		}		
	} // end of CustomIconTextEditPainter class
}
