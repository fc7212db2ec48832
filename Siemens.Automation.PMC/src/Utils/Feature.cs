using System;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// A switch of FeatureToggle, known by its name.
    /// </summary>
    public class Feature
    {
        private bool m_IsActive;

        public Feature(string name, string text, string description)
        {
            Name = name;
            Text = text;
            Description = description;
        }

        public string Name { get; private set; }

        public string Text { get; private set; }

        public string Description { get; private set; }

        public event EventHandler<EventArgs<bool>> IsActiveEvent;

        public bool IsActive
        {
            get { return m_IsActive; }
            set
            {
                if (m_IsActive == value) return;
                m_IsActive = value;
                FireIsActiveEvent();
            }
        }

        public void FireIsActiveEvent()
        {
            IsActiveEvent?.Invoke(this, new EventArgs<bool>(m_IsActive));
        }

        /// <summary>
        /// Shows this feature to the visitor; false when the visitor wants no more.
        /// </summary>
        public virtual bool Accept(IFeatureVisitor visitor)
        {
            return visitor.VisitFeature(this);
        }
    }
}
