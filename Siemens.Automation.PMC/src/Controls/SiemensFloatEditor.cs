/*
 * Numeric text box that turns each keystroke, paste, cut and arrow key into a candidate string and
 * hands it to a SiemensFloatController, which checks limits, precision and format before the text
 * is accepted. Rejected input is dropped by marking key events handled or by swallowing the paste
 * and cut window messages. TextChanged parses the text back into m_NumValue and raises
 * NumericValueChanged. Leaving the box or pressing Enter with no next control raises
 * FinishEditing. Limits, precision and step live only in the controller; the properties here just
 * forward to it.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    public class SiemensFloatEditor : SiemensBaseTextEdit
    {
        #region Constructors

        /// <summary>
        /// Borderless by default, with every input path routed through the handlers below.
        /// </summary>
        public SiemensFloatEditor()
        {
            m_FloatController = new SiemensFloatController();
            BorderStyle = BorderStyle.None;
            TextChanged += NumericTextBox_TextChanged;
            KeyDown += NumericTextBox_KeyDown;
            KeyPress += NumericTextBox_KeyPress;
            Enter += NumericTextBox_Enter;
            Leave += NumericTextBox_Leave;
            // With the flag off, decimals are still allowed whenever Step is below 1.
            m_IsFloat = false;
        }

        #endregion

        #region  Events

        public event EventHandler NumericValueChanged;
        public event EventHandler FinishEditing;

        #endregion

        #region Fields

        private const int WmCut = 0x0300;
        private const int WmPaste = 0x0302;

        private double m_NumValue;
        private bool m_IsFloat;
        private readonly SiemensFloatController m_FloatController;
        private char DecimalSeparator => m_FloatController.DecimalSeparator;

        #endregion

        #region Private Properties
        /// <summary>
        /// True if set explicitly or if Step is fractional; for example, Step 0.5 lets the decimal
        /// separator be typed even with the flag off.
        /// </summary>
        public bool IsFloat
        {
            get { return m_IsFloat || Step < 1; }
            set { m_IsFloat = value; }
        }

        #endregion

        #region Public Properties

        public double Maximum
        {
            private get { return m_FloatController.Maximum; }
            set { m_FloatController.Maximum = value; }
        }

        public double Minimum
        {
            private get { return m_FloatController.Minimum; }
            set { m_FloatController.Minimum = value; }
        }

        public int Precision
        {
            private get { return m_FloatController.Precision; }
            set { m_FloatController.Precision = value; }
        }

        public float Step
        {
            private get { return m_FloatController.Step; }
            set { m_FloatController.Step = value; }
        }

        public double Value
        {
            set { NumValue = value; }
        }

        public double NumValue
        {
            // Rounds the stored value to Precision on each read, so 3.14159 with Precision 2 reads
            // as 3.14.
            get { return Math.Round(m_NumValue, Precision); }
            set
            {
                // The controller clamps the value into Minimum..Maximum before it is stored and
                // shown.
                var valueInLimits = m_FloatController.LimitNumber(value);

                m_NumValue = valueInLimits;
                Text = valueInLimits.ToString(PrecisionString(), CultureInfo.CurrentCulture);

                // Raised here only when limiting moved the value by more than 0.000001; for
                // example, with Maximum 10, setting 12 stores 10 and raises the event.
                if (Math.Abs(value - m_NumValue) > 0.000001)
                {
                    OnNumericValueChanged(new EventArgs());
                }
            }
        }
        [Category("Misc")]
        [Description("Name of Developer")]
        public string Author => "Jane Doe";

        #endregion
        #region EventHandling

        private void NumericTextBox_Enter(object sender, EventArgs e)
        {
            SelectAll();
        }

        private void NumericTextBox_Leave(object sender, EventArgs e)
        {
            // Reformats whatever was typed when focus leaves, then reports that editing ended.
            Text = m_FloatController.FormatToFloatWithValidation(Text);
            OnFinishEditing(new EventArgs());
        }

        private void NumericTextBox_TextChanged(object sender, EventArgs e)
        {
            // Runs for programmatic Text assignments too, so every Text write here re-parses the
            // text and raises NumericValueChanged.
            m_NumValue = m_FloatController.Validate(Text);
            OnNumericValueChanged(new EventArgs());
        }

        protected override void WndProc(ref Message m)
        {
            // The Win32 paste message is handled completely here and never reaches the base
            // control, so unchecked clipboard text cannot enter the box.
            if (m.Msg == WmPaste)
            {
                var selectStart = SelectionStart;
                var textWithoutSelecteText = Text.Remove(SelectionStart, SelectionLength);
                var pastedText = Clipboard.GetText();
                textWithoutSelecteText = textWithoutSelecteText.Insert(selectStart, pastedText);


                // The whole resulting string, with the selection replaced by the clipboard text,
                // must pass the controller's limit check; otherwise the paste is silently ignored.
                if (m_FloatController.IsInLimit(textWithoutSelecteText))
                {
                    Text = m_FloatController.FormatToFloatWithValidation(textWithoutSelecteText);
                    // Places the caret after the pasted text, clamped because formatting can make
                    // the text shorter.
                    SelectionStart = Math.Min(selectStart + pastedText.Length, Text.Length);
                }

                m.Result = IntPtr.Zero;
                return;
            }
            // Cut copies the selection to the clipboard even when the remaining text then fails
            // the limit check and stays unchanged.
            if (m.Msg == WmCut)
            {
                var selectionStartTmp = SelectionStart;
                var selectedText = Text.Substring(SelectionStart, SelectionLength);
                var textWithoutSelectedText = Text.Remove(SelectionStart, SelectionLength);

                if (!string.IsNullOrEmpty(selectedText))
                {
                    Clipboard.SetText(selectedText);
                }

                if (m_FloatController.IsInLimit(textWithoutSelectedText))
                {
                    // An empty remainder is kept empty instead of being formatted.
                    Text = (textWithoutSelectedText == String.Empty)
                        ? (textWithoutSelectedText)
                        : (m_FloatController.FormatToFloatWithValidation(textWithoutSelectedText));

                    SelectionStart = selectionStartTmp;
                }
                m.Result = IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);
        }

        private void NumericTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Select All Shortcuts
            if (e.KeyData == (Keys.A | Keys.Control))
            {
                // Handled so the key does not reach default processing.
                SelectAll();
                e.Handled = true;
                return;
            }

            // Cursor Up/Down Shortcuts 
            switch (e.KeyCode)
            {
                case Keys.Up:
                    // Steps through the controller. Text is then rewritten with default ToString,
                    // not PrecisionString, and the caret moves to the end. Handled stops the caret
                    // from also moving.
                    NumValue = m_FloatController.IncrementToNextStep(NumValue);
                    Text = m_FloatController.LimitNumber(NumValue).ToString();
                    SelectionStart = Text.Length; 
                    e.Handled = true;
                    break;

                case Keys.Down:
                    NumValue = m_FloatController.DecrementToPreviousStep(NumValue);
                    Text = m_FloatController.LimitNumber(NumValue).ToString();
                    SelectionStart = Text.Length;
                    e.Handled = true;
                    break;
            }
        }

        private void NumericTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            var selectStart = SelectionStart;
            var keyChar = e.KeyChar;
            // text (without selected text)
            var textWithoutSelecteText = Text.Remove(SelectionStart, SelectionLength);

            // Handle Minus
            if (e.KeyChar == '-' && SelectionStart == 0 && textWithoutSelecteText.IndexOf('-') == -1 && Minimum < 0)
            {
                // A minus is accepted only at position 0, when none is present and Minimum is
                // negative; otherwise it falls to the final else and is suppressed.
                textWithoutSelecteText = "-" + textWithoutSelecteText;
                // Out-of-limit results are formatted with the user's precision instead of being
                // rejected.
                Text = m_FloatController.IsInLimit(textWithoutSelecteText) ? textWithoutSelecteText : m_FloatController.FormatToFloatWithUserPrecisionAndValidation(textWithoutSelecteText);
                SelectionStart = selectStart + 1;
                e.Handled = true;
            }

            // Handle DecimalSeparator
            else if (e.KeyChar == DecimalSeparator && IsFloat &&Text.IndexOf(DecimalSeparator) == -1)
            {
                // The check above looks at the current Text, so typing a separator over a selected
                // separator is refused.
                textWithoutSelecteText = textWithoutSelecteText.Insert(selectStart, e.KeyChar.ToString());

                if (textWithoutSelecteText.IndexOf(DecimalSeparator) == 0)
                {
                    // A leading separator gets a zero in front; typing it at the start of "5"
                    // yields "0.5" with the caret after the separator.
                    textWithoutSelecteText = textWithoutSelecteText.Insert(0, "0");
                    selectStart += 1;
                }
                if (SiemensFloatController.IsValidNumber(textWithoutSelecteText))
                {
                    Text = textWithoutSelecteText;
                    SelectionStart = selectStart + 1;
                    e.Handled = true;
                    return;
                }


                e.Handled = true;
            }

            else if (char.IsControl(keyChar))
            {
                //Enter
                if (e.KeyChar == 13 || e.KeyChar == '\r')
                {
                    e.Handled = true;
                    // Enter moves focus to the next control in the parent's tab order, or ends
                    // editing if there is none. Other control characters such as Backspace stay
                    // unhandled and get default processing.
                    Control control = sender as Control;
                    Control nextControl = control.Parent.GetNextControl(control, true);
                    if (nextControl != null)
                    {
                        nextControl.Focus();
                    }
                    else
                    {
                        OnFinishEditing(new EventArgs());
                    }
                    return;
                }
                   
            } 
            else if (Char.IsDigit(keyChar))
            {
                // New Value
                textWithoutSelecteText = textWithoutSelecteText.Insert(selectStart, e.KeyChar.ToString());

                // checks if edited text has more than 15 chars, than edit will not be done
                if (textWithoutSelecteText.Length > 15)
                {
                    e.Handled = true;
                    return;
                }

                // Maximum Precision reached
                if (m_FloatController.MaxPrecisionReached(textWithoutSelecteText))
                {
                    e.Handled = true;
                    return;
                } // Is valid float/double
                if (SiemensFloatController.IsValidNumber(textWithoutSelecteText))
                {
                    Text = m_FloatController.FormatToFloat(textWithoutSelecteText);
                    SelectionStart = selectStart + 1;
                    e.Handled = true;
                }
                else
                {
                    e.Handled = true;
                    return;
                }
            }
            else
            {
                // Unhandled key press
                e.Handled = true;
            }
        }

        #endregion

        #region On Events

        private void OnNumericValueChanged(EventArgs e)
        {
            NumericValueChanged?.Invoke(this, e);
        }

        private void OnFinishEditing(EventArgs e)
        {
            FinishEditing?.Invoke(this, e);
        }

        #endregion

        #region Methods
        
        // public Methods:
        /// <summary>
        /// Snycs the Text with the NumValue
        /// </summary>
        public void Snyc()
        {
            Text = m_NumValue.ToString(PrecisionString(), CultureInfo.CurrentCulture);
        }

        #endregion

        #region Additional Methods

        /// <summary>
        /// Copy, cut and paste requested from outside the keyboard. Unlike WndProc, cut applies no
        /// limit check, and paste checks only IsValidNumber before formatting.
        /// </summary>
        public void ProcessSysCommand(SysCommand cmd)
        {
            switch (cmd)
            {
                case SysCommand.Copy:
                    string selectedText = Text.Substring(SelectionStart, SelectionLength);
                    if (!string.IsNullOrEmpty(selectedText))
                    {
                        Clipboard.SetText(selectedText);
                    }
                    break;

                case SysCommand.Cut:
                    int startPosition = SelectionStart;
                    selectedText = Text.Substring(startPosition, SelectionLength);
                    if (!string.IsNullOrEmpty(selectedText))
                    {
                        string textWithoutSelectedText = Text.Remove(startPosition, SelectionLength);
                        Clipboard.SetText(selectedText);
                        Text = textWithoutSelectedText;
                        SelectionStart = startPosition;
                    }
                    break;

                case SysCommand.Paste:
                    if (Clipboard.ContainsText())
                    {
                        startPosition = SelectionStart;
                        string newText = Text.Remove(startPosition, SelectionLength);
                        string clipboardText = Clipboard.GetText();
                        newText = newText.Insert(startPosition, clipboardText);

                        if (SiemensFloatController.IsValidNumber(newText))
                        {
                            Text = m_FloatController.FormatToFloatWithValidation(newText);
                            // Caret goes after the pasted text, clamped to the formatted length.
                            SelectionStart = startPosition + clipboardText.Length > Text.Length ? Text.Length : ((startPosition + clipboardText.Length));
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds "0." plus one '#' per digit of Precision, so Precision 2 gives "0.##" and 2.5
        /// shows as "2.5", not "2.50".
        /// </summary>
        private string PrecisionString()
        {
            var precisionString = "0.";
            for (var i = 0; i < Precision; i++)
                precisionString += "#";
            return precisionString;
        }

        #endregion
    }
}
