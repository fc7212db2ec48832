/*
 * Builds file names from a pattern by replacing each known placeholder definition with the text
 * that placeholder produces for a given date. One variant then adds an extension when the expanded
 * name has none. Substitution is done by a private helper that replaces every occurrence.
 */
using System;
using System.IO;

namespace Siemens.Automation.PMC.Base.Util.IO
{
    public class FileName
    {
        /// <summary>
        /// A private constructor keeps this class static-only.
        /// </summary>
        private FileName() 
        {
        }

        public static string CreateFromPlaceHoldersExpression(string expresion, DateTime fromDate)
        {
            foreach( PlaceHolder ph in PlaceHolder.GetPlaceHolderList())
            {
                expresion = Replace(expresion, ph.Definition, ph.Value(fromDate));
            }
            return expresion;
        }

        public static string CreateFromPlaceHoldersExpressionAddExtension(string expresion, DateTime fromDate, string ext)
        {
            foreach (PlaceHolder ph in PlaceHolder.GetPlaceHolderList())
            {
                expresion = Replace(expresion, ph.Definition, ph.Value(fromDate));
            }
            // The extension check runs after substitution, and a null or empty extension leaves
            // the name unchanged. For example, "log_X" with "txt" ends in ".txt", while a name
            // that already has an extension keeps it.
            if(!Path.HasExtension(expresion) && ext != null && ext != "")
            {
                expresion = Path.ChangeExtension(expresion, ext);
            }
            return expresion;
        }

        /// <summary>
        /// Replaces every non-overlapping occurrence from left to right. For "a_X_b_X" with "X" to
        /// "1", the result becomes "a_1" with "_b_X" left, then "a_1_b_1" with "" left. Nothing
        /// remains, so "a_1_b_1" is returned.
        /// </summary>
        private static string Replace(string text, string find, string replace)
        {
            int i = text.IndexOf(find);
            string replaceText = "";
            while (i != -1)
            {
                replaceText += text.Substring(0, i) + replace;
                text = text.Substring(i + find.Length);
                i = text.IndexOf(find);
            }
            if (text.Length > 0)
            {
                replaceText += text;
            }
            return replaceText;
        }

    }
}
