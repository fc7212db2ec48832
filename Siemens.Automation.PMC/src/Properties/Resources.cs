/*
 * Gives typed access to the assembly's embedded resources through a ResourceManager built on first
 * use and a culture setting that callers can change.
 */
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Siemens.Automation.PMC.Properties
{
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
                // The manager is created on the first read and kept in resourceMan, so later reads
                // return the same instance.
                if (resourceMan == null)
                {
                    // The base name must match the embedded .resources name in this assembly;
                    // otherwise lookups fail with MissingManifestResourceException.
                    resourceMan = new global::System.Resources.ResourceManager("Siemens.Automation.PMC.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                // Stays null until set, and a null culture given to ResourceManager lookups means
                // the current UI culture.
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
    }
}
