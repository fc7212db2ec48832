/*
 * Validates that the text is a signed 32-bit integer within MinValue..MaxValue, read as decimal
 * or, when IsHexadecimal is set, as bare hex digits. All three settings are dependency properties,
 * so they can be bound, and the bounds default to the full int range. On failure the localized
 * range message gets both bounds, written in hex or decimal to match the mode. A change of
 * IsHexadecimal asks the owning ValidatedTextBox, reached through Parent, to revalidate, while new
 * bounds only take effect at the next validation.
 */
using System;
using System.Text;
using System.Windows;
using System.Globalization;
using System.Windows.Controls;
using Siemens.Common.Localization;

namespace Siemens.Common.UI.Controls
{
    /// <summary>
    /// Range validation for the Text property of a ValidatedTextBox
    /// </summary>
    public class RangeValidation : TextValidation
    {
        public static readonly DependencyProperty IsHexadecimalProperty = DependencyProperty.Register("IsHexadecimal", typeof(bool), typeof(RangeValidation), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnIsHexadecimalChanged)));

        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(int), typeof(RangeValidation), new FrameworkPropertyMetadata(int.MinValue));

        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(int), typeof(RangeValidation), new FrameworkPropertyMetadata(int.MaxValue));

        static RangeValidation()
        {
        }

        /// <summary>
        /// Parent is the ValidatedTextBox because that box adds its rule as a logical child. When
        /// the rule has no such parent the cast gives null and the exception is swallowed, so the
        /// new mode then applies only at the next validation.
        /// </summary>
        private static void OnIsHexadecimalChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                (sender as RangeValidation).IsHexadecimal = (bool)e.NewValue;
                (((sender as RangeValidation).Parent) as ValidatedTextBox).ValidateData();
            }
            catch(Exception)
            { }
        }

        public override bool Validate(string text, out string errorText)
        {
            bool ret = false;
            int retval = 0;

            if (IsHexadecimal)
            {
                // AllowHexSpecifier takes digits only, with no "0x" prefix or sign, and reads them
                // as a two's-complement bit pattern. "FF" gives 255, but "FFFFFFFF" gives -1,
                // which must then lie within the bounds.
                ret = int.TryParse(text, NumberStyles.AllowHexSpecifier, null, out retval);
            }
            else
            {
                // The decimal path uses the current culture and the default integer style, so a
                // leading sign and surrounding whitespace are accepted.
                ret = int.TryParse(text, out retval);
            }

            if (ret == true && retval >= MinValue && retval <= MaxValue)
            {
                errorText = "";
                return true;
            }
            if (IsHexadecimal)
            {
                // In hex mode both bounds are shown in hex; with MaxValue 255 the message gets
                // "FF".
                errorText = string.Format(LocalizationManager.GetString("MSG_RANGECONTROL_HEXVALUEINVALID"), MinValue.ToString("X"), MaxValue.ToString("X"));
            }
            else
            {
                errorText = string.Format(LocalizationManager.GetString("MSG_RANGECONTROL_VALUEINVALID"), MinValue, MaxValue);
            }
            return false;
        }

        public bool IsHexadecimal
        {
            get { return (bool)GetValue(IsHexadecimalProperty); }
            set { SetValue(IsHexadecimalProperty, value); }
        }

        public int MinValue
        {
            get { return (int)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public int MaxValue
        {
            get { return (int)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }
    }
}
