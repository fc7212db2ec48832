using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls;

// Token: 0x02000085 RID: 133
internal class MessageFilter : IMessageFilter
{
	// Token: 0x04000344 RID: 836
	private const int WM_RBUTTONUP = 517;

	// Token: 0x14000023 RID: 35
	// (add) Token: 0x060005C1 RID: 1473 RVA: 0x00056A60 File Offset: 0x00054C60
	// (remove) Token: 0x060005C2 RID: 1474 RVA: 0x00056A94 File Offset: 0x00054C94
	public event RMouseDownEventHandler RMouseDown;

	// Token: 0x060005C3 RID: 1475 RVA: 0x00056ACC File Offset: 0x00054CCC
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

	// Token: 0x02000086 RID: 134
	// (Invoke) Token: 0x060005C6 RID: 1478
	public delegate void RMouseDownEventHandler();
}
