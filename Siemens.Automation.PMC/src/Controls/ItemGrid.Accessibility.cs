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

public partial class ItemGrid : UserControl, IPaintable
{
	private partial class ItemGridAccessibleObject : UserControl.ControlAccessibleObject
	{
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

	public class ItemGridCommandAccessibleObject : AccessibleObject
	{
		private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		internal static readonly string DumpFileName = Path.Combine(Path.GetTempPath(), string.Format("Dump_ItemGrid_{0}.xml", Process.GetCurrentProcess().Id));

		internal static readonly string InputFileName = Path.Combine(Path.GetTempPath(), string.Format("Input_ItemGrid_{0}.xml", Process.GetCurrentProcess().Id));

		private readonly ItemGrid m_ItemGrid;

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

		public ItemGridCommandAccessibleObject()
		{
		}

		public ItemGridCommandAccessibleObject(ItemGrid itemGrid)
		{
			m_ItemGrid = itemGrid;
		}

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
				var dumpedValues = from node in XDocument.Load(InputFileName).Descendants("Item")
					join line in enumerable on node.Attribute("Text").Value equals line.Text
					select new { Line = line, Value = node.Attribute("Value").Value };
				foreach (var item in dumpedValues)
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

		private string GetContent(ItemNodeLine line)
		{
			// Joins the macro-expanded content of the nodes until the line indexer returns null.
			// Three nodes "a", "b" and "c" give "a\b\c".
			string text = "";
			int nodeIndex = 0;
			ItemNode node = line[nodeIndex];
			while (node != null)
			{
				text += Macro.Expand(line[nodeIndex].Content);
				node = line[++nodeIndex];
				if (node != null)
				{
					text += "\\";
				}
			}
			return text;
		}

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

		protected virtual IEnumerable<ItemNodeLine> GetPotentialVisibleLines()
		{
			return m_ItemGrid.ItemNodeContainer.GetPotentialVisibleLines();
		}
	}

	private class ItemGridHeaderAccessibleObject : UserControl.ControlAccessibleObject
	{
		private readonly ItemGrid m_ItemGrid;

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

		// (get) Token: 0x0600056E RID: 1390 RVA: 0x00055E95 File Offset: 0x00054095
		public override AccessibleRole Role
		{
			get
			{
				return AccessibleRole.RowHeader;
			}
		}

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

		public ItemGridHeaderAccessibleObject(ItemGrid owner)
			: base(owner)
		{
			m_ItemGrid = owner;
		}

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

	private class ItemGridItemsAccessibleObject : UserControl.ControlAccessibleObject
	{
		private readonly ItemGrid m_ItemGrid;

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

		// (get) Token: 0x06000578 RID: 1400 RVA: 0x00055FF6 File Offset: 0x000541F6
		public override AccessibleRole Role
		{
			get
			{
				return AccessibleRole.Table;
			}
		}

		public ItemGridItemsAccessibleObject(ItemGrid itemGrid)
			: base(itemGrid)
		{
			m_ItemGrid = itemGrid;
		}

		public override int GetChildCount()
		{
			return m_ItemGrid.m_ItemNodeContainer.GetPotentialVisibleLineCount();
		}

		public override AccessibleObject GetChild(int index)
		{
			return new ItemGridLineAccessibleObject(m_ItemGrid, index);
		}
	}

	private class ItemGridLineAccessibleObject : AccessibleObject
	{
		private readonly ItemGrid m_ItemGrid;

		private readonly ItemNodeLine m_GridLine;

		private readonly int m_LineIndex;

		private string m_AccessibleName;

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

		// (get) Token: 0x06000580 RID: 1408 RVA: 0x000560D6 File Offset: 0x000542D6
		public override string Description
		{
			get
			{
				return m_GridLine.Text;
			}
		}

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

		// (get) Token: 0x06000583 RID: 1411 RVA: 0x000016E0 File Offset: 0x0000F8E0
		public override AccessibleRole Role
		{
			get
			{
				return AccessibleRole.Row;
			}
		}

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

		// (get) Token: 0x06000585 RID: 1413 RVA: 0x00056237 File Offset: 0x00054437
		internal ItemNodeLine GridLine
		{
			get
			{
				return m_GridLine;
			}
		}

