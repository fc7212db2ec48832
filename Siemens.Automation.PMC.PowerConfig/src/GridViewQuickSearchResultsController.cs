/*
 * Connects the quick-search results grid to the command processor and keeps its layout in files
 * under the local user application-data folder. RunQuickSearch builds the result list from the
 * project's index items. Each selected result contributes its single handle to a mark command, and
 * a double-click makes the focused result's handle current. The constructor saves the grid's
 * layout at creation as the default file that ResetToDefaults reloads, while StoreLayout writes
 * and RestoreLayout reads the user layout file.
 */
using log4net;
using System.Linq;
using System;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Business;
using System.Collections.Generic;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Business.Commands;
using System.Reflection;
using Siemens.Automation.PMC.Utils;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using System.IO;

namespace Siemens.Automation.PMC.PowerConfig
{
    internal class GridViewQuickSearchResultsController : GridViewControllerBase<QuickSearchItem>
    {
        internal GridViewQuickSearchResultsController(GridView gridViewQuickSearchResults)
            : base(gridViewQuickSearchResults)
        {
            // Creating the folder first lets the save below write into it; the call does nothing
            // when the folder already exists.
            Directory.CreateDirectory(PowerManagement.GetLocalUserAppDataPath());
            string defaultLayoutFileName = Path.Combine(PowerManagement.GetLocalUserAppDataPath(), "QuickSearchResultsDefaultLayout.xml");
            try
            {
                // Captured at construction, this file holds the grid layout before the user
                // changes it; on an IOException only a warning is logged, and ResetToDefaults then
                // finds no file and leaves the grid as it is.
                GridView.SaveLayoutToXml(defaultLayoutFileName);
            }
            catch (IOException ex) // Could not find file 'QuickSearchResultsDefaultLayout.xml'.
            {
                s_Logger.WarnFormat("Cannot store QuickSearchResultsDefaultLayout.xml - skipping: {0}", ex);
            }
        }

        internal void OnDoubleClick()
        {
            QuickSearchItem item = GridView.GetFocusedRow() as QuickSearchItem;
            if (item != null)
            {
                // Without a focused QuickSearchItem, no command is sent.
                CommandProcessor.Instance.Do(new CommandSetCurrentItem(item.Handle));
            }
        }

        internal void OnSelectionChanged()
        {
            // OfType drops rows of other types and null rows, so an empty selection sends a mark
            // command built from an empty sequence.
            IEnumerable<QuickSearchItem> selectedItems = GridView.GetSelectedRows()
                                                                 .Select(x => GridView.GetRow(x))
                                                                 .OfType<QuickSearchItem>()
                                                                 .Where(x => x != null);
            CommandProcessor.Instance.Do(new CommandMarkItems(selectedItems.Select(x => x.Handle)));
        }

        internal void RestoreLayout()
        {
            string layoutFileName = Path.Combine(PowerManagement.GetLocalUserAppDataPath(), "QuickSearchResultsLayout.xml");
            if (File.Exists(layoutFileName))
            {
                GridView.RestoreLayoutFromXml(layoutFileName);
            }
        }

        internal void ResetToDefaults()
        {
            string defaultLayoutFileName = Path.Combine(PowerManagement.GetLocalUserAppDataPath(), "QuickSearchResultsDefaultLayout.xml");
            if (File.Exists(defaultLayoutFileName))
            {
                GridView.RestoreLayoutFromXml(defaultLayoutFileName);
            }
        }

        internal IDisposable StoreLayout(bool isInitializing)
        {
            // During initialization nothing is written and null is returned, which a using
            // statement accepts without disposing anything.
            if (isInitializing)
                return null;  // Avoid to store layout twice
            string layoutFileName = Path.Combine(PowerManagement.GetLocalUserAppDataPath(), "QuickSearchResultsLayout.xml");
            try
            {
                GridView.SaveLayoutToXml(layoutFileName);
            }
            catch (IOException ex) // Could not find file 'QuickSearchResultsLayout.xml'.
            {
                s_Logger.WarnFormat("Cannot store QuickSearchResultsLayout.xml - skipping: {0}", ex);
            }
            // Disposing the returned object reloads QuickSearchResultsLayout.xml, so the layout
            // saved here is reapplied after the caller's block.
            return new Disposable(() => RestoreLayout());
        }

        internal List<QuickSearchItem> RunQuickSearch(string searchString, Project project)
        {
            // A new QuickSearch is created on each call, so no search state carries over from one
            // search to the next.
            return new QuickSearch().Do(project.Index.Items, searchString);
        }
  
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
