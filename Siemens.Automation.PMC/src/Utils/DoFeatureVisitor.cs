using System;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// Runs the given function on each feature, action and category; a missing function goes on.
    /// </summary>
    internal class DoFeatureVisitor : IFeatureVisitor
    {
        private readonly Func<Feature, bool> m_Feature;
        private readonly Func<FeatureAction, bool> m_Action;
        private readonly Func<FeatureCategory, bool> m_Enter;
        private readonly Func<FeatureCategory, bool> m_Leave;

        public DoFeatureVisitor(Func<Feature, bool> feature, Func<FeatureAction, bool> action, Func<FeatureCategory, bool> enter, Func<FeatureCategory, bool> leave)
        {
            m_Feature = feature;
            m_Action = action;
            m_Enter = enter;
            m_Leave = leave;
        }

        public bool VisitFeature(Feature feature) { return m_Feature == null || m_Feature(feature); }

        public bool VisitAction(FeatureAction action) { return m_Action == null || m_Action(action); }

        public bool EnterCategory(FeatureCategory category) { return m_Enter == null || m_Enter(category); }

        public bool LeaveCategory(FeatureCategory category) { return m_Leave == null || m_Leave(category); }
    }
}
