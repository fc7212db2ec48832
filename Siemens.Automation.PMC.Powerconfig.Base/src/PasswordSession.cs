using System;
using Siemens.Automation.PMC.Powerconfig.Base.Strategies;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// Static, so one session state and one password are shared by all devices and strategies.
    /// </summary>
    public static class PasswordSession
    {
        private static bool sessionActive = false;
        private static DeviceActionStrategy lastExecutedStrategy;
        public static string password = string.Empty;

        /// <summary>
        /// Only subscribes; the session state changes when the strategy finishes.
        /// </summary>
        public static void createSession(DeviceActionStrategy strategy)
        {
            strategy.actionFinished += new FinishedEventHandler(strategy_actionFinished);
            lastExecutedStrategy = strategy;
        }


        public static bool isActive()
        {
            return sessionActive;
        }

        /// <summary>
        /// Reads lastExecutedStrategy rather than the sender, so it acts on the most recently
        /// registered strategy.
        /// </summary>
        private static void strategy_actionFinished(object sender, FinishedEventArgs e)
        {
            if ((bool)lastExecutedStrategy.getParameter<Boolean>("PasswordRequired")) // the action requires a password
            {
                // A factory reset always ends the session and discards the stored password.
                if (lastExecutedStrategy.Action.Name == "ResetToFactoryDefaults")
                {
                    sessionActive = false;
                    password = string.Empty;
                }
                else if ((!sessionActive) || (lastExecutedStrategy.Action.Name == "ResetPassword")) // no session
                {
                    password = lastExecutedStrategy.ProvidedDevicePassword; // save password after successful login or reset password dialog
                }

                // A failed action (Status false) or a factory reset ends the session, any other
                // successful one starts or keeps it.
                sessionActive = e.Status && lastExecutedStrategy.Action.Name != "ResetToFactoryDefaults"; // create session depending on the finished status of the action

            }
            else // the action doesn't need a password
            {
                // Only Disconnect ends a session among actions without a password; the others
                // leave it unchanged.
                if (lastExecutedStrategy.Action.Name == "Disconnect")
                {
                    sessionActive = false;
                }
            }
        }
    }
}
