using System;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// Stops at the first feature the predicate accepts.
    /// </summary>
    internal class FindFeatureVisitor : IFeatureVisitor
    {
        private readonly Func<Feature, bool> m_Predicate;

        public FindFeatureVisitor(Func<Feature, bool> predicate)
        {
            m_Predicate = predicate;
        }

        public bool IsFound { get; private set; }

        public Feature Result { get; private set; }

        public bool VisitFeature(Feature feature)
        {
            if (IsFound || !m_Predicate(feature)) return !IsFound;
            IsFound = true;
            Result = feature;
            return false;
        }

        public bool VisitAction(FeatureAction action) { return !IsFound; }

        public bool EnterCategory(FeatureCategory category) { return !IsFound; }

        public bool LeaveCategory(FeatureCategory category) { return !IsFound; }
    }
}
