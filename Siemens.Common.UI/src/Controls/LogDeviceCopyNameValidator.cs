/*
 * Checks a copy name for forbidden characters, and the PROCESSOR_ARCHITECTURE environment variable
 * picks the set. The value AMD64 forbids slashes, backslashes and square brackets, and any other
 * value forbids only slashes and backslashes. The error text for the chosen set is assigned even
 * when the name passes, and an empty name always passes.
 */
using System;
using System.Text;
using System.Windows;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using Siemens.Common.Localization;

namespace Siemens.Common.UI.Controls
{
    public class LogDeviceCopyNameValidator : TextValidation
    {
        public override bool Validate(string text, out string errorText)
        {
            Regex reg;
            if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
               reg = new Regex(@"^[^/\\\[\]]*$");
               errorText = string.Format(LocalizationManager.GetString("MSG_COPYLOGDEV_INVALIDCHAR64"));
               return reg.IsMatch(text);
            }

            reg = new Regex(@"^[^/\\]*$");
            errorText = string.Format(LocalizationManager.GetString("MSG_COPYLOGDEV_INVALIDCHAR32"));
            return reg.IsMatch(text);

        }
    }
}
