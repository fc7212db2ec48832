/*
 * Edits a date-shaped string in place, tracking a caret (SelStart) and a selection length. Digits
 * overwrite positions, and deletions write spaces instead of removing characters. Separators,
 * taken from the current culture's date separator, are never overwritten, so the text keeps its
 * length and layout. A caller builds it from a text and selection, calls one of the Do overloads,
 * then reads Text and SelStart back.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

namespace Siemens.Automation.PMC.Controls
{
    internal class SiemensTextController
    {
        // properties

        public int SelStart
        {
            get;
            set;
        }

        public int SelLength
        {
            get;
            set;
        }

        private string m_Text;

        public String Text
        {
            get
            {
                return m_Text;
            }
            set
            {
                m_Text = value;
            }
        }

        private char Separator
        {
            get
            {
                // Only the first character of the culture's separator is used.
                return System.Globalization.DateTimeFormatInfo.CurrentInfo.DateSeparator[0];
            }
        }


        public SiemensTextController(string text, int start, int length)
        {
            m_Text = text;
            SelStart = start;
            SelLength = length;
        }

        /// <summary>
        /// Insert char at SelStart and change sel pos
        /// if some text is selected it is cleard.
        /// </summary>
        /// <param name="c"></param>
        public void Do(char c)
        {
            // With a selection, the digit is written first, then SelLength-1 Delete presses each
            // blank the next non-blank, non-separator character at or after the caret.
            if (SelLength == 0)
            {
                DoChar(c);
                return;
            }

            DoChar(c);
            for (int i = 0; i < SelLength-1; i++)
            {
                DoKey(Keys.Delete);
            }
            SelLength = 0;
                      
        }

        /// <summary>
        /// 'insert text' at Selstart 
        /// if some text is selected it is cleard.
        /// </summary>
        /// <param name="s"></param>
        public void Do(string s)
        {
            // The original selection end is kept so the part not overwritten by typed digits can
            // be blanked afterwards.
            int end = SelStart + SelLength;
            string t = s.Replace(Separator.ToString(), "");
            // Only accepted digits use up the selection. Example: "12/34/5678", SelStart 0,
            // SelLength 5, s "9/8" gives t "98"; after both digits the caret is 3 with SelLength
            // 3, then positions 3 to 4 are blanked, giving "98/  /5678".
            for (int i = 0; i < t.Length && SelLength > 0; i++)
            {
                if (DoChar(t[i]))
                {
                    SelLength--;
                }
            }
            // The rest of the selection, from the caret to its end, is blanked; separators in it
            // stay.
            SelLength = Math.Max(0, end - SelStart);
            DoKeys(Keys.Delete);
            SelLength = 0;
        }

        /// <summary>
        /// With a selection, any key acts as delete. Each pass blanks the same range, so repeating
        /// it does not change the result.
        /// </summary>
        public void Do(Keys keys)
        {
            if (SelLength == 0)
            {
             DoKey(keys);
             return;
            }
            for (int i = 0; i < SelLength; i++)
            {
                DoKeys(Keys.Delete);           
            }
            SelLength = 0;
        }

        private bool DoChar(char c)
        {
            // The limit is the length of the culture's short date pattern, not the text length.
            if (SelStart >= DateTimeFormatInfo.CurrentInfo.ShortDatePattern.Length)
            {
                return false;
            }
             
            // Typing the separator only moves the caret past the next separator and is reported as
            // not entered.
            if ( c == Separator)
            {
                int i = m_Text.IndexOf(c, SelStart);
                if (i != -1)
                  SelStart = i + 1;
                return false;
            }
            
            if ( !char.IsDigit(c) )
                return false;

            // A digit typed on a separator lands in the following position.
            if (m_Text[SelStart] == Separator) { SelStart++; };
            Replace(c);

            SelStart++;

            // skip separator
            if ((SelStart < m_Text.Length) && (m_Text[SelStart] == Separator)) {SelStart++; };

            return true;
        }

        private void DoKey(Keys keys)
        {
            int start;

            switch (keys)
            {
                // Example: "12/34", caret 3: the caret steps back to the '/', then to 1, and the
                // '2' is blanked, giving "1 /34" with caret 1.
                case Keys.Back:
                    if (SelStart == 0) return;

                    SelStart--;

                    if (m_Text[SelStart] == Separator) { SelStart--; };

                    Replace(' ');

                    break;
                // Blanks the first non-blank, non-separator character from the caret on, then
                // restores the caret; if none is found, the caret position itself is passed to
                // Replace.
                case Keys.Delete:
                    start = SelStart;

                    for (int i = SelStart; i < m_Text.Length; i++)
                    {
                        if ( (m_Text[i] != ' ') && (m_Text[i] != Separator))
                        {
                            SelStart = i;
                            break;
                        }
                    }

                    Replace(' ');

                    SelStart = start;
                    break;
                default:
                    break;

            }

        }

        /// <summary>
        /// Only Delete is handled: every non-separator in [SelStart, SelStart+SelLength) becomes a
        /// space, and the caret is restored.
        /// </summary>
        private void DoKeys(Keys keys)
        {
            int start;

            switch (keys)
            {
                case Keys.Delete:
                    start = SelStart;
                    int end = SelStart + SelLength;

                    for (int i = SelStart; i < end; i++)
                    {
                        if (m_Text[i] != Separator)
                        {
                            SelStart = i;
                            Replace(' ');
                        }
                    }
                    SelStart = start;
                    break;
            }
        }

        /// <summary>
        /// Doing nothing past the end or on a separator keeps the text length and separators
        /// unchanged.
        /// </summary>
        private void Replace(char c)
        {
            if (SelStart >= m_Text.Length)
                return;
            if ( m_Text[SelStart] != Separator )
            m_Text = m_Text.Substring(0, SelStart) + c.ToString() + m_Text.Substring(SelStart + 1);
        }

    }
}
