using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls;

internal class MessageFilter : IMessageFilter
{
	private const int WM_RBUTTONUP = 517;

	// (add) Token: 0x060005C1 RID: 1473 RVA: 0x00056A60 File Offset: 0x00054C60
	// (remove) Token: 0x060005C2 RID: 1474 RVA: 0x00056A94 File Offset: 0x00054C94
	public event RMouseDownEventHandler RMouseDown;

	public bool PreFilterMessage(ref Message m)
	{
		// Fires on right-button release, despite the event's name.
		if (m.Msg == WM_RBUTTONUP && this.RMouseDown != null)
		{
			this.RMouseDown();
		}
		// Returning false never consumes the message, so normal processing continues.
		return false;
	}

	// (Invoke) Token: 0x060005C6 RID: 1478
	public delegate void RMouseDownEventHandler();
}