		// (get) Token: 0x06000586 RID: 1414 RVA: 0x0005623F File Offset: 0x0005443F
		internal bool IsGroup
		{
			get
			{
				return m_GridLine.Children.Count > 0;
			}
		}

		// (get) Token: 0x06000587 RID: 1415 RVA: 0x0005624F File Offset: 0x0005444F
		internal int LineIndex
		{
			get
			{
				return m_LineIndex;
			}
		}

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

		public override void DoDefaultAction()
		{
			if (DefaultAction == "Expand" || DefaultAction == "Collapse")
			{
				m_ItemGrid.ExpandNoExpandAll(m_GridLine);
			}
		}

		public override int GetChildCount()
		{
			int childCount = 0;
			// A group line exposes only its expander; any other line exposes one cell per device
			// column.
			if (IsGroup)
			{
				childCount++;
			}
			else
			{
				childCount += m_ItemGrid.m_ItemNodeContainer.ColumnNumber;
			}
			return childCount;
		}

		public override AccessibleObject GetChild(int index)
		{
			// For a group line, every index other than 0 still produces a cell.
			if (IsGroup && index == 0)
			{
				return new ItemGridExpanderAccessibleObject(m_GridLine);
			}
			return new ItemGridCellAccessibleObject(this, index);
		}

		public override void Select(AccessibleSelection flags)
		{
			m_ItemGrid.SelectedLine = m_GridLine;
		}
	}

	private class ItemGridExpanderAccessibleObject : AccessibleObject
	{
		private readonly ItemNodeLine m_GridLine;

		// (get) Token: 0x0600058F RID: 1423 RVA: 0x0005636C File Offset: 0x0005456C
		public override Rectangle Bounds
		{
			get
			{
				ItemGrid itemGrid = m_GridLine.ItemGrid;
				Point point = itemGrid.PointToScreen(Point.Empty);
				// Index is corrected for the header row and then for the scroll position.
				int index = m_GridLine.Index;
				int visibleRow = (itemGrid.ShowHeader ? (index + 1) : index);
				visibleRow -= itemGrid.m_FirstVisibleItem;
				// Centres a 9×9 box within the indent width and the row height. With an indent of
				// 19 and a row height of 21, the box is offset by 5 horizontally and 6 + 1
				// vertically.
				return new Rectangle(point.X + (itemGrid.m_IndentWidth - 9) / 2, point.Y + visibleRow * itemGrid.m_GridItemHeight + (itemGrid.m_GridItemHeight - 9) / 2 + 1, 9, 9);
			}
		}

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

		// (get) Token: 0x06000593 RID: 1427 RVA: 0x0001DCB0 File Offset: 0x0001BEB0
		public override AccessibleRole Role
		{
			get
			{
				return AccessibleRole.PushButton;
			}
		}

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

		// (get) Token: 0x06000595 RID: 1429 RVA: 0x0005623F File Offset: 0x0005443F
		private bool IsGroup
		{
			get
			{
				return m_GridLine.Children.Count > 0;
			}
		}

		public ItemGridExpanderAccessibleObject(ItemNodeLine gridLine)
		{
			m_GridLine = gridLine;
		}

		public override void DoDefaultAction()
		{
			m_GridLine.ItemGrid.ExpandNoExpand(m_GridLine, !m_GridLine.Expanded);
		}
	}

	private class ItemGridCheckboxAccessibleObject : AccessibleObject
	{
		private readonly ItemNodeLine m_GridLine;

		private readonly ItemGrid m_ItemGrid;

		// (get) Token: 0x06000598 RID: 1432 RVA: 0x0005649E File Offset: 0x0005469E
		public override Rectangle Bounds
		{
			get
			{
				// Returned as stored, without conversion to screen coordinates.
				return m_GridLine.Checkbox.Rectangle;
			}
		}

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

		// (get) Token: 0x0600059C RID: 1436 RVA: 0x000564C1 File Offset: 0x000546C1
		public override AccessibleRole Role
		{
			get
			{
				return AccessibleRole.CheckButton;
			}
		}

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

		// (get) Token: 0x0600059E RID: 1438 RVA: 0x000564F4 File Offset: 0x000546F4
		private bool IsDisabled
		{
			get
			{
				return m_ItemGrid.IsCheckBoxItemDisabled(m_GridLine);
			}
		}

