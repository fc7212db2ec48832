/*
 * Saves and restores the layout of a dock manager and of a document manager's view, falling back
 * to in-memory snapshots of the startup layout when no saved XML file exists. Initialize must run
 * first so that the default streams hold a layout. Restore then reads the per-user files, or the
 * defaults, and Save writes both files back. Panel captions are kept across a restore, keyed by
 * panel ID, and ResetToDefaults deletes both files and then runs Restore and Save, so the defaults
 * become the saved files.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using System.Collections.Generic;
using System.Security.Permissions;
using log4net;
using DevExpress.XtraBars.Docking2010;

namespace Siemens.Automation.PMC.Controls {
  public class DockPanelHandlerBase {
    private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    protected readonly DockManager m_DockManager;
    protected readonly DocumentManager m_DocumentManager;

    /// <summary>
    /// Snapshot of the dock layout taken by Initialize; it can be readonly because Restore only
    /// rewinds it and never replaces it.
    /// </summary>
    private readonly MemoryStream m_DefaultLayoutDock = new MemoryStream();
    /// <summary>
    /// Not readonly, because Restore replaces this stream with a fresh snapshot after applying it.
    /// </summary>
    private MemoryStream m_DefaultLayoutDocument = new MemoryStream();

    private readonly string m_FileDock;
    private readonly string m_FileDocument;

    /// <summary>
    /// Panel captions keyed by panel ID, filled by StorePanelNames before a restore and written
    /// back to the panels afterwards.
    /// </summary>
    private readonly Dictionary<Guid, string> m_PanelTexts = new Dictionary<Guid, string>();

    public DockPanelHandlerBase(DockManager dockManager, string layoutFileName, DocumentManager documentManager = null, string documentLayoutFile = "DocumentManager.xml") {
      m_DockManager = dockManager;
      m_DocumentManager = documentManager;

      // Both layout files go in the per-user folder returned by
      // PowerManagement.GetLocalUserAppDataPath; the caller supplies only the file names.
      m_FileDock = Path.Combine(PowerManagement.GetLocalUserAppDataPath(), layoutFileName);
      m_FileDocument = Path.Combine(PowerManagement.GetLocalUserAppDataPath(), documentLayoutFile);
    }

    /// <summary>
    /// Removes duplicate names while keeping the order of first occurrence, e.g. {"a","b","a"}
    /// becomes {"a","b"}.
    /// </summary>
    public static void ResetTopZIndexControls(DockManager dockManager) {
      // ToArray forces the lazy Distinct to run now, before Clear empties the collection it reads
      // from.
      var collection = dockManager.TopZIndexControls.Cast<String>().Distinct().ToArray();
      ((System.Collections.CollectionBase)dockManager.TopZIndexControls).Clear();
      dockManager.TopZIndexControls.AddRange(collection);
    }

    public void CloseAll() {
      // The loop works on a copy of the panel list, so it is not affected if Close alters Panels.
      foreach (var panel in m_DockManager.Panels.ToArray()) {
        panel.Close();
      }
    }

    public void Initialize() {
      // Makes the dock manager build its panels before the layout is captured, so the snapshot
      // holds the designed default.
      m_DockManager.ForceInitialize();
      m_DockManager.SaveLayoutToStream(m_DefaultLayoutDock);
      m_DocumentManager.View.SaveLayoutToStream(m_DefaultLayoutDocument);
    }

    public void ResetToDefaults() {
      if (File.Exists(m_FileDock)) File.Delete(m_FileDock);
      if (File.Exists(m_FileDocument)) File.Delete(m_FileDocument);
      Restore();
      Save();
    }

    public void Restore() {
      // Captions are recorded first because the restore may replace them with text stored in the
      // layout.
      StorePanelNames();
      if (File.Exists(m_FileDock)) {
        // Resets the file's attributes to Normal, which clears a read-only flag, before the layout
        // is read.
        File.SetAttributes(m_FileDock, FileAttributes.Normal);
        m_DockManager.RestoreFromXml(m_FileDock);
      } else {
        // The stream is left at its end after being written or read, so it must be rewound before
        // each restore.
        m_DefaultLayoutDock.Position = 0;
        m_DockManager.RestoreFromStream(m_DefaultLayoutDock);
      }

      // A restored layout can bring duplicate names back into TopZIndexControls, so they are
      // removed again here.
      ResetTopZIndexControls(m_DockManager);

      if (File.Exists(m_FileDocument)) {
        File.SetAttributes(m_FileDocument, FileAttributes.Normal);
        m_DocumentManager.View.RestoreLayoutFromXml(m_FileDocument);
      } else {
        m_DefaultLayoutDocument.Position = 0;
        m_DocumentManager.View.RestoreLayoutFromStream(m_DefaultLayoutDocument);

        // After the default is applied, a new snapshot is taken from the view, and the next
        // fallback uses that snapshot.
        m_DefaultLayoutDocument = new MemoryStream();
        m_DocumentManager.View.SaveLayoutToStream(m_DefaultLayoutDocument);
      }
      RestorePanelNames();
    }

    public void Save() {
      try {
        ResetTopZIndexControls(m_DockManager);

        // Creates the folder if it is missing and does nothing if it already exists.
        Directory.CreateDirectory(PowerManagement.GetLocalUserAppDataPath());
        m_DockManager.SaveLayoutToXml(m_FileDock);
        m_DocumentManager.View.SaveLayoutToXml(m_FileDocument);
      } catch (Exception) {
        s_Logger.Error("Exception has occured during saving the layout file " + m_FileDock + " " + m_FileDocument);
      }
    }

    private void RestorePanelNames() {
      foreach (DockPanel dockPanel in m_DockManager.Panels) {
        string text;
        // A panel whose ID was not recorded keeps the text that the restored layout gave it.
        if (m_PanelTexts.TryGetValue(dockPanel.ID, out text)) {
          dockPanel.Text = text;
        }
      }
    }

    private void StorePanelNames() {
      foreach (DockPanel dockPanel in m_DockManager.Panels) {
        m_PanelTexts[dockPanel.ID] = dockPanel.Text;
      }
    }
  }
}
