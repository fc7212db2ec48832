using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using log4net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls;

// Token: 0x02000076 RID: 118
public partial class ItemGrid : UserControl, IPaintable
{
	// Token: 0x02000077 RID: 119
	private partial class ItemGridAccessibleObject : UserControl.ControlAccessibleObject
	{
		// Token: 0x06000552 RID: 1362 RVA: 0x00055730 File Offset: 0x00053930
		internal static Rectangle GetColumnBounds(ItemGrid itemGrid, int lineIndex, int column)
		{
			// Width runs from this splitter to the next one; the last column has no next splitter,
			// so it extends to the right edge of the grid.
			int width = ((column + 1 <= itemGrid.m_SplitterPositions.Count - 1) ? (itemGrid.m_SplitterPositions[column + 1] - itemGrid.m_SplitterPositions[column]) : (itemGrid.Width - itemGrid.m_SplitterPositions[column]));
			// When the vertical scroll bar shows, 18 pixels are taken off so the column does not
			// overlap it. With splitters at 0, 200 and 450 on a 600-wide grid, column 2 is 150
			// wide, or 132 with the scroll bar.
			width = (itemGrid.vScrollBar.Visible ? (width - 18) : width);
			// The +1 and -1 leave out the one-pixel grid lines. Row n starts at n *
			// m_GridItemHeight + 1 in client coordinates, and the result is converted to screen
			// coordinates for accessibility clients.
			return itemGrid.RectangleToScreen(new Rectangle(itemGrid.m_SplitterPositions[column] + 1, lineIndex * itemGrid.m_GridItemHeight + 1, width, itemGrid.m_GridItemHeight - 1));
		}
	}

	// Token: 0x02000078 RID: 120
	public class ItemGridCommandAccessibleObject : AccessibleObject
	{
		// Token: 0x0400030C RID: 780
		private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		// Token: 0x04000310 RID: 784
		internal static readonly string DumpFileName = Path.Combine(Path.GetTempPath(), string.Format("Dump_ItemGrid_{0}.xml", Process.GetCurrentProcess().Id));

		// Token: 0x04000311 RID: 785
		internal static readonly string InputFileName = Path.Combine(Path.GetTempPath(), string.Format("Input_ItemGrid_{0}.xml", Process.GetCurrentProcess().Id));

		// Token: 0x04000313 RID: 787
		private readonly ItemGrid m_ItemGrid;

		// Token: 0x1700011F RID: 287
		// (get) Token: 0x0600055D RID: 1373 RVA: 0x00055979 File Offset: 0x00053B79
		// (set) Token: 0x0600055E RID: 1374 RVA: 0x00002E59 File Offset: 0x00001059
		public override string Name
		{
			get
			{
				return "AccItemGridCommand";
			}
			set
			{
			}
		}

		// Token: 0x17000120 RID: 288
		// (get) Token: 0x0600055F RID: 1375 RVA: 0x0005597B File Offset: 0x00053B7B
		public override string DefaultAction
		{
			get
			{
				// The action label follows whether an input file is present, so clients can see
				// which branch DoDefaultAction will take.
				return (!IsReadDump) ? "Dump" : "Read Dump";
			}
		}

		// Token: 0x17000121 RID: 289
		// (get) Token: 0x06000560 RID: 1376 RVA: 0x0005599C File Offset: 0x00053B9C
		private static bool IsReadDump
		{
			get
			{
				// An input file for this process id switches the command from writing a dump to
				// reading values back.
				return File.Exists(InputFileName);
			}
		}

		// Token: 0x06000561 RID: 1377 RVA: 0x0005597F File Offset: 0x00053B7F
		public ItemGridCommandAccessibleObject()
		{
		}

		// Token: 0x06000562 RID: 1378 RVA: 0x0005598B File Offset: 0x00053B8B
		public ItemGridCommandAccessibleObject(ItemGrid itemGrid)
		{
			m_ItemGrid = itemGrid;
		}

		// Token: 0x06000563 RID: 1379 RVA: 0x00055B84 File Offset: 0x00053D84
		public override void DoDefaultAction()
		{
			// Both branches work on the potentially visible lines rather than only the ones
			// currently on screen.
			IEnumerable<ItemNodeLine> enumerable = GetPotentialVisibleLines();
			if (IsReadDump)
			{
				// Items are matched to lines by their Text attribute. An item with no matching
				// line is ignored, and duplicate texts match each line that shares the text. A
				// missing Text or Value attribute throws.
				var enumerable2 = from node in XDocument.Load(InputFileName).Descendants("Item")
					join line in enumerable on node.Attribute("Text").Value equals line.Text
					select new { Line = line, Value = node.Attribute("Value").Value };
				foreach (var item in enumerable2)
				{
					// Only the first node of a line is written back, even though the dump joins
					// the values of every node.
					item.Line[0].Content = item.Value;
				}
				// The input file is removed after it is applied, so the next default action writes
				// a dump again.
				ItemGridCommandAccessibleObject.DeleteFile(InputFileName);
			}
			else
			{
				// Any earlier dump is removed first, with the same retries used for the input
				// file.
				if (File.Exists(DumpFileName))
				{
					ItemGridCommandAccessibleObject.DeleteFile(DumpFileName);
				}
				XDocument xDocument = new XDocument(new XElement("Items", from x in enumerable
					select new XElement("Item", new XAttribute("Name", x.Name), new XAttribute("Text", x.Text), new XAttribute("Path", GetPath(x)), new XAttribute("Value", GetContent(x)))));
				xDocument.Save(DumpFileName);
			}
		}

