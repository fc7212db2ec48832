namespace Siemens.Automation.PMC.Properties
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute(), global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Siemens.Automation.PMC.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   The device image; only string resources are built, so it is null.
        /// </summary>
        internal static System.Drawing.Bitmap icon_3WL
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_3WL", resourceCulture);
            }
        }

        internal static string cmdDownloadConfiguration
        {
            get
            {
                return ResourceManager.GetString("cmdDownloadConfiguration", resourceCulture);
            }
        }

        internal static string cmdUploadConfiguration
        {
            get
            {
                return ResourceManager.GetString("cmdUploadConfiguration", resourceCulture);
            }
        }

        internal static string menuDownloadConfiguration
        {
            get
            {
                return ResourceManager.GetString("menuDownloadConfiguration", resourceCulture);
            }
        }

        internal static string str3WLDescription
        {
            get
            {
                return ResourceManager.GetString("str3WLDescription", resourceCulture);
            }
        }

        internal static string str3WLDeviceManufacturer
        {
            get
            {
                return ResourceManager.GetString("str3WLDeviceManufacturer", resourceCulture);
            }
        }

        internal static string str3WLName
        {
            get
            {
                return ResourceManager.GetString("str3WLName", resourceCulture);
            }
        }

        internal static string strAutoDectectCommParamsAction
        {
            get
            {
                return ResourceManager.GetString("strAutoDectectCommParamsAction", resourceCulture);
            }
        }

        internal static string strAutoDectectCommParamsMenu
        {
            get
            {
                return ResourceManager.GetString("strAutoDectectCommParamsMenu", resourceCulture);
            }
        }

        internal static string strChangeActiveConnAction
        {
            get
            {
                return ResourceManager.GetString("strChangeActiveConnAction", resourceCulture);
            }
        }

        internal static string strChangeActiveConnMenu
        {
            get
            {
                return ResourceManager.GetString("strChangeActiveConnMenu", resourceCulture);
            }
        }

        internal static string strDefaultHelpKey
        {
            get
            {
                return ResourceManager.GetString("strDefaultHelpKey", resourceCulture);
            }
        }

        internal static string strHelpFileName
        {
            get
            {
                return ResourceManager.GetString("strHelpFileName", resourceCulture);
            }
        }

        internal static string strInvalidCommParams
        {
            get
            {
                return ResourceManager.GetString("strInvalidCommParams", resourceCulture);
            }
        }

        internal static string strNewRS485ConnFailed
        {
            get
            {
                return ResourceManager.GetString("strNewRS485ConnFailed", resourceCulture);
            }
        }
    }
}
