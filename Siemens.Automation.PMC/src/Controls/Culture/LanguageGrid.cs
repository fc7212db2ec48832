using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Culture
{
    /// <summary>
    /// Grid of the texts of one tab page, one column per language; TextChangedEventArgs names the
    /// grid an edited cell sits in.
    /// </summary>
    public class LanguageGrid : DataGridView
    {
    }
}
