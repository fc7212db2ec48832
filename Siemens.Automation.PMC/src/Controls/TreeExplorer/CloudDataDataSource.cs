/*
 * Builds and edits a flat list of tree nodes that mirrors a device's cloud-data groups: group
 * nodes have Parent 0, and channel nodes carry the Id of their group in Parent. The constructor
 * reads the device's groups and channels once. After that, the edit methods change the list and
 * pass the matching change to the device's ICloudData, so the two stay in step. InsertNode keeps
 * the channels of a group in the order of the device's parameter-set channels. Sampling periods
 * are converted through the "SamplingTimes" drop-down of the UDC parameter set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.TreeExplorer
	{
	/// <summary>
	/// One node of the flat tree list. A group node has Parent 0 and IsGroup true. A channel node
	/// has the group's Id in Parent and the group's Name in GroupName, so a rename must update both
	/// places.
	/// </summary>
	[DebuggerDisplay(value: "Name = {Name}; GroupName = {GroupName}; Id = {Id}; Parent = {Parent}")]
	public class CloudDataGroupElement
		{
		/// <summary>
		/// The content of the channel.
		/// </summary>
		public String Content { get; set; }
		/// <summary>
		/// <para>Get or sets the Name of the TreeList Node.</para><br />
		/// <para>Name must be unique.</para><br />
		/// <para>Corresponds with the Identifier in the parameter set.</para>
		/// </summary>
		public String Name { get; set; }
		/// <summary>
		/// Set only on channel nodes; group nodes leave it null.
		/// </summary>
		public String GroupName { get; set; }
		public String SamplingPeriod { get; set; }
		/// <summary>
		/// <para>Get or sets the Id of the TreeList Node.</para><br />
		/// <para>Id must be unique.</para>
		/// </summary>
		public Int32 Id { get; set; }
		/// <summary>
		/// Id of the owning group node, or 0 for a group node.
		/// </summary>
		public Int32 Parent { get; set; }

		public Boolean IsGroup { get; set; }
		public Int32 ImageIndex { get; set; }
		/// <summary>
		/// the directories of this group element
		/// </summary>
		public String Directory { get; set; }
		}

	public class CloudDataGroups
		{
		/// <summary>
		/// Flat list handed to the tree as its data source. Its order is the display order, which
		/// InsertNode maintains.
		/// </summary>
		readonly BindingList<CloudDataGroupElement> m_CloudDataElements;
		/// <summary>
		/// Counter behind every Id. It is incremented before each use and never decremented, so Ids
		/// start at 1 and removed Ids are not reused.
		/// </summary>
		int m_LastID;
		ICloudData m_CloudData;
		/// <summary>
		/// Group that AddRemoveElement falls back to when the requested group name is not found.
		/// AddNewGroup and each add set it, and Remove clears it when that group is deleted.
		/// </summary>
		CloudDataGroupElement m_LastUsedGroup;
		Device m_Device;

		internal CloudDataGroups(Device device)
			{
			m_CloudDataElements = new BindingList<CloudDataGroupElement>();
			// The device must implement ICloudDataProvider; otherwise this cast throws
			// InvalidCastException.
			m_CloudData = ((ICloudDataProvider)device).CloudData;
			m_Device = device;
			m_LastID = 0;
			foreach (CloudDataGroup group in m_CloudData.Groups)
				{
				CloudDataGroupElement rootDataGroupElement = new CloudDataGroupElement
					{
					Id = ++m_LastID,
					Name = group.Name,
					Content = group.Name,
					SamplingPeriod = SamplingPeriodToString(group.SamplingPeriod),
					Parent = 0,
					IsGroup = true,
					ImageIndex = 1
					};
				m_CloudDataElements.Add(rootDataGroupElement);

				foreach (String channelName in group.ChannelNames)
					{
					// The display text comes from the parameter set. A channel unknown there shows
					// its raw name instead.
					IParameterSetItem item = device.ParameterSetChannels.Get(channelName);
					String name = item != null ? item.Text : channelName;
					CloudDataGroupElement childDataGroupElement = new CloudDataGroupElement
						{
						Id = ++m_LastID,
						Name = channelName,
						Content = name,
						SamplingPeriod = SamplingPeriodToString(1),
						GroupName = rootDataGroupElement.Name,
						Parent = rootDataGroupElement.Id,
						IsGroup = false,
						ImageIndex = 0,
						Directory = GetDirectory(channelName)
						};
					// Channels go through InsertNode rather than Add, so they appear in
					// parameter-set order and not in the order the device lists them.
					InsertNode(childDataGroupElement, rootDataGroupElement);
					}
				}
			}

		public BindingList<CloudDataGroupElement> GetDataSource()
			{
			return m_CloudDataElements;
			}

		/// <summary>
		/// Gets Element in Group with name 'name'
		/// </summary>
		public CloudDataGroupElement GetElement(String name, String groupName)
			{
			CloudDataGroupElement group;
			// Matches the first element of any kind with that name, not only group nodes. If none
			// matches, null is returned without searching for the channel.
			group = m_CloudDataElements.FirstOrDefault(g => g.Name == groupName);
			if (group != null)
				{
				return m_CloudDataElements.FirstOrDefault(element => element.Name == name && element.Parent == group.Id);
				}
			return null;
			}

		public CloudDataGroupElement AddNewGroup()
			{
			var name = "---";
			var x = 1;
			// Tries "---", then "--- #1", "--- #2" and so on, until no node of any kind has the
			// name. For example, if "---" and "--- #1" exist, the result is "--- #2".
			while (m_CloudDataElements.Any(x1 => x1.Name == name))
				{
				name = "--- #" + x++;
				}
			CloudDataGroupElement dataGroupElement = new CloudDataGroupElement
				{
				Id = ++m_LastID,
				Name = name,
				Content = name,
				SamplingPeriod = SamplingPeriodToString(1),
				Parent = 0,
				IsGroup = true,
				ImageIndex = 1
				};
			m_CloudDataElements.Add(dataGroupElement);
			// Registers the new group with the device under the same name and a sampling period of
			// 1.
			m_CloudData.ModifyGroup(name, name, 1);
			m_LastUsedGroup = dataGroupElement;
			return dataGroupElement;
			}

		public void UpdateGroup(String oldName, String newName)
			{
			var group = m_CloudDataElements.FirstOrDefault(x => x.Name == oldName);
			// ReSharper disable once InvertIf
			if (group != null)
				{
				foreach (var element in m_CloudDataElements.Where(x => x.Parent == group.Id))
					{
					element.GroupName = newName;
					}
				group.Name = newName;
				}
			// Called even when no node named oldName was found, so the device is told about the
			// rename in either case.
			m_CloudData.ModifyGroup(oldName, newName, 1);
			}

		/// <summary>
		/// Removes given elements, and refreshes cloudDataGroup in Device
		/// </summary>
		public IList<CloudDataGroupElement> Remove(IEnumerable<CloudDataGroupElement> elements) {
		    // Collects the channel nodes taken out. A removed group contributes its children to
		    // the result but not itself.
		    List<CloudDataGroupElement> result = new List<CloudDataGroupElement>();
			foreach (CloudDataGroupElement element in elements)
				{
				// remove all subnodes of the group too
				if (element.IsGroup == true)
					{
					List<CloudDataGroupElement> toRemove = m_CloudDataElements.Where(x => x.Parent == element.Id).ToList();
					m_CloudDataElements.Remove(element);
					toRemove.ForEach(x => m_CloudDataElements.Remove(x));
					result.AddRange(toRemove);
					// Renaming to an empty name is how a group is dropped on the device side. The
					// group's children need no separate call here.
					m_CloudData.ModifyGroup(element.Name, "", 1);
					if (element == m_LastUsedGroup)
						{
						m_LastUsedGroup = null;
						}
					}
				else if (!result.Contains(element))
					{
						m_CloudDataElements.Remove(element);
                        result.Add(element);
						m_CloudData.AddRemoveElement(element.Name, element.GroupName, false);
					}
				}
		    return result;
		}

		public void MoveTo(IEnumerable<CloudDataGroupElement> toMoveElements, CloudDataGroupElement toGroup)
			{
			List<CloudDataGroupElement> elementList = new List<CloudDataGroupElement>();
			// Selected groups are not moved themselves; only their channels are.
			foreach (CloudDataGroupElement element in toMoveElements)
				{
				// remove all subnodes of the group too
				if (element.IsGroup == true)
					{
					// Children of a selected group are taken out of the list before the move. Each
					// child is put back below, in the target group or, if it fails the duplicate
					// check, in its own group.
					List<CloudDataGroupElement> toRemove = m_CloudDataElements.Where(x => x.Parent == element.Id).ToList();
					toRemove.ForEach(x => m_CloudDataElements.Remove(x));
					elementList.AddRange(toRemove);
					}
				else if (!elementList.Contains(element))
					{
					elementList.Add(element);
					}
				}

			foreach (CloudDataGroupElement element in elementList)
				{
				// Moves only when the target group has no channel of that name. A channel that
				// fails the check keeps its old Parent, and when it was taken out with its group
				// it is reinserted there.
				if (m_CloudDataElements.All(x => x.Parent != toGroup.Id || x.Name != element.Name))
					{
					m_CloudData.AddRemoveElement(element.Name, element.GroupName, true, toGroup.Name);
					element.Parent = toGroup.Id;
					element.GroupName = toGroup.Name;
					}
				// Only channels taken out with a selected group are missing here. A channel that
				// was still in the list keeps its position; only its Parent and GroupName change.
				if (!m_CloudDataElements.Contains(element))
					{
					InsertNode(element, m_CloudDataElements.First(x => x.Id == element.Parent));
					}
				}
			}

		public void CopyTo(IEnumerable<CloudDataGroupElement> toCopyElements, CloudDataGroupElement toGroup)
			{
			List<CloudDataGroupElement> elementList = new List<CloudDataGroupElement>();
			foreach (CloudDataGroupElement element in toCopyElements)
				{
				// remove all subnodes of the group too
				if (element.IsGroup == true)
					{
					// Children are taken out and reinserted just below so that InsertNode can
					// place them again.
					List<CloudDataGroupElement> toRemove = m_CloudDataElements.Where(x => x.Parent == element.Id).ToList();
					toRemove.ForEach(x => m_CloudDataElements.Remove(x));
					elementList.AddRange(toRemove);
					}
				else if (!elementList.Contains(element))
					{
					elementList.Add(element);
					}
				}

			foreach (CloudDataGroupElement element in elementList)
				{
				// Each original is put back into its own group before the duplicate check, so the
				// check sees the full list.
				if (!m_CloudDataElements.Contains(element))
					{
					InsertNode(element, m_CloudDataElements.First(x => x.Id == element.Parent));
					}
				if (m_CloudDataElements.All(x => x.Parent != toGroup.Id || x.Name != element.Name))
					{
					// Goes through this class's AddRemoveElement, which creates a new node with a
					// fresh Id and registers it with the device. The original node stays where it
					// was.
					AddRemoveElement(element.Name, toGroup.Name, true, element.Content);
					}
				}
			}

		public IEnumerable<CloudDataGroupElement> GetGroups()
			{
			// Evaluated lazily, so the list is read when the result is enumerated. Changing the
			// list during that enumeration throws.
			foreach (CloudDataGroupElement groupElement in m_CloudDataElements.Where(x => x.IsGroup))
				{
				yield return groupElement;
				}
			}

		public Boolean ElementContained(String name)
			{
			return m_CloudDataElements.Any(x => x.Name == name);
			}

		/// <summary>
		/// On add, the result is non-null only when a new group had to be created, so callers can
		/// learn about it. On remove, it is always null.
		/// </summary>
		public CloudDataGroupElement AddRemoveElement(String elementName, String groupName, Boolean add, String content = "")
			{
			CloudDataGroupElement result = null;
			if (add)
				{
				// Like GetElement, this matches the first node of any kind with that name.
				CloudDataGroupElement group = m_CloudDataElements.FirstOrDefault(x => x.Name == groupName);
				if (group == null)
					{
					if (m_LastUsedGroup != null)
						{
						group = m_LastUsedGroup;
						}
					else
						{
						group = AddNewGroup();
						result = group;
						}
					}

				CloudDataGroupElement element = new CloudDataGroupElement
					{
					Id = ++m_LastID,
					Name = elementName,
					Content = content,
					GroupName = group.Name,
					Parent = group.Id,
					IsGroup = false,
					ImageIndex = 0,
					Directory = GetDirectory(elementName)
					};
				InsertNode(element, group);
				m_CloudData.AddRemoveElement(elementName, group.Name, true);
				m_LastUsedGroup = group;
				}
			else
				{
				if (String.IsNullOrEmpty(groupName))
					{
					List<CloudDataGroupElement> toRemove = new List<CloudDataGroupElement>();
					// An empty group name removes every node with that name in any group. They are
					// collected first because removing inside this loop would break the
					// enumeration.
					foreach (CloudDataGroupElement treeListNode in m_CloudDataElements.Where(x => x.Name == elementName))
						{
						toRemove.Add(treeListNode);
						m_CloudData.AddRemoveElement(treeListNode.Name, treeListNode.GroupName, false);
						}

					toRemove.ForEach(x => m_CloudDataElements.Remove(x));
					}
				else
					{
					CloudDataGroupElement element = GetElement(elementName, groupName);
					if (element != null)
						{
						m_CloudDataElements.Remove(element);
						m_CloudData.AddRemoveElement(elementName, groupName, false);
						}
					}
				}
			return result;
			}

		void InsertNode(CloudDataGroupElement element, CloudDataGroupElement group)
			{
			// Walks the parameter-set channels starting at this element's own name. The first one
			// already present in the group marks where to insert. With the order A, B, C and a
			// group holding A and C, inserting B finds C and goes before it. If the name is not in
			// the parameter set, or nothing later is in the group, the element is appended.
			IParameterSetItem item = m_Device.ParameterSetChannels.GetAll<IParameterSetItem>()
				.SkipWhile(paramSetItem => paramSetItem.Name != element.Name)
				.FirstOrDefault(paramSetItem => m_CloudDataElements.Any(groupElement => groupElement.Parent == group.Id && groupElement.Name == paramSetItem.Name));
			if (item == null)
				{
				m_CloudDataElements.Add(element);
				}
			else
				{
				m_CloudDataElements.Insert(m_CloudDataElements.IndexOf(GetElement(item.Name, group.Name)), element);
				}
			}

		public static String SamplingPeriodToString(Int32 period)
			{
			var dropdown = TypeId.UDC.GetParameterSet().DictionaryDropDown["SamplingTimes"] as DropDownCollection;
			// A period with no matching entry falls back to the text of the first drop-down item.
			var item = dropdown.FindItemByValueMember(period.ToString());
			if (item != null)
				{
				return item.Text;
				}
			return ((DropDownListItem)dropdown.Items[0]).Text;
			}

		public static Int32 SamplingPeriodToInt(String period)
			{
			var dropdown = TypeId.UDC.GetParameterSet().DictionaryDropDown["SamplingTimes"] as DropDownCollection;
			var item = dropdown.FindItemByDisplayMember(period);
			if (item != null)
				{
				return Int32.Parse(item.ValueMember);
				}
			// Text that is not in the drop-down maps to 1.
			return 1;
			}

		public static IEnumerable<Int32> GetSamplingPeriodsEnumerable()
			{
			// ReSharper disable once HeapView.BoxingAllocation
			return (TypeId.UDC.GetParameterSet().DictionaryDropDown["SamplingTimes"] as DropDownCollection).Items.ToArray().Select(x => Int32.Parse(((DropDownListItem)x).ValueMember));
			}

		/// <summary>
		/// Supplies the Directory path that the constructor and AddRemoveElement store on channel
		/// nodes.
		/// </summary>
		String GetDirectory(String channelName)
			{
			String directory = "";
			IParameterSetItem parent = m_Device.ParameterSetChannels.Get<IParameterSetItem>(channelName);
			// Walks up to the root. The root's own text is left out, so a channel two levels deep
			// gives "\\A\\B". A channel not found in the parameter set gives "".
			while (parent != null && parent.Parent != null)
				{
				parent = parent.Parent;
				directory = "\\" + parent.Text + directory;
				}
			return directory;
			}
		}
	}
