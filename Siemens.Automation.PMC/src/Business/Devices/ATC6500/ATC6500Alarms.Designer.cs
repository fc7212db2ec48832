namespace Siemens.Automation.PMC.Business.Devices.ATC6500
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ATC6500Alarms {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ATC6500Alarms() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Siemens.Automation.PMC.Business.Devices.ATC6500.ATC6500Alarms", typeof(ATC6500Alarms).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string A01 {
            get {
                return ResourceManager.GetString("A01", resourceCulture);
            }
        }
        
        internal static string A02 {
            get {
                return ResourceManager.GetString("A02", resourceCulture);
            }
        }
        
        internal static string A03 {
            get {
                return ResourceManager.GetString("A03", resourceCulture);
            }
        }
        
        internal static string A04 {
            get {
                return ResourceManager.GetString("A04", resourceCulture);
            }
        }
        
        internal static string A05 {
            get {
                return ResourceManager.GetString("A05", resourceCulture);
            }
        }
        
        internal static string A06 {
            get {
                return ResourceManager.GetString("A06", resourceCulture);
            }
        }
        
        internal static string A07 {
            get {
                return ResourceManager.GetString("A07", resourceCulture);
            }
        }
        
        internal static string A08 {
            get {
                return ResourceManager.GetString("A08", resourceCulture);
            }
        }
        
        internal static string A09 {
            get {
                return ResourceManager.GetString("A09", resourceCulture);
            }
        }
        
        internal static string A10 {
            get {
                return ResourceManager.GetString("A10", resourceCulture);
            }
        }
        
        internal static string A11 {
            get {
                return ResourceManager.GetString("A11", resourceCulture);
            }
        }
        
        internal static string A12 {
            get {
                return ResourceManager.GetString("A12", resourceCulture);
            }
        }
        
        internal static string A13 {
            get {
                return ResourceManager.GetString("A13", resourceCulture);
            }
        }
        
        internal static string A14 {
            get {
                return ResourceManager.GetString("A14", resourceCulture);
            }
        }
        
        internal static string A15 {
            get {
                return ResourceManager.GetString("A15", resourceCulture);
            }
        }
        
        internal static string A16 {
            get {
                return ResourceManager.GetString("A16", resourceCulture);
            }
        }
        
        internal static string A17 {
            get {
                return ResourceManager.GetString("A17", resourceCulture);
            }
        }
        
        internal static string A18 {
            get {
                return ResourceManager.GetString("A18", resourceCulture);
            }
        }
        
        internal static string A19 {
            get {
                return ResourceManager.GetString("A19", resourceCulture);
            }
        }
        
        internal static string A20 {
            get {
                return ResourceManager.GetString("A20", resourceCulture);
            }
        }
        
        internal static string A21 {
            get {
                return ResourceManager.GetString("A21", resourceCulture);
            }
        }
        
        internal static string A22 {
            get {
                return ResourceManager.GetString("A22", resourceCulture);
            }
        }
        
        internal static string A23 {
            get {
                return ResourceManager.GetString("A23", resourceCulture);
            }
        }
        
        internal static string A24 {
            get {
                return ResourceManager.GetString("A24", resourceCulture);
            }
        }
        
        internal static string A25 {
            get {
                return ResourceManager.GetString("A25", resourceCulture);
            }
        }
        
        internal static string UserAlarm {
            get {
                return ResourceManager.GetString("UserAlarm", resourceCulture);
            }
        }
    }
}
