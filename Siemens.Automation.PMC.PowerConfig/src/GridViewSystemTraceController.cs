/*
 * Connects the system trace grid to the trace messages it shows and keeps its layout in files
 * under the local user application-data folder. A double-click lets the focused message react, and
 * a selection change tells each selected message it was selected; both run behind one shared
 * in-progress flag. Losing focus sends a mark command built without items. The constructor saves
 * the grid's initial layout as the default file for ResetToDefaults, while StoreLayout and
 * RestoreLayout share the user layout file.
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
using System.Linq;
using System.IO;

namespace Siemens.Automation.PMC.PowerConfig
{
    internal class GridViewSystemTraceController : GridViewControllerBase<TraceMessage>
    {
        /// <summary>
        /// Shared by OnDoubleClick and OnSelectionChanged: while either runs, calls to both return
        /// at once, so a selection change raised while a message reacts is ignored; the finally
        /// blocks clear the flag even when a handler throws.
        /// </summary>
        private bool m_IsInProgress;

        internal GridViewSystemTraceController(GridView gridViewSystemTrace)
            : base(gridViewSystemTrace)
        {
            // Creating the folder first lets the save below write into it; the call does nothing
            // when the folder already exists.
            Directory.CreateDirectory(PowerManagement.GetLocalUserAppDataPath());
            string defaultLayoutFileName = Path.Combine(PowerManagement.GetLocalUserAppDataPath(), "TraceDefaultLayout.xml");
            try
            {
                // Captured at construction, before the user layout is restored, so
                // TraceDefaultLayout.xml keeps the grid's initial layout for ResetToDefaults.
                GridView.SaveLayoutToXml(defaultLayoutFileName);
            }
            catch (IOException ex) // Could not find file 'TraceDefaultLayout.xml'.
            {
                s_Logger.WarnFormat("Cannot store TraceDefaultLayout.xml - skipping: {0}", ex);
            }
        }

        internal void RestoreLayout()
        {
            string layoutFileName = Path.Combine(PowerManagement.GetLocalUserAppDataPath(), "TraceLayout.xml");
            if (File.Exists(layoutFileName))
            {
                GridView.RestoreLayoutFromXml(layoutFileName);
            }
        }

        internal void ResetToDefaults()
        {
            string defaultLayoutFileName = Path.Combine(PowerManagement.GetLocalUserAppDataPath(), "TraceDefaultLayout.xml");
            if (File.Exists(defaultLayoutFileName))
            {
                GridView.RestoreLayoutFromXml(defaultLayoutFileName);
            }
        }

        internal IDisposable StoreLayout(bool isInitializing)
        {
            // Nothing is saved during initialization, and the null result is accepted by a using
            // statement.
            if (isInitializing)
                return null;  // Avoid to store layout twice
            string layoutFileName = Path.Combine(PowerManagement.GetLocalUserAppDataPath(), "TraceLayout.xml");
            try
            {
                GridView.SaveLayoutToXml(layoutFileName);
            }
            catch (IOException ex) // Could not find file 'TraceLayout.xml'.
            {
                s_Logger.WarnFormat("Cannot store TraceLayout.xml - skipping: {0}", ex);
            }
            // Disposing the result reloads TraceLayout.xml, so the layout saved here is reapplied
            // after the caller's block.
            return new Disposable(() => RestoreLayout());
        }

        internal void OnDoubleClick()
        {
            if (m_IsInProgress)
                return;
            m_IsInProgress = true;
            try
            {
                var item = GridView.GetFocusedRow() as TraceMessage;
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
            // Regaining focus replays the current selection to the selected messages.
            OnSelectionChanged();
        }

        internal void OnLostFocus()
        {
            // Unlike the selection path, this sends a CommandMarkItems built without any handles.
            CommandProcessor.Instance.Do(new CommandMarkItems());
        }

        internal void OnSelectionChanged()
        {
            if (m_IsInProgress)
                return;
            m_IsInProgress = true;
            try
            {
                // A null row passes the cast and is dropped by the Where before OnSelected is
                // called.
                foreach (var item in GridView.GetSelectedRows()
                                             .Select(x => (TraceMessage)GridView.GetRow(x))
                                             .Where(x => x != null))
                {
                    item.OnSelected();
                }
            }
            finally
            {
                m_IsInProgress = false;
            }
        }
   
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
