using System.Drawing;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// The colours of the program's own controls: property grid, tooltip and load profile chart.
    /// </summary>
    public static class SiemensColor
    {
        public static readonly Color PropertyGrid_Item_ForeGround = Color.Black;
        public static readonly Color PropertyGrid_Item_BackGround = Color.White;
        public static readonly Color PropertyGrid_Different_Value_ForeGround = Color.FromArgb(0, 90, 200);
        public static readonly Color PropertyGrid_Cat_ForeGround = Color.Black;
        public static readonly Color PropertyGrid_Cat_BackGround = Color.FromArgb(238, 238, 242);
        public static readonly Color PropertyGrid_Selection_BackGround = Color.FromArgb(204, 224, 244);
        public static readonly Color PropertyGrid_Inactive_Selection_BackGround = Color.FromArgb(225, 225, 230);
        public static readonly Color PropertyGrid_Description_BackGround = Color.FromArgb(238, 238, 242);
        public static readonly Color PropertyGrid_Description_Splitter_BackGround = Color.FromArgb(210, 210, 216);
        public static readonly Color PropertyGrid_Cell_Border = Color.FromArgb(210, 210, 216);
        public static readonly Color PropertyGrid_Border = Color.FromArgb(125, 151, 176);
        public static readonly Color Tooltip_BackGround = Color.FromArgb(255, 255, 231);
        public static readonly Color Tooltip_Border = Color.FromArgb(118, 118, 118);
        public static readonly Color LoadProfileImport = Color.FromArgb(0, 153, 153);
        public static readonly Color LoadProfileMinImport = Color.FromArgb(128, 204, 204);
        public static readonly Color LoadProfileMaxImport = Color.FromArgb(0, 102, 102);
        public static readonly Color LoadProfileExport = Color.FromArgb(236, 102, 0);
        public static readonly Color LoadProfileMinExport = Color.FromArgb(246, 178, 128);
        public static readonly Color LoadProfileMaxExport = Color.FromArgb(170, 70, 0);
        public static readonly Color Online_FrameColor = Color.FromArgb(255, 153, 0);
    }
}