		// Token: 0x06000564 RID: 1380 RVA: 0x00055D24 File Offset: 0x00053F24
		private static void DeleteFile(string fileName)
		{
			// Makes up to 10 attempts 500 ms apart, about 5 seconds in total, while another
			// process still holds the file. If every attempt fails, the method returns without
			// throwing.
			for (int i = 0; i < 10; i++)
			{
				try
				{
					if (s_Logger.IsDebugEnabled)
					{
						// This message is logged before every attempt, including the first one and
						// the one that succeeds.
						s_Logger.DebugFormat("File cannot be deleted {0}. time: {1}", fileName, i + 1);
					}
					File.Delete(fileName);
					break;
				}
				catch (UnauthorizedAccessException)
				{
					// Only UnauthorizedAccessException triggers a retry; any other exception from
					// File.Delete propagates.
					Thread.Sleep(500);
				}
			}
		}

		// Token: 0x06000565 RID: 1381 RVA: 0x00055D88 File Offset: 0x00053F88
		private string GetContent(ItemNodeLine line)
		{
			// Joins the macro-expanded content of the nodes until the line indexer returns null.
			// Three nodes "a", "b" and "c" give "a\b\c".
			string text = "";
			int num = 0;
			ItemNode node = line[num];
			while (node != null)
			{
				text += Macro.Expand(line[num].Content);
				node = line[++num];
				if (node != null)
				{
					text += "\\";
				}
			}
			return text;
		}

		// Token: 0x06000566 RID: 1382 RVA: 0x00055DF0 File Offset: 0x00053FF0
		private string GetPath(ItemNodeLine line)
		{
			// Walks up the parent chain and prepends each text, giving a path such as
			// "Root\Group\Param".
			string text = line[0].ParameterSetItem.Text;
			IParameterSetItem parameterSetItem = line[0].ParameterSetItem;
			while ((parameterSetItem = parameterSetItem.Parent) != null)
			{
				text = text.Insert(0, parameterSetItem.Text + "\\");
			}
			return text;
		}

		// Token: 0x06000567 RID: 1383 RVA: 0x00055E47 File Offset: 0x00054047
		protected virtual IEnumerable<ItemNodeLine> GetPotentialVisibleLines()
		{
			return m_ItemGrid.ItemNodeContainer.GetPotentialVisibleLines();
		}
	}

	// Token: 0x02000079 RID: 121
	private class ItemGridHeaderAccessibleObject : UserControl.ControlAccessibleObject
	{
		// Token: 0x0400031B RID: 795
		private readonly ItemGrid m_ItemGrid;

		// Token: 0x17000124 RID: 292
		// (get) Token: 0x0600056B RID: 1387 RVA: 0x00055E77 File Offset: 0x00054077
		public override Rectangle Bounds
		{
			get
			{
				if (!m_ItemGrid.ShowHeader)
				{
					return default(Rectangle);
				}
				return ItemGridAccessibleObject.GetLineBounds(m_ItemGrid, 0);
			}
		}

		// Token: 0x17000125 RID: 293
		// (get) Token: 0x0600056C RID: 1388 RVA: 0x00002E59 File Offset: 0x00001059
		// (set) Token: 0x0600056D RID: 1389 RVA: 0x00002E59 File Offset: 0x00001059
		public override string Name
		{
			get
			{
				return "AccHeader";
			}
			set
			{
			}
		}

		// Token: 0x17000126 RID: 294
		// (get) Token: 0x0600056E RID: 1390 RVA: 0x00055E95 File Offset: 0x00054095
		public override AccessibleRole Role
		{
			get
			{
				return AccessibleRole.RowHeader;
			}
		}

		// Token: 0x17000127 RID: 295
		// (get) Token: 0x0600056F RID: 1391 RVA: 0x00055E98 File Offset: 0x00054098
		public override AccessibleStates State
		{
			get
			{
				AccessibleStates accessibleStates = AccessibleStates.ReadOnly;
				if (!m_ItemGrid.ShowHeader)
				{
					accessibleStates |= AccessibleStates.Invisible;
				}
				return accessibleStates;
			}
		}

		// Token: 0x06000570 RID: 1392 RVA: 0x00055EC0 File Offset: 0x000540C0
		public ItemGridHeaderAccessibleObject(ItemGrid owner)
			: base(owner)
		{
			m_ItemGrid = owner;
		}

