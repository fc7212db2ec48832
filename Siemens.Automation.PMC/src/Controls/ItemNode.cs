using System.Diagnostics;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls;

[DebuggerDisplay("Name = {ParameterSetItem.Name} Content = {Content}")]
public class ItemNode
{
	private string m_Content;

	// (get) Token: 0x060005CB RID: 1483 RVA: 0x00056BB7 File Offset: 0x00054DB7
	// (set) Token: 0x060005CC RID: 1484 RVA: 0x00056BBF File Offset: 0x00054DBF
	public bool Valid { get; set; }

	// (get) Token: 0x060005CD RID: 1485 RVA: 0x00056BC8 File Offset: 0x00054DC8
	// (set) Token: 0x060005CE RID: 1486 RVA: 0x00056BD0 File Offset: 0x00054DD0
	public string Content
	{
		get
		{
			return m_Content;
		}
		set
		{
			// Setting the same value again does nothing, so it neither refreshes the grid nor
			// marks the node as valid.
			if (value != m_Content)
			{
				Valid = true;
				m_Content = value;
				if (ItemGrid != null)
				{
					// Repaints through ControlExtensions.Invoke, since Content may be set from a
					// thread other than the UI thread. The repaint is requested after m_Content
					// is updated, so it shows the new content.
					ControlExtensions.Invoke(ItemGrid, delegate
					{
						ItemGrid.Refresh();
					});
				}
			}
		}
	}

	// (set) Token: 0x060005CF RID: 1487 RVA: 0x00056C18 File Offset: 0x00054E18
	public string SilentContent
	{
		// Same as Content but without repainting the grid.
		set
		{
			if (value != m_Content)
			{
				Valid = true;
				m_Content = value;
			}
		}
	}

	// (set) Token: 0x060005D0 RID: 1488 RVA: 0x00056BD0 File Offset: 0x00054DD0
	public string InitContent
	{
		set
		{
			// Sets the value without comparing it to the current one and without touching Valid.
			m_Content = value;
		}
	}

	// (get) Token: 0x060005D1 RID: 1489 RVA: 0x00056C31 File Offset: 0x00054E31
	// (set) Token: 0x060005D2 RID: 1490 RVA: 0x00056C39 File Offset: 0x00054E39
	public IParameterSetItem ParameterSetItem { get; set; }

	// (get) Token: 0x060005D3 RID: 1491 RVA: 0x00056C42 File Offset: 0x00054E42
	// (set) Token: 0x060005D4 RID: 1492 RVA: 0x00056C4A File Offset: 0x00054E4A
	public ItemGrid ItemGrid { get; set; }

	// (get) Token: 0x060005D5 RID: 1493 RVA: 0x00056C53 File Offset: 0x00054E53
	// (set) Token: 0x060005D6 RID: 1494 RVA: 0x00056C5B File Offset: 0x00054E5B
	public bool NotSupported { get; set; }

	public ItemNode()
	{
		Valid = true;
		// Content starts as empty, not null.
		InitContent = string.Empty;
	}
}
