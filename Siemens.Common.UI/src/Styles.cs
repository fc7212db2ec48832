/*
 * Adds the "CCFontFamily" resource to this dictionary only when the font named in the constructor
 * is installed; otherwise the key is never added.
 */
using System.Drawing.Text;
using System.Windows;
using System.Windows.Media;

namespace Siemens.Common.UI
{
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            this.InitializeComponent();

            string fontFamilyName = "siemens sans";

            if (IsFontInstalled(fontFamilyName))
            {
                this.Add("CCFontFamily", new FontFamily(fontFamilyName));
            }
        }

        static private bool IsFontInstalled(string fontName)
        {
            using (InstalledFontCollection installedFonts = new InstalledFontCollection())

            foreach (System.Drawing.FontFamily fontFamily in installedFonts.Families)
            {
                // Case-insensitive compare, so an installed family reported in any letter case
                // still counts as a match.
                if (string.Compare(fontFamily.Name, fontName, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
