/*
 * Builds a start page with two explorer bars. The first bar holds getting-started items and
 * recently opened projects. The second holds one product-support link that a background fetch may
 * replace with a list of entries. The constructor runs the designer setup, rewrites the
 * getting-started group and the support link for the client mode, fills the recent projects and
 * creates the handle, and only then starts the worker. The worker builds a listing URL and hands
 * it to the string overload of InitializeProductSupport, which marshals its list changes onto the
 * UI thread through Invoke. Getting-started clicks are dispatched by item position, and support
 * clicks by the item's TagString appended to a fixed host.
 */
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench 
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;
    using Siemens.Automation.PMC.Client.Base.Gui.Common;
    using Siemens.Automation.PMC.Client.Base.Gui.Workbench.WebCrawler;
    using Siemens.Automation.PMC.Properties;
    using Janus.Windows.ExplorerBar;
    using log4net;

    /// <summary>
    /// Start page with three areas: getting-started links, recently opened projects, and
    /// product-support news that a background worker loads after construction.
    /// </summary>
    public class StartupView : ContentViewControl 
    {
        /// <summary>
        /// GetCurrentMethod().DeclaringType resolves to StartupView here, so the logger is named
        /// after this class.
        /// </summary>
        public static readonly ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Signatures match Items.Add and Items.Clear, so those methods can be passed to Invoke
        /// from the worker thread.
        /// </summary>
        private delegate void ItemsAddCallback(ExplorerBarItem ebiEntry);
        private delegate void ItemsClearCallback();
        /// <summary>
        /// Owns ImageList1, which is constructed with this container, and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        internal ImageList ImageList1;
        /// <summary>
        /// Groups[0] holds the getting-started items and Groups[1] the recent projects; both
        /// indexes are used directly elsewhere.
        /// </summary>
        internal ExplorerBar explorerBar1;
        /// <summary>
        /// Has a single group whose Items[0] is the static support link until fetched entries
        /// replace it.
        /// </summary>
        internal ExplorerBar explorerBar2;
        /// <summary>
        /// Only DoWork is wired, with no progress or completion handler.
        /// </summary>
        private BackgroundWorker backgroundWorker1;
        /// <summary>
        /// Its HelpNamespace, set from resources, is the help file that every Help.ShowHelp call in
        /// GettingStartedClick opens.
        /// </summary>
        private HelpProvider helpProvider1;

        /// <summary>
        /// The container, and with it ImageList1, is disposed only when disposing is true; the
        /// explorer bars are child controls and are left to the base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing) 
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Image indexes used later in code: 7 project, 8 help, 9 internet, 10 forward, 11 report.
        /// The items of explorerBar1's first group and the support texts are overwritten after this
        /// runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartupView));
            Janus.Windows.ExplorerBar.ExplorerBarGroup explorerBarGroup1 = new Janus.Windows.ExplorerBar.ExplorerBarGroup();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem1 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem2 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem3 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem4 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.ExplorerBar.ExplorerBarGroup explorerBarGroup2 = new Janus.Windows.ExplorerBar.ExplorerBarGroup();
            Janus.Windows.ExplorerBar.ExplorerBarGroup explorerBarGroup3 = new Janus.Windows.ExplorerBar.ExplorerBarGroup();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem5 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.explorerBar1 = new Janus.Windows.ExplorerBar.ExplorerBar();
            this.explorerBar2 = new Janus.Windows.ExplorerBar.ExplorerBar();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.explorerBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.explorerBar2)).BeginInit();
            this.SuspendLayout();
            // 
            // ImageList1
            // 
            this.ImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream")));
            this.ImageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.ImageList1.Images.SetKeyName(0, "");
            this.ImageList1.Images.SetKeyName(1, "");
            this.ImageList1.Images.SetKeyName(2, "");
            this.ImageList1.Images.SetKeyName(3, "");
            this.ImageList1.Images.SetKeyName(4, "");
            this.ImageList1.Images.SetKeyName(5, "");
            this.ImageList1.Images.SetKeyName(6, "SIP.ico");
            this.ImageList1.Images.SetKeyName(7, "Project.bmp");
            this.ImageList1.Images.SetKeyName(8, "Help_Contents.bmp");
            this.ImageList1.Images.SetKeyName(9, "Internet.bmp");
            this.ImageList1.Images.SetKeyName(10, "Forward.bmp");
            this.ImageList1.Images.SetKeyName(11, "Report.bmp");
            // 
            // explorerBar1
            // 
            this.explorerBar1.BlendColor = System.Drawing.SystemColors.Window;
            this.explorerBar1.BorderStyle = Janus.Windows.ExplorerBar.BorderStyle.None;
            resources.ApplyResources(this.explorerBar1, "explorerBar1");
            this.explorerBar1.FlatBorderColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(explorerBarItem1, "explorerBarItem1");
            explorerBarItem1.ImageIndex = 11;
            explorerBarItem1.Key = "Item1";
            resources.ApplyResources(explorerBarItem2, "explorerBarItem2");
            explorerBarItem2.ImageIndex = 8;
            explorerBarItem2.Key = "Item2";
            resources.ApplyResources(explorerBarItem3, "explorerBarItem3");
            explorerBarItem3.ImageIndex = 8;
            explorerBarItem3.Key = "Item3";
            resources.ApplyResources(explorerBarItem4, "explorerBarItem4");
            explorerBarItem4.ImageIndex = 8;
            explorerBarItem4.Key = "Item4";
            explorerBarGroup1.Items.AddRange(new Janus.Windows.ExplorerBar.ExplorerBarItem[] {
            explorerBarItem1,
            explorerBarItem2,
            explorerBarItem3,
            explorerBarItem4});
            explorerBarGroup1.Key = "Group1";
            resources.ApplyResources(explorerBarGroup1, "explorerBarGroup1");
            explorerBarGroup2.Key = "Group2";
            resources.ApplyResources(explorerBarGroup2, "explorerBarGroup2");
            this.explorerBar1.Groups.AddRange(new Janus.Windows.ExplorerBar.ExplorerBarGroup[] {
            explorerBarGroup1,
            explorerBarGroup2});
            this.explorerBar1.ImageList = this.ImageList1;
            this.explorerBar1.Name = "explorerBar1";
            this.explorerBar1.VisualStyleAreas.BackgroundStyle = ((Janus.Windows.ExplorerBar.VisualStyle)(resources.GetObject("explorerBar1.VisualStyleAreas.BackgroundStyle")));
            this.explorerBar1.WatermarkImage.Alpha = 100;
            this.explorerBar1.WatermarkImage.MaskColor = System.Drawing.Color.White;
            this.explorerBar1.WatermarkImage.WashColor = System.Drawing.Color.White;
            // 
            // explorerBar2
            // 
            this.explorerBar2.BlendColor = System.Drawing.SystemColors.Window;
            this.explorerBar2.BorderStyle = Janus.Windows.ExplorerBar.BorderStyle.None;
            resources.ApplyResources(this.explorerBar2, "explorerBar2");
            resources.ApplyResources(explorerBarItem5, "explorerBarItem5");
            explorerBarItem5.ImageIndex = 10;
            explorerBarItem5.Key = "Item10";
            explorerBarGroup3.Items.AddRange(new Janus.Windows.ExplorerBar.ExplorerBarItem[] {
            explorerBarItem5});
            explorerBarGroup3.Key = "Group1";
            resources.ApplyResources(explorerBarGroup3, "explorerBarGroup3");
            this.explorerBar2.Groups.AddRange(new Janus.Windows.ExplorerBar.ExplorerBarGroup[] {
            explorerBarGroup3});
            this.explorerBar2.ImageList = this.ImageList1;
            this.explorerBar2.Name = "explorerBar2";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            // 
            // helpProvider1
            // 
            resources.ApplyResources(this.helpProvider1, "helpProvider1");
            // 
            // StartupView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.explorerBar2);
            this.Controls.Add(this.explorerBar1);
            this.Name = "StartupView";
            ((System.ComponentModel.ISupportInitialize)(this.explorerBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.explorerBar2)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// mruList is enumerated by key, and each key's value is shown as a project path.
        /// </summary>
        public StartupView(NameValueCollection mruList) 
        {
            // The empty catch swallows any exception, so a failure leaves a partly filled view
            // instead of reaching the caller.
            try
            {
                this.InitializeComponent();
                this.InitializeGettingStarted();
                this.InitializeProductSupport();
                // The worker starts last, so an exception in any earlier step skips the news fetch
                // and leaves the static support link in place.
                this.InitializeRecentProjects(mruList);
                // DoWork runs on a pool thread with no completion handler, so all UI updates go
                // through Invoke in InitializeProductSupport(string); the handles are made first,
                // on this thread, so that InvokeRequired holds there.
                this.CreateControl();
                this.backgroundWorker1.RunWorkerAsync();
            }
            catch
            {
            }
        }

        private void InitializeGettingStarted() 
        {
            // Replaces the designer items, so the client mode decides which entries appear.
            this.explorerBar1.Groups[0].Items.Clear();
            // A fresh resource manager applies the strings for the current UI culture, giving the
            // same texts and resource keys as the designer items.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StartupView));
            ExplorerBarItem explorerBarItem1 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            ExplorerBarItem explorerBarItem2 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            ExplorerBarItem explorerBarItem3 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            ExplorerBarItem explorerBarItem4 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            resources.ApplyResources(explorerBarItem1, "explorerBarItem1");
            explorerBarItem1.ImageIndex = 11;
            explorerBarItem1.Key = "Item1";
            resources.ApplyResources(explorerBarItem2, "explorerBarItem2");
            explorerBarItem2.ImageIndex = 8;
            explorerBarItem2.Key = "Item2";
            resources.ApplyResources(explorerBarItem3, "explorerBarItem3");
            explorerBarItem3.ImageIndex = 8;
            explorerBarItem3.Key = "Item3";
            resources.ApplyResources(explorerBarItem4, "explorerBarItem4");
            explorerBarItem4.ImageIndex = 8;
            explorerBarItem4.Key = "Item4";
            // Powerconfig shows only the readme item; every other mode shows all four.
            switch (WorkbenchSingleton.ClientMode)
            {
                // With one item, a click can only match Items[0] in GettingStartedClick, so the
                // higher indexes are never compared.
                case WorkbenchSingleton.ClientModeEnum.Powerconfig:
                    this.explorerBar1.Groups[0].Items.AddRange(new ExplorerBarItem[] { explorerBarItem1 });
                    break;
                case WorkbenchSingleton.ClientModeEnum.Powercontrol:
                default:
                    this.explorerBar1.Groups[0].Items.AddRange(new ExplorerBarItem[] {
                explorerBarItem1,
                explorerBarItem2,
                explorerBarItem3,
                explorerBarItem4});
                    break;
            }
            // GettingStartedClick tells items apart by position, so the readme must stay first and
            // the three help topics must keep this order.
            foreach (ExplorerBarItem item in this.explorerBar1.Groups[0].Items)
                item.Click += new ItemEventHandler(this.GettingStartedClick);
        }

        /// <summary>
        /// Appends to Groups[1] in enumeration order, with keys ItemMRU1, ItemMRU2 and so on. An
        /// empty collection adds nothing. A null collection, or a key whose value is null, throws,
        /// and the constructor's catch then skips CreateControl and the worker start.
        /// </summary>
        private void InitializeRecentProjects(NameValueCollection mruList) 
        {
            int entry = 1;
            // Enumerating a NameValueCollection yields keys; the indexer returns all values for a
            // key joined by commas.
            foreach (string item in mruList)
            {
                int i = entry++;
                string value = mruList[item];
                ExplorerBarItem ebiEntry = new ExplorerBarItem();
                ebiEntry.ImageIndex = 7;
                ebiEntry.Key = "ItemMRU" + i;
                int iCut = 30;
                string sCutted = string.Empty;
                // Worked example: "C:\Projects\Plant\Line1\Meters\config.pmc" (41 chars) becomes
                // "C:\Projects\Plant\...\config.pmc" (32 chars). The 30 limit is checked without
                // the "...", so the result can exceed it. If the first segment is already too
                // long, only "...\" and the file name remain.
                if (value.Length > iCut && value.Split(Path.DirectorySeparatorChar).Length > 2)
                {
                    string[] sSplitted = value.Split(Path.DirectorySeparatorChar);
                    // The loop always breaks before adding the final segment, because there the
                    // candidate is the whole path plus another file name and so exceeds 30; the
                    // file name therefore appears only once.
                    foreach (string s in sSplitted)
                    {
                        // Each candidate measures the prefix kept so far, the next segment with
                        // its separator, and the file name, without the "..." that is inserted
                        // later.
                        string sNew = sCutted + s + Path.DirectorySeparatorChar + Path.GetFileName(value);
                        if (sNew.Length >= iCut)
                            break;
                        sCutted += s + Path.DirectorySeparatorChar;
                    }
                    ebiEntry.Text = string.Format("{0}...{1}{2}", sCutted, Path.DirectorySeparatorChar, Path.GetFileName(value));
                }
                else
                {
                    ebiEntry.Text = value;
                }
                // The tooltip always holds the full, unshortened path.
                ebiEntry.ToolTipText = value;
                ebiEntry.Cursor = Cursors.Hand;
                // Recent-project items get a hand cursor and a tooltip here, but no Click handler.
                this.explorerBar1.Groups[1].Items.Add(ebiEntry);
            }
        }

        /// <summary>
        /// Runs on the UI thread and relies on the designer's single item in explorerBar2; only its
        /// text, link and handler change with the client mode.
        /// </summary>
        private void InitializeProductSupport() 
        {
            // The language is used twice in the link, for the page and for the tree.
            string sLang = CheckLanguage(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName);
            switch (WorkbenchSingleton.ClientMode)
            {
                case WorkbenchSingleton.ClientModeEnum.Powerconfig:
                    // Items[0] is the single designer item. Its TagString is a path only, and
                    // ProductSupportClick prepends the host.
                    this.explorerBar2.Groups[0].Text = Siemens.Automation.PMC.Properties.Resources.txtProductSupportSentronPowerconfig;
                    this.explorerBar2.Groups[0].Items[0].Text = Siemens.Automation.PMC.Properties.Resources.txtLongWhatsNewSentronPowerconfig;
                    this.explorerBar2.Groups[0].Items[0].TagString = "/WW/llisapi.dll?func=cslib.csinfo&nodeid0=21232339&lang=" + sLang + "&siteid=csius&aktprim=0&extranet=standard&objid=22951684&treeLang=" + sLang;
                    break;
                case WorkbenchSingleton.ClientModeEnum.Powercontrol:
                default:
                    this.explorerBar2.Groups[0].Text = Siemens.Automation.PMC.Properties.Resources.txtProductSupportSimaticPowercontrol;
                    this.explorerBar2.Groups[0].Items[0].Text = Siemens.Automation.PMC.Properties.Resources.txtLongWhatsNewSimaticPowercontrol;
                    this.explorerBar2.Groups[0].Items[0].TagString = "/WW/llisapi.dll?func=cslib.csinfo&nodeid0=21232339&lang=" + sLang + "&siteid=csius&aktprim=0&extranet=standard&objid=21232339&treeLang=" + sLang;
                    break;
            }
            this.explorerBar2.Groups[0].Items[0].Cursor = Cursors.Hand;
            this.explorerBar2.Groups[0].Items[0].Click += new ItemEventHandler(this.ProductSupportClick);
        }

        /// <summary>
        /// Runs on the worker thread. Fetcher is given the full listing URL, and its Entries decide
        /// whether the static link is replaced.
        /// </summary>
        private void InitializeProductSupport(string strURL) 
        {
            Fetcher fetcher = new Fetcher(strURL);
            // When no entries are fetched, the static link set in InitializeProductSupport()
            // stays.
            if (fetcher == null || 
                fetcher.Entries == null)
                return;
            // True here because the constructor created the handle before starting the worker.
            if (this.explorerBar2.InvokeRequired)
            {
                // A failed clear is ignored and the adds still run, so the fetched entries would
                // follow the static link.
                try
                {
                    // Clearing removes the static link before the fetched entries are added.
                    this.Invoke(new ItemsClearCallback(this.explorerBar2.Groups[0].Items.Clear));
                }
                catch
                {
                }
            }
            else
            {
                this.explorerBar2.Groups[0].Items.Clear();
            }
            // Keys run ItemEntry1, ItemEntry2 and so on, in the order Fetcher returns its entries.
            int i = 1;
            foreach (Entry entry in fetcher.Entries)
            {
                ExplorerBarItem ebiEntry = new ExplorerBarItem();
                ebiEntry.ImageIndex = 9;
                ebiEntry.Key = "ItemEntry" + (i++);
                // A null Date or Title concatenates as an empty string, giving for example "[]
                // Title".
                ebiEntry.Text = "[" + entry.Date + "] " + entry.Title;
                // Entries without a Url are listed but not clickable.
                if (entry.Url != null)
                {
                    // ProductSupportClick prepends the support host, so Url must be a path
                    // relative to that host.
                    ebiEntry.TagString = entry.Url;
                    ebiEntry.ToolTipText = entry.Url;
                    ebiEntry.Cursor = Cursors.Hand;
                    ebiEntry.Click += new ItemEventHandler(this.ProductSupportClick);
                }
                if (this.explorerBar2.InvokeRequired)
                {
                    // Invoke runs Items.Add synchronously on the UI thread, so entries appear in
                    // fetch order. An exception here leaves DoWork, and BackgroundWorker records
                    // it in its completion arguments, so filling stops after the entries already
                    // added.
                    StartupView.ItemsAddCallback baCallback = new StartupView.ItemsAddCallback(this.explorerBar2.Groups[0].Items.Add);
                    this.Invoke(baCallback, new object[] { ebiEntry });
                }
                else
                {
                    this.explorerBar2.Groups[0].Items.Add(ebiEntry);
                }
            }
        }
        
        /// <summary>
        /// The sender is compared by reference against the current items of the group, so the
        /// positions set in InitializeGettingStarted decide which topic opens.
        /// </summary>
        private void GettingStartedClick(object sender, ItemEventArgs e) 
        {
            if (sender == this.explorerBar1.Groups[0].Items[0])
            {
                // The readme is resolved against the current working directory, not the
                // executable's folder.
                string path = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), Siemens.Automation.PMC.Properties.Resources.txtReadmeFile);
                if (File.Exists(path))
                {
                    // The path is opened through the shell, so the application associated with the
                    // readme's file type shows it.
                    Process.Start(new ProcessStartInfo(path));
                }
                else
                {
                    // The message text is formatted with the readme's file name, not the full path
                    // that was checked.
                    MessageBox.Show(string.Format(Siemens.Automation.PMC.Properties.Resources.msgReadmeNotFound, Siemens.Automation.PMC.Properties.Resources.txtReadmeFile), Siemens.Automation.PMC.Properties.Resources.msgReadmeNotFound_Caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else if (sender == this.explorerBar1.Groups[0].Items[1])
            {
                // Each topic string is looked up inside the help file named by
                // helpProvider1.HelpNamespace.
                Help.ShowHelp(this, this.helpProvider1.HelpNamespace, HelpNavigator.Topic, Siemens.Automation.PMC.Properties.Resources.txtBookmarkNew);
            }
            else if (sender == this.explorerBar1.Groups[0].Items[2])
            {
                Help.ShowHelp(this, this.helpProvider1.HelpNamespace, HelpNavigator.Topic, Siemens.Automation.PMC.Properties.Resources.txtBookmarkEd);
            }
            else if (sender == this.explorerBar1.Groups[0].Items[3])
            {
                Help.ShowHelp(this, this.helpProvider1.HelpNamespace, HelpNavigator.Topic, Siemens.Automation.PMC.Properties.Resources.txtBookmarkCc);
            }
            else
            {
                // Any item not matched above opens the help contents.
                Help.ShowHelp(this, this.helpProvider1.HelpNamespace, HelpNavigator.TableOfContents);
            }
        }

        private void ProductSupportClick(object sender, ItemEventArgs e) 
        {
            // TagString is appended without a separator, so it must begin with "/", as the static
            // link does. The shell opens the resulting URL in the default browser.
            Process.Start(new ProcessStartInfo("http://support.vendor.example" + e.Item.TagString));
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Both mode URLs end in "lang=", so the two-letter code added below completes that
            // parameter before the fixed tail.
            string url = string.Empty;
            // The worker thread sets its own UI culture from the "Language" setting. This makes
            // the lang parameter one of the codes CheckLanguage accepts.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(CheckLanguage(ConfigSettings.ReadSetting("Language")));
            switch (WorkbenchSingleton.ClientMode)
            {
                case WorkbenchSingleton.ClientModeEnum.Powerconfig:
                    url = "http://support.vendor.example/WW/llisapi.dll?func=ll&objaction=csbrowse&objid=23152465&subtype=130000&lang=";
                    break;
                case WorkbenchSingleton.ClientModeEnum.Powercontrol:
                default:
                    url = "http://support.vendor.example/WW/llisapi.dll?func=ll&objaction=csbrowse&objid=21232339&subtype=130000&lang=";
                    break;
            }
            // For a culture built from one of the six accepted codes this gives the same code
            // back, for example "fr" gives "fr". A setting such as "fr-FR" is not accepted and
            // ends as "en".
            url += Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            url += "&siteid=csius&aktprim=0&extranet=standard";
            this.InitializeProductSupport(url);
        }

        /// <summary>
        /// Exact, case-sensitive match against six codes; anything else, including null, becomes
        /// "en".
        /// </summary>
        private string CheckLanguage(string langID)
        {
            // Examples: "de" stays "de", while "DE", "de-DE" and "pt" all become "en".
            string lang = langID;
            switch (langID)
            {
                case "de":
                case "es":
                case "it":
                case "fr":
                case "en":
                case "zh":
                    break;
                default:
                    lang = "en";
                    break;
            }
            return lang;
        }
    }
}
