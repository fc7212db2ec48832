using System.Linq;
using System.Globalization;
using System.Threading;

namespace Siemens.Automation.PMC.Base.Util
{
    public class LocalisationHelpers
    {
        /// <summary>
        /// CultureInfo correction for Metis.  Metis has only English (primary and sublanguage) and German
        /// Avalon and Wpf don't recognize this and return the 'support' language of 
        /// the OS.  E.g. On a French OS, the Avalon language is set to French, even if 
        /// there is no resource for that information.
        /// 
        /// This function will take the recognized language (implicitly from Thread.CurrentCultureInfo) and return
        /// the nearest language that is actually supported
        /// 
        /// </summary>
        public static CultureInfo GetSupportedCultureInfo(CultureInfo ci)
        {
            CultureInfo intercepted = ci;
            if (!intercepted.IsNeutralCulture)
                intercepted = intercepted.Parent;

            if (intercepted.LCID != 0x007 && intercepted.LCID != 0x009)
                intercepted = new CultureInfo(0x009);
            return intercepted;
        }

        public static int GetBaseLanguageID(CultureInfo ci)
        {
            CultureInfo intercepted = ci;
            if (!intercepted.IsNeutralCulture)
                intercepted = intercepted.Parent;

            if (intercepted.LCID != 0x007 && intercepted.LCID != 0x009)
                return 0x009;
            return intercepted.LCID;
        }
    }

}