		// Token: 0x06000571 RID: 1393 RVA: 0x00055ECF File Offset: 0x000540CF
		public override int GetChildCount()
		{
			if (!m_ItemGrid.ShowHeader)
			{
				return 0;
			}
			// Each device column contributes two children: an even index is the column header, and
			// the odd index after it is that column's close button.
			return m_ItemGrid.m_ItemNodeContainer.ColumnNumber * 2;
		}

		// Token: 0x06000572 RID: 1394 RVA: 0x00055EF0 File Offset: 0x000540F0
		public override AccessibleObject GetChild(int index)
		{
			int columnIndex = index / 2;
			// An even index selects the column header.
			if (index % 2.0 == 0.0)
			{
				return new ChildAccessibleObject().SetName(m_ItemGrid.m_ItemNodeContainer.GetDeviceName(columnIndex)).SetBounds(ItemGridAccessibleObject.GetColumnBounds(m_ItemGrid, 0, columnIndex));
			}
			// The close button uses a 1-based column number, while columnIndex is 0-based.
			Rectangle rectangle = m_ItemGrid.GetCloseButtonBounds(columnIndex + 1);
			// An empty rectangle is passed through as is and is not converted to screen
			// coordinates.
			if (rectangle != Rectangle.Empty)
			{
				rectangle = m_ItemGrid.RectangleToScreen(rectangle);
			}
			if (columnIndex == 0)
			{
				// The first column is reported as invisible and gets no close action.
				return new ChildAccessibleObject().AddState(AccessibleStates.Invisible).SetName("AccClose" + columnIndex).SetBounds(rectangle);
			}
			return new ChildAccessibleObject().SetName("AccClose" + columnIndex).SetBounds(rectangle).SetDefaultAction("Close", delegate
			{
				m_ItemGrid.CloseColumn(columnIndex + 1);
			});
		}
	}

	// Token: 0x0200007A RID: 122
	private class ItemGridItemsAccessibleObject : UserControl.ControlAccessibleObject
	{
		// Token: 0x0400031E RID: 798
		private readonly ItemGrid m_ItemGrid;

		// Token: 0x1700012B RID: 299
		// (get) Token: 0x06000576 RID: 1398 RVA: 0x00002E59 File Offset: 0x00001059
		// (set) Token: 0x06000577 RID: 1399 RVA: 0x00002E59 File Offset: 0x00001059
		public override string Name
		{
			get
			{
				return "AccItems";
			}
			set
			{
			}
		}

		// Token: 0x1700012C RID: 300
		// (get) Token: 0x06000578 RID: 1400 RVA: 0x00055FF6 File Offset: 0x000541F6
		public override AccessibleRole Role
		{
			get
			{
				return AccessibleRole.Table;
			}
		}

		// Token: 0x06000579 RID: 1401 RVA: 0x00055FF9 File Offset: 0x000541F9
		public ItemGridItemsAccessibleObject(ItemGrid itemGrid)
			: base(itemGrid)
		{
			m_ItemGrid = itemGrid;
		}

		// Token: 0x0600057A RID: 1402 RVA: 0x00043881 File Offset: 0x00041A81
		public override int GetChildCount()
		{
			return m_ItemGrid.m_ItemNodeContainer.GetPotentialVisibleLineCount();
		}

		// Token: 0x0600057B RID: 1403 RVA: 0x0005600F File Offset: 0x0005420F
		public override AccessibleObject GetChild(int index)
		{
			return new ItemGridLineAccessibleObject(m_ItemGrid, index);
		}
	}

	// Token: 0x0200007B RID: 123
	private class ItemGridLineAccessibleObject : AccessibleObject
	{
		// Token: 0x04000320 RID: 800
		private readonly ItemGrid m_ItemGrid;

		// Token: 0x04000321 RID: 801
		private readonly ItemNodeLine m_GridLine;

		// Token: 0x04000322 RID: 802
		private readonly int m_LineIndex;

		// Token: 0x04000323 RID: 803
		private string m_AccessibleName;

		// Token: 0x1700012E RID: 302
		// (get) Token: 0x0600057E RID: 1406 RVA: 0x00056024 File Offset: 0x00054224
		public override Rectangle Bounds
		{
			get
			{
				// Skips the header row when it is shown.
				int lineIndex = (m_ItemGrid.ShowHeader ? (m_LineIndex + 1) : m_LineIndex);
				return ItemGridAccessibleObject.GetLineBounds(m_ItemGrid, lineIndex);
			}
		}

		// Token: 0x1700012F RID: 303
		// (get) Token: 0x0600057F RID: 1407 RVA: 0x0005604C File Offset: 0x0005424C
		public override string DefaultAction
		{
			get
			{
				if ((State & AccessibleStates.Collapsed) == AccessibleStates.Collapsed)
				{
					return "Expand";
				}
				if ((State & AccessibleStates.Expanded) == AccessibleStates.Expanded)
				{
					return "Collapse";
				}
				return null;
			}
		}

