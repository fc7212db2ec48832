using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Events
{
    /// <summary>
    /// Data of a NameChanged event: the name before and after the change.
    /// </summary>
    public class NameChangedEventArgs : EventArgs
    {
        private string oldName;
        private string newName;

        public NameChangedEventArgs(string oldName, string newName)
        {
            this.oldName = oldName;
            this.newName = newName;
        }

        public string OldName
        {
            get { return oldName; }
        }

        public string NewName
        {
            get { return newName; }
        }
    }
}
