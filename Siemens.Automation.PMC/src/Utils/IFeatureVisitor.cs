namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// Walks the features of FeatureToggle; each call returns false to stop the walk.
    /// </summary>
    public interface IFeatureVisitor
    {
        bool VisitFeature(Feature feature);

        bool VisitAction(FeatureAction action);

        bool EnterCategory(FeatureCategory category);

        bool LeaveCategory(FeatureCategory category);
    }
}
