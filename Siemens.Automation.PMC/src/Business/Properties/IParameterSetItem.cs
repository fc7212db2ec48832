/*
 * Node in a parameter set tree. It knows its device, parent, children and path, carries its text,
 * tags and read-only state, and offers filter checks that decide whether it is shown.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    using System.Collections.Generic;

    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Properties.TagExpressions;

    public interface IParameterSetItem : IItem
    {
        Device Device { get; }

        ParameterSetInstances ParameterSetInstances { get; }

        IParameterSetItem Parent { get; }

        string GetPath();

        string CompareId { get; }

        string Description { get; }

        bool Hidden { get; }

        bool Internal { get; }

        string Mnemonic { get; }

        string SupportedFirmware { get; }

        bool ReadOnly { get; set; }

        string ReadOnlyTags { get; }

        string Tags { get; }

        /// <summary>
        /// Tags and ReadOnlyTags come as raw strings, and these properties give their parsed
        /// TagExpression forms.
        /// </summary>
        TagExpression ReadOnlyTagExpressionParser { get; }

        TagExpression TagExpressionParser { get; }

        string Text { get; set; }

        bool Visible { get; set; }

        /// <summary>
        /// Filtered sits beside separate checks for connection type, firmware, property byte, tags
        /// and visibility.
        /// </summary>
        bool Filtered();

        bool FilteredBySupportedConnectionType();

        bool FilteredBySupportedFirmware();

        bool FilteredByPropertyByte();

        bool FilteredBySupportedTags();

        bool FilteredByVisibility();

        IEnumerable<IParameterSetItem> GetChildren();

        IParameterSetItem GetShadow();

        bool IsOfType<T>();

        int SourceId { get; set; }
    }
}
