using System.Windows.Forms;
using Janus.Windows.GridEX;
using Siemens.Automation.PMC.Base.Datatypes.Enums.UserManagement;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;

namespace Siemens.Automation.PMC.Client.Base.Gui.Wrapper
{
    /// <summary>
    /// Column settings for a self-referencing tree list.
    /// </summary>
    public class SelfRefSettings
    {
        /// <summary>
        /// Constructor without expand column.
        /// </summary>
        /// <param name="parentColumn"></param>
        /// <param name="childColumn"></param>
        public SelfRefSettings(string parentColumn, string childColumn) : this(parentColumn, childColumn, null)
        {
        }

        /// <summary>
        /// Constructor with all parameters.
        /// </summary>
        /// <param name="parentColumn"></param>
        /// <param name="childColumn"></param>
        /// <param name="expandColumn"></param>
        public SelfRefSettings(string parentColumn, string childColumn, string expandColumn)
        {
            // ChildColumn is stored as given with no null check.
            this.childColumn = childColumn;
            this.parentColumn = parentColumn;
            // A null expandColumn leaves the field at its default of null, so ExpandColumn may be
            // null.
            if(expandColumn != null)
            {
                this.expandColumn = expandColumn;
            }
        }

        /// <summary>
        /// Can be null.
        /// </summary>
        public string ParentColumn
        {
            get 
            {
                return this.parentColumn;
            }
        }

        /// <summary>
        /// Canot be null.
        /// </summary>
        public string ChildColumn
        {
            get
            {
                return this.childColumn;
            }
        }

        /// <summary>
        /// can be null
        /// </summary>
        public string ExpandColumn
        {
            get
            {
                return this.expandColumn;
            }
        }
        #region private fields

        private string parentColumn;
        private string childColumn;
        private string expandColumn;
        #endregion
    }
}
