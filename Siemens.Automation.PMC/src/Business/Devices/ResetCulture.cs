using System;
using System.Globalization;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Switches the thread's culture (formatting and texts) until disposed, then restores the one
    /// it had: texts and numbers can so be compared in a fixed language whatever the UI shows.
    /// </summary>
    internal sealed class ResetCulture : IDisposable
    {
        private readonly CultureInfo m_Culture;
        private readonly CultureInfo m_UiCulture;

        public ResetCulture(CultureInfo culture)
        {
            m_Culture = Thread.CurrentThread.CurrentCulture;
            m_UiCulture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        /// <summary>
        /// The culture the language's texts are read in.
        /// </summary>
        public ResetCulture(Language language)
            : this(language.CultureInfoResources)
        {
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = m_Culture;
            Thread.CurrentThread.CurrentUICulture = m_UiCulture;
        }
    }
}
