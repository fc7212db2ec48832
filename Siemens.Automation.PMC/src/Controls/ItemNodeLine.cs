namespace Siemens.Automation.PMC.Controls
{
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Drawing;
  using Siemens.Automation.PMC.Business;
  using Siemens.Automation.PMC.Business.Properties;
  using Siemens.Automation.PMC.Runtime;

  [DebuggerDisplay("Name = {Name}")]
  public class ItemNodeLine
  {
    public enum MatchType
    {
      Default,     //Default.
      Equal,       //Equal
      Different,   //Different
      Error,        //Error
      ReadOnly     //ReadOnly
    }

    /// <summary>
    /// One node per compared set, indexed in the same order as the grid columns.
    /// </summary>
    private readonly ItemNode[] m_List;
    private List<ItemNodeLine> m_Children;
    private ItemGridLineCheckbox m_Checkbox;

    /// <summary>
    /// Gets or sets the generic child selection state index.
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    /// Gets or sets the level of this node.
    /// </summary>
    public int Level { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is potentially visible.
    /// </summary>
    /// <remarks>
    /// A potentially visible item is not necessarily really drawn always. If there is a filter setting or search
    /// pattern defined, it might be even contained within a collapsed parent node. Because it's still flagged as
    /// potential visible, any search next item request is able to find it.
    /// </remarks>
    public bool PotentialVisible { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is visible.
    /// </summary>
    /// <remarks>
    /// A node might be visible or not visible, for instance a parent node might need to be visible based on filter or
    /// search settings. In the both cases, this property is <c>true</c> but not displayed to the user.
    /// </remarks>
    public bool Visible { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="ItemNodeLine"/> is expanded.
    /// </summary>
    public bool Expanded { get; set; }

    /// <summary>
    /// Gets or sets the item grid.
    /// </summary>
    public ItemGrid ItemGrid { get; set; }

    public int ImageIndex { get; set; }

    /// <summary>
    /// Gets the number of nodes.
    /// </summary>
    public int NodesCount
    {
      get { return m_List.Length; }
    }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    public string Name { get; set; }

    public string CompareId { get; set; }

    /// <summary>
    /// Gets or sets the text.
    /// </summary>
    public string Text { get; set; }

    public string ErrorText { get; set; }

    internal ItemGridLineCheckbox Checkbox
    {
      // Created on first access, so lines that never show a checkbox allocate none.
      get { return m_Checkbox ?? (m_Checkbox = new ItemGridLineCheckbox()); }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is a category.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is a category; otherwise, <c>false</c>.
    /// </value>
    public bool IsCategory
    {
      get
      {
        // Category, root and runtime-info checks all read slot 0 only, so slot 0 must be filled
        // before these are used.
        return m_List[0].ParameterSetItem.IsOfType<Category>();
      }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is a root node.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is a root; otherwise, <c>false</c>.
    /// </value>
    public bool IsRoot
    {
      get
      {
        // Any property answers here directly: only Compound or None format counts as root, and the
        // group check below is reached only for non-properties.
        var property = m_List[0].ParameterSetItem as IProperty;
        if (property != null)
        {
          return property.Format == PropertyFormat.Compound || property.Format == PropertyFormat.None;
        }

        return m_List[0].ParameterSetItem.IsOfType<PropertyGroup>();
      }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is a IRuntimeInfo.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if this instance is a IRuntimeInfo; otherwise, <c>false</c>.
    /// </value>
    public bool IsIRuntimeInfo
    {
      get { return m_List[0].ParameterSetItem is IRuntimeInfo; }
    }

    /// <summary>
    /// Gets a list of all childen items.
    /// </summary>
    public List<ItemNodeLine> Children
    {
      get { return m_Children; }
    }

    /// <summary>
    /// Gets or sets the parent node of this instance.
    /// </summary>
    public ItemNodeLine Parent { get; set; }

    /// <summary>
    /// Gets or sets the <see cref="ItemNode"/> at the specified index.
    /// </summary>
    public ItemNode this[int index]
    {
      get
      {
        // Out-of-range reads return null rather than throwing.
        if (index < 0 || index >= m_List.Length)
        {
          return null;
        }

        return m_List[index];
      }
      set
      {
        // Out-of-range writes are silently ignored.
        if (index < 0 || index >= m_List.Length)
        {
          return;
        }

        m_List[index] = value;
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ItemNodeLine"/> class.
    /// </summary>
    /// <param name="count">The count.</param>
    public ItemNodeLine(int count)
    {
      // The slot count is fixed here, one slot per compared parameter set, and never changes.
      m_List = new ItemNode[count];
      m_Children = new List<ItemNodeLine>();
    }

    public void Reset()
    {
      // Replaces the list rather than clearing it, so a list obtained earlier from Children keeps
      // its old items.
      m_Children = new List<ItemNodeLine>();
    }

    /// <summary>
    /// Updates all nodes according to a given sample.
    /// </summary>
    /// <param name="sample">The sample.</param>
    public void UpdateNodes(ItemNodeLine sample)
    {
      // Copies node references slot by slot. The sample's indexer returns null past its own
      // length, so a shorter sample leaves the extra slots empty.
      for (int i = 0; i < m_List.Length; i++)
      {
        m_List[i] = sample[i];
      }
    }

    /// <summary>
    /// Adds the child item.
    /// </summary>
    /// <param name="child">The child.</param>
    public void AddChild(ItemNodeLine child)
    {
      m_Children.Add(child);
    }

    /// <summary>
    /// Removes the child item.
    /// </summary>
    /// <param name="child">The child.</param>
    public void RemoveChild(ItemNodeLine child)
    {
      m_Children.Remove(child);
    }

    public MatchType GetCompareResult(int index)
    {
      // An out-of-range index or an empty slot yields Error instead of throwing, so the grid can
      // draw a missing value.
      if (index < 0 || index >= m_List.Length || m_List[index] == null)
        return MatchType.Error;

      IProperty property = m_List[index].ParameterSetItem as IProperty;

      // Slot 0 is the reference set the others are compared against, so it only ever reports
      // ReadOnly or Default, never Equal or Different.
      if (index == 0) //First elment.
      {
        if (property != null && property.IsReadOnly())
          return MatchType.ReadOnly;
        else
          return MatchType.Default;
      }

      else if (m_List[0].Content == m_List[index].Content)
      {
        // Read-only is reported only when the content matches the reference. Differing content
        // reports Different even for a read-only property.
        if (property != null && property.IsReadOnly())
          return MatchType.ReadOnly;
        else
          return MatchType.Equal;
      }
      else
        return MatchType.Different;

    }

    public MatchType GetCompareResult()
    {
      // Error only when the line has no slots, for example when it was built with a count of zero.
      if (m_List == null || m_List.Length == 0)
        return MatchType.Error;

      // Starts at 1 because slot 0 is the reference. A pair is skipped when either side is
      // NotSupported or the slot is empty, so a line whose other slots are all empty or
      // unsupported reports Equal.
      for (int i = 1; i < m_List.Length; i++)
      {
        if (!m_List[0].NotSupported && m_List[i] != null && !m_List[i].NotSupported)
        {
          if (m_List[0].Content != m_List[i].Content)
          {
            return MatchType.Different;
          }
        }
      }

      return MatchType.Equal;
    }
  }

  /// <summary>
  /// Click area and check state of the checkbox drawn for a line.
  /// </summary>
  public class ItemGridLineCheckbox
  {
    /// <summary>
    /// Gets or sets the rectangle.
    /// </summary>
    public Rectangle Rectangle { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="ItemGridLineCheckbox"/> is checked.
    /// </summary>
    public bool Checked { get; set; }
  }
}
