using System;

namespace Siemens.Automation.PMC.Utils
{
    public interface IFeedbackProgressToken
    {
        bool IsStopped { get; }

        void Start(int steps, int delay, Action action);

        void StartAuto(Action action);

        void Progress(double steps = 1.0);
    }
}
