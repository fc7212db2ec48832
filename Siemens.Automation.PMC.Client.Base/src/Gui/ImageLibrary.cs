/*
 * Builds one shared image list in the static constructor, using the image stream kept in
 * MainForm's resources. It hands the same instance to every caller through getImageList.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Client.Base.Gui
{
	internal class ImageLibrary
	{
		private static ImageList imageList;

		#region Initialization

		static ImageLibrary()
		{
			imageList = new ImageList();
			Initialize();
		}

		public static ImageList getImageList
		{
			get { return imageList; }
		}

		private static void Initialize()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Siemens.Automation.PMC.Client.Base.Gui.Workbench.MainForm", System.Reflection.Assembly.GetExecutingAssembly());
			imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tempImageList.ImageStream")));
			// Magenta pixels in the loaded images are drawn as transparent.
			imageList.TransparentColor = System.Drawing.Color.Magenta;
			// Each image key is reset, so callers reach the images by index.
			for (int i = 0; i <= imageList.Images.Count - 1; i++)
			{
				imageList.Images.SetKeyName(i, "");
			}
		}
		#endregion

	}
}
