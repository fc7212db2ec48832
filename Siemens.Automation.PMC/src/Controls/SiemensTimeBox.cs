/*
 * A single-line text box that holds a time of day as two or three fields of two characters, split
 * by the delimiter: hours, minutes and, when seconds are shown, seconds. Keystrokes, clipboard
 * actions and Up/Down arrows all rewrite the whole string rather than letting the base text box
 * insert or remove characters, so the fixed layout is kept. Incoming text is checked with
 * TimeValid and then padded by MakeValidZeroes or MakeValidSpaces, while MakeValidTime clamps each
 * field into range. LeadingZero decides whether empty digits show as '0' or as blanks, and leaving
 * the control normalizes the time and raises FinishEditing.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Siemens.Automation.PMC.Controls
{
    public class SiemensTimeBox : SiemensBaseTextEdit
    {
        /// <summary>
        /// Chooses '0' padding and "{0:00}" formatting when true, and blank padding and "{0,2}"
        /// formatting when false; it also drives m_Filler through the LeadingZero setter.
        /// </summary>
        private bool m_bLeadingZero = false;
        /// <summary>
        /// Decides whether two or three fields are expected, which affects TimeValid,
        /// MakeValidTime, ResetText and MaxLength.
        /// </summary>
        private bool m_bShowSeconds = false;
        #region Constructor

        /// <summary>
        /// The field initializers in the Data region run before this body, so ResetText already
        /// sees the default delimiter and flags and produces the blank hours-and-minutes layout "
        /// :  " with MaxLength 5.
        /// </summary>
        public SiemensTimeBox()
        {
            // On entry all text is selected; on leaving, the time is normalized and FinishEditing
            // is raised.
            this.Enter += new EventHandler(IPAddressTextBox_Enter);
            this.Leave += new EventHandler(IPAddressTextBox_Leave);
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            ResetText();

        }

        #endregion // Constructor

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private readonly System.ComponentModel.Container components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is readonly and initialized to null, so this branch only runs if a
            // subclass or the designer path assigns it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Properties

        /// <summary>
        /// Each of the following base properties is hidden from the designer, and its setter
        /// ignores the given value and forces the single-line setting, so the fixed time layout
        /// cannot be broken by configuration.
        /// </summary>
        [Category("Behavior")]
        [Description("Multiline is not allowed")]
        [DefaultValue(false)]
        [Browsable(false)]
        public override bool Multiline
        {
            get { return base.Multiline; }
            set { base.Multiline = false; }
        }

        [Category("Behavior")]
        [Description("AllowDrop is not allowed")]
        [DefaultValue(false)]
        [Browsable(false)]
        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set { base.AllowDrop = false; }
        }

        [Category("Behavior")]
        [Description("CharacterCasing is not allowed")]
        [DefaultValue(CharacterCasing.Normal)]
        [Browsable(false)]
        new public CharacterCasing CharacterCasing
        {
            get { return base.CharacterCasing; }
            set { base.CharacterCasing = CharacterCasing.Normal; }
        }

        [Category("Behavior")]
        [Description("WordWrap is not allowed")]
        [DefaultValue(false)]
        [Browsable(false)]
        new public bool WordWrap
        {
            get { return base.WordWrap; }
            set { base.WordWrap = false; }
        }

        [Category("Behavior")]
        [Description("Specifies maximum length of a String. Change is not allowed")]
        [DefaultValue(8)]
        [Browsable(false)]
        public override int MaxLength
        {
            // Passes through unchanged; ShowSeconds and ResetText are the members that set it to 5
            // or 8 to match the layout.
            get { return base.MaxLength; }
            set { base.MaxLength = value; }
        }

        [Category("Behavior")]
        [Description("AcceptsReturn is not allowed")]
        [DefaultValue(false)]
        [Browsable(false)]
        new public bool AcceptsReturn
        {
            get { return base.AcceptsReturn; }
            set { base.AcceptsReturn = false; }
        }

        [Category("Appearance")]
        [Description("Specifies the time value")]
        [DefaultValue("  :  :  ")]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                // A value that fails TimeValid is dropped silently and the old text stays. For
                // example, "12:5" with seconds hidden passes and becomes "12:05" with leading
                // zeros or "12:5 " without them, because the blank variant pads on the right.
                if (TimeValid(value, m_Delimeter))
                {
                    base.Text = (LeadingZero) ? MakeValidZeroes(value, m_Delimeter)
                        : MakeValidSpaces(value, m_Delimeter);
                }
            }
        }

        [Category("Behavior")]
        [Description("Specifies if Numbers should be overwritten")]
        [DefaultValue(true)]
        public bool OverWriteMode
        {
            // Read by OnKeyDown: when true, each typed digit selects one character so it replaces
            // it; when false, only a blank is replaced.
            get { return m_bOverwrite; }
            set
            {
                if (value != m_bOverwrite)
                {
                    m_bOverwrite = value;
                }
            }
        }

        public bool LeadingZero
        {
            get { return m_bLeadingZero; }
            set
            {
                // Only a real change reformats the text, which avoids rewriting base.Text on
                // redundant assignments.
                if (value != m_bLeadingZero)
                {
                    m_bLeadingZero = value;
                    // Filler

                    if (m_bLeadingZero)
                        m_Filler = '0';
                    else
                        m_Filler = ' ';
                    // Text
                    base.Text = (m_bLeadingZero) ? MakeValidZeroes(Text, m_Delimeter)
                        : MakeValidSpaces(Text, m_Delimeter);
                }
            }
        }

        public bool ShowSeconds
        {
            get { return m_bShowSeconds; }
            set
            {
                m_bShowSeconds = value;
                // Only the length limit changes here; the current text keeps its field count until
                // ResetText or MakeValidTime rebuilds it.
                this.MaxLength = (m_bShowSeconds) ? 8 : 5;
            }
        }

        #endregion

        #region Events
        public event EventHandler FinishEditing;
        private void IPAddressTextBox_Enter(object sender, EventArgs e)
        {
            this.SelectAll();
        }

        private void IPAddressTextBox_Leave(object sender, EventArgs e)
        {
            // Normalization runs before the event so handlers read a clamped, fully padded time.
            MakeValidTime();
            OnFinishEditing(new EventArgs());
        }

        //OnFinishEditing() will raise this event
        protected void OnFinishEditing(EventArgs e)
        {
            // Raised only when there are subscribers; it fires both on Leave and when Enter finds
            // no other control to move focus to.
            if (FinishEditing != null)
                FinishEditing(this, e);
        }
        #endregion
        #region Overides

        protected override void WndProc(ref Message m)
        {
            // The two handled messages replace the base behaviour completely: neither calls
            // base.WndProc, so the text box never performs its own insertion or removal for them.
            switch (m.Msg)
            {
                case 0x0302:
                    int iPos = this.SelectionStart;
                    // The selection is removed and the clipboard text is placed at the caret to
                    // build the candidate string; it is kept only if TimeValid accepts it,
                    // otherwise the text is left untouched.
                    string sSource = this.Text.Remove(this.SelectionStart, this.SelectionLength);
                    string clip = Clipboard.GetText();
                    sSource = sSource.Insert(iPos, clip);
                    if (TimeValid(sSource, m_Delimeter))
                    {
                        base.Text = (LeadingZero) ? MakeValidZeroes(sSource, m_Delimeter)
                            : MakeValidSpaces(sSource, m_Delimeter);
                        // The caret lands right after the inserted text. For example, pasting
                        // "12" over the first two blanks of "  :  " gives "12:  " and leaves the
                        // caret at 0 + 2 = 2.
                        this.SelectionStart = Math.Min(iPos + clip.Length, this.Text.Length);
                    }

                    m.Result = IntPtr.Zero;
                    break;
                case 0x0300:
                    int iPosC = this.SelectionStart;
                    // The selected text is put on the clipboard when non-empty; if removing the
                    // selection would leave nothing, the control is reset to its blank layout.
                    string clipstr = Text.Substring(this.SelectionStart, this.SelectionLength);
                    string sSourceT = Text.Remove(this.SelectionStart, this.SelectionLength);
                    if (clipstr.Length > 0)
                        Clipboard.SetText(clipstr);
                    if (sSourceT.Length == 0)
                        ResetText();
                    // The candidate is rebuilt from the current Text, so what gets re-padded and
                    // validated is the text as it stands after the possible reset.
                    sSourceT = this.Text;
                    if (TimeValid(sSourceT, m_Delimeter))
                    {
                        base.Text = (LeadingZero) ? MakeValidZeroes(sSourceT, m_Delimeter)
                            : MakeValidSpaces(sSourceT, m_Delimeter);
                        this.SelectionStart = iPosC;
                    }
                    m.Result = IntPtr.Zero;
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            int iPos = this.SelectionStart;
            char[] chars = this.Text.ToCharArray();
            if (e.Modifiers == Keys.None)
            {
                // A D0-D9 key code has the same value as the digit character, so Convert.ToChar
                // catches top-row digits, and the NumPad range is tested separately.
                if (Char.IsDigit(Convert.ToChar(e.KeyValue))
                    || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9))
                {
                    if (iPos < this.TextLength)
                    {
                        // When the caret sits on a delimiter, the time is normalized and the caret
                        // steps past it, so the digit lands in the next field. For example, in
                        // "12:34" with the caret at 2, the caret moves to 3.
                        if (chars[iPos] == m_Delimeter)
                        {
                            MakeValidTime();
                            iPos++;
                        }
                        else if (iPos == this.TextLength - 1)
                        {
                            MakeValidTime();
                        }

                        this.SelectionStart = iPos;
                        // Selecting one character makes the typed digit replace it instead of
                        // shifting the fixed layout to the right.
                        if (OverWriteMode)
                        {
                            if (iPos < this.TextLength)
                                this.SelectionLength = 1;
                        }
                        else
                        {
                            if (iPos < this.TextLength)
                                if (chars[iPos] == ' ')
                                    this.SelectionLength = 1;
                        }
                    }
                }
                if (e.KeyCode == Keys.Up)
                {
                    // The caret position picks the field: 0-2 is hours, 3-5 is minutes and 6-8 is
                    // seconds. The caret is reassigned because Inc and Dec replace the whole text.
                    Inc(iPos);
                    this.SelectionStart = iPos;
                    e.Handled = true;
                }
                if (e.KeyCode == Keys.Down)
                {
                    Dec(iPos);
                    this.SelectionStart = iPos;
                    e.Handled = true;
                }
            }
            // Ctrl+A is handled here and its key press is suppressed so it selects everything
            // instead of inserting a character.
            if (e.Control && e.KeyCode == Keys.A)
            {
                this.SelectAll();
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            int iPos = this.SelectionStart;
            char[] chars = this.Text.ToCharArray();
            // After a character key is released, a caret that has reached a delimiter is moved
            // past it, so typing "12" flows from the hours into the minutes field.
            if (Char.IsLetterOrDigit(Convert.ToChar(e.KeyValue))
                || e.KeyCode == Keys.NumPad0)
            {
                if (iPos < this.TextLength)
                {
                    if (chars[iPos] == m_Delimeter)
                    {
                        MakeValidTime();
                        iPos++;
                    }
                    this.SelectionStart = iPos;
                }
            }
            base.OnKeyUp(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Digits are allowed through; every other printable character is swallowed below, so
            // only digits can be typed directly.
            if (m_regexValidNumbers.IsMatch(e.KeyChar.ToString()))
            {
                e.Handled = false;
            }
            else if (Char.IsControl(e.KeyChar))
            {
                // Both operands are the carriage-return code. Enter moves focus to the next
                // control in tab order, then to the previous one, and raises FinishEditing only
                // when neither exists.
                if (e.KeyChar == 0x0d || e.KeyChar == 13)
                {
                    e.Handled = true;
                    Control thisControl = this;
                    Control parent = thisControl.Parent;
                    Control ctrlFwd = parent.GetNextControl(thisControl, true);
                    if (ctrlFwd == null)
                        ctrlFwd = parent.GetNextControl(thisControl, false);
                    if (ctrlFwd != null)
                        ctrlFwd.Focus();
                    else
                        OnFinishEditing(new EventArgs());
                }
            }
            else
            {
                // '.' and ':' are accepted as a way to jump to the next field even though they are
                // not inserted.
                if (e.KeyChar == '.' || e.KeyChar == ':')
                    JumpToNextDot();
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // The text is never left empty: clearing it restores the blank layout for the current
            // LeadingZero and ShowSeconds settings.
            if (this.Text.Length == 0)
                ResetText();
        }

        public override void ResetText()
        {
            // Starts from the full layout and derives the others. With seconds hidden and no
            // leading zero, "00:00:00" becomes "  :  :  ", then Remove(5) gives "  :  ".
            string text = "00:00:00";
            if (!LeadingZero)
                text = text.Replace('0', ' ');
            if (!ShowSeconds)
                text = text.Remove(5);
            base.Text = text;
            // MaxLength follows the rebuilt length, 5 or 8, so the layout cannot grow from typing.
            this.MaxLength = this.TextLength;
        }

        public override bool PreProcessMessage(ref Message msg)
        {
            // Delete and Backspace are intercepted before the text box handles them and return
            // true so the key is consumed. Digits are overwritten with m_Filler rather than
            // removed, keeping every field two characters wide.
            if (msg.Msg == WM_KEYDOWN)
            {
                // For a key-down message WParam carries only the key code, so the comparison below
                // ignores modifier keys.
                Keys keyData = (Keys)(int)msg.WParam;
                int iPos = SelectionStart;
                int iLen = SelectionLength;
                char[] chars = this.Text.ToCharArray();
                String str = String.Empty;
                switch (keyData)
                {
                    case Keys.Delete:
                        if (iPos < this.TextLength)
                        {
                            // Delimiters under the caret are skipped forward, and each one skipped
                            // shrinks the selection so the same end point is kept.
                            while (chars[iPos] == '.' | chars[iPos] == ':')
                            {
                                if (iLen > 0)
                                    iLen--;
                                if (++iPos >= chars.Length)
                                    break;
                            }
                            if (iPos < this.TextLength)
                            {
                                // A selection longer than one character has every digit inside it
                                // replaced by the filler while delimiters stay in place, and the
                                // caret returns to the start of the range.
                                if (iLen > 1)
                                {
                                    str = Text.Substring(iPos, iLen);
                                    chars = str.ToCharArray();
                                    for (int i = 0; i < chars.Length; i++)
                                    {
                                        if (Char.IsDigit(str[i]))
                                            chars[i] = m_Filler;
                                    }
                                    str = new string(chars);
                                    base.Text = Text.Substring(0, iPos) + str + Text.Substring(iPos + iLen);
                                    SelectionLength = 0;
                                    this.SelectionStart = iPos;
                                }
                                else
                                {
                                    // Single-character delete replaces one character with the
                                    // filler and advances. For example, "12:34" with the caret at
                                    // 2 skips the ':' and gives "12: 4" with the caret at 4, or
                                    // "12:04" with leading zeros.
                                    base.Text = Text.Substring(0, iPos) + m_Filler.ToString() + Text.Substring(iPos + 1);
                                    this.SelectionStart = iPos + 1;
                                }
                            }
                            else
                            {
                                this.SelectionStart = this.TextLength - 1;
                            }
                        }
                        return true;
                    case Keys.Back:
                        if ((iPos > 0 || iLen > 0))
                        {
                            // With no multi-character selection, the caret first steps back over
                            // any '.', ':' or '/' so the digit before the delimiter is the one
                            // cleared.
                            while (iLen <= 1 && iPos > 0 && (chars[iPos - 1] == '.' | chars[iPos - 1] == ':' | chars[iPos - 1] == '/'))
                            {

                                if (--iPos <= 0)
                                    break;
                            }
                            {
                                if (iLen > 1)
                                {
                                    str = Text.Substring(iPos, iLen);
                                    chars = str.ToCharArray();
                                    for (int i = 0; i < chars.Length; i++)
                                    {
                                        if (Char.IsDigit(str[i]))
                                            chars[i] = m_Filler;
                                    }
                                    str = new string(chars);
                                    base.Text = Text.Substring(0, iPos) + str + Text.Substring(iPos + iLen);
                                    SelectionLength = 0;
                                    this.SelectionStart = iPos;
                                }
                                else if (iPos > 0)
                                {
                                    // For example, "12:34" with the caret at 3 steps back to 2 and
                                    // clears index 1, giving "1 :34" with the caret at 1. A
                                    // one-character selection takes this path too.
                                    base.Text = Text.Substring(0, iPos - 1) + m_Filler.ToString() + Text.Substring(iPos);
                                    this.SelectionStart = iPos - 1;
                                }
                            }
                        }
                        return true;
                }
            }
            return base.PreProcessMessage(ref msg);
        }
        #endregion
        #region Methods

        public string GetTime()
        {
            // Normalizing first guarantees the returned string has clamped, padded fields even
            // while the user is mid-edit.
            MakeValidTime();
            return Text;
        }

        public void ProcessSysCommand(SysCommand cmd)
        {
            string clipstr, sSource;
            int iPos;
            switch (cmd)
            {
                case SysCommand.Cut:
                    iPos = this.SelectionStart;
                    // Cut removes the selection, puts it on the clipboard and stores the result
                    // directly, with no validation or re-padding.
                    clipstr = Text.Substring(iPos, SelectionLength);
                    sSource = Text.Remove(iPos, SelectionLength);
                    Clipboard.SetText(clipstr);
                    base.Text = sSource;
                    this.SelectionStart = iPos;
                    break;
                case SysCommand.Copy:
                    clipstr = Text.Substring(this.SelectionStart, this.SelectionLength);
                    Clipboard.SetText(clipstr);
                    break;
                case SysCommand.Paste:
                    if (Clipboard.ContainsText())
                    {
                        iPos = this.SelectionStart;
                        sSource = Text.Remove(iPos, this.SelectionLength);
                        string clip = Clipboard.GetText();
                        // Paste accepts any clipboard text made only of digits and delimiters,
                        // then relies on MakeValidTime to clamp it. For example, selecting all and
                        // pasting "7:5" gives " 7: 5" without leading zeros. The caret is placed
                        // after the inserted text, clamped to the length.
                        if (IsValidClip(clip))
                        {
                            sSource = sSource.Insert(iPos, clip);
                            base.Text = sSource;
                            MakeValidTime();
                            this.SelectionStart = Math.Min(iPos + clip.Length, Text.Length);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        bool IsValidClip(string clip)
        {
            // An empty clip has no characters to reject, so it counts as valid.
            foreach (char c in clip)
            {
                if (!(m_regexValidNumbers.IsMatch(c.ToString()) || c == m_Delimeter))
                    return false;
            }
            return true;
        }


        /// <summary>
        /// Decrements the field under the caret, stopping at 0, and rebuilds the text from the
        /// split parts so the other fields keep their exact characters. Text with fewer than two
        /// parts is left alone.
        /// </summary>
        private void Dec(int iPos)
        {
            string strTmp = this.Text;
            ArrayList strValues = new ArrayList(strTmp.Split(m_Delimeter));
            if (strValues.Count < 2)
                return;
            string strElement = string.Empty;
            int iEl = 0;
            switch (iPos)
            {
                case 0:
                case 1:
                case 2:
                    // Blanks are stripped and the field is padded with zeros so an empty field "
                    // " reads as 0 instead of failing to convert.
                    strElement = strValues[0].ToString().Replace(" ", "");
                    while (strElement.Length < 2)
                        strElement = "0" + strElement;
                    iEl = Convert.ToInt32(strElement, 10);
                    if (iEl > 0)
                        iEl--;
                    if (m_bLeadingZero)
                        strTmp = String.Format("{0:00}", iEl) + m_Delimeter.ToString();
                    else
                        strTmp = String.Format("{0,2}", iEl) + m_Delimeter.ToString();
                    if (strValues.Count == 3)
                        strTmp += strValues[1] + m_Delimeter.ToString() + strValues[2];
                    else
                        strTmp += strValues[1];
                    base.Text = strTmp;
                    break;
                case 3:
                case 4:
                case 5:
                    strElement = strValues[1].ToString().Replace(" ", "");
                    while (strElement.Length < 2)
                        strElement = "0" + strElement;
                    iEl = Convert.ToInt32(strElement, 10);
                    if (iEl > 0)
                        iEl--;
                    if (m_bLeadingZero)
                        strTmp = String.Format("{0:00}", iEl);
                    else
                        strTmp = String.Format("{0,2}", iEl);
                    if (strValues.Count == 3)
                        strTmp = strValues[0] + m_Delimeter.ToString() + strTmp +
                            m_Delimeter.ToString() + strValues[2];
                    else
                        strTmp = strValues[0] + m_Delimeter.ToString() + strTmp;
                    base.Text = strTmp;
                    break;
                case 6:
                case 7:
                case 8:
                    strElement = strValues[2].ToString().Replace(" ", "");
                    while (strElement.Length < 2)
                        strElement = "0" + strElement;
                    iEl = Convert.ToInt32(strElement, 10);
                    if (iEl > 0)
                        iEl--;
                    if (m_bLeadingZero)
                        strTmp = String.Format("{0:00}", iEl);
                    else
                        strTmp = String.Format("{0,2}", iEl);
                    strTmp = strValues[0] + m_Delimeter.ToString() + strValues[1] +
                        m_Delimeter.ToString() + strTmp;
                    base.Text = strTmp;
                    break;
            }
        }

        /// <summary>
        /// Mirrors Dec: hours stop at 23 and minutes and seconds at 59. For example, "  :  " with
        /// the caret at 0 gives " 1:  ", and the untouched minutes field keeps its blanks.
        /// </summary>
        private void Inc(int iPos)
        {
            string strTmp = this.Text;
            ArrayList strValues = new ArrayList(strTmp.Split(m_Delimeter));
            if (strValues.Count < 2)
                return;
            string strElement = string.Empty;
            int iEl = 0;
            switch (iPos)
            {
                case 0:
                case 1:
                case 2:
                    strElement = strValues[0].ToString().Replace(" ", "");
                    while (strElement.Length < 2)
                        strElement = "0" + strElement;
                    iEl = Convert.ToInt32(strElement, 10);
                    if (iEl < 23)
                        iEl++;
                    if (m_bLeadingZero)
                        strTmp = String.Format("{0:00}", iEl) + m_Delimeter.ToString();
                    else
                        strTmp = String.Format("{0,2}", iEl) + m_Delimeter.ToString();
                    if (strValues.Count == 3)
                        strTmp += strValues[1] + m_Delimeter.ToString() + strValues[2];
                    else
                        strTmp += strValues[1];
                    base.Text = strTmp;
                    break;
                case 3:
                case 4:
                case 5:
                    strElement = strValues[1].ToString().Replace(" ", "");
                    while (strElement.Length < 2)
                        strElement = "0" + strElement;
                    iEl = Convert.ToInt32(strElement, 10);
                    if (iEl < 59)
                        iEl++;
                    if (m_bLeadingZero)
                        strTmp = String.Format("{0:00}", iEl);
                    else
                        strTmp = String.Format("{0,2}", iEl);
                    if (strValues.Count == 3)
                        strTmp = strValues[0] + m_Delimeter.ToString() + strTmp +
                            m_Delimeter.ToString() + strValues[2];
                    else
                        strTmp = strValues[0] + m_Delimeter.ToString() + strTmp;
                    base.Text = strTmp;
                    break;
                case 6:
                case 7:
                case 8:
                    strElement = strValues[2].ToString().Replace(" ", "");
                    while (strElement.Length < 2)
                        strElement = "0" + strElement;
                    iEl = Convert.ToInt32(strElement, 10);
                    if (iEl < 59)
                        iEl++;
                    if (m_bLeadingZero)
                        strTmp = String.Format("{0:00}", iEl);
                    else
                        strTmp = String.Format("{0,2}", iEl);
                    strTmp = strValues[0] + m_Delimeter.ToString() + strValues[1] +
                        m_Delimeter.ToString() + strTmp;
                    base.Text = strTmp;
                    break;
            }
        }

        private void JumpToNextDot()
        {
            // A caret just after a delimiter is already at the start of a field, so nothing moves.
            if (this.SelectionStart > 0 && Text[this.SelectionStart - 1] == m_Delimeter)
                return;
            MakeValidTime();
            // The caret goes just past the next delimiter. For example, "12:34" with the caret at
            // 1 finds index 2 and lands at 3.
            int iPos = Text.IndexOf(m_Delimeter, SelectionStart);
            if (iPos >= 0)
                Select(++iPos, 0);
        }

        /// <summary>
        /// Rebuilds the whole text: missing fields are added as "0", blanks are removed, each field
        /// is parsed and clamped (hours 0-23, others 0-59) and then formatted two wide. For
        /// example, "7:75" with seconds hidden and no leading zero becomes " 7:59".
        /// </summary>
        protected void MakeValidTime()
        {
            string strTmp = this.Text;
            ArrayList strValues = new ArrayList(strTmp.Split(m_Delimeter));
            int iElCount = (m_bShowSeconds) ? 3 : 2;
            if (strValues.Count != iElCount)
            {
                while (strValues.Count < iElCount)
                {
                    strValues.Add("0");
                }
            }
            strTmp = string.Empty;
            for (int i = 0; i < strValues.Count; i++)
            {
                string strElement = strValues[i].ToString().Replace(" ", "");
                int iEl = 0;
                while (strElement.Length < 2)
                    strElement = "0" + strElement;
                // Fields with more than nine significant digits map to int.MaxValue so they clamp
                // to the maximum instead of overflowing Convert.ToInt32.
                iEl = (strElement.TrimStart('0').Length > 9) ? int.MaxValue : Convert.ToInt32(strElement, 10);
                if (i == 0)
                {
                    if (iEl > 23)
                        iEl = 23;
                    if (iEl < 0)
                        iEl = 0;
                }
                else
                {
                    if (iEl > 59)
                        iEl = 59;
                    if (iEl < 0)
                        iEl = 0;
                }
                if (m_bLeadingZero)
                    strTmp += String.Format("{0:00}", iEl) + m_Delimeter.ToString();
                else
                    strTmp += String.Format("{0,2}", iEl) + m_Delimeter.ToString();
            }
            // Each field appends a trailing delimiter, so the last one is cut off.
            strTmp = strTmp.Remove(strTmp.Length - 1, 1);
            base.Text = strTmp;
        }

        /// <summary>
        /// Returns true only when the part count matches ShowSeconds, no part is longer than two
        /// characters, and each part, with blanks removed, is in range (hours 0-23, others 0-59).
        /// Any conversion failure falls into the catch and yields false, and an empty part counts
        /// as 0.
        /// </summary>
        protected bool TimeValid(string arg_sTime, char arg_Delimeter)
        {
            bool allValid = false;
            ArrayList elements = new ArrayList(arg_sTime.Split(arg_Delimeter));

            try
            {
                if (m_bShowSeconds)
                    allValid = elements.Count == 3;
                else
                    allValid = elements.Count == 2;
                if (!allValid)
                    throw new Exception("Time has wrong element count");

                for (int i = 0; i < elements.Count; i++)
                {
                    string strElement = elements[i].ToString();
                    // An over-long part stops the loop with false without going through the
                    // exception.
                    if (strElement.Length > 2)
                    {
                        allValid = false;
                        break;
                    }
                    strElement = elements[i].ToString().Replace(" ", "");
                    int iEl = 0;
                    while (strElement.Length < 2)
                        strElement = "0" + strElement;
                    iEl = Convert.ToInt32(strElement, 10);

                    if (i == 0)
                    {
                        if (iEl < 24 && iEl > -1)
                            allValid = true;
                        else
                            allValid = false;
                    }
                    else
                    {
                        if (iEl < 60 && iEl > -1)
                            allValid = true;
                        else
                            allValid = false;
                    }
                    if (!allValid)
                        throw new Exception(string.Format("Time element {0}({1}) has wrong format", i.ToString(), strElement));
                }
            }
            catch (Exception)
            {
                // catch all conversion errors and just return false to indicate 
                // this is no valid time
                allValid = false;
            }
            return allValid;
        }

        /// <summary>
        /// Makes Time valid if not
        /// </summary>
        protected string MakeValidSpaces(string arg_sTime, char arg_Delimeter)
        {
            // Pads each part on the right with blanks, so "5" becomes "5 ", which keeps typed
            // digits at the left of their field.
            ArrayList elements = new ArrayList(arg_sTime.Split(arg_Delimeter));
            for (int i = 0; i < elements.Count; i++)
            {
                while (elements[i].ToString().Length < 2)
                {
                    elements[i] = elements[i] + " ";
                }
            }
            return MakeTimeString((String[])elements.ToArray(typeof(String)));
        }

        protected string MakeValidZeroes(string arg_sTime, char arg_Delimeter)
        {
            // Pads each part on the left with zeros and turns remaining blanks into zeros. For
            // example, " 5" becomes "05" and "" becomes "00".
            ArrayList elements = new ArrayList(arg_sTime.Split(arg_Delimeter));
            for (int i = 0; i < elements.Count; i++)
            {
                while (elements[i].ToString().Length < 2)
                {
                    elements[i] = "0" + elements[i];
                }
                elements[i] = elements[i].ToString().Replace(' ', '0');
            }
            return MakeTimeString((String[])elements.ToArray(typeof(String)));
        }

        protected string MakeTimeString(String[] arg_sTime)
        {
            String strTime = "";
            for (int i = 0; i < arg_sTime.Length; i++)
            {
                // Parts are joined with the delimiter, and any empty part is written as "0".
                strTime += (arg_sTime[i].Length > 0 ? arg_sTime[i] : "0");
                strTime += (i < arg_sTime.Length - 1 ? m_Delimeter.ToString() : "");
            }
            return strTime;
        }
        #endregion
        #region Data

        /// <summary>
        /// The only character used to split and join fields; '.' and '/' are only recognized by the
        /// key handlers.
        /// </summary>
        private char m_Delimeter = ':';
        private bool m_bOverwrite = true;
        /// <summary>
        /// Key-down message code compared in PreProcessMessage.
        /// </summary>
        protected const Int32 WM_KEYDOWN = 0x0100;
        /// <summary>
        /// Matches any string containing a digit; callers pass it a single character at a time.
        /// </summary>
        System.Text.RegularExpressions.Regex m_regexValidNumbers =
            new System.Text.RegularExpressions.Regex("[0-9]");
        /// <summary>
        /// Character written over cleared digits by Delete and Backspace; the LeadingZero setter
        /// keeps it in step as '0' or ' '.
        /// </summary>
        char m_Filler = ' ';
        #endregion
    }
}
