/*
 * Holds one release note text with its language tag and picks the note matching the current
 * thread's culture.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Devices
{

    public class ReleaseNote
    {

        public string Language { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// Compares the first two letters of each Language, ignoring case, with the culture's
        /// two-letter code, so "de-DE" matches German. With no match the first note wins. An empty
        /// list, or a Language shorter than two characters, throws.
        /// </summary>
        public static string GetCurrentNote(List<ReleaseNote> notes)
        {

            foreach (var n in notes)
            {
                if (n.Language.Substring(0, 2).ToUpper() == System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName.ToUpper())
                {
                    return n.Text;
                }
            }
            return notes[0].Text;
        }
    }
}
