using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Threading;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Summary description for DateBox.
    /// </summary>
    public class SiemensDateTextBox : SiemensBaseTextEdit
    {
        #region constructor
        public SiemensDateTextBox()
        {
            BorderStyle = BorderStyle.None;
            // Selecting on Enter and correcting on Leave keep each editing session starting from a
            // selected, valid text.
            Enter += new System.EventHandler(this.DateBox_Enter);
            Leave += new System.EventHandler(this.DateBox_Leave);
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            // 
            // SiemensDateTextBox
            // 
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
        #endregion


        #region Overrides of the base control

        /// <summary>
        /// Multiline is disabled for this component
        /// </summary>
        [
        Category("Behavior"),
        Description("Multiline is not allowed"),
        DefaultValue(false),
        Browsable(false)
        ]
        public override bool Multiline
        {
            get { return base.Multiline; }
            // Any assigned value is ignored; the box always stays single line.
            set { base.Multiline = false; }
        }

        /// <summary>
        /// AllowDrop is disabled for this component
        /// </summary>
        [
        Category("Behavior"),
        Description("AllowDrop is not allowed"),
        DefaultValue(false),
        Browsable(false)
        ]
        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            // Any assigned value is ignored; drag and drop stays off.
            set { base.AllowDrop = false; }
        }

        /// <summary>
        /// CharaterCasing is disabled for this component
        /// </summary>
        [
        Category("Behavior"),
        Description("CharacterCasing is not allowed"),
        DefaultValue(CharacterCasing.Normal),
        Browsable(false)
        ]
        public new CharacterCasing CharacterCasing
        {
            get { return base.CharacterCasing; }
            // Any assigned value is ignored; casing stays Normal.
            set { base.CharacterCasing = CharacterCasing.Normal; }
        }

        /// <summary>
        /// WordWrap is disabled for this component
        /// </summary>
        [
        Category("Behavior"),
        Description("WordWrap is not allowed"),
        DefaultValue(false),
        Browsable(false)
        ]
        public new bool WordWrap
        {
            get { return base.WordWrap; }
            // Any assigned value is ignored; word wrap stays off.
            set { base.WordWrap = false; }
        }

        /// <summary>
        /// MaxLengthis disabled for this component. 
        /// </summary>
        [
        Category("Behavior"),
        Description("Specifies maximum length of a String. Change is not allowed"),
        DefaultValue(15),
        Browsable(false)
        ]
        public override int MaxLength
        {
            get { return base.MaxLength; }
            // Any assigned value is replaced by 10.
            set { base.MaxLength = 10; }
        }

        /// <summary>
        /// AcceptsReturn is disabled for this component. 
        /// </summary>
        [
        Category("Behavior"),
        Description("AcceptsReturn is not allowed"),
        DefaultValue(false),
        Browsable(false)
        ]
        public new bool AcceptsReturn
        {
            get { return base.AcceptsReturn; }
            // Any assigned value is ignored; Return is never accepted as input.
            set { base.AcceptsReturn = false; }
        }

        /// <summary>
        /// Sets an overwrites the general Text-Property.
        /// With this method only valid dates will be accepted.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Text that is not a valid date is replaced by the blank pattern instead of being
                // stored.
                if (IsValidDate(value))
                {
                    base.Text = value;    
                }
                else
                {
                    base.Text = PatternText();
                }
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Specifies if a new entered number should replace another number
        /// </summary>
        [
        Category("Behavior"),
        Description("Specifies if Numbers should be overwritten"),
        DefaultValue(true)
        ]
        public bool OverWriteMode
        {
            get { return m_bOverwrite; }
            set { m_bOverwrite = value; }
        }
        /// <summary>
        /// display programmer name
        /// </summary>
        [
        Category("Misc"),
        Description("Name of Developer")
        ]
        public string Author
        {
            get { return "Jane Doe"; }
        }
        #endregion

        #region Methodes and Events

        private const int WM_KEYDOWN = 0x0100;
        /// <summary>
        /// The upper bound is exclusive in every comparison below.
        /// </summary>
        private readonly static DateTime m_MaxDate = new DateTime(2106, 2, 6);
        private readonly Regex m_RegexValidNumbers = new Regex("[0-9]");
        private bool m_bOverwrite = true;

        /// <summary>
        /// Raised when the Text field loses the focus and the date has been validated
        /// </summary>
        public event EventHandler FinishEditing;

        /// <summary>
        /// Gets the Focus of the Text field. Selects all entered Text
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DateBox_Enter(Object sender, System.EventArgs e)
        {
            SelectAll();
        }

        /// <summary>
        /// lost the focus of the Text field. Validates the entered Date and correct if wrong.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DateBox_Leave(System.Object sender, System.EventArgs e)
        {
            DateTime vDtIgnore;
            // Writing base.Text skips the validating setter; the corrected text is set before
            // FinishEditing is raised, so handlers see the final date.
            base.Text = MakeValidDate(this.Text, out vDtIgnore);
            OnFinishEditing(new EventArgs());
        }

        /// <summary>
        /// Is evoked when the user has finished editing the Text inside the inputTextBox
        /// </summary>
        /// <param name="e"></param>
        private void OnFinishEditing(System.EventArgs e)
        {
            // Without subscribers, nothing is raised.
            if (this.FinishEditing != null)
            {
                this.FinishEditing.Invoke(this, e);
            }
        }

        /// <summary>
        /// check which keys are pressed
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            int iSelStart = this.SelectionStart;
            int iSelLength = this.SelectionLength;

            // Only keys whose key code is a digit character pass, which excludes the numeric
            // keypad; modifier combinations are also excluded.
            char cvalid = Convert.ToChar(e.KeyValue);

            if (e.Modifiers == 0 && Char.IsDigit(cvalid))
            {
                // The controller computes the new text and selection for overwriting digits in
                // place.
                SiemensTextController vTC = new SiemensTextController( Text, iSelStart, iSelLength);
                vTC.Do(System.Convert.ToChar(e.KeyValue));
                // Writing base.Text skips the validating setter, because partial input would fail
                // date parsing.
                base.Text = vTC.Text;
                this.SelectionStart = vTC.SelStart;
                this.SelectionLength = vTC.SelLength;
                e.SuppressKeyPress = true;
            }
            base.OnKeyDown(e);
        }


        /// <summary>
        /// set default Text if no Text is set
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            if (Text.Length == 0)
            {
                // Empty text goes through the Text setter again and comes back as the blank
                // pattern.
                this.ResetText();
            }
        }

        /// <summary>
        /// Select the full text if the Box got the focus
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            // Repaints the box and its children before the text is selected.
            this.Invalidate(true);
            this.SelectAll();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Get the Text pattern of ToShortDateString(), however all chars besides the DateSeparator are replaced.
        /// </summary>
        /// <returns>required textpattern</returns>
        public string PatternText()
        {
            string sSeperator = Thread.CurrentThread.CurrentCulture.DateTimeFormat.DateSeparator;
            DateTime vDT = new System.DateTime();
            // Formats DateTime.MinValue in the short date format and turns every non-separator
            // character into a space; e.g. "dd.MM.yyyy" gives "  .  .    ".
            string vResult = vDT.ToShortDateString().RegexReplace(string.Format("[^{0}]", sSeperator), " ");
            MaxLength = this.TextLength;
            return vResult;
        }


        /// <summary>
        /// Is the concrete way to activate keys inside the TextBox
        /// </summary>
        /// <param name="msg">MessageObject</param>
        /// <returns></returns>
        public override bool PreProcessMessage(ref System.Windows.Forms.Message msg)
        {

            if (msg.Msg == WM_KEYDOWN)
            {
                int vKey = (int)msg.WParam;
                int iSelStart = this.SelectionStart;
                int iSelLength = this.SelectionLength;

                // Back and Delete are handled here and reported as processed, so the text box
                // never removes characters itself and the separators stay in place.
                if ((Keys)vKey == Keys.Back || ((Keys)vKey == Keys.Delete))
                {
                    SiemensTextController vTC = new SiemensTextController(Text, iSelStart, iSelLength);
                    vTC.Do((Keys)vKey);

                    base.Text = vTC.Text;
                    this.SelectionStart = vTC.SelStart;
                    this.SelectionLength = vTC.SelLength;
                    // Returning true stops further processing of this key.
                    return true;
                }
            }
            return base.PreProcessMessage(ref msg);
        }

        /// <summary>
        /// Converts a Date string into a valid Date with the format of ToShortDateString()
        /// </summary>
        /// <returns></returns>
        public DateTime GetShortDate()
        {
            DateTime vDt;
            // The displayed text is not changed here; only the corrected date is returned.
            this.MakeValidDate(this.Text, out vDt);
            return vDt;
        }

        /// <summary>
        /// Compares the date with the CultureInfo of DateTimeFormatInfo
        /// </summary>
        /// <returns></returns>
        internal bool IsValidDate(string dateString)
        {
            // The blank pattern text counts as valid, so an empty box can show its separators.
            if (dateString == this.PatternText())
            {
                return true;
            }
            DateTime outValue;
            if (DateTime.TryParse(dateString, CultureInfo.CurrentCulture, DateTimeStyles.None, out outValue))
            {
                // This overload checks only the lower year bound; the private overload also checks
                // m_MaxDate.
                return outValue.Year > 1969;
            }
            else
            {
                // Unparsable text counts as valid only when the box is both disabled and hidden.
                return (!(this.Enabled) && !(this.Visible));
            }
        }

        /// <summary>
        /// Compares the date with the CultureInfo of DateTimeFormatInfo
        /// </summary>
        /// <returns></returns>
        private bool IsValidDate(string dateString, out DateTime dateResult)
        {
            if (DateTime.TryParse(dateString, CultureInfo.CurrentCulture, DateTimeStyles.None, out dateResult))
            {
                // Accepted range is 1 Jan 1970 up to but excluding m_MaxDate; disabled and hidden
                // boxes accept any unparsable text.
                return (dateResult.Year >= 1970 && dateResult < m_MaxDate);
            }
            else
            {
                return (!(this.Enabled) && !(this.Visible));
            }
        }

        internal string MakeValidDate(string dateString, out DateTime dr)
        {
            DateTime vDateTime;
            if (IsValidDate(dateString, out vDateTime))
            {
                dr = vDateTime;
                return vDateTime.ToShortDateString();
            }

            // Only the first character of the culture separator is used for splitting.
            char cSep = System.Globalization.DateTimeFormatInfo.CurrentInfo.DateSeparator[0];
            ArrayList vArrValues = new ArrayList(dateString.Split(cSep));
            ArrayList vArrPatternArray = new ArrayList(System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern.Split(cSep));

            if (vArrValues.Count != 3)
            {
                // Missing parts are filled with "0", which the clamps turn into day 1, month 1 and
                // year 1970.
                while (vArrValues.Count < 3)
                {
                    vArrValues.Add("0");
                }
            }

            int vPatternIndex;
            int iYear;

            // Each part is found only by an exact match such as "yyyy", "MM" or "dd"; patterns
            // written with "d", "M" or "yy" fall back to today's value for that part.
            if ((vPatternIndex = FindInList(vArrPatternArray, "yyyy")) > -1)
            {
                // Spaces are removed because unfilled positions of the pattern text are spaces.
                if (!int.TryParse(vArrValues[vPatternIndex].ToString().Replace(" ", string.Empty), out iYear))
                {
                    iYear = DateTime.Now.Year;
                }
                else
                {
                    // Years outside the range are clamped rather than rejected; e.g. a two-digit
                    // "24" becomes 1970.
                    iYear = Math.Min(2106, Math.Max(1970, iYear));
                }
            }
            else
            {
                iYear = DateTime.Now.Year;
            }

            int iMonth;
            if ((vPatternIndex = FindInList(vArrPatternArray, "MM")) > -1)
            {
                if (!int.TryParse(vArrValues[vPatternIndex].ToString(), out iMonth))
                {
                    iMonth = DateTime.Now.Month;
                }
                else
                {
                    iMonth = Math.Max(1, Math.Min(12, iMonth));
                }
            }
            else
            {
                iMonth = DateTime.Now.Month;
            }

            int iDay;
            if ((vPatternIndex = FindInList(vArrPatternArray, "dd")) > -1)
            {
                if (!int.TryParse(vArrValues[vPatternIndex].ToString(), out iDay))
                {
                    iDay = DateTime.Now.Day;
                }
                else
                {
                    // The day is clamped only after year and month are final, so the month length
                    // is correct; e.g. "31" for February 2023 becomes 28.
                    iDay = Math.Max(1, Math.Min(DateTime.DaysInMonth(iYear, iMonth), iDay));
                }
            }
            else
            {
                iDay = DateTime.Now.Day;
            }

            vDateTime= new DateTime(iYear, iMonth, iDay);

            // The out value never exceeds m_MaxDate; e.g. 31 Dec 2106 becomes 6 Feb 2106.
            vDateTime = (vDateTime < m_MaxDate) ? vDateTime : m_MaxDate;
            dr = vDateTime;

            return vDateTime.ToShortDateString();
        }

        private int FindInList(ArrayList list, object search)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Compares with ordinal string equality, so case and length must match exactly.
                if (search.ToString() == list[i].ToString())
                {
                    return i;
                }
            }
            return -1;
        }
        #endregion
    }
}
