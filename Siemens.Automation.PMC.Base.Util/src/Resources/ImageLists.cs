/*
 * Builds Windows Forms ImageLists from the images in Icons: a 71-image list at the default size
 * and a three-image list at 24 by 24. Each call creates a new ImageList object. Within a list, an
 * image's index is its position in the order of the Add calls, so inserting, removing or
 * reordering a line moves the index of every later image.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Resources;

namespace Siemens.Automation.PMC.Base.Util.Resources
{
    /// <summary>
    /// Holder class for all icon sets
    /// </summary>
    public class ImageLists
    {
        public static ImageList GetImageList_16x16()
        {
            ImageList tmp = new ImageList();
            // Pixels of exactly this color in the added images are treated as transparent.
            tmp.TransparentColor = Color.Magenta;

            // ImageSize keeps the ImageList default of 16 by 16, so Default is index 0,
            // Transparent is 1, and so on in Add order.
            tmp.Images.Add(Icons.Default);
            tmp.Images.Add(Icons.Transparent);
            tmp.Images.Add(Icons.Project);
            tmp.Images.Add(Icons.Folder);
            tmp.Images.Add(Icons.Server);
            // Project is added a second time, so indices 2 and 5 hold the same picture.
            tmp.Images.Add(Icons.Project);
            tmp.Images.Add(Icons.Hardware_Tree);
            tmp.Images.Add(Icons.Medium_Units);
            tmp.Images.Add(Icons.Scheduler);
            tmp.Images.Add(Icons.Reports);
            tmp.Images.Add(Icons.Archives);
            tmp.Images.Add(Icons.Cost_Management);
            tmp.Images.Add(Icons.Agreements);
            tmp.Images.Add(Icons.Library_Standard);
            tmp.Images.Add(Icons.Library_Custom);

            // Indices 15 to 21 hold the seven Unprotected images, and 22 to 26 hold the five Fused
            // images.
            tmp.Images.Add(Icons.Unprotected_1_Disconnector);
            tmp.Images.Add(Icons.Unprotected_2_LoadSwitch);
            tmp.Images.Add(Icons.Unprotected_3_SwitchDisconnector);
            tmp.Images.Add(Icons.Unprotected_4_CircuitBreaker);
            tmp.Images.Add(Icons.Unprotected_5);
            tmp.Images.Add(Icons.Unprotected_6);
            tmp.Images.Add(Icons.Unprotected_7);

            tmp.Images.Add(Icons.Fused_1);
            tmp.Images.Add(Icons.Fused_2);
            tmp.Images.Add(Icons.Fused_3);
            tmp.Images.Add(Icons.Fused_4);
            tmp.Images.Add(Icons.Fused_5);

            tmp.Images.Add(Icons.Measuring_Point);
            tmp.Images.Add(Icons.Measuring_Device);
            tmp.Images.Add(Icons.Measuring_Point_Manual);
            tmp.Images.Add(Icons.Measuring_Point_Virtual);
            tmp.Images.Add(Icons.Measuring_Point_Formula);

            tmp.Images.Add(Icons.PLC);

            tmp.Images.Add(Icons.Unit_Basic);
            tmp.Images.Add(Icons.Unit);
            tmp.Images.Add(Icons.Medium_Electricity);
            tmp.Images.Add(Icons.Consumption);
            // Scheduler is added again here at index 37, as well as at index 8.
            tmp.Images.Add(Icons.Scheduler);
            tmp.Images.Add(Icons.Report);
            tmp.Images.Add(Icons.Archive);
            tmp.Images.Add(Icons.Cost_Center);
            tmp.Images.Add(Icons.Agreement);
            tmp.Images.Add(Icons.Tariff_Capacity);
            tmp.Images.Add(Icons.Tariff_Work);
            tmp.Images.Add(Icons.User_Group);
            tmp.Images.Add(Icons.User);
            tmp.Images.Add(Icons.Archive_Loaded);
            tmp.Images.Add(Icons.Archive_Unloaded);
            tmp.Images.Add(Icons.Archive_Waiting);
            tmp.Images.Add(Icons.Folder_Library);
            tmp.Images.Add(Icons.Message_Categories);
            tmp.Images.Add(Icons.Message_Category);

            tmp.Images.Add(Icons.User_Management);
            // Medium_Electricity is added again at index 53, after its first addition at index 35.
            tmp.Images.Add(Icons.Medium_Electricity);
            tmp.Images.Add(Icons.Medium_Gas);
            tmp.Images.Add(Icons.Medium_Water);
            tmp.Images.Add(Icons.Medium_Steam);

            tmp.Images.Add(Icons.Medium_Electricity_Link);
            tmp.Images.Add(Icons.Medium_Gas_Link);
            tmp.Images.Add(Icons.Medium_Water_Link);
            tmp.Images.Add(Icons.Medium_Steam_Link);
            tmp.Images.Add(Icons.Export);
            tmp.Images.Add(Icons.Medium_Default);
            tmp.Images.Add(Icons.Medium_Solid);
            tmp.Images.Add(Icons.Medium_Solid_Link);
            tmp.Images.Add(Icons.Measuring_Point_Link);
            tmp.Images.Add(Icons.Measuring_Point_Manual_Link);
            tmp.Images.Add(Icons.Measuring_Point_Virtual_Link);
            tmp.Images.Add(Icons.Measuring_Point_Formula_Link);
            tmp.Images.Add(Icons.Medium_Default_Link);
            tmp.Images.Add(Icons.Agreement_Link);

            return tmp;
        }

        public static ImageList GetImageList_24x24()
        {
            ImageList tmp = new ImageList();
            // Set before any image is added, so all three images are stored at 24 by 24. ImageList
            // scales images of other sizes to this size.
            tmp.ImageSize = new Size(24, 24);
            tmp.TransparentColor = Color.Magenta;

            // These indices are separate from the 16 by 16 list: User_Management is 2 here but 52
            // there.
            tmp.Images.Add(Icons.Energy_Distribution);
            tmp.Images.Add(Icons.Cost_Centers);
            tmp.Images.Add(Icons.User_Management);

            return tmp;
        }
    }
}
