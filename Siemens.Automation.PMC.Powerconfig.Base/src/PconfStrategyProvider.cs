using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Powerconfig.Base.Strategies;
using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// Manages the action forwarding (cmdHWEdit.. etc.) to specific action strategies
    /// (DeviceActionStrategy).
    /// </summary>
    public static class PconfStrategyProvider
    {
        /// <summary>
        /// Contains a Mapping betwwen the toolbar command and the related
        /// actionstrategy.
        /// </summary>
        private static Hashtable strategies;
        
        /// <summary>
        /// Occurs when the action is finished.
        /// </summary>
        public static event FinishedEventHandler ActionFinished;

        /// <summary>
        /// Loads the strategy types.
        /// </summary>
        /// <returns>array of strategies</returns>
        private static Type[] loadStrategyTypes()
        {
            List<Type> strategies = new List<Type>();
            // A type name without an assembly part is looked up only in the calling assembly and
            // mscorlib.
            Type superType = Type.GetType("Siemens.Automation.PMC.Powerconfig.Base.Strategies.DeviceActionStrategy");
            // Only types in the assembly that calls this method are scanned.
            Assembly a = Assembly.GetCallingAssembly();

            foreach (Type t in a.GetTypes())
            {
                // IsSubclassOf matches direct and indirect subclasses, but not
                // DeviceActionStrategy itself.
                if (t.IsSubclassOf(superType))
                {
                    strategies.Add(t);
                }
            }
            return strategies.ToArray();
        }

        /// <summary>
        /// Creates the strategy mapping.
        /// Will be called at the first request to getStrategy.
        /// strategy contans command names mapped to type.
        /// </summary>
        /// <returns></returns>
        private static Hashtable createStrategyTypesHash()
        {
            Hashtable strategies = new Hashtable();
            CommandNamesAttribute attribute = null;

            String[] commandNames = null;

            foreach (Type strategyType in loadStrategyTypes())
            {
                commandNames = null;
                foreach (System.Attribute attr in strategyType.GetCustomAttributes(true))
                {
                    attribute = attr as CommandNamesAttribute;
                    if (attribute != null)
                    {
                        // If a type carries several of these attributes, the last one read is
                        // used.
                        commandNames = attribute.CommandNames;
                    }
                }
                foreach (String name in commandNames ?? new String[0])
                {
                    // Hashtable.Add throws on a repeated key, so each command name may map to one
                    // strategy type only.
                    strategies.Add(name, strategyType);
                }
            }
            return strategies;
        }

        /// <summary>
        /// Gets the strategy for the given action (like cmdHWEdit..).
        /// It creates a new object of the mapped strategy using commandName.
        /// </summary>
        /// <param name="commandName">Name of the command.</param>
        /// <param name="action">The action.</param>
        /// <param name="device">The device.</param>
        /// <returns></returns>
        public static DeviceActionStrategy getStrategy(String commandName, IDeviceAction action, Device device)
        {
            // The mapping is built on the first call and kept for every later call.
            if (strategies == null)
            {
                // create Strategy-Mapping for the first call
                strategies = createStrategyTypesHash();
            }

            // remove pconfToolbar or pconfDM prefix
            String sCommandName = Regex.Replace(commandName, "pconfToolbar|pconfDM", "");

            if (!strategies.ContainsKey(sCommandName))
            {
                // An unmapped command name always ends the call with this exception.
                throw new Exception("command not found");
            }

            Type strategy = (Type)strategies[sCommandName];
            // The strategy type needs a public constructor taking (IDeviceAction, Device). The
            // as-cast yields null for a type that does not derive from DeviceActionStrategy.
            DeviceActionStrategy deviceActionStrategy =
                Activator.CreateInstance(strategy,
                new Object[] { action, device }) as DeviceActionStrategy;
            
            // Finish events from every strategy created here are forwarded through the static
            // ActionFinished event.
            deviceActionStrategy.actionFinished += new FinishedEventHandler(actionStrategy_actionFinished);
            
            return deviceActionStrategy;
        }

        /// <summary>
        /// Handles the actionFinished event of the actionStrategy control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The instance containing the event data.</param>
        private static void actionStrategy_actionFinished(object sender, FinishedEventArgs e)
        {
            // New args are built from the action and status only, and the strategy stays the
            // sender.
            FinishedEventArgs newArgs = new FinishedEventArgs(e.Action,e.Status);

            // raise ActionFinished event
            if (ActionFinished != null)
                ActionFinished(sender, newArgs);
        }
    }
}
