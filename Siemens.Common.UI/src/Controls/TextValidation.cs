using System.Windows;
using System.Windows.Controls;

namespace Siemens.Common.UI.Controls
{
    /// <summary>
    /// Basic class used as the validation rule for a ValidatedTextBox.
    /// </summary>
    public class TextValidation : FrameworkContentElement
    {
        /// <summary>
        /// The base rule accepts any text with an empty message. Derived rules override this and
        /// must always assign errorText.
        /// </summary>
        public virtual bool Validate(string text, out string errorText)
        {
            errorText = "";
            return true;
        }
    }

}