		// Token: 0x17000130 RID: 304
		// (get) Token: 0x06000580 RID: 1408 RVA: 0x000560D6 File Offset: 0x000542D6
		public override string Description
		{
			get
			{
				return m_GridLine.Text;
			}
		}

		// Token: 0x17000131 RID: 305
		// (get) Token: 0x06000581 RID: 1409 RVA: 0x000560E3 File Offset: 0x000542E3
		// (set) Token: 0x06000582 RID: 1410 RVA: 0x000060D9 File Offset: 0x000042D9
		public override string Name
		{
			get
			{
				if (string.IsNullOrEmpty(m_AccessibleName))
				{
					// Falls back to the line text when no mnemonic or name was set.
					return Description;
				}
				return m_AccessibleName;
			}
			set
			{
				m_AccessibleName = value;
			}
		}

		// Token: 0x17000132 RID: 306
		// (get) Token: 0x06000583 RID: 1411 RVA: 0x000016E0 File Offset: 0x0000F8E0
		public override AccessibleRole Role
		{
			get
			{
				return AccessibleRole.Row;
			}
		}

		// Token: 0x17000133 RID: 307
		// (get) Token: 0x06000584 RID: 1412 RVA: 0x000560F0 File Offset: 0x000542F0
		public override AccessibleStates State
		{
			get
			{
				AccessibleStates accessibleStates = AccessibleStates.ReadOnly | AccessibleStates.Focusable | AccessibleStates.Selectable;
				if (m_GridLine == m_ItemGrid.SelectedLine)
				{
					accessibleStates |= AccessibleStates.Selected;
				}
				if (IsGroup)
				{
					accessibleStates |= ((!m_GridLine.Expanded) ? AccessibleStates.Collapsed : AccessibleStates.Expanded);
				}
				if (!m_GridLine.Visible)
				{
					accessibleStates |= AccessibleStates.Invisible;
				}
				return accessibleStates;
			}
		}

		// Token: 0x17000134 RID: 308
		// (get) Token: 0x06000585 RID: 1413 RVA: 0x00056237 File Offset: 0x00054437
		internal ItemNodeLine GridLine
		{
			get
			{
				return m_GridLine;
			}
		}

		// Token: 0x17000135 RID: 309
		// (get) Token: 0x06000586 RID: 1414 RVA: 0x0005623F File Offset: 0x0005443F
		internal bool IsGroup
		{
			get
			{
				return m_GridLine.Children.Count > 0;
			}
		}

		// Token: 0x17000136 RID: 310
		// (get) Token: 0x06000587 RID: 1415 RVA: 0x0005624F File Offset: 0x0005444F
		internal int LineIndex
		{
			get
			{
				return m_LineIndex;
			}
		}

		// Token: 0x06000588 RID: 1416 RVA: 0x00056258 File Offset: 0x00054458
		public ItemGridLineAccessibleObject(ItemGrid owner, int lineIndex)
		{
			m_ItemGrid = owner;
			m_LineIndex = lineIndex;
			// The line is resolved once, when the object is created. If the visible lines change
			// later, the object still refers to the line it was built for.
			m_GridLine = m_ItemGrid.m_ItemNodeContainer.GetPotentialVisibleLines()[lineIndex];
			IParameterSetItem parameterSetItem = m_GridLine[0].ParameterSetItem;
			// A non-empty mnemonic on the first node's parameter item takes precedence over the
			// line name.
			if (parameterSetItem != null && parameterSetItem.Mnemonic.IsNotNullOrEmpty())
			{
				m_AccessibleName = parameterSetItem.Mnemonic;
			}
			else
			{
				m_AccessibleName = m_GridLine.Name;
			}
		}

		// Token: 0x06000589 RID: 1417 RVA: 0x000562C7 File Offset: 0x000544C7
		public override void DoDefaultAction()
		{
			if (DefaultAction == "Expand" || DefaultAction == "Collapse")
			{
				m_ItemGrid.ExpandNoExpandAll(m_GridLine);
			}
		}

		// Token: 0x0600058A RID: 1418 RVA: 0x000562F4 File Offset: 0x000544F4
		public override int GetChildCount()
		{
			int num = 0;
			// A group line exposes only its expander; any other line exposes one cell per device
			// column.
			if (IsGroup)
			{
				num++;
			}
			else
			{
				num += m_ItemGrid.m_ItemNodeContainer.ColumnNumber;
			}
			return num;
		}

		// Token: 0x0600058B RID: 1419 RVA: 0x00056329 File Offset: 0x00054529
		public override AccessibleObject GetChild(int index)
		{
			// For a group line, every index other than 0 still produces a cell.
			if (IsGroup && index == 0)
			{
				return new ItemGridExpanderAccessibleObject(m_GridLine);
			}
			return new ItemGridCellAccessibleObject(this, index);
		}

		// Token: 0x0600058C RID: 1420 RVA: 0x00056347 File Offset: 0x00054547
		public override void Select(AccessibleSelection flags)
		{
			m_ItemGrid.SelectedLine = m_GridLine;
		}
	}

