/*
 * Docking panel that shows one user control at a time inside its inner container.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.UI.Dock;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
	internal class UIPanelEx : UIPanel
	{
		private System.ComponentModel.IContainer components;

		public UIPanelEx()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		protected override void Dispose(bool disposing) 
		{
			if(disposing && (components != null)) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Clearing the container first leaves Pad as its only control; scrolling is enabled for
		/// content larger than the panel.
		/// </summary>
		public void AddView(UserControl Pad)
		{
			UIPanelInnerContainer tmpInner = this.InnerContainer;
			tmpInner.Controls.Clear();
			tmpInner.AutoScroll = true;
			tmpInner.Controls.Add(Pad);		
		}

		public void ClearView()
		{
			this.InnerContainer.Controls.Clear();
		}
	}
}
