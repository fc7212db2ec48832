/*
 * Wraps one ParameterSetItem definition as an instance that belongs to a ParameterSetInstances
 * collection and a device. The instance adds its own state (ReadOnly, Visible and an optional Text
 * override) and forwards the other members to the definition. Parent and children are found by
 * name through the same collection. Filtering runs a fixed chain of checks against the device. The
 * description is expanded by evaluating an embedded "fn:(" expression with the device's expression
 * value provider.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
  [DebuggerDisplay("{ParameterSetItem.Name},{ParameterSetItem.GetType().Name}")]
  public class ParameterSetItemInstance : IParameterSetItem
  {
    #region constructors & destructors

    /// <summary>
    /// ReadOnly and Visible are copied from the definition once, so later changes on this instance
    /// do not touch the shared definition.
    /// </summary>
    public ParameterSetItemInstance(ParameterSetInstances parameterSetInstances, ParameterSetItem parameterSetItem)
    {
      m_ParameterSetInstances = parameterSetInstances;
      m_ParameterSetItem = parameterSetItem;
      ((IParameterSetItem) this).ReadOnly = ParameterSetItem.ReadOnly;
      ((IParameterSetItem) this).Visible = ParameterSetItem.Visible;
    }

    #endregion

    #region methods

    /// <summary>
    /// GetDisplayValue returns an empty string here, so ToString only shows something in subclasses
    /// that override it.
    /// </summary>
    public override string ToString()
    {
      return GetDisplayValue();
    }

    #endregion

    #region private members

    private readonly ParameterSetInstances m_ParameterSetInstances;
    private readonly ParameterSetItem m_ParameterSetItem;

    /// <summary>
    /// Null means no override, and the Text getter then falls back to the definition's text.
    /// </summary>
    private string m_Text;
    #endregion

    #region protected members

    protected ParameterSetInstances ParameterSetInstances { get { return m_ParameterSetInstances; } }

    protected ParameterSetItem ParameterSetItem { get { return m_ParameterSetItem; } }

    /// <summary>
    /// Hook for subclasses; the base class never filters by connection type.
    /// </summary>
    protected virtual bool FilteredBySupportedConnectionType()
    {
      return false;
    }

    protected virtual string GetDisplayValue()
    {
      return "";
    }

    #endregion

    #region IItem Members

    string IItem.Name
    {
      get { return m_ParameterSetItem.Name; }
    }

    #endregion

    #region IParameterSetItem Members

    ParameterSetInstances IParameterSetItem.ParameterSetInstances
    {
      get { return m_ParameterSetInstances; }
    }

    Device IParameterSetItem.Device
    {
      get
      {
        if (m_ParameterSetInstances != null)
          return m_ParameterSetInstances.Device;

        return null;
      }
    }

    /// <summary>
    /// The parent definition's name is resolved in this instance's collection, so the parent shows
    /// up as the instance of that collection, not as the bare definition.
    /// </summary>
    IParameterSetItem IParameterSetItem.Parent
    {
      get
      {
        if (ParameterSetItem.Parent != null)
          return m_ParameterSetInstances.Get(ParameterSetItem.Parent.Name);

        return null;
      }
    }

    string IParameterSetItem.CompareId
    {
      get { return ParameterSetItem.CompareId; }
    }

    /// <summary>
    /// Sub- and superscript tags are stripped first, and only then is the text checked for an
    /// "fn:(" expression to evaluate.
    /// </summary>
    string IParameterSetItem.Description
    {
      get
      {
        string paraDsec = this.ParameterSetItem.Description;
        paraDsec = Macro.RemoveSubSuperscriptTags(paraDsec);
            if (paraDsec.Contains("fn:("))
            {
                return UpdateDescWithValues(paraDsec);
            }

            return paraDsec;
      }
    }

    bool IParameterSetItem.Hidden
    {
      get { return ParameterSetItem.Hidden; }
    }

    bool IParameterSetItem.Internal
    {
      get { return ParameterSetItem.Internal; }
    }

    string IParameterSetItem.Mnemonic
    {
      get { return ParameterSetItem.Mnemonic; }
    }

    string IParameterSetItem.SupportedFirmware
    {
      get { return ParameterSetItem.SupportedFirmware; }
    }

    bool IParameterSetItem.ReadOnly { get; set; }

    string IParameterSetItem.ReadOnlyTags
    {
      get { return ParameterSetItem.ReadOnlyTags; }
    }

    string IParameterSetItem.Tags
    {
      get { return ParameterSetItem.Tags; }
    }

    Properties.TagExpressions.TagExpression IParameterSetItem.ReadOnlyTagExpressionParser
    {
      get { return ParameterSetItem.ReadOnlyTagExpressionParser; }
    }

    Properties.TagExpressions.TagExpression IParameterSetItem.TagExpressionParser
    {
      get { return ParameterSetItem.TagExpressionParser; }
    }

    string IParameterSetItem.Text
    {
      // Setting Text to null brings back the definition's text.
      get { return (m_Text == null) ? ParameterSetItem.Text : m_Text; }
      set { m_Text = value; }
    }

    bool IParameterSetItem.Visible { get; set; }

    /// <summary>
    /// The setter ignores its value; the id always comes from the definition.
    /// </summary>
    public Int32 SourceId
    {
      get { return ParameterSetItem.GetSourceID(); }
      set { }
    }

    string IParameterSetItem.GetPath()
    {
      return ParameterSetItem.GetPath();
    }

    /// <summary>
    /// Checks run in a fixed order and stop at the first that returns true, so later checks are
    /// skipped once one filters the item.
    /// </summary>
    bool IParameterSetItem.Filtered()
    {
      IParameterSetItem _this = this;
      if (_this.FilteredBySupportedConnectionType())
        return true;

      if (_this.FilteredBySupportedFirmware())
        return true;

      if (_this.FilteredBySupportedTags())
        return true;

      if (_this.FilteredByPropertyByte())
        return true;

      if (_this.FilteredByVisibility())
        return true;

      return false;
    }

    bool IParameterSetItem.FilteredBySupportedConnectionType()
    {
      return FilteredBySupportedConnectionType();
    }

    bool IParameterSetItem.FilteredBySupportedFirmware()
    {
      return ParameterSetItemFilter.FilteredBySupportedFirmware(m_ParameterSetInstances.Device,
        ParameterSetItem.SupportedFirmware);
    }

    bool IParameterSetItem.FilteredByPropertyByte()
    {
      return ParameterSetItemFilter.FilteredByPropertyByte(this as IProperty);
    }

    bool IParameterSetItem.FilteredBySupportedTags()
    {
      return ParameterSetItemFilter.FilteredBySupportedTags(m_ParameterSetInstances.Device, ((IParameterSetItem) this).Tags,
        ((IParameterSetItem) this).TagExpressionParser);
    }

    bool IParameterSetItem.FilteredByVisibility()
    {
      return ParameterSetItemFilter.FilteredByVisibility(((IParameterSetItem) this).Visible, ((IParameterSetItem) this).Internal);
    }

    /// <summary>
    /// Select is deferred, so each child is looked up by name in the collection only when the
    /// result is enumerated.
    /// </summary>
    IEnumerable<IParameterSetItem> IParameterSetItem.GetChildren()
    {
      return ParameterSetItem.Items.Cast<Item>().Select(x => m_ParameterSetInstances.Get(x.Name));
    }

    /// <summary>
    /// Each call builds a new ParameterSetInstances for the same device and category, with the flag
    /// set to true, and returns its item with this item's name.
    /// </summary>
    IParameterSetItem IParameterSetItem.GetShadow()
    {
      // von der neuen parameterSetInstance holt man sich das shadow datenobjekt
      ParameterSetInstances instances = new ParameterSetInstances(m_ParameterSetInstances.Device, m_ParameterSetInstances.Category, true);
      return instances.Get(((IItem) this).Name);
    }

    /// <summary>
    /// The test uses the definition's runtime type, not this wrapper's.
    /// </summary>
    bool IParameterSetItem.IsOfType<T>()
    {
      return ParameterSetItem is T;
    }

    #endregion

    #region private methodes

    /// <summary>
    /// The text from the first "fn:(" onward is taken. If it contains a "?" followed by "(", the
    /// whole tail is evaluated as an if-else and replaced by the string result. Otherwise the tail
    /// is cut after its first ")" and evaluated as a number. For example, "Max fn:(a*2) rpm" yields
    /// "fn:(a*2)", and that part is replaced by the number's ToString output.
    /// </summary>
    private string UpdateDescWithValues(string desc)
    {
      string evaluateValueWithExpression = desc.Substring(desc.IndexOf("fn:("));
      double value;
      if (evaluateValueWithExpression.RegexMatch(@".*\?\s*\(.*"))
      {
        string resultText = ExpressionEvaluator.EvaluateIfElse<string>(evaluateValueWithExpression, ParameterSetInstances.Device.ExpressionValueProvider);
        return desc.Replace(evaluateValueWithExpression, resultText);

      }

      evaluateValueWithExpression = evaluateValueWithExpression.Substring(0, evaluateValueWithExpression.IndexOf(")") + 1);
      value = ExpressionEvaluator.Evaluate(evaluateValueWithExpression, ParameterSetInstances.Device.ExpressionValueProvider);

      return desc.Replace(evaluateValueWithExpression, value.ToString());
    }

    /// <summary>
    /// Climbs the gateway-parent chain. A handle that is itself UDC gives false. If any ancestor
    /// reached through gateway parents is UDC, the result is true. The climb stops with false when
    /// there is no parent.
    /// </summary>
    protected bool IsUDCGateway(IProjectItemHandle handle)
    {
        if (handle.TypeId == TypeId.UDC)
            return false;

        if (handle.GetGatewayParent().IsNotNull() && handle.GetGatewayParent().TypeId == TypeId.UDC)
            return true;

        return handle.GetGatewayParent().IsNotNull() && IsUDCGateway(handle.GetGatewayParent());
    }
    #endregion
  }
}