		// (get) Token: 0x0600059F RID: 1439 RVA: 0x00056502 File Offset: 0x00054702
		private bool IsChecked
		{
			get
			{
				return m_GridLine.Checkbox.Checked;
			}
		}

		public ItemGridCheckboxAccessibleObject(ItemGrid itemGrid, ItemNodeLine gridLine)
		{
			m_GridLine = gridLine;
			m_ItemGrid = itemGrid;
		}

		public override void DoDefaultAction()
		{
			m_GridLine.ItemGrid.CheckCheckbox(m_GridLine);
		}
	}

	private class ItemGridCellAccessibleObject : AccessibleObject
	{
		private readonly ItemGridLineAccessibleObject m_GridLine;

		private readonly int m_Column;

		private readonly ItemGrid m_ItemGrid;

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

		// (get) Token: 0x060005A3 RID: 1443 RVA: 0x00056572 File Offset: 0x00054772
		public override string Name
		{
			get
			{
				return "AccColumn" + m_Column;
			}
		}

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
					object parsedValue = property.Value.FromString(value, property.GetScale(), Thread.CurrentThread.CurrentUICulture);
					// The line is selected before the command runs.
					m_ItemGrid.SelectedLine = m_GridLine.GridLine;
					// Goes through CommandProcessor rather than assigning the value directly.
					CommandProcessor.Instance.Do(new CommandSetItemValue((IProperty)m_GridLine.GridLine[m_Column].ParameterSetItem, parsedValue));
				}
			}
		}

		public ItemGridCellAccessibleObject(ItemGridLineAccessibleObject gridLine, int column)
		{
			m_GridLine = gridLine;
			m_Column = column;
			m_ItemGrid = m_GridLine.GridLine.ItemGrid;
		}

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

		public override void Select(AccessibleSelection flags)
		{
			m_GridLine.Select(flags);
		}

		private bool IsComboBox(IProperty property)
		{
			return property != null && !string.IsNullOrEmpty(property.DropDownListName);
		}

		private bool IsNumeric(IProperty property)
		{
			return property != null && (property.Format == PropertyFormat.Integer || property.Format == PropertyFormat.Unsigned || property.Format == PropertyFormat.Unsigned100 || property.Format == PropertyFormat.Float);
		}
	}

	private class ItemGridDescriptionAccessibleObject : UserControl.ControlAccessibleObject
	{
		private readonly ItemGrid m_ItemGrid;

		// (get) Token: 0x060005AF RID: 1455 RVA: 0x0005689D File Offset: 0x00054A9D
		public override Rectangle Bounds
		{
			get
			{
				return m_ItemGrid.RectangleToScreen(m_ItemGrid.GetDescriptionBounds());
			}
		}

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

		public ItemGridDescriptionAccessibleObject(ItemGrid itemGrid)
			: base(itemGrid)
		{
			m_ItemGrid = itemGrid;
		}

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

		public override int GetChildCount()
		{
			if (m_ItemGrid.ShowDescriptionField)
			{
				return 2;
			}
			return 0;
		}
	}

	private class ItemGridDevicesAccessibleObject : AccessibleObject
	{
		private ItemGrid m_ItemGrid;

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

		public ItemGridDevicesAccessibleObject(ItemGrid itemGrid)
		{
			m_ItemGrid = itemGrid;
		}

		public override int GetChildCount()
		{
			return m_ItemGrid.m_ItemNodeContainer.ColumnNumber;
		}

		public override AccessibleObject GetChild(int index)
		{
			// Reports each device's runtime type name with "Device" removed, so a type named
			// "FooDevice" is reported as "Foo".
			return new ItemGridDeviceAccessibleObject(m_ItemGrid.m_ItemNodeContainer.Devices.ElementAt(index).GetType().Name.Replace("Device", ""));
		}
	}

	private class ItemGridDeviceAccessibleObject : AccessibleObject
	{
		private string m_Name;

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

		public ItemGridDeviceAccessibleObject(string deviceType)
		{
			m_Name = deviceType;
		}
	}

	private enum MouseAction
	{
		None = 0,
		Splitter = 1,
		Description = 2,
		MlfbLink = 3,
		Email = 4,
		GotoCockpit = 5
	}

	private enum ButtonStyle
	{
		None = 0,
		CategoryOpen = 1,
		CategoryClosed = 2,
		FolderOpen = 3,
		FolderClosed = 4
	}
}
