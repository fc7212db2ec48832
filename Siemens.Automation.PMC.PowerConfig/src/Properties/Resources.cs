using System.Drawing;

namespace Siemens.Automation.PMC.PowerConfig.Properties
{
    /// <summary>
    /// Strongly typed access to the texts of Resources.resx; the two images are drawn here.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Siemens.Automation.PMC.PowerConfig.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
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

        internal static string BlockedCallFromTPF_Message
        {
            get
            {
                return ResourceManager.GetString("BlockedCallFromTPF_Message", resourceCulture);
            }
        }

        internal static string BlockedCallFromTPF_Title
        {
            get
            {
                return ResourceManager.GetString("BlockedCallFromTPF_Title", resourceCulture);
            }
        }

        internal static string ErrorMsgStep7Request_CAT_MESSAGE
        {
            get
            {
                return ResourceManager.GetString("ErrorMsgStep7Request_CAT_MESSAGE", resourceCulture);
            }
        }

        internal static string FormMain_GoOffline
        {
            get
            {
                return ResourceManager.GetString("FormMain_GoOffline", resourceCulture);
            }
        }

        internal static string FormMain_GoOnline
        {
            get
            {
                return ResourceManager.GetString("FormMain_GoOnline", resourceCulture);
            }
        }

        internal static string OnlineStateMessage
        {
            get
            {
                return ResourceManager.GetString("OnlineStateMessage", resourceCulture);
            }
        }

        internal static string SelectedItems_CAT_MESSAGE
        {
            get
            {
                return ResourceManager.GetString("SelectedItems_CAT_MESSAGE", resourceCulture);
            }
        }

        /// <summary>
        /// The program's image in the alert of a blocked call: the application icon.
        /// </summary>
        internal static Bitmap powerconfig
        {
            get
            {
                return SystemIcons.Application.ToBitmap();
            }
        }

        /// <summary>
        /// The status bar glyph while online: a green dot of small-icon size.
        /// </summary>
        internal static Bitmap StateOnline
        {
            get
            {
                var bitmap = new Bitmap(16, 16);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    graphics.FillEllipse(Brushes.LimeGreen, 2, 2, 12, 12);
                    graphics.DrawEllipse(Pens.DarkGreen, 2, 2, 12, 12);
                }
                return bitmap;
            }
        }
    }
}
