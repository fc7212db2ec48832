using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Powerconfig.Base;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part009ResourceTextTests
    {
        /// <summary>
        /// The texts the main window shows from 009's Resource (dialog titles, new item names, test result rows, print
        /// properties, import messages), the workbench grid's Excel export message and 013's texts (type and command names,
        /// rule messages) are read as text: none holds its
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
                new ResourceManager("Siemens.Automation.PMC.Properties.Resources", typeof(Siemens.Automation.PMC.Base.DOM.Common.Entities.Project).Assembly),
            };
            var keys = sets.SelectMany(x => x.GetResourceSet(CultureInfo.InvariantCulture, true, true).Cast<DictionaryEntry>())
                .Where(x => x.Value is string)
                .Where(x => (string)x.Value == (string)x.Key ? Regex.IsMatch((string)x.Key, "[a-z][A-Z]|[_.]") && (string)x.Key != "DailyMonthlyEnergyCounters" : (string)x.Value == "" && (string)x.Key != "String1")
                .Select(x => (string)x.Key).ToList();
            Assert.Empty(keys);
        }

        /// <summary>
        /// Every item of every set that the Properties view and the Print parameter report show (all but the Internal, Hidden
        /// and Visible="false" items and what lies under them) has a caption, read as the view reads it (the set's
        /// `Name_Text`), that is text: not empty, not its own name, nor its name with underscores as spaces or its camel
        /// case split (a name's own single word, e.g. "Firmware", is its caption), nor two words joined (e.g. "IPAddress").
        /// </summary>
        [Fact]
        public void EveryShownItemOfEverySetHasACaptionInWords()
        {
            var sets = TypeId.GetAllDevices().Select(x => x.GetParameterSet())
                .Concat(new[] { TypeId.Project.GetParameterSet(), TypeId.Folder.GetParameterSet(), TestLog.ParameterSet, TestLogV2.ParameterSet }).Distinct();
            var named = sets.SelectMany(set => Shown(set.PropertyTree.Items).Select(item => new { set, item, text = item.Text }))
                .Where(x => x.text == "" || Regex.IsMatch(x.text, "^[A-Za-z]*([a-z][A-Z]|[A-Z]{2}[a-z])[A-Za-z]*$") || Regex.IsMatch(x.item.Name, "[a-z0-9][A-Z]|[_/]") &&
                    new[] { x.item.Name, x.item.Name.Replace('_', ' '), Regex.Replace(x.item.Name, "(?<=[a-z0-9])(?=[A-Z])|_", " ") }.Contains(x.text))
                .Select(x => x.set.Name + "/" + x.item.Name + ": " + x.text).ToList();
            Assert.True(named.Count == 0, string.Join("\n", named));
        }

        /// <summary>A regional culture the list doesn't hold (German for Austria) gets its parent's language, as the neutral name does.</summary>
        [Fact]
        public void RegionalCultureGetsItsParentLanguage()
        {
            var languages = new Languages();
            languages.InitFromDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString()));
            Assert.Equal(new[] { "de-DE", "de-DE" }, new[] { "de-AT", "de" }.Select(x => languages.GetLanguage(x).CultureInfoUi.Name));
        }

        private static IEnumerable<ParameterSetItem> Shown(IEnumerable items)
        {
            return items.OfType<ParameterSetItem>().Where(x => x.Visible && !x.Internal && !x.Hidden).SelectMany(x => new[] { x }.Concat(Shown(x.Items)));
        }
    }
}
