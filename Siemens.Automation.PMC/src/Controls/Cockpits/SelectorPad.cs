/*
 * Describes one square selection handle with the cursors to show on hover and while dragging.
 * Setting Hotspot keeps Frame centred on it, and Frame is its hit and drawing area.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
	public class SelectorPad
	{
		private Cursor m_CursorHover;
		private Cursor m_CursorInAction;
		private SelectorPadTypes m_SelectorPadType;
		private Point m_Hotspot;
		private Rectangle m_Frame;
		public static int PadRadius { get; } = 3;

		public Cursor CursorHover
		{
			get{return m_CursorHover;}
			set{m_CursorHover = value;}
		}

		public Cursor CursorInAction
		{
			get{return m_CursorInAction;}
			set{m_CursorInAction = value;}
		}

		public SelectorPadTypes SelectorPadType
		{
			get { return m_SelectorPadType; }
			set { m_SelectorPadType = value; }
		}

		public Point Hotspot
		{
			get { return m_Hotspot; }
			set 
			{ 
				m_Hotspot = value;
				// The square's side is 2 * PadRadius + 1 (7 for radius 3), so the hotspot is its
				// centre pixel; hotspot (10, 20) gives a frame at (7, 17) sized 7 x 7. Frame
				// changes only here, so it stays empty at (0, 0) until Hotspot is set.
				m_Frame = new Rectangle(m_Hotspot.X - PadRadius, m_Hotspot.Y - PadRadius, 2 * PadRadius + 1, 2 * PadRadius + 1);
			}		
		}

		public Rectangle Frame
		{
			get { return m_Frame; }
		}
		
		public SelectorPad(SelectorPadTypes selectorPadType, Cursor cursorHover, Cursor cursorInAction)
		{
			m_SelectorPadType = selectorPadType;
			m_CursorHover = cursorHover;
			m_CursorInAction = cursorInAction;
		}
	}
}
