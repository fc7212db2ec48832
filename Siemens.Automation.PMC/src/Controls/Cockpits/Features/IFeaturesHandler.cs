/*
 * Feature values looked up by position or by name, plus a BindingList that can back a data-bound
 * grid.
 */
using System.ComponentModel;

namespace Siemens.Automation.PMC.Controls.Cockpits.Features
{
    public interface IFeaturesHandler
    {
        FeatureValue this[int index] { get; }

        FeatureValue this[string name] { get; }

        BindingList<FeatureValue> GetDataSource();
    }
}
