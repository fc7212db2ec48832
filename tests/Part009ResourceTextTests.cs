using System.Collections;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using Siemens.Automation.PMC.Powerconfig.Base;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part009ResourceTextTests
    {
        /// <summary>
        /// The texts the main window shows from 009's Resource (dialog titles, new item names, test result rows, print
        /// properties, import messages) and the workbench grid's Excel export message are read as text: none holds its
        /// own key (a name with an inner capital or an underscore) or nothing. Two entries are names, not texts: the energy
        /// counter file's format version, which the reader parses as its enum, and the tree list's data member (none).
        /// </summary>
        [Fact]
        public void NoResourceTextReadsAsItsKey()
        {
            var sets = new[]
            {
                Siemens.Automation.PMC.Properties.Resource.ResourceManager,
                new ResourceManager("Siemens.Automation.PMC.Client.Base.Gui.Workbench.GridEXView", typeof(PconfGridEXView).Assembly),
            };
            var keys = sets.SelectMany(x => x.GetResourceSet(CultureInfo.InvariantCulture, true, true).Cast<DictionaryEntry>())
                .Where(x => x.Value is string)
                .Where(x => (string)x.Value == (string)x.Key ? Regex.IsMatch((string)x.Key, "[a-z][A-Z]|[_.]") && (string)x.Key != "DailyMonthlyEnergyCounters" : (string)x.Value == "" && (string)x.Key != "String1")
                .Select(x => (string)x.Key).ToList();
            Assert.Empty(keys);
        }
    }
}
