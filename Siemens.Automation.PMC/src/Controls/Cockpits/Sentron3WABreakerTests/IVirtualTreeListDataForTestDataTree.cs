/*
 * Node data for a virtual tree list of test data. It extends the tree list's IVirtualTreeListData
 * with a read-only-details flag, detail items, image indices for the main and status icons, a
 * shallow copy and a property copy.
 */
using static DevExpress.XtraTreeList.TreeList;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Devices;


namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    public interface IVirtualTreeListDataForTestDataTree : IVirtualTreeListData
    {
        bool IsDetailsReadOnly { get; }

        IEnumerable<IParameterSetItem> Details { get; }

        int MainImageIndex { get;}

        int StatusImageIndex { get;}

        /// <summary>
        /// Returns the shallow copy.
        /// </summary>
        IVirtualTreeListDataForTestDataTree GetCopy();

        /// <summary>
        /// Copies all properties from other.
        /// </summary>
        void SetProperties(IVirtualTreeListDataForTestDataTree other);
    }
}
