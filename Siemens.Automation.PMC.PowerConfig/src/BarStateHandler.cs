/*
 * Keeps the DevExpress bar manager's menu and toolbar items in step with what the user is doing:
 * which tree list has focus, which project item is selected, whether an open project is flagged
 * m_IsStep7Project, and whether the runtime is running. Focus and mouse handlers set the shared
 * fields m_ActiveTreeListController, m_Handle and m_ReadOnlyMode, then call EnableMenuContents,
 * which derives the Edit, Device and Views states from them. Initialize must run before Restore or
 * ResetToDefaults, because it captures the in-memory default layout they fall back to when the
 * per-user XML file is absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using log4net;

using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.PowerConfig
{
	internal class BarStateHandler
	{
		#region Members

		private readonly BarManager m_BarManager;
		private readonly System.Windows.Forms.Control m_MainThreadControlControl;
		private readonly TreeListProjectController m_ProjectController;
		private readonly TreeListGatewayTopologyController m_GatewayTopologyController;
		private readonly TreeListLibraryController m_LibraryController;
		private readonly ViewsMenu m_ViewsMenu;
		private readonly DeviceMenu m_DeviceMenu;
		private readonly PopupMenu m_PopupMenuProject;

		/// <summary>
		/// Per-user layout file: Save writes it, Restore reads it when present, and ResetToDefaults
		/// deletes it.
		/// </summary>
		private readonly string m_FileBarStateHandler = Path.Combine(PowerManagement.GetLocalUserAppDataPath(), "BarState.xml");
		/// <summary>
		/// Default layout captured once by Initialize; Restore replays it whenever the XML file is
		/// missing.
		/// </summary>
		private readonly MemoryStream m_DefaultLayoutBarState = new MemoryStream();

		/// <summary>
		/// True while the library tree is active; in EnableMenuContents it blocks Paste, Rename,
		/// Delete and Import.
		/// </summary>
		private bool m_ReadOnlyMode;
		private bool m_IsStep7Project;

		/// <summary>
		/// Tree list that last received focus, or null when the workspace control has focus; it
		/// selects the branch that EnableMenuContents takes.
		/// </summary>
		private TreeListController m_ActiveTreeListController;
		/// <summary>
		/// Project item the menus act on; it is cleared when a project closes or when it is among
		/// the deleted items.
		/// </summary>
		private IProjectItemHandle m_Handle;
		private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion

		#region Construction

		internal BarStateHandler(BarManager barManager, System.Windows.Forms.Control mainThreadControl,
			TreeListLibraryController libraryController, TreeListProjectController projectController,
			TreeListGatewayTopologyController gatewayTopologyController, ViewsMenu viewsMenu, DeviceMenu deviceMenu, PopupMenu popupMenuProject)
		{
			m_BarManager = barManager;
			m_MainThreadControlControl = mainThreadControl;
			m_LibraryController = libraryController;
			m_ProjectController = projectController;
			m_GatewayTopologyController = gatewayTopologyController;
			m_ViewsMenu = viewsMenu;
			m_DeviceMenu = deviceMenu;
			m_PopupMenuProject = popupMenuProject;

			// A null IsStep7Project counts as false.
			NotificationHandler.Instance.AfterProjectOpen += (s, e) => OnAfterProjectOpen(e.IsStep7Project ?? false);
			NotificationHandler.Instance.BeforeProjectClose += (s, e) => OnBeforeProjectClose();

			// OnRuntimeModeChanged moves the menu update onto m_MainThreadControlControl's thread
			// before it touches any bar items.
			Runtime.Runtime.Instance.AfterRuntimeModeChanged += OnRuntimeModeChanged;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Starts in the no-project state, with Save, Search, Undo/Redo, Edit and Device disabled.
		/// ForceInitialize runs before the snapshot so the bars are fully built, and the stream is
		/// rewound so Restore reads it from the start.
		/// </summary>
		internal void Initialize()
		{
			EnableBarItem("Project", "barButtonItemSave", false);
			EnableBarItem("Project", "barButtonItemSaveAs", false);
			EnableBarItem("Project", "barButtonItemSearchDevices", false);
			EnableBarItem("Edit", "barButtonItemUndo", false);
			EnableBarItem("Edit", "barButtonItemRedo", false);
			EnableEditMenuContents(false);
			EnableBarItem("Device", "barSubItemDevice", false);

			m_BarManager.ForceInitialize();
			m_BarManager.SaveLayoutToStream(m_DefaultLayoutBarState);
			m_DefaultLayoutBarState.Seek(0, SeekOrigin.Begin);
		}

		/// <summary>
		/// Deleting the file first makes Restore fall back to the default snapshot, and Save then
		/// writes that default out as the new per-user file.
		/// </summary>
		internal void ResetToDefaults()
		{
			if (File.Exists(m_FileBarStateHandler))
			{
				File.Delete(m_FileBarStateHandler);
			}

			Restore();
			Save();
		}

		internal void Restore()
		{
			if (File.Exists(m_FileBarStateHandler))
			{

				// Clears attributes such as read-only before the bar manager reads the file.
				File.SetAttributes(m_FileBarStateHandler, FileAttributes.Normal);
				m_BarManager.RestoreFromXml(m_FileBarStateHandler);
			}
			else
			{
				// Rewinds both before and after reading, so the snapshot can be replayed any
				// number of times.
				m_DefaultLayoutBarState.Position = 0;
				m_BarManager.RestoreLayoutFromStream(m_DefaultLayoutBarState);
				m_DefaultLayoutBarState.Seek(0, SeekOrigin.Begin);
			}

			DockPanelHandlerBase.ResetTopZIndexControls(m_BarManager.DockManager);
		}

		internal void Save()
		{
			try
			{
				DockPanelHandlerBase.ResetTopZIndexControls(m_BarManager.DockManager);
				// CreateDirectory does nothing when the folder already exists; otherwise it
				// creates it so the XML write has a target.
				Directory.CreateDirectory(PowerManagement.GetLocalUserAppDataPath());
				m_BarManager.SaveLayoutToXml(m_FileBarStateHandler);
			}
			catch (Exception)
			{
				s_Logger.Error("Exception has occured during saving the layout file " + m_FileBarStateHandler);
				//Suppress exception: The file is read only or other exceptions may occur while saving the file
			}
		}

		/// <summary>
		/// The library tree is view-only, so read-only mode is set before Copy is refreshed.
		/// </summary>
		internal void OnTreeListLibraryEnter()
		{
			m_ReadOnlyMode = true;
			m_ActiveTreeListController = m_LibraryController;
			OnTreeListLibraryFocusedNodeChanged();
		}

		internal void OnTreeListLibraryFocusedNodeChanged()
		{
			EnableEditMenuContents(false);
			// Copy is the only Edit item that can be enabled here, and only when the project is
			// not m_IsStep7Project and the focused node carries a LibraryItemTypeId.
			EnableBarItem("Edit", "barButtonItemCopy", !m_IsStep7Project && m_LibraryController.FocusedNode.GetItem<LibraryItemTypeId>() != null);
		}

		internal void OnProjectItemDeleted(IEnumerable<IProjectItemHandle> deletedHandels)
		{
			// Compares by reference against the current handle; if that handle was deleted, both
			// menus are refreshed with null so they stop offering actions for it.
			if (deletedHandels.Any(x => x == m_Handle))
			{
				m_Handle = null;
				m_DeviceMenu.Update(m_Handle);
				m_ViewsMenu.Update(m_Handle);
			}
		}

		/// <summary>
		/// Pushes the current handle into both menus again; nothing happens when no item is
		/// selected.
		/// </summary>
		internal void OnProjectModified()
		{
			if (m_Handle != null)
			{
				m_DeviceMenu.Update(m_Handle);
				m_ViewsMenu.Update(m_Handle);
			}
		}

		internal void OnTreeListProjectEnter()
		{
			m_ActiveTreeListController = m_ProjectController;
			m_ReadOnlyMode = false;
			UpdateSelectedDevice(m_ProjectController);
		}

		internal void OnTreeListProjectMouseUp(MouseEventArgs e)
		{
			DisableDevicesInAddMenu(new string[0]);
			OnTreeListMouseUp(m_ProjectController.TreeList, e);
		}

		internal void OnTreeListTopologyEnter()
		{
			m_ActiveTreeListController = m_GatewayTopologyController;
			m_ReadOnlyMode = false;
			UpdateSelectedDevice(m_ActiveTreeListController);
		}

		internal void OnTreeListTopologyLeave()
		{
			// Re-enables every Add item on leaving, undoing restrictions set by a right-click in
			// the topology.
			DisableDevicesInAddMenu(new string[0]);
		}

		internal void OnTreeListTopologyMouseUp(MouseEventArgs e)
		{
			OnTreeListMouseUp(m_GatewayTopologyController.TreeList, e);

			// Uses the same right-click test as OnTreeListMouseUp. It must run after that call,
			// which first re-enables everything, so that only devices invalid at the mouse
			// position end up greyed out in Add.
			if (e.Button == MouseButtons.Right && Control.ModifierKeys == Keys.None && m_GatewayTopologyController.TreeList.State == TreeListState.Regular)
			{
				DisableDevicesInAddMenu(m_GatewayTopologyController.GetDevicesThatAreInvalidToAddOnCurrentMousePosition());
			}
		}

		internal void OnDeviceTagsChanged(IProjectItemHandle handle)
		{
			m_DeviceMenu.UpdateEnabledStates();
			m_ViewsMenu.UpdateEnabledStates(handle);
		}

		internal void OnFocusedDeviceChanged(IProjectItemHandle handle)
		{
			m_Handle = handle;
			EnableMenuContents();
		}

		internal void OnTreeListMouseUp(TreeList treeList, MouseEventArgs e)
		{
			DisableDevicesInAddMenu(new string[0]);

			// Only a plain right-click, with no modifier keys, on a tree in its Regular state
			// retargets the menus.
			if (e.Button == MouseButtons.Right && Control.ModifierKeys == Keys.None && treeList.State == TreeListState.Regular)
			{
				var hit = treeList.CalcHitInfo(treeList.PointToClient(Control.MousePosition));

				// Prefers the item under the cursor; when the hit node has no project item, it
				// falls back to the focused node's item.
				m_Handle = hit.Node.GetItem<IProjectItemHandle>() ?? treeList.FocusedNode.GetItem<IProjectItemHandle>();

				EnableMenuContents();
			}
		}

		internal void OnWorkspaceControlEnter()
		{
			// With no active controller, EnableMenuContents takes its first branch once m_Handle
			// is also null.
			m_ActiveTreeListController = null;
		}

		#endregion

		#region Event-Handling

		private void OnBeforeProjectClose()
		{
			m_Handle = null;
		}

		/// <summary>
		/// Resets the project-level items, then replays the Enter handler of whichever tree has
		/// focus so that Edit, Device and Views match the newly opened project.
		/// </summary>
		private void OnAfterProjectOpen(bool isStep7Project)
		{
			m_IsStep7Project = isStep7Project;

			EnableBarItem("Project", "barButtonItemSave", false);
			EnableBarItem("Project", "barButtonItemSaveAs", true);
			EnableBarItem("Project", "barButtonItemSearchDevices", true);
			EnableBarItem("Edit", "barButtonItemUndo", false);
			EnableBarItem("Edit", "barButtonItemRedo", false);
			EnableBarItem("Add", "barSubItemAdd", !m_IsStep7Project);

			if (m_GatewayTopologyController.TreeList.HasFocus)
			{
				OnTreeListTopologyEnter();
			}
			else if (m_ProjectController.TreeList.HasFocus)
			{
				OnTreeListProjectEnter();
			}
			else if (m_LibraryController.TreeList.HasFocus)
			{
				OnTreeListLibraryEnter();
			}
			else
			{
				OnWorkspaceControlEnter();
			}
		}

		#endregion

		#region Helper

		private void UpdateSelectedDevice(TreeListController controller)
		{
			if (controller != null)
			{
				m_Handle = controller.FocusedNode.GetItem<IProjectItemHandle>();
				EnableMenuContents();
			}
		}

		private void OnRuntimeModeChanged(object sender, RuntimeEventArgs e)
		{
			// e.Running is passed explicitly, so EnableMenuContents uses the event's value instead
			// of reading Runtime.Instance.Running.
			ControlExtensions.Invoke(m_MainThreadControlControl, () => EnableMenuContents(e.Running));
		}

		private void EnableBarItem(string category, string name, bool enable)
		{
			// A category and name pair that matches no item is silently skipped.
			var barItem = m_BarManager.GetBarItem(category, name);
			if (barItem != null)
			{
				barItem.Enabled = enable;
			}
		}

		private void EnableEditMenuContents(bool enable)
		{
			EnableBarItem("Edit", "barButtonItemCut", enable);
			EnableBarItem("Edit", "barButtonItemCopy", enable);
			EnableBarItem("Edit", "barButtonItemPaste", enable);
			EnableBarItem("Edit", "barButtonItemDelete", enable);
			EnableBarItem("Edit", "barButtonItemRename", enable);
			EnableBarItem("Edit", "barButtonItemImportDevice", enable);
			EnableBarItem("Edit", "barButtonItemExportDevice", enable);
		}

		/// <summary>
		/// Branches in order: no tree and no handle, the library tree, a tree with no handle, and a
		/// selected handle. Example for the last branch: with a project not flagged
		/// m_IsStep7Project and the Project node selected, Paste, Rename, Import and Export are
		/// enabled, while Cut, Copy and Delete are not. Afterwards a running runtime disables all
		/// Edit items, whichever branch ran.
		/// </summary>
		private void EnableMenuContents(bool? isRuntimeRunning = null)
		{
			if (m_ActiveTreeListController == null && m_Handle == null)
			{
				EnableBarItem("Edit", "barButtonItemCut", true);
				EnableBarItem("Edit", "barButtonItemCopy", true);
				EnableBarItem("Edit", "barButtonItemPaste", true);
				EnableBarItem("Edit", "barButtonItemDelete", false);
				EnableBarItem("Edit", "barButtonItemRename", false);
				EnableBarItem("Edit", "barButtonItemImportDevice", false);
				EnableBarItem("Edit", "barButtonItemExportDevice", false);
			}
			else if (m_ActiveTreeListController == m_LibraryController)
			{
				EnableEditMenuContents(false);
				EnableBarItem("Edit", "barButtonItemCopy", !m_IsStep7Project && m_LibraryController.FocusedNode.GetItem<LibraryItem>() != null);
			}
			else if (m_Handle == null)
			{
				EnableEditMenuContents(false);
				EnableBarItem("Edit", "barButtonItemPaste", !m_IsStep7Project);
				EnableBarItem("Edit", "barButtonItemImportDevice", !m_IsStep7Project);
				EnableBarItem("Edit", "barButtonItemExportDevice", true);
				EnableBarItem("Device", "barSubItemDevice", false);
				// With nothing selected, the popup's Device submenu is swapped for a disabled
				// placeholder link.
				m_PopupMenuProject.ItemLinks.FindItemLinkByName("barSubItemDevice").Visible = false;
				m_PopupMenuProject.ItemLinks.FindItemLinkByName("barSubItemDeviceToken").Visible = true;
				m_PopupMenuProject.ItemLinks.FindItemLinkByName("barSubItemDeviceToken").Item.Enabled = false;
				EnableBarItem("Views", "barSubItemViews", false);
			}
			else
			{
				EnableEditMenuContents(!m_IsStep7Project && !m_ReadOnlyMode && m_Handle.TypeId != TypeId.Project);

				EnableBarItem("Edit", "barButtonItemCopy", m_Handle.TypeId != TypeId.Project);
				EnableBarItem("Edit", "barButtonItemPaste", !m_IsStep7Project && !m_ReadOnlyMode);
				EnableBarItem("Edit", "barButtonItemDelete", !m_IsStep7Project && m_Handle.TypeId != TypeId.Project && !m_ReadOnlyMode);
				EnableBarItem("Edit", "barButtonItemExportDevice", true);
				EnableBarItem("Edit", "barButtonItemRename", !m_IsStep7Project && !m_ReadOnlyMode);
				EnableBarItem("Edit", "barButtonItemImportDevice", !m_IsStep7Project && !m_ReadOnlyMode);
			}

			m_ViewsMenu.Update(m_Handle);
			m_DeviceMenu.Update(m_Handle);
			// Puts the real Device entry back in the popup whenever it exists and an item is
			// selected, undoing an earlier placeholder swap.
			var barSubItemDevice = m_PopupMenuProject.ItemLinks.FindItemLinkByName("barSubItemDevice");
			if (barSubItemDevice != null && m_Handle != null)
			{
				barSubItemDevice.Visible = true;
				m_PopupMenuProject.ItemLinks.FindItemLinkByName("barSubItemDeviceToken").Visible = false;
			}
			if (m_Handle != null)
			{
				// Device is enabled only when the handle's command tree has at least one item not
				// named Hidden.
				EnableBarItem("Device", "barSubItemDevice", m_Handle.TypeId.GetParameterSet().CommandTree.Items.GetAllItems(x => x.Name != "Hidden").Count() > 0);
				EnableBarItem("Views", "barSubItemViews", true);
			}
			// A passed value takes precedence; without one, the current runtime state is read.
			// Disabling here overrides every branch above.
			if (isRuntimeRunning ?? Runtime.Runtime.Instance.Running)
			{
				EnableEditMenuContents(false);
			}
		}

		/// <summary>
		/// Does nothing for m_IsStep7Project. An empty list re-enables every Add item. Example:
		/// with Add items A and B plus barSubItemAdd, passing A and B disables both, and
		/// barSubItemAdd is then switched off too because nothing else remains enabled. It is also
		/// off while the runtime runs.
		/// </summary>
		private void DisableDevicesInAddMenu(IEnumerable<string> deviceNames)
		{
			if (!m_IsStep7Project)
			{
				HashSet<string> deviceNamesSet = deviceNames.Distinct().ToHashSet();
				BarManagerCategory addCategory = m_BarManager.GetBarCategory("Add");
				bool allDisabled = true;

				for (int i = 0; i < addCategory.GetItemCount(); i++)
				{
					var item = addCategory.GetItem(i);
					item.Enabled = !deviceNamesSet.Contains(item.Name);
					// The Add submenu entry itself is ignored when deciding whether everything is
					// disabled.
					allDisabled = allDisabled && (item.Name == "barSubItemAdd" || !item.Enabled);
				}

				EnableBarItem("Add", "barSubItemAdd", !allDisabled && !Runtime.Runtime.Instance.Running);
			}
		}

		#endregion
	}
}
