using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Events
{
    /// <summary>
    /// Data of an UndoRedoStatusChanged event: whether undo and redo are possible now.
    /// </summary>
    public class UndoRedoStatusChangedEventArgs : EventArgs
    {
        private bool undoEnable;
        private bool redoEnable;

        public UndoRedoStatusChangedEventArgs(bool undoEnable, bool redoEnable)
        {
            this.undoEnable = undoEnable;
            this.redoEnable = redoEnable;
        }

        public bool UndoEnable
        {
            get { return undoEnable; }
        }

        public bool RedoEnable
        {
            get { return redoEnable; }
        }
    }
}
