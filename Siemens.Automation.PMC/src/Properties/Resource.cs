using System.Globalization;
using System.Resources;

namespace Siemens.Automation.PMC.Properties
{
    /// <summary>
    /// Resource manager part of the strongly typed Resource class.
    /// </summary>
    public partial class Resource
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Siemens.Automation.PMC.Properties.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
    }
}
