/*
 * Base dialog form that task windows derive from. Construction applies the resource layout and
 * captures the workbench main view, and loading registers the form with that view's visual style
 * manager. Subclasses override the virtual hooks to clone a task or to accept a node entry.
 */
using System;

using System.Windows.Forms;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Communication;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs;
using Siemens.Automation.PMC.Base.Util;

using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.UI.Dock;
using Janus.Windows.ExplorerBar;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs
{
	/// <summary>
	/// Summary description for BaseTask.
	/// </summary>
	public class BaseTask : System.Windows.Forms.Form
	{
        protected MainForm mainForm;
        protected bool isCVisible = false;
        private System.ComponentModel.IContainer components;

		public BaseTask()
        {
            InitializeComponent();
            // Read once at construction. If the workbench view does not exist yet, this stays null
            // and OnLoad skips style registration.
            mainForm = WorkbenchSingleton.Instance.WorkbenchView;           
		}

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            if (mainForm != null)
            {
                mainForm.visualStyleManager.AddControl(this, true);
            }
        }

        public bool isChildVisible
        {
            get { return isCVisible; }
            set { isCVisible = value; }
        }

        protected virtual void CloneTask()
        {


        }
        /// <summary>
        /// The default returns false, so a task that does not override this rejects every node.
        /// </summary>
        public virtual bool AddMPEntry(BaseNode baseNode)
        {
                return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseTask));
            this.SuspendLayout();
            // 
            // BaseTask
            // 
            resources.ApplyResources(this, "$this");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BaseTask";
            this.ResumeLayout(false);
        }
	}
}
