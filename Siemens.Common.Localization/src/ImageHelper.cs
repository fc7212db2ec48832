using System.Linq;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Windows;
using System.Drawing;
using System.Drawing.Imaging;

namespace Siemens.Common.Localization
{
    /// <summary>
    /// static class to provice supporting functions to convert
    /// from .Net HICon type to WPF BitmapSource
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// converts an Icon object to BitMapImage
        /// </summary>
        /// <param name="icon"></param>
        /// <returns></returns>
        public static BitmapSource ConvertFromIconToBitmapImage(Icon icon)
        {
            if (icon == null)
                return null;

            try
            {
                // Width and height come from the icon itself, so the whole icon is copied at its
                // native size.
                return System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                    icon.Handle,
                    new Int32Rect(0, 0, icon.Width, icon.Height),
                    BitmapSizeOptions.FromEmptyOptions());
            }
            catch 
            {
                // Any failure during conversion yields null, the same result as a null icon, so
                // callers must handle null.
                return null;
            }
        }
    }
}
