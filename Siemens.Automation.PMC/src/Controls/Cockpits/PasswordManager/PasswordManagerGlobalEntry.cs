using System;

namespace Siemens.Automation.PMC.Controls.Cockpits.PasswordManager
{
    /// <summary>
    /// Class used to hold information about the password manager global entry
    /// used within the gridview
    /// </summary>
    public class PasswordManagerGlobalEntry
    {
        public string Password { get; private set; }

        public DateTime LastUsed { get; private set; }

        /// <summary>
        /// Both values are fixed at construction; the grid cannot change them afterwards.
        /// </summary>
        public PasswordManagerGlobalEntry(string password, DateTime lastUsed)
        {
            Password = password;
            LastUsed = lastUsed;
        }
    }
}
