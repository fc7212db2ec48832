/*
 * Tree list that swaps in CDTreeListViewInfo as its view info, so its rows use that class's
 * shifted indent layout. Otherwise it behaves as the base TreeList.
 */
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList.ViewInfo;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Controls
{
    public class CloudDataTreeList : TreeList
    {
       
        public CloudDataTreeList():base()
        {
           
        }

        protected override DevExpress.XtraTreeList.ViewInfo.TreeListViewInfo CreateViewInfo()
        {           
            return new CDTreeListViewInfo(this);
        }
    }
}
