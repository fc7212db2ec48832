using System.Linq;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Properties
{
  using log4net;
  using System.Reflection;

  /// <summary>
  /// Extension methods for IParameterSetItems
  /// </summary> 
  public static class IParameterSetItemExtensions
  {
    /// <summary>
    /// returns the shadow of a specific type
    /// </summary>
    /// <typeparam name="T">the type of the shadow item</typeparam>
    /// <param name="item">the item whose shadow has to be retrieved</param>
    /// <returns>returns the shadow of the item</returns>
    public static T GetShadow<T>(this IParameterSetItem item) where T : class
    {
      return item.GetShadow() as T;
    }

    /// <summary>
    /// returns the scale of an item
    /// </summary>
    /// <param name="item">the item whose scale has to be retrieved</param>
    /// <returns>the scale of the item</returns>
    public static int GetScale(this IParameterSetItem item)
    {
      if (item is IDeviceProperty)
      {
        return (item as IDeviceProperty).Scale;
      }
      else if (item is IChannel)
      {
        return (item as IChannel).Scale;
      }
      else
      {
        return 0;
      }
    }

    /// <summary>
    /// returns the unit of an item
    /// </summary>
    /// <param name="item">the item whose unit has to be retrieved</param>
    /// <returns>the unit of the item</returns>
    public static string GetUnit(this IParameterSetItem item)
    {
      // IProperty is checked before IChannel, so an item that is both returns the property's unit.
      // Items that are neither return "".
      IProperty property = item as IProperty;

      if (property != null)
      {
        return property.Unit;
      }

      IChannel channel = item as IChannel;
      if (channel != null)
      {
        return channel.Unit;
      }

      return "";
    }

    /// <summary>
    /// returns all children of a parameter set item
    /// </summary>
    /// <param name="item">the current item</param>
    /// <returns>all children of a parameter set item</returns>
    public static IEnumerable<IParameterSetItem> GetAllChildren(this IParameterSetItem item)
    {
      return GetAllChildren(item, x => true);
    }

    /// <summary>
    /// get all children of a parameter set item which fullfill a specific condition
    /// </summary>
    /// <param name="item">the current item</param>
    /// <param name="validElement">condition evaluation function</param>
    /// <returns>all children which fullfill a specific condition</returns>
    public static IEnumerable<IParameterSetItem> GetAllChildren(this IParameterSetItem item, System.Func<IParameterSetItem, bool> validElement)
    {
      foreach (var child in item.GetChildren())
      {
        if (!validElement(child))
        {
          continue;
        }

        yield return child;

        foreach (var grandchild in GetAllChildren(child, validElement))
        {
          yield return grandchild;
        }
      }
    }

    /// <summary>
    /// Is the parameterset item read only
    /// </summary>
    /// <param name="item">ParameterSetItem</param>
    /// <returns>True if item is read only</returns>
    public static bool IsReadOnly(this IParameterSetItem item)
    {
      if (item.Device == null)
      {
        return true;
      }

      if (item.ReadOnly)
      {
        return true;
      }

      if (!item.ReadOnlyTagExpressionParser.IsEmpty)
      {
        return item.ReadOnlyTagExpressionParser.Evaluate(new TagExpressions.DeviceReadOnlyTagEvaluator(item.Device));
      }

      // Empty entries from ";;" are ignored. Each tag is trimmed before lookup, but the
      // empty-string test runs before trimming, so a whitespace-only entry is looked up as "".
      if ((item.ReadOnlyTags.Split(';')).Any(tag => tag != string.Empty && item.Device.ReadOnlyTags.Contains(tag.Trim())))
      {
        return true;
      }

      IProperty property = item as IProperty;
      return property != null && property.PropertyByte == PropertyByteProperties.Readonly;
    }

    /// <summary>
    /// returns whether the item is active
    /// </summary>
    /// <param name="item">the current item</param>
    /// <returns>is the item active , else not active</returns>
    public static bool GetActive(this IParameterSetItem item)
    {
      IDeviceProperty deviceProperty = item as IDeviceProperty;
      if (deviceProperty != null)
      {
        // Only IDeviceProperty and IChannel carry an Active flag; any other item reports false.
        s_Logger.DebugFormat("GetActive - property: {0}, result {1}", deviceProperty.Name, deviceProperty.Active);
        return deviceProperty.Active;
      }

      IChannel deviceChannel = item as IChannel;
      if (deviceChannel != null)
      {
        s_Logger.DebugFormat("GetActive - channel: {0}, result {1}", deviceChannel.Name, deviceChannel.Active);
        return deviceChannel.Active;
      }
      s_Logger.DebugFormat("GetActive - not found, returning false:");
      return false;
    }

    /// <summary>
    /// set the item as active or not
    /// </summary>
    /// <param name="item">the current item</param>
    /// <param name="active">set or unset active</param>
    public static void SetActive(this IParameterSetItem item, bool active)
    {
      // Not an either/or test: an item that implements both interfaces has both flags set. The
      // change always spreads to every descendant.
      IDeviceProperty deviceProperty = item as IDeviceProperty;
      if (deviceProperty != null)
      {
        deviceProperty.Active = active;
      }

      IChannel deviceChannel = item as IChannel;
      if (deviceChannel != null)
      {
        deviceChannel.Active = active;
      }

      foreach (IParameterSetItem child in item.GetChildren())
      {
        SetActive(child, active);
      }
    }

    /// <summary>
    /// set the item visible or invisible if the item is not hidden
    /// </summary>
    /// <param name="item">the current item</param>
    /// <param name="isVisible">visible state</param>
    public static void SetVisible(this IParameterSetItem item, bool isVisible)
    {
      // Hidden items keep their own Visible state, but their children are still updated.
      if (!item.Hidden)
      {
        item.Visible = isVisible;
      }

      foreach (IParameterSetItem child in item.GetChildren())
      {
        SetVisible(child, isVisible);
      }
    }
    // logger
    private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
  }

  /// <summary>
  /// Extensions for IEnumerable of IParameterSetItem
  /// </summary>
  public static class IEnumerableIParameterSetItemExtensions
  {
    /// <summary>
    /// Returns an IEnumerable which iterates all items of an IParameterSetItem tree (including the items themselves)
    /// </summary>
    /// <param name="items">parameterset items</param>
    /// <returns>all items of an IParameterSetItem tree (including the items themselves)</returns>
    public static IEnumerable<IParameterSetItem> GetAllItems(this IEnumerable<IParameterSetItem> items)
    {
      return GetAllItems(items, x => true);
    }

    /// <summary>
    /// Returns a filtered IEnumerable which iterates all items of an IParameterSetItem tree (including the items themselves)
    /// </summary>
    /// <param name="items">parameterset items</param>
    /// <param name="validElement">filter expression</param>
    /// <returns>all items of an IParameterSetItem tree (including the items themselves)</returns>
    public static IEnumerable<IParameterSetItem> GetAllItems(this IEnumerable<IParameterSetItem> items, System.Func<IParameterSetItem, bool> validElement)
    {
      foreach (IParameterSetItem item in items)
      {
        if (!validElement(item))
        {
          continue;
        }

        yield return item;

        foreach (IParameterSetItem child in item.GetAllChildren(validElement))
        {
          yield return child;
        }
      }
    }
    /// <summary>
    /// Generic version of GetAllItems
    /// </summary>
    /// <typeparam name="T">The type to filter for</typeparam>
    /// <param name="items">the parameterset items</param>
    /// <returns>All items of an IParameterSetItem tree (including the items themselves)</returns>
    public static IEnumerable<T> GetAllItems<T>(this IEnumerable<IParameterSetItem> items) where T : class
    {
      // Type filtering happens after the walk, so items of another type are still descended into.
      return GetAllItems(items).OfType<T>();
    }

    /// <summary>
    /// Generic version of GetAllItems
    /// </summary>
    /// <typeparam name="T">The type to filter for</typeparam>
    /// <param name="items">the parameterset items</param>
    /// <param name="validElement">The selector</param>
    /// <returns>All items of an IParameterSetItem tree (including the items themselves)</returns>
    public static IEnumerable<T> GetAllItems<T>(this IEnumerable<IParameterSetItem> items, System.Func<IParameterSetItem, bool> validElement) where T : class
    {
      return GetAllItems(items, validElement).OfType<T>();
    }

    /// <summary>
    /// Get a specific type of child items, return only the casted items of a specific type
    /// </summary>
    /// <typeparam name="T">type of returned child items</typeparam>
    /// <param name="item">parameterset item to get the pecific childs</param>
    /// <returns>only child items of a specific type</returns>
    public static IEnumerable<T> GetChildren<T>(this IParameterSetItem item) where T : class
    {
      return item.GetChildren().OfType<T>();
    }
  }
}
