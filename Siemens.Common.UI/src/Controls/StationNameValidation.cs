/*
 * Accepts names made of ASCII letters, digits and hyphens that start with a letter or digit, and
 * otherwise returns a localized message that only alphanumerical characters are allowed.
 */
using System.Text;
using System.Windows;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using Siemens.Common.Localization;

namespace Siemens.Common.UI.Controls
{
    /// <summary>
    /// Station name validator for the Text property of a ValidatedTextBox
    /// </summary>
    public class StationNameValidation : TextValidation
    {
        public override bool Validate(string text, out string errorText)
        {
            if (!IsValidStationAddress(text))
            {
                errorText = LocalizationManager.GetString("TEXT_ONLY_ALPHANUMERICAL_CHARS");
                return false;
            }
            errorText = "";
            return true;
        }

        private bool IsValidStationAddress(string text)
        {
            // Example: "plc-1" and "a-" pass, while "-plc", "plc_1" and the empty string fail.
            Regex reg = new Regex(@"^[a-zA-Z0-9]{1}([a-zA-Z0-9\-]*)$");
            return reg.IsMatch(text);
        }
    }
}
