/*
 * Drives a navigation panel with a single button, wiring a PconfNaviView and the controller's tree
 * presenter into the button, view and command machinery it inherits. The constructor registers
 * that button in the inherited presenter, visibility and enabled dictionaries. Only then does it
 * select the first button, check menu commands and attach event handlers. The overrides forward
 * view operations to PconfNaviView and route command clicks by key before handing them to the base
 * handler. They also re-raise tree selection changes as SelectionChangedPconf while this panel's
 * button is selected.
 */
using System;
using System.Windows.Forms;
using Janus.Windows.UI.CommandBars;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;
using Siemens.Automation.PMC.Base.Util;
namespace Siemens.Automation.PMC.Powerconfig.Base
{
	public class PconfPanelPresenter : BasePanelPresenter
	{
		///<summary>button identifier for Pconf menu list </summary>
		public const string ButtonPconfVirtual  = "ButtonPconfVirtual";

		public const string MenuCmdXXX			= "XXX";
		

		protected PconfNaviView	  pconfView;
		protected PconfController pconfController;



		#region PConf specific events

		/// <summary>
		/// Raised after a tree selection change while the Pconf navi panel is selected.
		/// </summary>
		public event TreeViewEventHandler SelectionChangedPconf;

	#endregion


		#region PCONF PanelPresenter, public methods
		public PconfPanelPresenter (ProjectContainer activeProjectContainer) :
			base(activeProjectContainer)
		{
			// The as cast gives null if the workbench controller is another type, and the
			// pconfController.PconfTreePresenter access below would then throw
			// NullReferenceException.
			pconfController = WorkbenchSingleton.PconfController as PconfController;
			pconfView      = new PconfNaviView();

			// Stored in the inherited view field so base-class code works against this view.
			this.view	   = pconfView;
				
				pconfView.Dock = DockStyle.Fill;
			  
			  
				//register all PconfTreePresenter specific views and presenters
			presenterDict.Add(ButtonPconfVirtual,    pconfController.PconfTreePresenter);
			
			// All three dictionaries are keyed by the same button constant.
			visibleButtonDict.Add(ButtonPconfVirtual,    true);
	
			enabledButtonDict.Add(ButtonPconfVirtual,    true);

			// These calls run after the dictionaries are filled, so the button registered above
			// already exists when they do.
			SelectFirstButton();
			CheckMenuCommands();
			
			RegisterAll();
		}

		/// <summary>
		/// The Pconf navigation view
		/// </summary>
		public PconfNaviView PconfView					{get{return pconfView;}}

		public override void RegisterAll(bool register)
		{
			base.RegisterAll(register);
			//---[ Panel specific ]  --------------------------
			if(pconfView != null)
			{
				// Detaching first means repeated calls with register true never attach the handler
				// twice; with register false the handler is only removed.
				pconfView.CommandManager_CommandClickEvent -= new PconfNaviView.CommandManager_CommandClickEventHandler(view_CommandClick); 
				if(register)
				{
					pconfView.CommandManager_CommandClickEvent += new PconfNaviView.CommandManager_CommandClickEventHandler(view_CommandClick); 
				}
			}
		}  
		

	
		public override void CheckMenuCommands()
		{
			//if inexecutable, i.e. invisible or disabled view command, then skip all further checks
			if(!HasPanelFocus())
				return;
		
			BaseNode bn = null;
			// The base node of the selected tree node is looked up only offline with the virtual
			// button selected; base.CheckMenuCommands still runs in every case that passes the
			// focus check.
			if(mainForm.DisplayOnlineValues == false)
			{
				switch(currentSelectedButton)
				{
					case (ButtonPconfVirtual):
						if(currentTreePresenter != null)
						{
							bn = currentTreePresenter.GetBaseNodeOfTreeNode(currentTreePresenter.SelectedNode);						 
						}
						break;
					
				}
			}
			base.CheckMenuCommands();
		}
		

		public override bool setUIPosition(ConfigurableElement entity)
						
		{	
			bool success = false;
			Siemens.Automation.PMC.Base.DOM.Common.Entities.Project rootProject = activeProjectContainer.Project;
			// When the tree model does not hold the entity, false is returned and the tree is left
			// untouched.
			if(TreePresenter.TreeModel.HasEntity(entity))
			{
				success = true;
			}
			if(success)
			{
				TreePresenter.setUIPosition(entity);
			}
			return success;
		}
		#endregion

		#region PCONF PanelPresenter, protected event handler

		protected override void ViewEnableUICommands(string key, bool enable)
		{
			pconfView.EnableUICommands(key, enable);
		}


		/// <summary>
		/// Show requests are ignored by this panel; only enable requests reach the view.
		/// </summary>
		protected override void ViewShowUICommands(string key, bool show )
		{
		}
		
		
		protected override void ViewSelectButton(string key)
		{
			base.ViewSelectButton(key);
		}

		protected override void ViewRemoveView(Control control)
		{
			pconfView.RemoveView(control);
		}


		protected override void ViewAddView(Control control)
		{
			pconfView.AddView(control);
		}
		#endregion


		#region PCONF PanelPresenter, CommandClick and MenuClick handler
		protected override void view_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			// When there is no project or the base rejects the click, the whole handler returns
			// early, including the base call at the end.
			if(activeProjectContainer.Project == null)
				return;
			if(!IsCommandClickValid(e))
				return;

			// Known standard and context keys fall through with no action here, while the virtual
			// button and unknown keys show a message box; in every case the base handler then
			// runs.
			switch(e.Command.Key)
			{
					case ButtonPconfVirtual:
					System.Windows.Forms.MessageBox.Show("The function or method is not implemented yet!");
					 break;
				//---[Standard menu or context commands ]
				case "cmdCopy":
					break;
				case "cmdCut":
					break;
				case "cmdPaste":
					break;
				case "cmdDelete":
					break;

				//---[ Additional Context menu commands ]
				case "cmdUp":
					break;
				case "cmdDown":
					break;
				case "cmdExpandAll":
					break;
				case "cmdCollapsAll":
					break;
				default:
					MessageBox.Show( "The function or method is not implemented yet!");
					break;
			}
		
			base.view_CommandClick(sender, e);
		}
		#endregion
		
		protected override void SetMenu(string name)
		{
			switch(name)
			{
				case ButtonPconfVirtual:
					break;
			}
		}

		protected override void treeView_AfterSelect(Object sender, TreeViewEventArgs e)
		{
			// Base selection handling runs before the panel-specific event is raised.
			base.treeView_AfterSelect(sender, e);
		
			//---[ Pconf specific PanelsSelectionChanged   --------------------------

			if(SelectedButton() == ButtonPconfVirtual)
			{
				// The null check skips raising the event when no handler is subscribed.
				if (SelectionChangedPconf != null)	
					SelectionChangedPconf(this, e);
			}   
		}


	}
}
