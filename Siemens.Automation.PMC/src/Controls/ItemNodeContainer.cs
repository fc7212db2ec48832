using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls
{
	/// <summary>
	///     Container for device parameters.
	/// </summary>
	public class ItemNodeContainer
	{
		#region Constants & Definitions
		#region Constants

		/// <summary>
		///     Maximal number of columns (=devices)
		///     (a limitation that results from the fact that we only provide
		///     a limited number of cell styles)
		/// </summary>
		private const int MAX_NUMBER_OF_COLUMNS = 5;
		#endregion // Constants

		#region Member variables
		private readonly IParameterSetItem[][] m_ParameterSetItemRoots = new IParameterSetItem[MAX_NUMBER_OF_COLUMNS][];
		private readonly HashSet<string>[] m_SupportedNames = new HashSet<string>[MAX_NUMBER_OF_COLUMNS];
		private readonly string[] m_DeviceNames = new string[MAX_NUMBER_OF_COLUMNS];

		private HashSet<IParameterSetItem> m_SupportedItems;
		private List<ItemNodeLine> m_ItemNodeLineTree;
		private List<ItemNodeLine> m_CompleteItemNodeLines;
		private int m_ColumnCount;
		private ItemGrid m_ItemGrid;

		private List<ItemNodeLine> m_ItemNodeLineDiffTree;
		private List<ItemNodeLine> m_CompleteItemNodeDiffLines;
		private bool m_ShowOnlyDifferences;
		private List<ItemNodeLine> m_CurrentCompleteItemNodeLines;
		private Compare m_Compare;
		#endregion // Member variables
		#endregion // Constants & Definitions

		#region Constructor
		public ItemNodeContainer()
		{
			m_ParameterSetItemRoots[0] = new IParameterSetItem[0];
			m_SupportedNames[0] = new HashSet<string>();

			m_ShowOnlyDifferences = false;

			m_Compare = new Compare(Compare.CompareType.Name);
			m_ColumnCount = 0;
			m_BusyCounter = 0;
		}
		#endregion // Constructor

		#region Properties
		public bool Busy
		{
			get { return m_BusyCounter > 0; }
		}

		public Compare CompareObject
		{
			set { m_Compare = value; }
		}

		public IEnumerable<Device> CompareDevices
		{
			get
			{
				var devices = new List<Device>();
				if (m_ColumnCount > 1)
				{
					for (var i = 1; i < m_ColumnCount; i++)
					{
						// Column 0 is left out; every other column has to have at least one root
						// item.
						devices.Add(m_ParameterSetItemRoots[i][0].Device);
					}
				}
				return devices;
			}
	 }

		public IEnumerable<Device> Devices
		{
			get
			{
				for (var i = 0; i < m_ColumnCount; ++i)
				{
					var parameterSetItemTree = m_ParameterSetItemRoots[i];
					if (parameterSetItemTree.Length == 0)
						continue;
					var device = parameterSetItemTree[0].Device;
					if (device != null)
						yield return device;
				}
			}
		}

		public List<ItemNodeLine> Lines
		{
			get { return m_CurrentCompleteItemNodeLines; }
		}

		public List<ItemNodeLine> LineTree
		{
			get { return m_ItemNodeLineTree; }
		}

		public IParameterSetItem[][] ParameterSetItemTrees
		{
			get { return m_ParameterSetItemRoots; }
		}

		public event EventHandler<EventArgs> DeviceNumberChanged;

		public bool ShowOnlyDifferences
		{
			get { return m_ShowOnlyDifferences; }
			set
			{
				m_ShowOnlyDifferences = value;
				// m_ItemGrid has to be set before this property is assigned.
				m_ItemGrid.IsShownOnlyDiffs = m_ShowOnlyDifferences;
				if (m_ShowOnlyDifferences)
				{
					BuildItemNodeLineDiffTree();
				}
				m_CurrentCompleteItemNodeLines = (value && Devices.Count() >= 2) ? m_CompleteItemNodeDiffLines : m_CompleteItemNodeLines;
			}
		}

		public int ColumnNumber
		{
			get { return m_ColumnCount; }
		}
		#endregion // Properties

		#region Indexer
		public ItemNodeLine this[int index]
		{
			get
			{
				if (m_CurrentCompleteItemNodeLines == null || index < 0 || index >= m_CurrentCompleteItemNodeLines.Count)
				{
					return null;
				}
				return m_CurrentCompleteItemNodeLines[index];
			}
		}

		public ItemNodeLine this[string name]
		{
			get
			{
				if (string.IsNullOrEmpty(name))
				{
					return null;
				}
				return m_CompleteItemNodeLines.FirstOrDefault(x => x.Name == name);
			}
		}
		#endregion // Indexer

		#region Public methods
		public ItemNodeLine Select(ItemNodeLine line)
		{
			if (line != null)
			{
				// Looks in column 0's supported names by CompareId. Falls back to the first
				// current line.
				if (m_SupportedNames[0].Contains(line.CompareId))
				{
					return m_CurrentCompleteItemNodeLines.FirstOrDefault(x => line.Name == x.Name);
				}

				if (m_CurrentCompleteItemNodeLines.Count > 0)
				{
					return m_CurrentCompleteItemNodeLines[0];
				}
			}
			return null;
		}

		public ItemNodeLine SelectByCompareId(ItemNodeLine line)
		{
			if (line != null)
			{
				var lineByCompareId = m_CurrentCompleteItemNodeLines.FirstOrDefault(x => line.CompareId == x.CompareId);
				if(lineByCompareId != null)
				{
					return lineByCompareId;
				}
				if (m_CurrentCompleteItemNodeLines.Count > 0)
				{
					return m_CurrentCompleteItemNodeLines[0];
				}
			}
			return null;
		}

		public void RefreshNames()
		{
			foreach (var lines in new[]{m_CompleteItemNodeLines, m_CompleteItemNodeDiffLines})
			{
				if (lines != null)
				{
					foreach (var line in lines)
					{
						// we only need to refresh the name of the first item,
						// because the names of the others item should never change
						var paramSetItem = line[0].ParameterSetItem;
						line.Text = paramSetItem.Text;
					}
				}
			}
		}

		public void RefreshDisplayStrings(int pos)
		{
			if(pos < 0 || pos >= m_ColumnCount)
			{
				return;
			}
			m_BusyCounter++;
			try
			{
				foreach (var lines in new[] { m_CompleteItemNodeLines, m_CompleteItemNodeDiffLines })
				{
					if (lines != null)
					{
						foreach (var line in lines)
						{
							// A placeholder is replaced with a real node when the column now
							// supports the line. A real node becomes a placeholder when it no
							// longer does. Then the cell text is refreshed.
							if (line[pos].NotSupported)
							{
								// this node has to be supported by the new root
								if (m_SupportedNames[pos].Contains(line.CompareId))
								{
									line[pos] = CreateItemNode(GetItemFromItemRootList(line.Name, m_ParameterSetItemRoots[pos]));
								}
							}
							else
							{
								if (!m_SupportedNames[pos].Contains(line.CompareId))
								{
									line[pos] = CreateDummyNode(line.IsCategory, line[0].ParameterSetItem);
								}
							}
							UpdateItemNodeContent(line[pos]);
						}
					}
				}
			}
			finally
			{
				m_BusyCounter--;
			}
		}

		private int m_BusyCounter;

		public void SetItemGrid(ItemGrid itemGrid)
		{
			m_ItemGrid = itemGrid;
			if (m_CompleteItemNodeLines == null)
			{
				return;
			}
			foreach (var line in m_CompleteItemNodeLines)
			{
				for (var index = 0; index < MAX_NUMBER_OF_COLUMNS; index++)
				{
					if (line[index] != null)
					{
						line[index].ItemGrid = itemGrid;
					}
				}
			}
		}

		public bool SwitchItemNodeLineTree(Device toReplacedDevice, IEnumerable<IParameterSetItem> toCollection)
		{
			// which index is the replaced one
			var toReplacedIndex = -1;
			// Only columns from 1 on are searched; column 0 is never replaced through this method.
			for (var i = 1; i < m_ColumnCount; ++i)
			{
				if (toReplacedDevice != m_ParameterSetItemRoots[i][0].Device)
					continue;
				toReplacedIndex = i;
				break;
			}

			if (toReplacedIndex == -1)
				return false;

			m_BusyCounter++;

			try
			{
				// remove the old one and then insert the new one
				DoRemoveItemNodeLineTree(toReplacedIndex);
				DoAddItemNodeLineTree(toCollection, toReplacedIndex);
			}
			finally
			{
				m_BusyCounter--;
			}

			return true;
		}

		public bool InitItemNodeLineTree(IEnumerable<IParameterSetItem> parameterSetItemTree)
		{
			var isEmpty = (m_ColumnCount == 0);
			m_BusyCounter++;
			try
			{
				m_SupportedNames[0] = new HashSet<string>();
				m_SupportedItems = new HashSet<IParameterSetItem>();
				BuildSupportedSet(parameterSetItemTree, m_SupportedNames[0]);
				BuildSupportedParameterSetItemsSet(parameterSetItemTree, m_SupportedItems);
				m_ParameterSetItemRoots[0] = parameterSetItemTree.ToArray();

				var oldNodes = m_CompleteItemNodeLines;

				m_CompleteItemNodeLines = new List<ItemNodeLine>();
				m_ItemNodeLineTree = new List<ItemNodeLine>();
				BuildItemNodeLineTree(parameterSetItemTree, m_ItemNodeLineTree, 0, null, oldNodes);

				// assign the index property
				for (var i = 0; i < m_CompleteItemNodeLines.Count; ++i)
				{
					m_CompleteItemNodeLines[i].Index = i;
				}

				// get the name (if there is one)
				var nLine = this["Name"];
				if (nLine != null)
				{
					m_DeviceNames[0] = nLine[0].Content;
				}

				if (m_ColumnCount == 0)
				{
					m_ColumnCount = 1;
				}

				// Column 0 was rebuilt, so every other column has to be re-added against the new
				// reference. Their roots are saved first, then m_ColumnCount is reset to 1 so that
				// each AddItemNodeLineTree call appends at the next column.
				if (m_ColumnCount > 1)
				{
					// we have to keep the old ones - first we add the in stack stored in the new one, then the old ones.
					var newParameterSetItemRoots = new IParameterSetItem[m_ColumnCount - 1][];
					for (var i = 0; i < m_ColumnCount - 1; ++i)
					{
						newParameterSetItemRoots[i] = m_ParameterSetItemRoots[i + 1];
						m_ParameterSetItemRoots[i + 1] = null;
					}

					// save all device names...
					// ...because the all get reseted while adding
					var deviceNames = (string[])m_DeviceNames.Clone();

					m_ColumnCount = 1;
					foreach (var variableRoots in newParameterSetItemRoots)
					{
						AddItemNodeLineTree(variableRoots);
					}

					// ...and then restore them
					for (var index = 1; index < m_ColumnCount; index++)
					{
						m_DeviceNames[index] = deviceNames[index];
					}
				}

				// make sure the data structure is complete
				CompleteDataStructure();
				if (ShowOnlyDifferences)
				{
					BuildItemNodeLineDiffTree();
				}
				else
				{
					m_CurrentCompleteItemNodeLines = m_CompleteItemNodeLines;
				}
			}
			finally
			{
				m_BusyCounter--;
			}

			// True only when no column existed before this call.
			return isEmpty;
		}

		#region Add/Update/Remove DeviceDevice
		public bool AddItemNodeLineTree(IEnumerable<IParameterSetItem> parameterSetItemTree)
		{
			return AddItemNodeLineTree(parameterSetItemTree, m_ColumnCount);
		}

		public bool AddItemNodeLineTree(IEnumerable<IParameterSetItem> parameterSetItemTree, int index)
		{
			m_BusyCounter++;
			try
			{
				if (DoAddItemNodeLineTree(parameterSetItemTree, index))
				{
					OnDeviceNumberChanged();
					return true;
				}
			}
			finally
			{
				m_BusyCounter--;
			}
			return false;
		}

		public void RemoveItemNodeLineTree(int index)
		{
			m_BusyCounter++;
			try
			{
				DoRemoveItemNodeLineTree(index);
				OnDeviceNumberChanged();
			}
			finally
			{
				// Scale runs even if removal throws, and it requires SetItemGrid to have been
				// called.
				m_BusyCounter--;
				m_ItemGrid.Scale();
			}
		}

		public void UpdateItemNodeLineTree(int index, IEnumerable<IParameterSetItem> parameterSetItemTree)
		{
			// save all device names
			var deviceNames = (string[])m_DeviceNames.Clone();

			RemoveItemNodeLineTree(index);
			AddItemNodeLineTree(parameterSetItemTree, index);

			// restore the device names
			for (var i = 1; i < m_ColumnCount; ++i)
			{
				m_DeviceNames[i] = deviceNames[i];
			}
		}
		#endregion

		/// <summary>
		/// Returns the 'ColumnIndex' on which the device is placed
		/// </summary>
		/// <param name="handle"></param>
		public int GetParameterSetPos(IProjectItemHandle handle)
		{
			// the project can never be in the ItemNodeLineStack; return default immediately
			if (handle.TypeId != TypeId.Project)
			{
				for (var i = 0; i < m_ColumnCount; ++i)
				{
					var parameterSetItemTree = m_ParameterSetItemRoots[i];
					if (parameterSetItemTree.Length == 0)
						continue;

					if (parameterSetItemTree[0].Device.Handle == handle)
						return i;
				}
			}
			return -1;
		}

		public ItemNode GetItemNode(IParameterSetItem item)
		{
			if (m_Compare.Type == Compare.CompareType.Name)
			{
				// which column
				var colIndex = -1;
				for (var i = 0; i < m_ColumnCount; ++i)
				{
					if (m_ParameterSetItemRoots[i][0].Device != item.Device)
						continue;
					colIndex = i;
					break;
				}

				if (colIndex == -1)
				{
					return null;
				}
				foreach (var line in m_CurrentCompleteItemNodeLines)
				{
					if (line.Name == item.Name)
					{
						return line[colIndex];
					}
				}
			}
			else
			{
				foreach (var line in m_CurrentCompleteItemNodeLines)
				{
					for (var node = 0; node < line.NodesCount; ++node)
					{
						var itemNode = line[node];
						if (itemNode == null)
						{
							continue;
						}
						if (m_Compare.IsEqual(itemNode.ParameterSetItem, item))
						{
							return itemNode;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the number of visible (=properties which are expanded) lines
		/// </summary>
		/// <returns></returns>
		public int GetPotentialVisibleLineCount()
		{
			return GetPotentialVisibleLines().Count;
		}

		public List<ItemNodeLine> GetPotentialVisibleLines()
		{
			var linesToReturn = new List<ItemNodeLine>();
			if (m_CurrentCompleteItemNodeLines != null)
			{
				linesToReturn.AddRange(m_CurrentCompleteItemNodeLines.Where(x => x.PotentialVisible));
			}
			return linesToReturn;
		}

		public void Clear()
		{
			m_CurrentCompleteItemNodeLines = null;
		}
		#endregion //  Public methods

		#region Device Names
		/// <summary>
		///     Returns the name of the device at a given index
		/// </summary>
		/// <param name="index">The index of the device name</param>
		/// <returns></returns>
		public string GetDeviceName(int index)
		{
			return m_DeviceNames[index];
		}

		/// <summary>
		///     Sets the name of the device at a given index
		/// </summary>
		/// <param name="index">The index of the device</param>
		/// <param name="name">The new name of the device</param>
		public void SetDeviceName(int index, string name)
		{
			m_DeviceNames[index] = name;
		}
		#endregion

		#region Private methods
		private bool DoAddItemNodeLineTree(IEnumerable<IParameterSetItem> parameterSetItemTree, int index)
		{
			if (m_ColumnCount == MAX_NUMBER_OF_COLUMNS)
			{
				// not enough columns available
				return false;
			}

			// reorder the structure
			for (var i = m_ColumnCount; i > index; --i)
			{
				m_ParameterSetItemRoots[i] = m_ParameterSetItemRoots[i - 1];
				m_SupportedNames[i] = m_SupportedNames[i - 1];
				m_DeviceNames[i] = m_DeviceNames[i - 1];
			}
			m_ParameterSetItemRoots[index] = null;
			m_SupportedNames[index] = null;
			m_DeviceNames[index] = null;

			foreach (var line in m_CompleteItemNodeLines)
			{
				for (var i = m_ColumnCount; i > index; --i)
				{
					line[i] = line[i - 1];
				}
				line[index] = null;
			}

			m_SupportedNames[index] = new HashSet<string>();

			BuildSupportedSet(parameterSetItemTree, m_SupportedNames[index]);
			m_ParameterSetItemRoots[index] = parameterSetItemTree.ToArray();
			BuildItemNodeLineTree(index, parameterSetItemTree, null);

			// get the name (if there is one)
			var nline = this["Name"];
			if (nline != null)
			{
				// A name already in this slot is kept; the "Name" row value is used only when the
				// slot is empty.
				m_DeviceNames[index] = string.IsNullOrEmpty(m_DeviceNames[index]) ? nline[index].Content : m_DeviceNames[index];
			}

			++m_ColumnCount;

			CompleteDataStructure();
			if (ShowOnlyDifferences)
			{
				BuildItemNodeLineDiffTree();
			}
			else
			{
				m_CurrentCompleteItemNodeLines = m_CompleteItemNodeLines;
			}
			return true;
		}

		private void DoRemoveItemNodeLineTree(int index)
		{
			if (index < 0 || index >= m_ColumnCount)
			{
				return;
			}

			// reorder the structure
			for (var i = index; i < m_ColumnCount - 1; ++i)
			{
				m_ParameterSetItemRoots[i] = m_ParameterSetItemRoots[i + 1];
				m_SupportedNames[i] = m_SupportedNames[i + 1];
				m_DeviceNames[i] = m_DeviceNames[i + 1];
			}

			m_ParameterSetItemRoots[m_ColumnCount - 1] = null;
			m_SupportedNames[m_ColumnCount - 1] = null;
			m_DeviceNames[m_ColumnCount - 1] = null;

			foreach (var line in m_CompleteItemNodeLines)
			{
				for (var i = index; i < m_ColumnCount - 1; ++i)
				{
					line[i] = line[i + 1];
				}
				line[m_ColumnCount - 1] = null;
			}

			// find we need to get rid of
			var lineToRemove = new List<ItemNodeLine>();
			foreach (var line in m_CompleteItemNodeLines)
			{
				var remove = true;
				// After the shift, only the remaining m_ColumnCount-1 columns are checked. A line
				// where every one of them is a placeholder is dropped.
				for (var i = 0; i < m_ColumnCount - 1; ++i)
				{
					// if at least one entry is needed, we don't need to remove it
					if (!line[i].NotSupported)
					{
						remove = false;
						break;
					}
				}
				if (remove)
				{
					lineToRemove.Add(line);
				}
			}
			foreach (var line in lineToRemove)
			{
				RemoveLine(line);
			}

			// correct the indices
			for (var i = 0; i < m_CompleteItemNodeLines.Count; ++i)
			{
				m_CompleteItemNodeLines[i].Index = i;
			}

			--m_ColumnCount;

			if (ShowOnlyDifferences)
			{
				BuildItemNodeLineDiffTree();
			}
			else
			{
				m_CurrentCompleteItemNodeLines = m_CompleteItemNodeLines;
			}
		}

		/// <summary>
		///     notify a listeners about a changed number of devices
		/// </summary>
		private void OnDeviceNumberChanged()
		{
			if (DeviceNumberChanged != null)
			{
				DeviceNumberChanged(this, null);
			}
		}

		/// <summary>
		///     Make sure all rows have the same number of columns
		/// </summary>
		private void CompleteDataStructure()
		{
			foreach (var lines in new[] { m_CompleteItemNodeLines, m_CompleteItemNodeDiffLines })
			{
				if (lines == null)
				{
					continue;
				}
				foreach (var line in lines)
				{
					for (var i = 0; i < m_ColumnCount; ++i)
					{
						if (line[i] == null)
						{
							// get one not null item to provide the information for the dummy node
							ItemNode sample = null;
							// Keeps the last non-null node found, and the dummy copies its name
							// and text. If the line has no node at all, the gap stays null.
							for (var j = 0; j < MAX_NUMBER_OF_COLUMNS; j++)
							{
								if (line[j] != null)
								{
									sample = line[j];
								}
							}
							if (sample != null)
							{
								line[i] = CreateDummyNode(line.Level == 0, sample.ParameterSetItem);
							}
							continue;
						}

						if (!line[i].NotSupported)
						{
							// go up in the hierarchy and check if
							// nodes on a higher level need to be updated now
							for (var parent = line.Parent; (parent != null) && parent[i].NotSupported; parent = parent.Parent)
							{
								parent[i].NotSupported = false; // this is supported now, because it has a child which is
							}
						}
					}
				}
			}
		}

		private ItemNodeLine InsertItemNode(ItemNode newNode, int index, IParameterSetItem parent)
		{
			// does the line already exist
			var line = m_CompleteItemNodeLines.FirstOrDefault(x => x.CompareId == newNode.ParameterSetItem.CompareId);
			if (line != null)
			{
				// add node to existing line
				line[index] = newNode;
				return line;
			}

			return parent == null ? InsertItemNode_Category(newNode, index) : InsertItemNode_RegularItem(newNode, index, parent);
		}

		private ItemNodeLine InsertItemNode_Category(ItemNode newNode, int index)
		{
			// retrieve the node after which we need to insert our category
			var nameOfNodeThatIsDirectlyBefore = "";
			var insertPos = m_ItemNodeLineTree.Count;
			// Searches at growing distances i for the nearest preceding sibling of the new
			// category in this column's root list that already has a row in the tree. The search
			// stops at the first distance where such a row is found; if none is found, the
			// category is appended at the end.
			for (var i = 1; i < m_ParameterSetItemRoots[index].Length; ++i)
			{
				for (var j = 0; j < m_ParameterSetItemRoots[index].Length - i; ++j)
				{
					if (m_ParameterSetItemRoots[index][j + i].Name != newNode.ParameterSetItem.Name)
						continue;
					nameOfNodeThatIsDirectlyBefore = m_ParameterSetItemRoots[index][j].Name;
					break;
				}
				// find the node that is directly before
				for (var j = 0; j < m_ItemNodeLineTree.Count && nameOfNodeThatIsDirectlyBefore != ""; ++j)
				{
					if (m_ItemNodeLineTree[j].Name != nameOfNodeThatIsDirectlyBefore)
						continue;
					insertPos = j + 1;
					break;
				}
				if (insertPos != m_ItemNodeLineTree.Count)
				{
					break;
				}
			}

			// Flat position of the new category in the complete line list: the index of the
			// category directly before it plus all its descendants plus one. Example: the previous
			// category has Index 3 and 4 descendants, so the new line goes to position 8. With
			// insertPos 0 the category goes first, at position 0.
			var allChildren = (insertPos == 0) ? 0 : m_ItemNodeLineTree[insertPos - 1].Index + GetNumberOfAllChildren(m_ItemNodeLineTree[insertPos - 1]) + 1;

			// if the node doesn't exist dummies for the other nodes has to be created
			var newLine = CreateDummyItemNodeLine(newNode.ParameterSetItem, null, allChildren, index);
			newLine[index] = newNode;

			m_ItemNodeLineTree.Insert(insertPos, newLine);
			m_CompleteItemNodeLines.Insert(allChildren, newLine);

			// correct the index number
			for (var i = allChildren + 1; i < m_CompleteItemNodeLines.Count; ++i)
			{
				m_CompleteItemNodeLines[i].Index = i;
			}
			return newLine;
		}

		private ItemNodeLine InsertItemNode_RegularItem(ItemNode newNode, int index, IParameterSetItem parent)
		{
			// retrieve the node after which we need to insert our category
			var nameOfNodeThatIsDirectlyBefore = "";
			var parametersetItems = parent.GetChildren().ToArray();
			for (var i = 0; i < parametersetItems.Length - 1; ++i)
			{
				if (parametersetItems[i + 1].Name != newNode.ParameterSetItem.Name)
					continue;
				nameOfNodeThatIsDirectlyBefore = parametersetItems[i].Name;
				break;
			}

			// retrieve the parentLine
			ItemNodeLine parentLine = null;
			foreach (var line in m_CompleteItemNodeLines)
			{
				if (line.Name == parent.Name)
				{
					parentLine = line;
					break;
				}
				if (line.CompareId == parent.CompareId)
				{
					parentLine = line;
					break;
				}
			}

			// create a new line
			var newLine = new ItemNodeLine(0);

			// When no parent row matches by Name or CompareId, the returned line is an empty
			// ItemNodeLine that is never added to any list.
			if (parentLine != null)
			{
				// find the node that is directly before
				var insertPos = parentLine.Children.Count;
				for (var i = 0; i < parentLine.Children.Count; ++i)
				{
					if (parentLine.Children[i].Name != nameOfNodeThatIsDirectlyBefore)
						continue;
					insertPos = i + 1;
					break;
				}
				// Flat insert position: right after the parent when the new line becomes the first
				// child, otherwise after the previous sibling and its whole subtree, so the
				// complete list stays in depth-first order.
				var allChildren = (insertPos == 0) ? parentLine.Index + 1 : parentLine.Children[insertPos - 1].Index + GetNumberOfAllChildren(parentLine.Children[insertPos - 1]) + 1;

				// if the node doesn't exist dummies for the other nodes has to be created
				newLine = CreateDummyItemNodeLine(newNode.ParameterSetItem, parentLine, allChildren, index);
				newLine[index] = newNode;

				parentLine.Children.Insert(insertPos, newLine);
				m_CompleteItemNodeLines.Insert(allChildren, newLine);

				// correct the index number
				for (var i = allChildren + 1; i < m_CompleteItemNodeLines.Count; ++i)
				{
					m_CompleteItemNodeLines[i].Index = i;
				}
			}

			return newLine;
		}

		private void RemoveLine(ItemNodeLine line)
		{
			var index = 0;
			for (; index < m_CompleteItemNodeLines.Count; ++index)
			{
				if (m_CompleteItemNodeLines[index] == line)
				{
					break;
				}
			}
			m_CompleteItemNodeLines.Remove(line);
			for (; index < m_CompleteItemNodeLines.Count; ++index)
			{
				m_CompleteItemNodeLines[index].Index = index;
			}

			if (m_ItemNodeLineTree.Contains(line))
			{
				m_ItemNodeLineTree.Remove(line);
			}
			else
			{
				foreach (var line2 in m_ItemNodeLineTree)
				{
					if (RemoveLine(line, line2))
					{
						return;
					}
				}
			}
		}

		private bool RemoveLine(ItemNodeLine line, ItemNodeLine parent)
		{
			if (parent.Children.Contains(line))
			{
				parent.Children.Remove(line);
				return true;
			}
			foreach (var line2 in parent.Children)
			{
				if (RemoveLine(line, line2))
				{
					return true;
				}
			}
			return false;
		}

		private void BuildItemNodeLineTree(int index, IEnumerable<IParameterSetItem> nodes, IParameterSetItem parent)
		{
			foreach (var paramSetItem in nodes)
			{
				var item = paramSetItem;

				// if the current node is not supported, only its children are checked
				// (we can't stop the recursion just because the first child is not supported, because we have to check all children)
				var notSupported = !m_SupportedNames[index].Contains(item.CompareId) || !m_SupportedNames[0].Contains(item.CompareId);
				if (notSupported)
				{
					BuildItemNodeLineTree(index, paramSetItem.GetChildren(), paramSetItem);
					continue;
				}

				// ignore filtered nodes
				if (item.Filtered())
				{
					continue;
				}

				var item2 = CreateItemNode(paramSetItem);
				var insertedLine = InsertItemNode(item2, index, parent);
				BuildItemNodeLineTree(index, paramSetItem.GetChildren(), paramSetItem);
				// A category row that gained no children is removed again, and its compare id is
				// dropped from this column's supported set so later lookups against this column no
				// longer find it.
				if (insertedLine.IsCategory && insertedLine.Children.Count == 0)
				{
					// delete the supported set from the set. The next device will not be able to found this id
					m_SupportedNames[index].Remove(insertedLine.CompareId);
					RemoveLine(insertedLine);
				}
			}
		}

		public void BuildItemNodeLineDiffTree()
		{
			m_CompleteItemNodeDiffLines = new List<ItemNodeLine>();
			m_ItemNodeLineDiffTree = new List<ItemNodeLine>();

			// if there are not at least two devices which could be compared, show all lines
			if (Devices.Count() < 2)
			{
				m_CurrentCompleteItemNodeLines = m_CompleteItemNodeLines;
				return;
			}

			for (var i = 0; i < m_ItemNodeLineTree.Count; i++)
			{
				var line = CopyLine(m_ItemNodeLineTree[i], null);
				m_CompleteItemNodeDiffLines.Add(line);
				m_ItemNodeLineDiffTree.Add(line);

				// build subtree
				BuildItemNodeLineDiffTree(m_ItemNodeLineTree[i], line);
				if (line.Children.Count == 0)
				{
					m_CompleteItemNodeDiffLines.Remove(line);
					m_ItemNodeLineDiffTree.Remove(line);
				}
				else
				{
					line.Expanded = true;
					line.PotentialVisible = true;
				}
			}

			// assign the index property
			for (var i = 0; i < m_CompleteItemNodeDiffLines.Count; ++i)
			{
				m_CompleteItemNodeDiffLines[i].Index = i;
			}

			// select the right line set
			if (ShowOnlyDifferences)
			{
				m_CurrentCompleteItemNodeLines = m_CompleteItemNodeDiffLines;
			}
			else
			{
				m_CurrentCompleteItemNodeLines = m_CompleteItemNodeLines;
			}
		}

		private void BuildItemNodeLineDiffTree(ItemNodeLine sampleParent, ItemNodeLine targetParent)
		{
			foreach (var line in sampleParent.Children)
			{
				// Leaf lines that match are skipped. A matching line with children is copied first
				// and removed again only if none of its descendants differ.
				if ((line.GetCompareResult() != ItemNodeLine.MatchType.Different) && (line.Children.Count == 0))
				{
					continue;
				}

				var sameLine = CopyLine(line, targetParent);
				m_CompleteItemNodeDiffLines.Add(sameLine);
				targetParent.AddChild(sameLine);

				// build subtree
				BuildItemNodeLineDiffTree(line, sameLine);
				if ((line.GetCompareResult() != ItemNodeLine.MatchType.Different) && (sameLine.Children.Count == 0))
				{
					// there are no children, so remove this line
					m_CompleteItemNodeDiffLines.Remove(sameLine);
					targetParent.RemoveChild(sameLine);
				}
				else
				{
					// show the line
					sameLine.Expanded = true;
					sameLine.PotentialVisible = true;
				}
			}
		}

		private void BuildItemNodeLineTree(IEnumerable<IParameterSetItem> parameterSetItemTree, List<ItemNodeLine> lineTree, int level, ItemNodeLine parent, List<ItemNodeLine> oldNodes)
		{
			foreach (var item in parameterSetItemTree)
			{
				if (!m_SupportedItems.Contains(item))
					continue;

				// create the line and insert it
				var line = CreateItemNodeLine(item, level, parent, oldNodes);
				var prop = item as IProperty;
				if (prop != null && prop.Format != PropertyFormat.Compound && prop.Format != PropertyFormat.ResultConstant)
				{
					line[0].InitContent = prop.ToString();
				}
				else
				{
					line[0].InitContent = string.Empty;
				}

				m_CompleteItemNodeLines.Add(line);
				lineTree.Add(line);

				// culture categories, that only contain channel groups should be flatted so instead of showing
				// CultureCategory
				//	Ch1
				//	Ch2
				// we show
				//	Ch1
				//	Ch2

				var childrenToBuild = item.GetChildren();
				IParameterSetItem filteredParent;

				// this loop checkes for children to be filtered and iterates the hierarchy until the set of considered children doesn't change
				do
				{
					filteredParent = ItemHasOnlyOneChildDirectory(childrenToBuild);
					if (filteredParent != null)
					{
						childrenToBuild = filteredParent.GetChildren();
					}
				} while (filteredParent != null);

				BuildItemNodeLineTree(childrenToBuild, line.Children, level + 1, line, oldNodes);

				// The category is removed from column 0's supported names and items too, so later
				// columns can no longer match it and it cannot come back as a row.
				if (line.IsCategory && line.Children.Count == 0)
				{
					// cleanup
					m_SupportedNames[0].Remove(line.CompareId);
					m_SupportedItems.Remove(item);
					m_CompleteItemNodeLines.Remove(line);
					lineTree.Remove(line);
				}
			}
		}

		private IParameterSetItem ItemHasOnlyOneChildDirectory(IEnumerable<IParameterSetItem> items)
		{
			if (items.Count(x => !x.Filtered()) == 1)
			{
				// This filter also excludes internal items when the feature toggle is off, which
				// the count above does not do. When the only unfiltered child is internal, no
				// child is returned.
				var child = items.FirstOrDefault(x => !x.Filtered() && (!x.Internal || FeatureToggle.Internal.IsActive));
				if (child != null && child.IsOfType<ChannelGroup>())
				{
					return child;
				}
			}
			return null;
		}

		private void BuildSupportedSet(IEnumerable<IParameterSetItem> parameterSetItemTreeItems, HashSet<string> setToBuild)
		{
			var set = new HashSet<IParameterSetItem>();
			BuildSupportedParameterSetItemsSet(parameterSetItemTreeItems, set);
			foreach (var paramSetItem in set)
			{
				setToBuild.Add(paramSetItem.CompareId);
			}
		}

		/// <summary>
		///     Traverses all parameterSetItems and remembers those parts of the hierarchy that are supported.
		/// </summary>
		/// <param name="parameterSetItemTreeItems">The parameterSetItems to be checked for</param>
		/// <param name="setToBuild">The output set with all supported parameterSetItems</param>
		/// <returns>True: some of the given parameterSetItems are supported, False: no item is supported</returns>
		private bool BuildSupportedParameterSetItemsSet(IEnumerable<IParameterSetItem> parameterSetItemTreeItems, HashSet<IParameterSetItem> setToBuild)
		{
			var supported = false;
			foreach (var paramSetItem in parameterSetItemTreeItems)
			{
				if (paramSetItem.Filtered())
					continue;

				setToBuild.Add(paramSetItem);
				// An item is kept only if one of its children is visible and the recursion finds
				// something supported below it. A category or property group without visible
				// children is dropped. Any other leaf counts as supported.
				if (paramSetItem.GetChildren().Any(p => p.Visible))
				{
					if (BuildSupportedParameterSetItemsSet(paramSetItem.GetChildren(), setToBuild))
					{
						supported = true;
					}
					else
					{
						setToBuild.Remove(paramSetItem);
					}
				} // Categories with no childs should not be marked as supported
				else if (paramSetItem.IsOfType<Category>() || paramSetItem.IsOfType<PropertyGroup>())
				{
					setToBuild.Remove(paramSetItem);
				}
				else
				{
					// every normal member of the tree is by hypothesis supported
					supported = true;
				}
			}

			return supported;
		}

		/// <summary>
		///     Function to copy a ItemNodeLine
		/// </summary>
		/// <param name="sample">ItemNodeLine which should be copied</param>
		/// <param name="parent">Parent of the new ItemNodeLine</param>
		/// <returns>The newly copied ItemNodeLine</returns>
		private ItemNodeLine CopyLine(ItemNodeLine sample, ItemNodeLine parent)
		{
			var line = new ItemNodeLine(MAX_NUMBER_OF_COLUMNS)
			{
				Level = sample.Level,
				Parent = parent,
				ItemGrid = m_ItemGrid,
				ImageIndex = sample.ImageIndex,
				Expanded = sample.Expanded,
				Visible = sample.Visible,
				PotentialVisible = sample.PotentialVisible,
				Name = sample.Name,
				CompareId = sample.CompareId,
				Text = sample.Text,
			};
			for (var i = 0; i < MAX_NUMBER_OF_COLUMNS; i++)
			{
				line[i] = sample[i];
			}
			return line;
		}
		#endregion // Private methods

		#region Tree builder
		private ItemNodeLine CreateItemNodeLine(IParameterSetItem parameterSetItem, int level, ItemNodeLine parent, List<ItemNodeLine> oldNodes)
		{
			// is there something to reuse, when comparing items, only reuse items if it belongs to same device *type*
			if ((oldNodes != null) && (parameterSetItem.Device.Handle != null))
			{
				// An old line is reused only when its column 0 item compares equal under m_Compare
				// and belongs to a device of the same handle TypeId. Items without a device handle
				// never reuse a line.
				var oldNode = oldNodes.FirstOrDefault(x =>
					m_Compare.IsEqual(x[0].ParameterSetItem, parameterSetItem)
					&& x[0].ParameterSetItem.Device.Handle != null
					&& x[0].ParameterSetItem.Device.Handle.TypeId == parameterSetItem.Device.Handle.TypeId);

				if (oldNode != null)
				{
					oldNode[0].ParameterSetItem = parameterSetItem;
					oldNode[0].NotSupported = false;
					oldNode[0].Valid = true;
					oldNode.Level = level;
					oldNode.Parent = parent;
					oldNode.ItemGrid = m_ItemGrid;
					oldNode.ImageIndex = parameterSetItem.GetChildren().Any() ? 1 : 0;
					oldNode.Name = parameterSetItem.Name;
					// Forces the ancestors of a previously visible line to be expanded. The
					// PotentialVisible value set here is then overwritten by the parent-based rule
					// on the next statement.
					if (oldNode.Visible)
					{
						for (var item = oldNode.Parent; item != null; item = item.Parent)
						{
							item.PotentialVisible = true;
							item.Expanded = true;
						}
						oldNode.PotentialVisible = true;
					}
					// parent is dereferenced here when level is not 0, so a non-root line needs a
					// parent.
					oldNode.PotentialVisible = (level == 0) || (parent.Expanded && parent.PotentialVisible);
					oldNode.Reset();
					// if the type is still the same, we can use the old entity
					return oldNode;
				}
			}

			// if no old node has been found, create a new one
			var newNode = new ItemNodeLine(MAX_NUMBER_OF_COLUMNS)
			{
				Level = level,
				Parent = parent,
				ItemGrid = m_ItemGrid,
				ImageIndex = parameterSetItem.GetChildren().Any() ? 1 : 0,
				Expanded = parameterSetItem.GetChildren().Any() && level == 0,
				Visible = (level == 0) || (parent.Expanded && parent.PotentialVisible),
				PotentialVisible = (level == 0) || (parent.Expanded && parent.PotentialVisible),
				Name = parameterSetItem.Name,
				CompareId = parameterSetItem.CompareId,
				Text = parameterSetItem.Text,
				[0] = new ItemNode { ParameterSetItem = parameterSetItem, NotSupported = false, ItemGrid = m_ItemGrid }
			};

			return newNode;
		}

		private void UpdateItemNodeContent(ItemNode itemNode)
		{
			var prop = itemNode.ParameterSetItem as IProperty;
			if (prop != null)
			{
				// For Compound and ResultConstant properties the existing content is left
				// unchanged.
				if (prop.Format != PropertyFormat.Compound && prop.Format != PropertyFormat.ResultConstant && prop.Format != PropertyFormat.Date && prop.Format != PropertyFormat.Date_Ymd)
				{
					itemNode.InitContent = prop.ToString();
				}
				else if (prop.Format == PropertyFormat.Date || prop.Format == PropertyFormat.Date_Ymd)
				{
					itemNode.InitContent = prop.ToString();
				}
			}
			else
			{
				itemNode.InitContent = string.Empty;
			}
		}

		private ItemNode CreateItemNode(IParameterSetItem item)
		{
			var node = new ItemNode { ParameterSetItem = item, NotSupported = false, ItemGrid = m_ItemGrid };
			UpdateItemNodeContent(node);
			return node;
		}

		private static ItemNode CreateDummyNode(bool isCategory, IParameterSetItem sampleItem)
		{
			var node = new ItemNode();
			if (isCategory)
			{
				node.ParameterSetItem = new ParameterSetItemInstance(null, new Category { Name = sampleItem.Name, Text = sampleItem.Text });
			}
			else
			{
				node.ParameterSetItem = new ParameterSetItemInstanceProperty(null, new Property { Name = sampleItem.Name, Text = sampleItem.Text });
			}
			node.NotSupported = true;
			return node;
		}

		private ItemNodeLine CreateDummyItemNodeLine(IParameterSetItem sampleItem, ItemNodeLine parent, int insertPos, int index)
		{
			var dummyNode = CreateDummyNode(parent == null, sampleItem);
			var visible = (parent == null) || (parent.Expanded && parent.PotentialVisible);
			var line = new ItemNodeLine(MAX_NUMBER_OF_COLUMNS)
			{
				Level = parent == null ? 0 : parent.Level + 1,
				Parent = parent,
				ItemGrid = m_ItemGrid,
				Expanded = (parent == null),
				Visible = visible,
				PotentialVisible = visible,
				Index = insertPos,
				ImageIndex = 0,
				Name = sampleItem.Name,
				CompareId = sampleItem.CompareId,
				Text = sampleItem.Text,
			};
			// Only the columns before index get placeholders, and each gets its own dummy node
			// instance. Columns after index stay null until CompleteDataStructure fills them.
			for (var i = 0; i < index; i++)
			{
				line[i] = (i == 0) ? dummyNode : CreateDummyNode(parent == null, sampleItem);
			}

			return line;
		}

		private int GetNumberOfAllChildren(ItemNodeLine line)
		{
			if (line.Children.Count == 0)
			{
				return 0;
			}
			var count = line.Children.Count;
			foreach (var item in line.Children)
			{
				count += GetNumberOfAllChildren(item);
			}
			return count;
		}

		private IParameterSetItem GetItemFromItemRootList(string name, IEnumerable<IParameterSetItem> items)
		{
			foreach (var item in items)
			{
				if (item.Name == name)
				{
					return item;
				}
				var item2 = GetItemFromItemRootList(name, item.GetChildren());
				if (item2 != null)
				{
					return item2;
				}
			}
			return null;
		}
		#endregion // Tree builder
	}
}
