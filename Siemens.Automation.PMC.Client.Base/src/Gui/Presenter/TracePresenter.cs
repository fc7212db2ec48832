/*
 * Shows a project's broken rules as rows of the TraceView's table, and log messages in a details
 * list docked at the bottom of that view. The constructor builds the view, subscribes to the
 * project container and its broken-rules collector, then loads the rules that are already broken.
 * Refresh moves those subscriptions to another container and reloads the table. BrokenRulesChanged
 * events add and remove rows, and closing the project empties the table. Clear and AddLogMessage
 * may be called from any thread, because they re-run themselves on the list view's UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Rule = Siemens.Automation.PMC.Base.DOM.Framework.Rule;
using System.Collections.ObjectModel;
using System.Data;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter
{
    /// Summary description for TracePresenter.
    public class TracePresenter : IPresenter
    {
        /// <summary>
        /// the trace view to show logs
        /// </summary>
        private Workbench.PanelViews.TraceView traceView;

        /// <summary>
        /// the project from which we show configurations
        /// </summary>
        private ProjectContainer traceProjectContainer;

        /// <summary>
        /// Despite its name, this list holds log messages, not broken rules: AddLogMessage fills it
        /// and Clear empties it.
        /// </summary>
        private System.Windows.Forms.ListView brokenRulesListView = new System.Windows.Forms.ListView();
        /// <summary>
        /// These delegates let Clear and AddLogMessage call themselves again through Control.Invoke
        /// when called off the UI thread.
        /// </summary>
        public delegate void AddLogMessageDelegate(LogMessage message);
        public delegate void ClearDelegate();


        public TracePresenter(ProjectContainer activeProjectContainer)
        {

            // store information of related project
            traceProjectContainer = activeProjectContainer;

            // create monitoring view associated with config
            traceView = new Workbench.PanelViews.TraceView();

            // dock the view
            traceView.Dock = DockStyle.Fill;

            // the log tab: the list of log messages is shown below the grid of the view
            brokenRulesListView.View = View.Details;
            // The column order Timestamp, Type, Message must match the order in which
            // AddLogMessage fills the item text and its two subitems.
            brokenRulesListView.Columns.Add("Timestamp");
            brokenRulesListView.Columns.Add("Type");
            brokenRulesListView.Columns.Add("Message");
            brokenRulesListView.Dock = DockStyle.Bottom;
            traceView.Controls.Add(brokenRulesListView);

            // register all signals
            RegisterAll();

            // With no container or no collector, the table starts empty and only the log list is
            // usable.
            if (activeProjectContainer != null
                && activeProjectContainer.Project.BrokenRulesCollector != null)
            {
                showBrokenRules(activeProjectContainer.Project.BrokenRulesCollector.GetBrokenRules());
            }
        }

        /// <summary>
        /// register all signals of the presenter
        /// </summary>
        public void RegisterAll()
        {
            // Each call adds another subscription, so Refresh calls UnRegisterAll first to keep
            // every handler attached once; a second subscription would add each broken rule twice.
            if (traceProjectContainer != null)
            {
                if (traceProjectContainer.Project.BrokenRulesCollector != null)
                {
                    traceProjectContainer.Project.BrokenRulesCollector.BrokenRulesChanged += On_BrokenRulesChanged;
                }

                traceView.Resize += new System.EventHandler(this.traceView_Resize);
                traceProjectContainer.ProjectClosed += new ProjectCloseHandler(traceProjectContainer_ProjectClosed);
                traceProjectContainer.ProjectCreated += new ProjectCreatedHandler(traceProjectContainer_ProjectCreated);
                traceProjectContainer.ProjectSaved += new ProjectSaveHandler(traceProjectContainer_ProjectSaved);                
            }
        }

        /// <summary>
        /// unregister all signals of the presenter
        /// </summary>
        public void UnRegisterAll()
        {
            if (traceProjectContainer != null)
            {
                if (traceProjectContainer.Project.BrokenRulesCollector != null)
                {
                    traceProjectContainer.Project.BrokenRulesCollector.BrokenRulesChanged -= On_BrokenRulesChanged;
                }

                // Removing a newly created delegate still detaches the handler, because delegates
                // compare equal when their target and method match.
                this.traceView.Resize -= new System.EventHandler(this.traceView_Resize);
                traceProjectContainer.ProjectClosed -= new Siemens.Automation.PMC.Client.Base.ProjectCloseHandler(this.traceProjectContainer_ProjectClosed);
                traceProjectContainer.ProjectCreated -= new Siemens.Automation.PMC.Client.Base.ProjectCreatedHandler(this.traceProjectContainer_ProjectCreated);
                traceProjectContainer.ProjectSaved -= new Siemens.Automation.PMC.Client.Base.ProjectSaveHandler(this.traceProjectContainer_ProjectSaved);
            }
        }

        /// <summary>
        /// refresh the presenter
        /// </summary>
        /// <param name="projectContainer">which project the presenter used</param>

        public void Refresh(ProjectContainer projectContainer)
        {
            // This must run before the field is replaced, since UnRegisterAll detaches from
            // whatever traceProjectContainer holds; otherwise the old project's events would keep
            // changing this table.
            UnRegisterAll();

            traceProjectContainer = projectContainer;

            RegisterAll();

            // Clearing before the reload drops the old project's rows; with a null container the
            // table stays empty and nothing is subscribed.
            traceView.TableToShow.Clear();

            if (projectContainer != null
                && projectContainer.Project.BrokenRulesCollector != null)
            {
                // The table is cleared first, so only the rules of the new project are listed.
                showBrokenRules(projectContainer.Project.BrokenRulesCollector.GetBrokenRules());
            }
        }

        /// <summary>
        /// update the presenter caused the view changed
        /// </summary>
        /// <param name="sender">the component causes the change</param>
        /// <param name="e"></param>
        private void traceView_updatePresenter(object sender, EventArgs e)
        {
            // The hidden TheObject column of the selected row holds the BrokenRule stored by
            // showBrokenRules, and the container is asked to activate a presenter for it.
            if (((Janus.Windows.GridEX.GridEX)sender).CurrentRow != null)
            {
                DataRowView dRV = (DataRowView)((Janus.Windows.GridEX.GridEX)sender).CurrentRow.DataRow;
                Object obj = dRV.Row["TheObject"];

                BrokenRule rule = (BrokenRule)obj;

                traceProjectContainer.activatePresenter(rule);
            }
        }

        private void On_BrokenRulesChanged(object sender, BrokenRulesChangedEventArgs e)
        {
            // Adds run before removals, so a rule that appears in both lists of one event ends up
            // without a row.
            showBrokenRules(e.BrokenRulessAdded);
            removeBrokenRules(e.BrokenRulessRemoved);
        }

        private void removeBrokenRules(ReadOnlyCollection<BrokenRule> rules)
        {
            foreach(BrokenRule rule in rules)
            {
                DataRowCollection rows = traceView.TableToShow.Rows;

                // The loop walks backwards, so removing a row never shifts rows that have not been
                // checked yet; each row matching the rule is removed, duplicates included.
                for(int loop = rows.Count - 1; loop >= 0; --loop)
                {
                    DataRow row = rows[loop];

                    // Rows are matched by the BrokenRule's Equals, not by the displayed text.
                    if(row["TheObject"].Equals(rule))
                    {
                        traceView.TableToShow.Rows.Remove(row);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one row per rule; an empty collection adds nothing.
        /// </summary>
        private void showBrokenRules(ReadOnlyCollection<BrokenRule> rules)
        {
            DataRow row = null;
            foreach (BrokenRule rule in rules)
            {
                row = traceView.TableToShow.NewRow();

                ExtendedDiscreteMpFormula extendedFormula = rule.Entity as ExtendedDiscreteMpFormula;

                Rule innerRule = rule.Rule;

                row["ID"] = 1;
                // TypeID keeps the numeric severity, while Type below holds its localized text for
                // display.
                row["TypeID"] = (int)innerRule.Severity;

                // Translate the severity value
                row["Type"] = Workbench.PanelViews.PropertyDictionary.getLocalizedValue(typeof(RuleSeverity), innerRule.Severity);

                row["Message"] = innerRule.CachedDescription;
                // The timestamp is the moment the row is added, not when the rule broke, so
                // reloading in Refresh gives every row a new time.
                row["Timestamp"] = DateTime.Now;
                // Storing the rule itself lets removeBrokenRules and the selection handler find
                // the rule behind a row.
                row["TheObject"] = rule;

                traceView.TableToShow.Rows.Add(row);  
            }
        }

        #region -----------------------[GET, SET - methods]-----------------------

        /// <summary>
        /// gets the trace view
        /// </summary>
        public Workbench.PanelViews.TraceView TraceView
        {
            get { return traceView; }
        }
        #endregion
        
        public void Clear()
        {
            // Invoke blocks until the UI thread has run Clear, so the list is empty when this call
            // returns.
            if (brokenRulesListView.InvokeRequired)
            {
                ClearDelegate dl = new ClearDelegate(Clear);
                brokenRulesListView.Invoke(dl);
                return;
            }

            brokenRulesListView.Items.Clear();
        }

        //Traces a message on the Log Tab
        public void AddLogMessage(LogMessage message)
        {
            if (brokenRulesListView.InvokeRequired)
            {
                AddLogMessageDelegate dl = new AddLogMessageDelegate(AddLogMessage);
                brokenRulesListView.Invoke(dl, message);
                return;
            }

            // The timestamp becomes the item text, so it fills the first column.
            ListViewItem lv0 = new ListViewItem(message.Timestamp.ToString());

            lv0.SubItems.Add(message.Type.ToString());
            lv0.SubItems.Add(message.Text);

            // Inserting at Count appends, so the newest message is at the bottom.
            brokenRulesListView.Items.Insert(brokenRulesListView.Items.Count, lv0);
        }

        private void traceProjectContainer_ProjectSaved(object sender, EventArgs e)
        {
            
        }

        private void traceProjectContainer_ProjectCreated(object sender, EventArgs e)
        {
            
        }

        private void traceProjectContainer_ProjectClosed(object sender, EventArgs e)
        {
            // Only the broken-rules table is emptied; the log list and the event subscriptions
            // stay as they are.
            traceView.TableToShow.Clear();
        }

        private void traceView_Resize(object sender, EventArgs e)
        {
            UserControl panelItem = (UserControl)sender;
            System.Drawing.Rectangle p = panelItem.ClientRectangle;
        }
    }
}
