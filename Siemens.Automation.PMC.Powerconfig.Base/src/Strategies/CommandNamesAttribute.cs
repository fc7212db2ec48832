/*
 * Attribute that tags a member with command names and reports whether a given name is among them.
 */
using System;

namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies 
{
    public class CommandNamesAttribute : System.Attribute {
        string[] _commandNames;
        public CommandNamesAttribute(params string[] commandNames) {
            _commandNames = commandNames;
        }
        public string[] CommandNames {
            get { return _commandNames; }
        }
        public bool hasCommand(string commandName) {
            // Matching is exact and case-sensitive; with no names given, the check returns false.
            foreach (string cName in _commandNames)
                if (commandName == cName) return true;
            return false;
        }
    }
}
