/*
 * Connects the checks grid to the command processor and keeps its layout in files under the local
 * user application-data folder. Selection and focus changes turn the selected check messages into
 * project item handles and send them as a mark command. A double-click first makes the first
 * selected handle current, then lets the focused message react. The constructor saves the grid's
 * layout at that moment as the default file that ResetToDefaults reloads, while StoreLayout and
 * RestoreLayout share a second file for the user's layout.
 */
using System.Reflection;
using log4net;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Siemens.Automation.PMC.PowerConfig
{
    internal class GridViewChecksController : GridViewControllerBase<CheckMessage>
    {
        /// <summary>
        /// Reentrancy guard for OnDoubleClick: while the focused message handles its double-click,
        /// a nested call returns early, and the finally block clears the flag even when the handler
        /// throws.
        /// </summary>
        private bool m_IsInProgress;

        internal GridViewChecksController(GridView gridViewChecks)
            : base(gridViewChecks)
        {
            // Creating the folder first lets the save below write into it; the call does nothing
            // when the folder already exists.
            Directory.CreateDirectory(PowerManagement.GetLocalUserAppDataPath());
            string defaultLayoutFileName = Path.Combine(PowerManagement.GetLocalUserAppDataPath(), "ChecksDefaultLayout.xml");
            try
            {
                // Runs in the constructor, before RestoreLayout can be called on this instance, so
                // this file keeps the grid's initial layout; if the save throws an IOException,
                // only a warning is logged and ResetToDefaults later finds no file and does
                // nothing.
                GridView.SaveLayoutToXml(defaultLayoutFileName);
            }
            catch (IOException ex) // Could not find file 'ChecksDefaultLayout.xml'.
            {
                s_Logger.WarnFormat("Cannot store ChecksDefaultLayout.xml - skipping: {0}", ex);
            }
        }

        public void OnDoubleClick()
        {
            // Runs ahead of the guard, so the current item is set even on a nested call; with
            // nothing selected, FirstOrDefault passes null.
            CommandProcessor.Instance.Do(new CommandSetCurrentItem(GetHandles().FirstOrDefault()));
            if (m_IsInProgress)
                return;
            m_IsInProgress = true;
            try
            {
                var item = GridView.GetFocusedRow() as CheckMessage;
                if (item != null)
                {
                    item.OnDoubleClicked();
                }
            }
            finally
            {
                m_IsInProgress = false;
            }
        }

        internal void OnGotFocus()
        {
            OnSelectionChanged();
        }

        internal void OnLostFocus()
        {
            CommandProcessor.Instance.Do(new CommandMarkItems());
        }

        internal void OnSelectionChanged()
        {
            CommandProcessor.Instance.Do(new CommandMarkItems(GetHandles()));
        }

        /// <summary>
        /// Flattens the handles of every selected row that is a CheckMessage, dropping other rows,
        /// so a message with two handles adds both.
        /// </summary>
        private IEnumerable<IProjectItemHandle> GetHandles()
        {
            return
                GridView.GetSelectedRows()
                        .Select(x => GridView.GetRow(x) as CheckMessage)
                        .Where(x => x != null)
                        .SelectMany(x => x.Handles);
        }

        internal void RestoreLayout()
        {
            string layoutFileName = Path.Combine(PowerManagement.GetLocalUserAppDataPath(), "ChecksLayout.xml");
            if (File.Exists(layoutFileName))
            {
                GridView.RestoreLayoutFromXml(layoutFileName);
            }
        }

        internal void ResetToDefaults()
        {
            string defaultLayoutFileName = Path.Combine(PowerManagement.GetLocalUserAppDataPath(), "ChecksDefaultLayout.xml");
            if (File.Exists(defaultLayoutFileName))
            {
                GridView.RestoreLayoutFromXml(defaultLayoutFileName);
            }
        }

        internal IDisposable StoreLayout(bool isInitializing)
        {
            // A using statement accepts null and then disposes nothing, so callers need no
            // separate branch.
            if (isInitializing)
                return null;  // Avoid to store layout twice
            string layoutFileName = Path.Combine(PowerManagement.GetLocalUserAppDataPath(), "ChecksLayout.xml");
            try
            {
                GridView.SaveLayoutToXml(layoutFileName);
            }
            catch (IOException ex) // Could not find file 'ChecksLayout.xml'.
            {
                s_Logger.WarnFormat("Cannot store ChecksLayout.xml - skipping: {0}", ex);
            }
            // Disposing the result reloads ChecksLayout.xml, so the layout written above is
            // reapplied after the caller's block.
            return new Disposable(() => RestoreLayout());
        }
  
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
