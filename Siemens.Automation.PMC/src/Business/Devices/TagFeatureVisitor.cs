using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Ties the feature toggles to the tags of a device: a feature switched on adds its name to the
    /// device's tags, switched off removes it, so parameter set items with SupportedTags follow the
    /// toggles.
    /// </summary>
    internal class TagFeatureVisitor : IFeatureVisitor
    {
        private readonly Device m_Device;

        public TagFeatureVisitor(Device device)
        {
            m_Device = device;
        }

        public bool VisitFeature(Feature feature)
        {
            feature.IsActiveEvent += (sender, e) =>
            {
                // The device builds its tags after it has visited the features.
                if (m_Device.Tags != null)
                {
                    m_Device.Tags.Update(e.Value, feature.Name);
                }
            };
            return true;
        }

        public bool VisitAction(FeatureAction action)
        {
            return true;
        }

        public bool EnterCategory(FeatureCategory category)
        {
            return true;
        }

        public bool LeaveCategory(FeatureCategory category)
        {
            return true;
        }
    }
}