	// Token: 0x0200007C RID: 124
	private class ItemGridExpanderAccessibleObject : AccessibleObject
	{
		// Token: 0x04000329 RID: 809
		private readonly ItemNodeLine m_GridLine;

		// Token: 0x1700013A RID: 314
		// (get) Token: 0x0600058F RID: 1423 RVA: 0x0005636C File Offset: 0x0005456C
		public override Rectangle Bounds
		{
			get
			{
				ItemGrid itemGrid = m_GridLine.ItemGrid;
				Point point = itemGrid.PointToScreen(Point.Empty);
				// Index is corrected for the header row and then for the scroll position.
				int index = m_GridLine.Index;
				int num = (itemGrid.ShowHeader ? (index + 1) : index);
				num -= itemGrid.m_FirstVisibleItem;
				// Centres a 9×9 box within the indent width and the row height. With an indent of
				// 19 and a row height of 21, the box is offset by 5 horizontally and 6 + 1
				// vertically.
				return new Rectangle(point.X + (itemGrid.m_IndentWidth - 9) / 2, point.Y + num * itemGrid.m_GridItemHeight + (itemGrid.m_GridItemHeight - 9) / 2 + 1, 9, 9);
			}
		}

		// Token: 0x1700013B RID: 315
		// (get) Token: 0x06000590 RID: 1424 RVA: 0x00056408 File Offset: 0x00054608
		public override string DefaultAction
		{
			get
			{
				if ((State & AccessibleStates.Collapsed) != 0)
				{
					return "Expand";
				}
				if ((State & AccessibleStates.Expanded) != 0)
				{
					return "Collapse";
				}
				return null;
			}
		}

		// Token: 0x1700013C RID: 316
		// (get) Token: 0x06000591 RID: 1425 RVA: 0x00002E59 File Offset: 0x00001059
		// (set) Token: 0x06000592 RID: 1426 RVA: 0x00002E59 File Offset: 0x00001059
		public override string Name
		{
			get
			{
				return "AccExpander";
			}
			set
			{
			}
		}

		// Token: 0x1700013D RID: 317
		// (get) Token: 0x06000593 RID: 1427 RVA: 0x0001DCB0 File Offset: 0x0001BEB0
		public override AccessibleRole Role
		{
			get
			{
				return AccessibleRole.PushButton;
			}
		}

		// Token: 0x1700013E RID: 318
		// (get) Token: 0x06000594 RID: 1428 RVA: 0x00056444 File Offset: 0x00054644
		public override AccessibleStates State
		{
			get
			{
				AccessibleStates accessibleStates = AccessibleStates.ReadOnly;
				if (IsGroup)
				{
					accessibleStates |= ((!m_GridLine.Expanded) ? AccessibleStates.Collapsed : AccessibleStates.Expanded);
				}
				return accessibleStates;
			}
		}

		// Token: 0x1700013F RID: 319
		// (get) Token: 0x06000595 RID: 1429 RVA: 0x0005623F File Offset: 0x0005443F
		private bool IsGroup
		{
			get
			{
				return m_GridLine.Children.Count > 0;
			}
		}

		// Token: 0x06000596 RID: 1430 RVA: 0x0005647C File Offset: 0x0005467C
		public ItemGridExpanderAccessibleObject(ItemNodeLine gridLine)
		{
			m_GridLine = gridLine;
		}

		// Token: 0x06000597 RID: 1431 RVA: 0x0005648B File Offset: 0x0005468B
		public override void DoDefaultAction()
		{
			m_GridLine.ItemGrid.ExpandNoExpand(m_GridLine, !m_GridLine.Expanded);
		}
	}

	// Token: 0x0200007D RID: 125
	private class ItemGridCheckboxAccessibleObject : AccessibleObject
	{
		// Token: 0x0400032B RID: 811
		private readonly ItemNodeLine m_GridLine;

		// Token: 0x0400032C RID: 812
		private readonly ItemGrid m_ItemGrid;

		// Token: 0x17000140 RID: 320
		// (get) Token: 0x06000598 RID: 1432 RVA: 0x0005649E File Offset: 0x0005469E
		public override Rectangle Bounds
		{
			get
			{
				// Returned as stored, without conversion to screen coordinates.
				return m_GridLine.Checkbox.Rectangle;
			}
		}

		// Token: 0x17000141 RID: 321
		// (get) Token: 0x06000599 RID: 1433 RVA: 0x000564AB File Offset: 0x000546AB
		public override string DefaultAction
		{
			get
			{
				if (!IsChecked)
				{
					return "Check";
				}
				return "Uncheck";
			}
		}

		// Token: 0x17000142 RID: 322
		// (get) Token: 0x0600059A RID: 1434 RVA: 0x00002E59 File Offset: 0x00001059
		// (set) Token: 0x0600059B RID: 1435 RVA: 0x00002E59 File Offset: 0x00001059
		public override string Name
		{
			get
			{
				return "AccCheckbox";
			}
			set
			{
			}
		}

