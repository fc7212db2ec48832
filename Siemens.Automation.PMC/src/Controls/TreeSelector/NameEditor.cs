namespace Siemens.Automation.PMC.Controls.TreeSelector
{
  using System;
  using System.ComponentModel;
  using System.Drawing.Design;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;
  using Siemens.Automation.PMC.Business;
  using Siemens.Automation.PMC.Business.Devices.BDS;
  using Siemens.Automation.PMC.Business.Properties;

  /// <summary>
  /// PanelEventArgs
  /// </summary>
  public class PanelEventArgs : EventArgs
  {
    /// <summary>
    /// Gets or sets the selected item.
    /// </summary>
    /// <value>
    /// The selected item.
    /// </value>
    public TreeNode SelectedItem { get; set; }

    #region .  Constructors  .

    /// <summary>
    /// Initializes a new instance of the <see cref="PanelEventArgs"/> class.
    /// </summary>
    /// <param name="selectedItem">The selected item.</param>
    public PanelEventArgs(TreeNode selectedItem)
    {
      SelectedItem = selectedItem;
    }
    #endregion
  }

  /// <summary>
  /// Shows which types of Items are allowed to select.
  /// </summary>
  public class ItemAttribute : Attribute
  {
    /// <summary>
    /// Gets or sets the item types.
    /// </summary>
    /// <value>
    /// The item types.
    /// </value>
    public System.Type[] ItemTypes { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="ItemAttribute"/> class.
    /// </summary>
    /// <param name="itemTypes">The item types.</param>
    public ItemAttribute(params System.Type[] itemTypes)
    {
      ItemTypes = itemTypes;
    }
  }
  /// <summary>
  /// Shows which tree (by name) is used for selection.
  /// </summary>
  public class TreeAttribute : Attribute
  {
    /// <summary>
    /// Gets or sets the item tree names.
    /// </summary>
    /// <value>
    /// The item tree names.
    /// </value>
    public string[] ItemTreeNames { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="TreeAttribute"/> class.
    /// </summary>
    /// <param name="itemTreeNames">The item tree names.</param>
    public TreeAttribute(params string[] itemTreeNames)
    {
      ItemTreeNames = itemTreeNames;
    }
  }

  /// <summary>
  /// NameEditor
  /// </summary>
  /// <seealso cref="System.Drawing.Design.UITypeEditor" />
  public class NameEditor : UITypeEditor
  {
    #region .  Constructors  .

    /// <summary>
    /// Initializes a new instance of the <see cref="NameEditor"/> class.
    /// </summary>
    public NameEditor()
    {
    }
    #endregion

    #region .  Members  .

    /// <summary>
    /// The editor service (used as a DropDown)
    /// </summary>
    private IWindowsFormsEditorService m_EditorService;

    private System.Windows.Forms.TreeNode m_TreeNode;
    private Panel m_Panel;
    #endregion

    /// <summary>
    /// Edits the value.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="provider">The provider.</param>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      Siemens.Automation.PMC.Business.Properties.ParameterSet parameterSet;
      System.Type[] itemTypes = null;

      // The instance is checked for IExternalLink before ParameterSetItem, so an external link
      // takes its parameter set from the device rather than from the item itself. The cast assumes
      // such an instance is also a ParameterSetItem.
      if (context.Instance is IExternalLink)
      {
        var externalParameterSetDeviceType = ((IExternalLink)(context.Instance as ParameterSetItem)).ExternalParameterSetDeviceType;
        switch (externalParameterSetDeviceType)
        {
          case SupportedExternalParameterSetDeviceType.BDS:
            {
              parameterSet = BDSDevice.ParameterSet;
              break;
            }
          default:
            // Only BDS devices are handled; any other external device type throws instead of
            // showing an empty tree.
            throw new ArgumentOutOfRangeException();
        }
      }
      else if (context.Instance is ParameterSetItem)
      {
        parameterSet = (context.Instance as ParameterSetItem).ParameterSet;
      }
      else
      {
        // Instances that are neither external links nor parameter set items get no drop-down, and
        // the edit yields null.
        return null;
      }

      m_EditorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
      if (m_EditorService == null || context == null)
        return null;

      var treeList = new System.Collections.Generic.List<ItemTree>();
      // Several TreeAttributes all add their trees, in attribute order; a later ItemAttribute
      // replaces the types of an earlier one. Without an ItemAttribute, itemTypes stays null.
      foreach (var attribute in context.PropertyDescriptor.Attributes)
      {
        if (attribute is ItemAttribute)
        {
          itemTypes = ((ItemAttribute)attribute).ItemTypes;
        }
        else if (attribute is TreeAttribute)
        {
          foreach (var itemTreeName in ((TreeAttribute)attribute).ItemTreeNames)
          {
            // Tree names missing from the parameter set are skipped, so the panel can be built
            // with fewer trees than named, or none.
            if (parameterSet.DictionaryTrees.ContainsKey(itemTreeName))
            {
              treeList.Add(parameterSet.DictionaryTrees[itemTreeName]);
            }
          }
        }
      }
      var itemTrees = new ItemTree[treeList.Count];
      for (int i = 0; i < treeList.Count; i++)
      {
        itemTrees[i] = treeList[i];
      }
      m_Panel = new Panel(itemTrees, value as Item, itemTypes, InfoType.Name, true);
      m_Panel.Width = 300;
      m_Panel.Height = 400;
      m_Panel.ItemClick += OnItemClicked;
      
      // Reset before each drop-down so that a value picked in an earlier edit is not returned when
      // this one closes without a click.
      m_TreeNode = null;
      // show this model stuff
      m_EditorService.DropDownControl(m_Panel);
      // The drop-down can close without a click, so the panel is released here as well.
      if (m_Panel != null)
      {
        m_Panel.Dispose();
        m_Panel = null;
      }
      // Nothing was clicked, so the incoming value is returned unchanged and the property is not
      // modified.
      if (m_TreeNode == null)
        return (Item)value;

      // The result is whatever the clicked node carries in Tag, not the node itself.
      return m_TreeNode.Tag;
    }

    /// <summary>
    /// Gets the edit style.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <returns></returns>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      // The drop-down is offered only when there is an instance, because EditValue reads the
      // parameter set from it.
      if (context != null && context.Instance != null)
        return UITypeEditorEditStyle.DropDown;

      return base.GetEditStyle(context);
    }

    /// <summary>
    /// Gets a value indicating whether this editor provides a UI-based editor for the specified context.
    /// </summary>
    /// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext" /> that represents the context information about a data type.</param>
    /// <returns>
    ///   <see langword="true" /> if the specified context is resizable; otherwise, <see langword="false" />.
    /// </returns>
    public override bool GetPaintValueSupported(ITypeDescriptorContext context)
    {
      return false;
    }

    /// <summary>
    /// Called when [item clicked].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="PanelEventArgs"/> instance containing the event data.</param>
    public void OnItemClicked(object sender, EventArgs e)
    {
      // The null check keeps a second click from using the panel after it has already been
      // disposed.
      if (m_Panel != null)
      {
        // The selection is stored before the drop-down closes, because EditValue reads it once
        // DropDownControl returns.
        m_TreeNode = ((PanelEventArgs)e).SelectedItem;
        m_EditorService.CloseDropDown();

        // Dispose of the control.
        m_Panel.Dispose();
        m_Panel = null;
      }
    }


  }
}
