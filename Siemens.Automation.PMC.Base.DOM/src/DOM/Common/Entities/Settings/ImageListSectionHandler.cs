using System.Configuration;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    /// <summary>
    /// Section listing the image index of each element class.
    /// </summary>
    public sealed class ImageListSectionHandler : ConfigurationSection
    {
        public static string SECTIONNAME = "ImageList";

        public ImageListSectionHandler() : base()
        {
        }

        [ConfigurationProperty("", IsDefaultCollection = true)]
        public ImageCollection ImageCollection
        {
            get
            {
                return (ImageCollection)base[""];
            }
        }
    }
}