		// Token: 0x17000143 RID: 323
		// (get) Token: 0x0600059C RID: 1436 RVA: 0x000564C1 File Offset: 0x000546C1
		public override AccessibleRole Role
		{
			get
			{
				return AccessibleRole.CheckButton;
			}
		}

		// Token: 0x17000144 RID: 324
		// (get) Token: 0x0600059D RID: 1437 RVA: 0x000564C4 File Offset: 0x000546C4
		public override AccessibleStates State
		{
			get
			{
				AccessibleStates accessibleStates = AccessibleStates.None;
				if (IsChecked)
				{
					accessibleStates |= AccessibleStates.Checked;
				}
				if (IsDisabled)
				{
					accessibleStates |= AccessibleStates.Unavailable;
				}
				return accessibleStates;
			}
		}

		// Token: 0x17000145 RID: 325
		// (get) Token: 0x0600059E RID: 1438 RVA: 0x000564F4 File Offset: 0x000546F4
		private bool IsDisabled
		{
			get
			{
				return m_ItemGrid.IsCheckBoxItemDisabled(m_GridLine);
			}
		}

		// Token: 0x17000146 RID: 326
		// (get) Token: 0x0600059F RID: 1439 RVA: 0x00056502 File Offset: 0x00054702
		private bool IsChecked
		{
			get
			{
				return m_GridLine.Checkbox.Checked;
			}
		}

		// Token: 0x060005A0 RID: 1440 RVA: 0x0005650F File Offset: 0x0005470F
		public ItemGridCheckboxAccessibleObject(ItemGrid itemGrid, ItemNodeLine gridLine)
		{
			m_GridLine = gridLine;
			m_ItemGrid = itemGrid;
		}

		// Token: 0x060005A1 RID: 1441 RVA: 0x0005651F File Offset: 0x0005471F
		public override void DoDefaultAction()
		{
			m_GridLine.ItemGrid.CheckCheckbox(m_GridLine);
		}
	}

	// Token: 0x0200007E RID: 126
	private class ItemGridCellAccessibleObject : AccessibleObject
	{
		// Token: 0x0400032D RID: 813
		private readonly ItemGridLineAccessibleObject m_GridLine;

		// Token: 0x0400032E RID: 814
		private readonly int m_Column;

		// Token: 0x0400032F RID: 815
		private readonly ItemGrid m_ItemGrid;

		// Token: 0x17000147 RID: 327
		// (get) Token: 0x060005A2 RID: 1442 RVA: 0x00056534 File Offset: 0x00054734
		public override Rectangle Bounds
		{
			get
			{
				// Relative to the first visible item, so cells that are scrolled off get negative
				// row offsets.
				int lineIndex = m_GridLine.LineIndex - m_ItemGrid.m_FirstVisibleItem;
				if (m_ItemGrid.ShowHeader)
				{
					lineIndex++;
				}
				return ItemGridAccessibleObject.GetColumnBounds(m_ItemGrid, lineIndex, m_Column);
			}
		}

		// Token: 0x17000148 RID: 328
		// (get) Token: 0x060005A3 RID: 1443 RVA: 0x00056572 File Offset: 0x00054772
		public override string Name
		{
			get
			{
				return "AccColumn" + m_Column;
			}
		}

		// Token: 0x17000149 RID: 329
		// (get) Token: 0x060005A4 RID: 1444 RVA: 0x00056590 File Offset: 0x00054790
		public override AccessibleRole Role
		{
			get
			{
				if (m_GridLine.GridLine[0].ParameterSetItem is IProperty property && !string.IsNullOrEmpty(property.DropDownListName))
				{
					return AccessibleRole.ComboBox;
				}
				return AccessibleRole.Column;
			}
		}

		// Token: 0x1700014A RID: 330
		// (get) Token: 0x060005A5 RID: 1445 RVA: 0x000565D4 File Offset: 0x000547D4
		public override AccessibleStates State
		{
			get
			{
				// Inherits the row state, but read-only is decided separately for each cell.
				AccessibleStates state = m_GridLine.State & ~AccessibleStates.ReadOnly;
				// A cell is read-only when it has no parameter item, when its line is a group, or
				// when its item reports read-only.
				if (m_GridLine.GridLine[m_Column].ParameterSetItem == null || m_GridLine.IsGroup || m_GridLine.GridLine[m_Column].ParameterSetItem.IsReadOnly())
				{
					state |= AccessibleStates.ReadOnly;
				}
				return state;
			}
		}

