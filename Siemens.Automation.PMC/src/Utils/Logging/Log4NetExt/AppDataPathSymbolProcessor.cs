using System.Windows.Forms;
using Siemens.Automation.PMC.Utils.Logging;

namespace Siemens.Automation.PMC.Utils.Logging.Log4NetExt {
	/// <summary>
	/// %AppDataPath{Common|User|LocalUser} = Common uses the common application data path, 
	/// User uses the roaming user application data path, 
	/// LocalUser uses the local user application data path
	/// </summary>

	class AppDataPathSymbolProcessor : ISymbolProcessor {
		/// <summary>
		/// Name looked up by ConfigOptionParser after a '%' in a config value.
		/// </summary>
		internal static string Symbol = "AppDataPath";

		private enum Options {
			Common,
			User,
			LocalUser
		}

		private Options option;

		/// <summary>
		/// Resolved on each ToString call, so the path reflects the current process settings.
		/// </summary>
		public override string ToString() {
			switch (option) {
			case Options.Common:
				return Application.CommonAppDataPath;
			case Options.User:
				return Application.UserAppDataPath;
			case Options.LocalUser:
				return  PowerManagement.GetLocalUserAppDataPath();
			} 
			return Application.CommonAppDataPath;
		}

		/// <summary>
		/// Matching ignores case; any unknown or empty option falls back to Common.
		/// </summary>
		public string Option {
			set {
				string val = value.ToLower(System.Globalization.CultureInfo.InvariantCulture);
				if (val == "user") {
					this.option = Options.User;
				} else if (val == "localuser") {
					this.option = Options.LocalUser;
				} else {
					this.option = Options.Common;
				}
			}
		}
	}
}
