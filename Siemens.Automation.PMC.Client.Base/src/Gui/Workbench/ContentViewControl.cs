namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Base of the views shown in the content area of the workbench (grids, start page).
    /// </summary>
    public class ContentViewControl : UserControl
    {
        public event EventHandler CurrentItemChanged;

        protected virtual void OnCurrentItemChanged(EventArgs e)
        {
            if (CurrentItemChanged != null)
                CurrentItemChanged(this, e);
        }

        public virtual int ItemCount
        {
            get { return 0; }
        }

        public virtual object CurrentItem
        {
            get { return null; }
        }

        public virtual bool CanDelete
        {
            get { return false; }
        }

        public virtual bool CanEdit
        {
            get { return false; }
        }

        public virtual void Delete()
        {
        }

        public virtual void Edit()
        {
        }

        public virtual Janus.Windows.UI.CommandBars.UICommandManager ControlCommandManager
        {
            get { return null; }
        }

        public virtual string StatusBarInfo
        {
            get { return string.Empty; }
        }

        public virtual bool Printable
        {
            get { return false; }
        }

        public virtual Janus.Windows.GridEX.GridEXPrintDocument GridPrintDocument
        {
            get { return null; }
            set { }
        }

        public virtual void PrintPreview(Form ownerForm)
        {
        }

        public virtual void Print()
        {
        }

        protected virtual void OnFolderViewChanged()
        {
        }

        public virtual void SaveSettings(string layoutDir)
        {
        }

        public virtual void LoadSettings(string layoutDir)
        {
        }

        public virtual bool UpdateChanges()
        {
            return true;
        }
    }
}
