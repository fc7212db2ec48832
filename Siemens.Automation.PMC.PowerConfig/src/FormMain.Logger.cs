/*
 * Declares FormMain's class-wide log4net logger, named after the declaring type.
 */
using System.Reflection;
using DevExpress.XtraEditors;
using log4net;

using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Ipc;

namespace Siemens.Automation.PMC.PowerConfig
{
	public partial class FormMain : XtraForm, IApplication, IApplicationCulture, IApplicationTpf, INavigationContext
	{
		#region Members

		private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);        
		#endregion
	}
}
