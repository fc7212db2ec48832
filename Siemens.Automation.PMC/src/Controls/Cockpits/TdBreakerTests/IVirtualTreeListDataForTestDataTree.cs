using static DevExpress.XtraTreeList.TreeList;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Devices;


namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    /// <summary>
    /// Tree row; IsDeleted flags the item as deleted.
    /// </summary>
    public interface IVirtualTreeListDataForTestDataTree : IVirtualTreeListData
    {
        /// <summary>
        /// Gets or sets the value which says if the item is deleted or not.
        /// </summary>
        bool IsDeleted { get; set; }

        /// <summary>
        /// When true, the details cannot be edited.
        /// </summary>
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
