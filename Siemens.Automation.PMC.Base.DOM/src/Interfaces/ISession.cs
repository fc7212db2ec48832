/*
 * Client session contract: login, logout, password change, role checks, culture and server state,
 * plus entry points to project, database, object, runtime and historical data access.
 */
using System;
using System.Runtime.Remoting.Messaging;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using System.Globalization;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface ISession
    {
        //general session stuff
        #region session
        int ID { get; }
        CultureInfo CultureInfo { get; set; }      
        ServerStateEnum ServerState { get; }
        /// <summary>
        /// Login and ChangePassword both report their outcome as a bool.
        /// </summary>
        bool Login(string username, string password);
        bool ChangePassword(string username, string oldPassword, string newPassword);
        bool IsCurrentPrincipalInRole(String role);
        void Logout();
        String Username { get; }
        Int32 LoggedInUserID { get; }
        User LoggedInUser { get; }
        /// <summary>
        /// Takes the ISessionListener declared alongside, which exposes ApplicationInformation and
        /// CheckAlive.
        /// </summary>
        void SetListener(ISessionListener newSessionListener);
        /// <summary>
        /// Redeclared so that ToString is part of the interface contract.
        /// </summary>
        string ToString();
        #endregion

        IProjectAccess ProjectAccess { get; }
        IDatabaseConfigAccess DatabaseConfigAccess { get; }
        IDatabaseUserAccess DatabaseUserAccess { get; }
        IObjectAccess ObjectAccess { get; }
        IRuntimeData RuntimeData { get; }
        IHistoricalData HistoricalData { get; }

        LicenseInfo LicenseState { get; }
    }
}
