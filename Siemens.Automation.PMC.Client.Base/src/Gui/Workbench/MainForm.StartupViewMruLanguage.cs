using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Janus.Windows.UI;
using Janus.Windows.UI.CommandBars;
using Siemens.Automation.PMC.Client.Base.Gui.Common;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    public partial class MainForm
    {
        /// <summary>
        /// Shows the start page (getting started, recent projects) as the content view.
        /// </summary>
        private void LoadStartupView()
        {
            if (this.mStartupView == null)
            {
                this.mStartupView = new StartupView(ConfigSettings.LoadMruEntries());
            }
            this.CurrentContentView = this.mStartupView;
        }

        private void UnloadStartupView()
        {
            if (this.mStartupView != null)
            {
                if (this.CurrentContentView == this.mStartupView)
                {
                    this.CurrentContentView = null;
                }
                this.mStartupView.Dispose();
                this.mStartupView = null;
            }
        }

        /// <summary>
        /// Fills the recent-projects menu with one cmdMRU1..n command per stored entry; clicking
        /// one opens that project.
        /// </summary>
        private void CreateMRUList()
        {
            NameValueCollection mruList = ConfigSettings.LoadMruEntries();
            for (int i = 0; i < mruList.Count; i++)
            {
                UICommand cmdMRU = new UICommand("cmdMRU" + (i + 1), mruList[i]);
                cmdMRU.Tag = mruList[i];
                cmdMRU.Click += new CommandEventHandler(this.cmdMRU_Click);
                this.cmdMRUList.Commands.Add(cmdMRU);
            }
        }

        private void UpdateMRUList()
        {
            this.cmdMRUList.Commands.Clear();
            CreateMRUList();
        }

        private void cmdMRU_Click(object sender, CommandEventArgs e)
        {
            ProjectOpen((string)e.Command.Tag, true);
        }

        /// <summary>
        /// Sets the UI culture from the stored "Language" setting before the form is built.
        /// </summary>
        private void LoadLanguage()
        {
            string language = ConfigSettings.ReadSetting("Language");
            if (!string.IsNullOrEmpty(language))
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
            }
        }

        /// <summary>
        /// Stores the chosen language; it takes effect at the next start.
        /// </summary>
        private void ChangeLanguage(string language)
        {
            ConfigSettings.WriteSetting("Language", language);
            CheckLanguageButtons();
            MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgChangeLanguage, Siemens.Automation.PMC.Properties.Resources.msgChangeLanguage_Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void CheckLanguageButtons()
        {
            string language = ConfigSettings.ReadSetting("Language");
            if (string.IsNullOrEmpty(language))
            {
                language = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            }
            this.cmdGerman.Checked = language == "de" ? InheritableBoolean.True : InheritableBoolean.False;
            this.cmdEnglish.Checked = language == "en" ? InheritableBoolean.True : InheritableBoolean.False;
            this.cmdSpanish.Checked = language == "es" ? InheritableBoolean.True : InheritableBoolean.False;
            this.cmdPortuguese.Checked = language == "pt" ? InheritableBoolean.True : InheritableBoolean.False;
            this.cmdRussian.Checked = language == "ru" ? InheritableBoolean.True : InheritableBoolean.False;
            this.cmdTurkish.Checked = language == "tr" ? InheritableBoolean.True : InheritableBoolean.False;
            this.cmdChinese.Checked = language == "zh-CHS" ? InheritableBoolean.True : InheritableBoolean.False;
        }
    }
}
