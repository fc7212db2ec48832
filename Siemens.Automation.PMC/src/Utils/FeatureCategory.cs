using System.Collections.Generic;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// A named group of features.
    /// </summary>
    public class FeatureCategory : Feature
    {
        private readonly List<Feature> m_Features = new List<Feature>();

        public FeatureCategory(string name, string text) : base(name, text, "")
        {
        }

        public FeatureCategory Add(Feature feature)
        {
            m_Features.Add(feature);
            return this;
        }

        public override bool Accept(IFeatureVisitor visitor)
        {
            if (!visitor.VisitFeature(this) || !visitor.EnterCategory(this)) return false;
            foreach (Feature feature in m_Features)
            {
                if (!feature.Accept(visitor)) return false;
            }
            return visitor.LeaveCategory(this);
        }
    }
}
