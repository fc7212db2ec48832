using System;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// A feature that stands for something to run rather than a state.
    /// </summary>
    public class FeatureAction : Feature
    {
        public FeatureAction(string name, string text, Action action) : base(name, text, "")
        {
            Action = action;
        }

        public Action Action { get; private set; }

        public override bool Accept(IFeatureVisitor visitor)
        {
            return visitor.VisitFeature(this) && visitor.VisitAction(this);
        }
    }
}
