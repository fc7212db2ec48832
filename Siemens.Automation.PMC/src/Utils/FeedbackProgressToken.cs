using System;

namespace Siemens.Automation.PMC.Utils
{
    public class FeedbackProgressToken : IFeedbackProgressToken
    {
        public static readonly IFeedbackProgressToken Empty = new FeedbackProgressToken(string.Empty, false);

        private readonly string m_Title;

        private readonly bool m_IsStoppable;

        private double m_Steps;

        private double m_Done;

        public FeedbackProgressToken(string title, bool isStoppable)
        {
            m_Title = title;
            m_IsStoppable = isStoppable;
        }

        public bool IsStopped { get; private set; }

        public void Start(int steps, int delay, Action action)
        {
            m_Steps = steps;
            m_Done = 0;
            action();
        }

        public void StartAuto(Action action)
        {
            m_Steps = 0;
            m_Done = 0;
            action();
        }

        public void Progress(double steps = 1.0)
        {
            m_Done += steps;
        }
    }
}
