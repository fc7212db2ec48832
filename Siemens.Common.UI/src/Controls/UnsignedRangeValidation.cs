/*
 * Validates that the text is an unsigned 32-bit integer within MinValue..MaxValue, read as decimal
 * or, with IsHexadecimal, as bare hex digits, and otherwise fills the localized range message with
 * both bounds. Changing IsHexadecimal has no callback, so a new mode, like new bounds, applies
 * only at the next validation. The defaults span 0 to uint.MaxValue.
 */
using System.Text;
using System.Windows;
using System.Globalization;
using System.Windows.Controls;
using Siemens.Common.Localization;

namespace Siemens.Common.UI.Controls
{
    public class UnsignedRangeValidation : TextValidation
    {
        public static readonly DependencyProperty IsHexadecimalProperty = DependencyProperty.Register(
            "IsHexadecimal", typeof(bool), typeof(UnsignedRangeValidation), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(uint), typeof(UnsignedRangeValidation), new FrameworkPropertyMetadata((uint)0));

        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(uint), typeof(UnsignedRangeValidation), new FrameworkPropertyMetadata(uint.MaxValue));

        public override bool Validate(string text, out string errorText)
        {
            bool ret = false;
            uint retval = 0;

            if (IsHexadecimal)
            {
                // "FFFFFFFF" gives 4294967295, which lies within the default bounds. A "0x" prefix
                // or a sign makes the parse fail.
                ret = uint.TryParse(text, NumberStyles.AllowHexSpecifier, null, out retval);
            }
            else
            {
                // A negative number such as "-5" fails to parse and is reported with the range
                // message rather than a separate format error.
                ret = uint.TryParse(text, out retval);
            }

            if (ret == true && retval >= MinValue && retval <= MaxValue)
            {
                errorText = "";
                return true;
            }
            if (IsHexadecimal)
            {
                // In hex mode both bounds are shown in hex.
                errorText = string.Format(LocalizationManager.GetString("MSG_RANGECONTROL_HEXVALUEINVALID"), MinValue.ToString("X"), MaxValue.ToString("X"));
            }
            else
            {
                // In decimal mode the bounds appear as plain numbers, for example "0" and
                // "4294967295" with the defaults.
                errorText = string.Format(LocalizationManager.GetString("MSG_RANGECONTROL_VALUEINVALID"), MinValue, MaxValue);
            }
            return false;
        }

        public bool IsHexadecimal
        {
            get { return (bool)GetValue(IsHexadecimalProperty); }
            set { SetValue(IsHexadecimalProperty, value); }
        }

        public uint MinValue
        {
            get { return (uint)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public uint MaxValue
        {
            get { return (uint)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }
    }
}