		// Token: 0x1700014B RID: 331
		// (get) Token: 0x060005A6 RID: 1446 RVA: 0x0005663F File Offset: 0x0005483F
		// (set) Token: 0x060005A7 RID: 1447 RVA: 0x00056664 File Offset: 0x00054864
		public override string Value
		{
			get
			{
				return m_GridLine.GridLine[m_Column].Content;
			}
			// Writes to read-only cells are ignored without any error.
			set
			{
				if ((State & AccessibleStates.ReadOnly) != AccessibleStates.ReadOnly)
				{
					IProperty property = (IProperty)m_GridLine.GridLine[m_Column].ParameterSetItem;
					// The value is parsed using this column's property format and scale, in the
					// current UI culture. A parse failure throws before the selection changes.
					object value2 = property.Value.FromString(value, property.GetScale(), Thread.CurrentThread.CurrentUICulture);
					// The line is selected before the command runs.
					m_ItemGrid.SelectedLine = m_GridLine.GridLine;
					// Goes through CommandProcessor rather than assigning the value directly.
					CommandProcessor.Instance.Do(new CommandSetItemValue((IProperty)m_GridLine.GridLine[m_Column].ParameterSetItem, value2));
				}
			}
		}

		// Token: 0x060005A8 RID: 1448 RVA: 0x000566EC File Offset: 0x000548EC
		public ItemGridCellAccessibleObject(ItemGridLineAccessibleObject gridLine, int column)
		{
			m_GridLine = gridLine;
			m_Column = column;
			m_ItemGrid = m_GridLine.GridLine.ItemGrid;
		}

		// Token: 0x060005A9 RID: 1449 RVA: 0x0005670C File Offset: 0x0005490C
		public override int GetChildCount()
		{
			IProperty comboBox = m_GridLine.GridLine[m_Column].ParameterSetItem as IProperty;
			if (IsComboBox(comboBox))
			{
				// Combo cells expose one child per filtered drop-down entry; numeric cells expose
				// their minimum and maximum.
				return comboBox.GetFilteredDropDownCollection().Count;
			}
			if (IsNumeric(comboBox))
			{
				return 2;
			}
			return 0;
		}

		// Token: 0x060005AA RID: 1450 RVA: 0x0005674C File Offset: 0x0005494C
		public override AccessibleObject GetChild(int index)
		{
			IProperty comboBox = m_GridLine.GridLine[m_Column].ParameterSetItem as IProperty;
			if (IsComboBox(comboBox))
			{
				IDropDownListItem dropDownListItem = comboBox.GetFilteredDropDownCollection()[index];
				string text = dropDownListItem.Name;
				if (string.IsNullOrEmpty(text))
				{
					// An entry without a name is labelled with the name of the channel whose
					// source id is ValueMember. ValueMember must therefore parse as an int.
					text = comboBox.Device.ParameterSetChannels.GetBySourceId<IChannel>(int.Parse(dropDownListItem.ValueMember)).Name;
				}
				return new ChildAccessibleObject().SetName(text).SetDescription(dropDownListItem.Text)
					.SetValue(dropDownListItem.ValueMember)
					.SetRole(AccessibleRole.Cell);
			}
			if (IsNumeric(comboBox))
			{
				if (index == 0)
				{
					// The "r" format gives a round-trippable text for the limit.
					return new ChildAccessibleObject().SetName("MinValue").SetValue(comboBox.MinValue.ToString("r")).SetRole(AccessibleRole.Cell);
				}
				if (index == 1)
				{
					return new ChildAccessibleObject().SetName("MaxValue").SetValue(comboBox.MaxValue.ToString("r")).SetRole(AccessibleRole.Cell);
				}
			}
			return null;
		}

		// Token: 0x060005AB RID: 1451 RVA: 0x00056857 File Offset: 0x00054A57
		public override void Select(AccessibleSelection flags)
		{
			m_GridLine.Select(flags);
		}

		// Token: 0x060005AC RID: 1452 RVA: 0x00056865 File Offset: 0x00054A65
		private bool IsComboBox(IProperty property)
		{
			return property != null && !string.IsNullOrEmpty(property.DropDownListName);
		}

		// Token: 0x060005AD RID: 1453 RVA: 0x0005687A File Offset: 0x00054A7A
		private bool IsNumeric(IProperty property)
		{
			return property != null && (property.Format == PropertyFormat.Integer || property.Format == PropertyFormat.Unsigned || property.Format == PropertyFormat.Unsigned100 || property.Format == PropertyFormat.Float);
		}
	}

	// Token: 0x0200007F RID: 127
	private class ItemGridDescriptionAccessibleObject : UserControl.ControlAccessibleObject
	{
		// Token: 0x04000330 RID: 816
		private readonly ItemGrid m_ItemGrid;

		// Token: 0x1700014C RID: 332
		// (get) Token: 0x060005AF RID: 1455 RVA: 0x0005689D File Offset: 0x00054A9D
		public override Rectangle Bounds
		{
			get
			{
				return m_ItemGrid.RectangleToScreen(m_ItemGrid.GetDescriptionBounds());
			}
		}

		// Token: 0x1700014D RID: 333
		// (get) Token: 0x060005B0 RID: 1456 RVA: 0x00002E59 File Offset: 0x00001059
		// (set) Token: 0x060005B1 RID: 1457 RVA: 0x00002E59 File Offset: 0x00001059
		public override string Name
		{
			get
			{
				return "AccDescription";
			}
			set
			{
			}
		}

