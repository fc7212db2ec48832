/*
 * Overlays a form with a translucent panel while a long operation runs. StartWaitAnimation
 * captures the form's client area, keeps a grayscale copy as the background mask, shows the panel
 * and sets IsWaiting. The panel's paint handler draws that mask under a translucent tint. While
 * IsWaiting is set, the size limits pin the form to its current size and WndProc drops some
 * messages. StopWaitAnimation hides the panel and frees the mask.
 */
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
	public class BaseWaitForm : XtraForm
	{
		/// <summary>
		/// Cover panel for the whole client area, hidden until StartWaitAnimation; its style flags
		/// let it paint itself double-buffered with a background that can be transparent.
		/// </summary>
		private sealed class MarqueePanel : Control
		{
			public MarqueePanel()
			{
				base.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
				base.Visible = false;
				base.IsAccessible = true;
				base.TabIndex = 99;
			}
		}

		private readonly BaseWaitForm.MarqueePanel m_MarqueePanel = new BaseWaitForm.MarqueePanel();

		/// <summary>
		/// Alpha 175 of 255 lets whatever is beneath show through the tint.
		/// </summary>
		private readonly SolidBrush m_FillBrushForm = new SolidBrush(Color.FromArgb(175, 219, 226, 233));

		private DevExpress.XtraSplashScreen.SplashScreenManager m_SplashScreenManager;

		private Bitmap m_BackgroundMask;

		[DllImport("user32.dll", EntryPoint = "GetDC")]
		private static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("gdi32.dll", EntryPoint = "BitBlt")]
		private static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

		[DllImport("user32.dll", EntryPoint = "ReleaseDC")]
		private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		private bool IsWaiting
		{
			get;
			set;
		}

		protected BaseWaitForm()
		{
			this.InitializeComponent();
			base.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
			this.IsWaiting = false;
		}

		/// <summary>
		/// With a captured mask the grayscale snapshot is drawn first and tinted over; without one,
		/// because the form had no handle at start, only the tint is painted.
		/// </summary>
		private void OnPaintMarqueePanel(object sender, PaintEventArgs e)
		{
			if (this.m_BackgroundMask != null)
			{
				e.Graphics.DrawImageUnscaled(this.m_BackgroundMask, 0, 0, this.m_BackgroundMask.Width, this.m_BackgroundMask.Height);
				e.Graphics.FillRectangle(this.m_FillBrushForm, 0, 0, this.m_MarqueePanel.Width, this.m_MarqueePanel.Height);
				return;
			}
			e.Graphics.FillRectangle(this.m_FillBrushForm, 0, 0, this.m_MarqueePanel.Width, this.m_MarqueePanel.Height);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (base.DesignMode)
			{
				return;
			}
			// The panel is docked to fill and brought to the front so it covers every other child;
			// the paint handler is attached here, once per load.
			base.SuspendLayout();
			this.m_MarqueePanel.Dock = DockStyle.Fill;
			base.Controls.Add(this.m_MarqueePanel);
			this.m_MarqueePanel.BringToFront();
			base.ResumeLayout(false);
			this.m_MarqueePanel.Paint += new PaintEventHandler(this.OnPaintMarqueePanel);
			base.StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>
		/// Builds a new bitmap by drawing the original through a colour matrix that sets each of R,
		/// G and B to 0.3R+0.59G+0.11B and keeps alpha. For example, a pure red pixel (255,0,0)
		/// becomes about (76,76,76). The caller owns both bitmaps.
		/// </summary>
		public static Bitmap Grayscale(Bitmap original)
		{
			Bitmap bitmap = new Bitmap(original.Width, original.Height);
			Graphics graphics = Graphics.FromImage(bitmap);
			ColorMatrix newColorMatrix = new ColorMatrix(new float[][]
			{
				new float[]
				{
					0.3f,
					0.3f,
					0.3f,
					0f,
					0f
				},
				new float[]
				{
					0.59f,
					0.59f,
					0.59f,
					0f,
					0f
				},
				new float[]
				{
					0.11f,
					0.11f,
					0.11f,
					0f,
					0f
				},
				new float[]
				{
					0f,
					0f,
					0f,
					1f,
					0f
				},
				new float[]
				{
					0f,
					0f,
					0f,
					0f,
					1f
				}
			});
			ImageAttributes imageAttributes = new ImageAttributes();
			imageAttributes.SetColorMatrix(newColorMatrix);
			graphics.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height), 0, 0, original.Width, original.Height, GraphicsUnit.Pixel, imageAttributes);
			imageAttributes.Dispose();
			graphics.Dispose();
			return bitmap;
		}

		protected void StartWaitAnimation()
		{
			if (base.DesignMode)
			{
				return;
			}
			// Repeated calls while already waiting do nothing, so the mask is captured once per
			// wait.
			if (!this.IsWaiting)
			{
				if (base.IsHandleCreated)
				{
					IntPtr dC = BaseWaitForm.GetDC(base.Handle);
					Bitmap bitmap = new Bitmap(base.ClientRectangle.Width, base.ClientRectangle.Height);
					Bitmap snapshot = bitmap;
					using (Graphics graphics = Graphics.FromImage(bitmap))
					{
						IntPtr hdc = graphics.GetHdc();
						// Copies the form's current on-screen pixels into the snapshot; the window
						// DC is released right after.
						BaseWaitForm.BitBlt(hdc, 0, 0, bitmap.Width, bitmap.Height, dC, 0, 0, 13369376);
						BaseWaitForm.ReleaseDC(base.Handle, dC);
						graphics.ReleaseHdc(hdc);
						// From here bitmap refers to the grayscale copy, which becomes the mask,
						// while the snapshot is disposed after the using block.
						bitmap = BaseWaitForm.Grayscale(bitmap);
						graphics.FillRectangle(this.m_FillBrushForm, 0, 0, bitmap.Width, bitmap.Height);
					}
					snapshot.Dispose();
					this.m_BackgroundMask = bitmap;
				}
				this.m_MarqueePanel.Visible = true;
				// Giving the panel focus takes it away from the form's other controls.
				this.m_MarqueePanel.Select();
				this.IsWaiting = true;
			}
		}

		protected void StopWaitAnimation()
		{
			// Only a started wait is undone; the mask is disposed and cleared so the next start
			// captures a fresh one.
			if (this.IsWaiting)
			{
				this.m_MarqueePanel.Visible = false;
				if (this.m_BackgroundMask != null)
				{
					this.m_BackgroundMask.Dispose();
					this.m_BackgroundMask = null;
				}
				this.IsWaiting = false;
			}
		}

		/// <summary>
		/// While waiting, both size limits report the current size, so the form cannot be resized.
		/// </summary>
		public override Size MaximumSize
		{
			get
			{
				if (!this.IsWaiting)
				{
					return base.MaximumSize;
				}
				return base.Size;
			}
			set
			{
				base.MaximumSize = value;
			}
		}

		public override Size MinimumSize
		{
			get
			{
				if (!this.IsWaiting)
				{
					return base.MinimumSize;
				}
				return base.Size;
			}
			set
			{
				base.MinimumSize = value;
			}
		}

		/// <summary>
		/// While waiting, some system commands and mouse messages are dropped before reaching the
		/// base form; all other messages pass through.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (this.IsWaiting)
			{
				if (m.Msg == 274)
				{
					int sysCommand = m.WParam.ToInt32();
					if (sysCommand == 61728 || sysCommand == 61488 || sysCommand == 61472)
					{
						return;
					}
				}
				else
				{
					if (m.Msg == 513 || m.Msg == 514 || m.Msg == 515)
					{
						return;
					}
					if (m.Msg == 163)
					{
						return;
					}
				}
			}
			base.WndProc(ref m);
		}

		private void InitializeComponent()
		{
			this.m_SplashScreenManager = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(WaitForm1), true, true);
			base.SuspendLayout();
			base.ClientSize = new Size(284, 265);
			this.Name = "BaseWaitForm";
			base.ResumeLayout(false);
		}
	}
}
