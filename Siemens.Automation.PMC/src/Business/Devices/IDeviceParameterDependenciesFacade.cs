/*
 * Gives parameter dependency rules a single view of a device: its tags, read-only tags, channels,
 * channel limits, drop-down lists and parameter set items. Tag evaluation is inherited from
 * ITagEvaluator.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TagExpressions;

namespace Siemens.Automation.PMC.Business.Devices
{
    internal interface IDeviceParameterDependenciesFacade : ITagEvaluator
    {
        Tags Tags { get; }
        Tags ReadOnlyTags { get; }
        IProjectItemHandle Handle { get; }
        Properties.IChannel GetChannel(string name);
        /// <summary>
        /// A channel can be looked up either by name or by numeric source id.
        /// </summary>
        Properties.IChannel GetChannel(int sourceId);
        IChannelDescriptor GetChannelDescriptor(Properties.IChannel channel);
        DropDownCollection GetDropDownList(string name);
        IParameterSetItem GetParameterSetItem(string name);
        bool IsDropDownListItemFiltered(IProperty property);
        void UpdateVariantValues();
    }
}