		// Token: 0x1700014E RID: 334
		// (get) Token: 0x060005B2 RID: 1458 RVA: 0x000568B0 File Offset: 0x00054AB0
		public override AccessibleStates State
		{
			get
			{
				AccessibleStates accessibleStates = AccessibleStates.ReadOnly;
				if (!m_ItemGrid.ShowDescriptionField)
				{
					accessibleStates |= AccessibleStates.Invisible;
				}
				return accessibleStates;
			}
		}

		// Token: 0x060005B3 RID: 1459 RVA: 0x000568CF File Offset: 0x00054ACF
		public ItemGridDescriptionAccessibleObject(ItemGrid itemGrid)
			: base(itemGrid)
		{
			m_ItemGrid = itemGrid;
		}

		// Token: 0x060005B4 RID: 1460 RVA: 0x000568E0 File Offset: 0x00054AE0
		public override AccessibleObject GetChild(int index)
		{
			// Index 0 is the header and 1 is the text; any other index returns null.
			switch (index)
			{
			case 0:
				return new ChildAccessibleObject().SetName("AccHeader").SetValue(m_ItemGrid.GetDescriptionHeader());
			default:
				return null;
			case 1:
				return new ChildAccessibleObject().SetName("AccText").SetValue(m_ItemGrid.GetDescriptionText());
			}
		}

		// Token: 0x060005B5 RID: 1461 RVA: 0x000022DE File Offset: 0x000004DE
		public override int GetChildCount()
		{
			if (m_ItemGrid.ShowDescriptionField)
			{
				return 2;
			}
			return 0;
		}
	}

	// Token: 0x02000080 RID: 128
	private class ItemGridDevicesAccessibleObject : AccessibleObject
	{
		// Token: 0x04000333 RID: 819
		private ItemGrid m_ItemGrid;

		// Token: 0x1700014F RID: 335
		// (get) Token: 0x060005B6 RID: 1462 RVA: 0x00056955 File Offset: 0x00054B55
		// (set) Token: 0x060005B7 RID: 1463 RVA: 0x00002E59 File Offset: 0x00001059
		public override string Name
		{
			get
			{
				return "AccDeviceTypes";
			}
			set
			{
			}
		}

		// Token: 0x060005B8 RID: 1464 RVA: 0x00056968 File Offset: 0x00054B68
		public ItemGridDevicesAccessibleObject(ItemGrid itemGrid)
		{
			m_ItemGrid = itemGrid;
		}

		// Token: 0x060005B9 RID: 1465 RVA: 0x00056977 File Offset: 0x00054B77
		public override int GetChildCount()
		{
			return m_ItemGrid.m_ItemNodeContainer.ColumnNumber;
		}

		// Token: 0x060005BA RID: 1466 RVA: 0x00056990 File Offset: 0x00054B90
		public override AccessibleObject GetChild(int index)
		{
			// Reports each device's runtime type name with "Device" removed, so a type named
			// "FooDevice" is reported as "Foo".
			return new ItemGridDeviceAccessibleObject(m_ItemGrid.m_ItemNodeContainer.Devices.ElementAt(index).GetType().Name.Replace("Device", ""));
		}
	}

	// Token: 0x02000081 RID: 129
	private class ItemGridDeviceAccessibleObject : AccessibleObject
	{
		// Token: 0x04000334 RID: 820
		private string m_Name;

		// Token: 0x17000150 RID: 336
		// (get) Token: 0x060005BB RID: 1467 RVA: 0x000569C3 File Offset: 0x00054BC3
		// (set) Token: 0x060005BC RID: 1468 RVA: 0x000569C6 File Offset: 0x00054BC6
		public override string Value
		{
			get
			{
				return m_Name;
			}
			set
			{
				base.Value = value;
			}
		}

		// Token: 0x060005BD RID: 1469 RVA: 0x000569CF File Offset: 0x00054BCF
		public ItemGridDeviceAccessibleObject(string deviceType)
		{
			m_Name = deviceType;
		}
	}

	// Token: 0x02000082 RID: 130
	private enum MouseAction
	{
		// Token: 0x04000336 RID: 822
		None = 0,
		// Token: 0x04000337 RID: 823
		Splitter = 1,
		// Token: 0x04000338 RID: 824
		Description = 2,
		// Token: 0x04000339 RID: 825
		MlfbLink = 3,
		// Token: 0x0400033A RID: 826
		Email = 4,
		// Token: 0x0400033B RID: 827
		GotoCockpit = 5
	}

	// Token: 0x02000083 RID: 131
	private enum ButtonStyle
	{
		// Token: 0x0400033D RID: 829
		None = 0,
		// Token: 0x0400033E RID: 830
		CategoryOpen = 1,
		// Token: 0x0400033F RID: 831
		CategoryClosed = 2,
		// Token: 0x04000340 RID: 832
		FolderOpen = 3,
		// Token: 0x04000341 RID: 833
		FolderClosed = 4
	}
}
