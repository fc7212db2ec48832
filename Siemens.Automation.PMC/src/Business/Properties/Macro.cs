using System;
using System.Collections.Generic;
using System.Text;

namespace Siemens.Automation.PMC.Business.Properties
{
  public static class Macro
  {
    /// <summary>
    /// A process-wide registry of macros. The dictionary is not synchronized, so Add, Remove and
    /// Expand must not run concurrently.
    /// </summary>
    static readonly Dictionary<String, MacroHandler> s_Macros = new Dictionary<string, MacroHandler>();

    /// <summary>
    /// Add out-of-the-box usable macros needed for expansion macro strings
    /// </summary>
    /// <param name="text">Macro text to be used for expansion</param>
    /// <param name="handler">MacroHanlder used for expansion</param>
    public static void Add(String text, MacroHandler handler)
    {
      // The first handler registered for a name wins; adding it again is silently ignored.
      if (!s_Macros.ContainsKey(text))
      {
        s_Macros.Add(text, handler);
      }
    }

    /// <summary>
    /// Remove a macro used for expansion of macro strings
    /// </summary>
    /// <param name="text">Macro text to be removed</param>
    public static void Remove(String text)
    {
      s_Macros.Remove(text);
    }

    /// <summary>
    /// Expand a given string.
    /// E.g. "Device {IP}" will become "Device 192.168.0.199".
    /// </summary>
    /// <param name="text">The string to expand.</param>
    /// <returns>The expanded string.</returns>
    public static string Expand(String text)
    {
      // A two-state scanner that does not support nesting. A "{" inside a macro becomes part of
      // the macro name, and text after an unclosed "{" is kept as it was.
      StringBuilder result = new StringBuilder(150);
      StringBuilder macro = new StringBuilder(10);
      int state = 0;
      foreach (char c in text)
      {
        switch (state)
        {
          case 0: // Default state
            if (c == '{')
            {
              state = 1; // Start catching macro
            }
            else
            {
              result.Append(c); // Everything outside curly brackets
            }
            break;

          case 1: // Catch a macro
            switch (c)
            {
              case '}':
                state = 0; // Macro complete
                result.Append(ExpandMacro(macro.ToString()));
                macro.Remove(0, macro.Length);
                break;
              default:
                macro.Append(c); // Macro so far
                break;
            }
            break;
        }
      }
      if (state == 1)
      {
        result.Append('{').Append(macro.ToString());
      }
      return result.ToString();
    }

    public static string RemoveSubSuperscriptTags(this string expression)
    {
      // Removes only these exact lowercase tags. Tags with attributes or in upper case are left in
      // place.
      return expression.Replace("<sub>", "").Replace("</sub>", "").Replace("<sup>", "").Replace("</sup>", "").Replace("<b>", "").Replace("</b>", "").Replace("<i>", "").Replace("</i>", "");
    }

    private static String ExpandMacro(String macro)
    {
      MacroHandler handler;
      if (s_Macros.TryGetValue(macro, out handler))
      {
        return handler.Invoke(macro);
      }
      // Unknown macros are put back with their braces, so "{X}" with no handler stays "{X}".
      return "{" + macro + "}"; // Keep if no handler for macro
    }
  }
}
