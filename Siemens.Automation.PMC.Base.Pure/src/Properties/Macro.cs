using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
    #region Public static
    /// <summary>
    /// Global registry of text macros written as {name}, shared across the whole process.
    /// </summary>
    public static class Macro
    {
        /// <summary>
        /// Declare, if the macro should be expanded. 
        /// </summary>
        /// <remarks>
        /// This can change the behavior of property object, because a macro can be unexpanded by the coder
        /// and therefor the value of the propert is returned as the macro. In standard scenarios this 
        /// behavior should not appear, but some special cases need maybe that the macros are not expanded.
        /// 
        /// The danger is obvious: if the code is not designed without the macro expanding, the code
        /// becomes inconsistent with the macros. Then the macros are no more useful!!!
        /// 
        /// With TEDOM 1.1 the macros have been replaced by PropertyTokens. This avoids this kind of
        /// implicit behavior.
        /// </remarks>
        public static bool ExpansionActive = true;

        /// <summary>
        /// Neither the registry nor the expansion flag is synchronized.
        /// </summary>
        static Dictionary<string, MacroHandler> s_Macros = new Dictionary<string,MacroHandler>();

        /// <summary>
        /// The first handler registered for a name wins; later registrations with the same name are
        /// ignored silently.
        /// </summary>
        public static void Add(string text, MacroHandler handler)
        {
            if (!s_Macros.ContainsKey(text))
            {
                s_Macros.Add(text, handler);
            }
        }

        /// <summary>
        /// An unknown macro is written back with its braces, so text with no handler stays as it
        /// was.
        /// </summary>
        public static string ExpandMacro(string macro)
        {
            if (s_Macros.ContainsKey(macro))
            {
                MacroHandler handler = s_Macros[macro];
                return handler(macro);
            }
            {
                return "{" + macro + "}";
            }
        }

        /// <summary>
        /// A single pass with two states: state 0 copies text, state 1 gathers a macro name up to
        /// '}'. Nested braces are not supported, and "{a{b}" looks up the name "a{b".
        /// </summary>
        public static string Expand(string text)
        {
            if (!ExpansionActive)
                return text;

            StringBuilder stringBuilder = new StringBuilder(100);
            StringBuilder macroBuilder  = new StringBuilder(10);

            int  state = 0;
            
            foreach (char character in text)
            {
                switch (state)
                {
                    case 0: if (character == '{')
                            {
                                state = 1;
                            }
                            else
                            {
                                stringBuilder.Append(character);
                            }
                            break;
                    case 1: if (character == '}')
                            {
                                state = 0;
                                stringBuilder.Append(ExpandMacro(macroBuilder.ToString()));
                                macroBuilder.Remove(0, macroBuilder.Length);
                            }
                            else
                            {
                                macroBuilder.Append(character);
                            }
                            break;
                }
            }

            // A '{' that is never closed is kept as plain text, so "x{abc" returns "x{abc".
            if (state == 1)
            {
                stringBuilder.Append('{').Append(macroBuilder.ToString());
            }
            return stringBuilder.ToString();
        }
    }
    #endregion
}
