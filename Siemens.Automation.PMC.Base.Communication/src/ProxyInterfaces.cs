/*
 * Defines the project and server status values, the transport choices for reaching a server, and
 * serializable delegate types that UI callbacks use to show a login form or to show or hide a
 * license nag form.
 */
using System;

using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

using log4net;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Base.Communication
{
    #region Enums and Delegates

    public enum ProjectStatus
    {
        DownloadStart,
        DownloadEnd,
        ServerOnline,
        ServerOffline,
        UserLoggedOff,
        UserLoggedIn,
    }

    public enum ServerProtocolEnum { TCP, HTTP, IPC }


    // delegates for UI callbacks
    [SerializableAttribute]
    public delegate DialogResult ShowLoginFormDelegate(bool isActionLoginType, string name, string actionString, out string userName, out string password);
    /// <summary>
    /// The license nag callback receives the session data distributor together with the license
    /// info.
    /// </summary>
    [SerializableAttribute]
    public delegate void ShowOrHideLicenseNagFormDelegate(SessionDataDistributor sessionDataDistributor, LicenseInfo licenseInfo);
    #endregion
}
