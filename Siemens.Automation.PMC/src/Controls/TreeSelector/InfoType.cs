/*
 * Names four ways to identify a tree item: Name, Text, FullPath and Guid. Name, as 0, is the
 * default.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout.Utils;
using Microsoft.Win32;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls.TreeExplorer;
using Rectangle = System.Drawing.Rectangle;

namespace Siemens.Automation.PMC.Controls.TreeSelector
{
    public enum InfoType
    {
        Name,
        Text,
        FullPath,
        Guid
    }
}
