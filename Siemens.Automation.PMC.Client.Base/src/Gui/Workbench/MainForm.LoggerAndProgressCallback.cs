/*
 * Gives MainForm a log4net logger named after the form's type, and a delegate type for passing an
 * integer progress value to a progress-bar setter.
 */
using System.Reflection;
using System.Windows.Forms;

using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.UI.CommandBars;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using Siemens.Automation.PMC.Base.Communication;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.DOM;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        public static readonly ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Takes the new progress value; the method that sets the progress bar is outside this
        /// file.
        /// </summary>
        public delegate void ProgressBar_SetValueCallback(int value);

    }
}
