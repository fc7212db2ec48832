/*
 * Opens topics in compiled HTML help files through Windows Forms Help.ShowHelp, using one lazily
 * created shared instance. ShowHelp with a supplier value looks up a topic keyword for that dialog
 * or view in the help file named in resources. It then passes the result to the ShowHelp overload
 * that takes an info object. That overload falls back to a default topic when given null or an
 * empty file name or keyword, and picks the German or English default file from the UI culture
 * captured when the instance was built.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Properties;
namespace Siemens.Automation.PMC.Powerconfig.Base
{
	public class PconfHelpManager
	{
		#region Private members
		/// <summary>
		/// Volatile, so a thread taking the unlocked first check in Instance sees a fully assigned
		/// reference.
		/// </summary>
		private static volatile PconfHelpManager pconfHelpManager = null;
		private static readonly object lockObject = new Object();
		/// <summary>
		/// The field initializer reads the UI culture of whichever thread constructs the instance;
		/// later changes to that culture are not picked up.
		/// </summary>
		protected System.Globalization.CultureInfo cultureInfo = Thread.CurrentThread.CurrentUICulture;
		#endregion
		#region constructor 
		public PconfHelpManager()
		{
		}
		#endregion
		#region Static instance
		public static PconfHelpManager Instance()
		{
			// The outer check skips the lock once the instance exists; the inner check stops two
			// threads that both passed the outer check from each creating one.
			if (pconfHelpManager == null) 
			{
				lock (lockObject) 
				{
					if (pconfHelpManager == null) 
					{
						pconfHelpManager = new PconfHelpManager();
					}
				}
			}
			return pconfHelpManager;

		}
		#endregion
		#region Private method
		private void ShowHelpDefault()
		{
			OnlineHelpInfo onlineHelpInfo = new OnlineHelpInfo();
			// Any German culture, neutral or specific such as de-DE, gets the German file.
			if (cultureInfo.TwoLetterISOLanguageName == "de") //For German
			{
				onlineHelpInfo.Url = "SENTRON-powerconfig-PAC3200-DE.chm";
			}
			else
			{
				onlineHelpInfo.Url = "SENTRON-powerconfig-PAC3200-EN.chm";
			}
			onlineHelpInfo.Keyword = "7210302603/7210303627.htm";
			Help.ShowHelp(null, onlineHelpInfo.Url, HelpNavigator.Topic, onlineHelpInfo.Keyword);
		}
		#endregion
		#region Public methods
		public void ShowHelp(OnlineHelpInfo helpInfo)
		{
			// Only an exact empty string triggers the default here.
			if (helpInfo == null || helpInfo.Url == string.Empty || helpInfo.Keyword == string.Empty)
			{
				ShowHelpDefault();
			}
			else
			{
				Help.ShowHelp(null, helpInfo.Url, HelpNavigator.Topic, helpInfo.Keyword);
			}
		}
		public void ShowHelp(HelpSupplierEnum helpSupplier)
		{
			OnlineHelpInfo helpInfo = new OnlineHelpInfo();
			// Every supplier's topic lives in the same resource-named help file; only the keyword
			// differs per case.
			helpInfo.Url = Resources.HelpURL;
			switch (helpSupplier)
			{
				case HelpSupplierEnum.SearchForAccessibleDevicesDialog:
					helpInfo.Keyword = "7210014731/7215645963.htm";
					break;
				case HelpSupplierEnum.AssignIPDialog:
					helpInfo.Keyword = "7210014731/8724440075.htm";
					break;
				case HelpSupplierEnum.PropertyGrid:
					helpInfo.Keyword = "7210014731/7214874763.htm";
					break;
				case HelpSupplierEnum.DeviceInfo:
					helpInfo.Keyword = "7210014731/8733565707.htm";
					break;
				case HelpSupplierEnum.DeviceStatus:
					helpInfo.Keyword = "7210014731/8736479371.htm";
					break;
				// Any other supplier keeps the keyword OnlineHelpInfo was constructed with, so the
				// default topic is shown only if that value is an empty string.
				default:
					break;
			}
			ShowHelp(helpInfo);
		}
		#endregion
	}
}
