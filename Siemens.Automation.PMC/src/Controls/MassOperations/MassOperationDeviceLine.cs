using System;
using System.ComponentModel;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls.MassOperations
{
    /// <summary>
    /// One device in a mass operation list: its state in the run, its progress and the tooltip
    /// that explains the outcome. Changes are announced for the list that shows the line.
    /// </summary>
    public class MassOperationDeviceLine : INotifyPropertyChanged
    {
        public enum StateType
        {
            NotSupported,
            Supported,
            Queued,
            InProgress,
            Finished,
            Failed,
            Canceled
        }

        private StateType m_State;
        private int m_ProgressState;
        private Func<string> m_CustomTooltipText = () => "";

        public MassOperationDeviceLine(IProjectItemHandle handle)
        {
            Handle = handle;
            m_State = StateType.Supported;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IProjectItemHandle Handle { get; private set; }

        public StateType State
        {
            get { return m_State; }
            set
            {
                m_State = value;
                OnPropertyChanged(nameof(State));
            }
        }

        public int ProgressState
        {
            get { return m_ProgressState; }
            set
            {
                m_ProgressState = value;
                OnPropertyChanged(nameof(ProgressState));
            }
        }

        public Func<string> CustomTooltipText
        {
            get { return m_CustomTooltipText; }
            set
            {
                m_CustomTooltipText = value;
                OnPropertyChanged(nameof(CustomTooltipText));
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
