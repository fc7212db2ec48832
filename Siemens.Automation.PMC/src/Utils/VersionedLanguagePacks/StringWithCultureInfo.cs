using System.Globalization;
using System.Threading;

namespace Siemens.Automation.PMC.Utils.VersionedLanguagePacks
{
    /// <summary>
    /// Text tagged with the language pack, culture and version it was written in, so it can be
    /// mapped back to a resource key and shown in another culture.
    /// </summary>
    public class StringWithCultureInfo
    {
        public VersionedLanguagePack LanguagePack { get; private set; }
        public string String { get; private set; }
        /// <summary>
        /// An empty or null string counts as the null object, so any empty text is treated like
        /// NullObject().
        /// </summary>
        public bool IsNullObject { get { return string.IsNullOrEmpty(String); } }
        /// <summary>
        /// Shared instance. Callers receive the same object each time.
        /// </summary>
        private static StringWithCultureInfo m_NullObject = new StringWithCultureInfo("", VersionedLanguagePack.Empty());

        public StringWithCultureInfo(string text, VersionedLanguagePack languagePack)
        {
            String = text;
            LanguagePack = languagePack;
        }

        public static StringWithCultureInfo NullObject()
        {
            return m_NullObject;
        }

        /** Takes the current thread culture and compares it with the culture of the VersionedLanguagePack associated with this object.
         * If they differ, it translates this object (i.e. it translates the text and sets the new language pack).
         * 
         */
        public StringWithCultureInfo TranslateTo()
        {
            return !Thread.CurrentThread.CurrentCulture.Equals(LanguagePack.Culture)
                ? LanguagePack.Translate(this, Thread.CurrentThread.CurrentCulture)
                : this;
        }

        /// <summary>
        /// Returns the same instance when the culture already matches. Otherwise LanguagePack
        /// builds the pack for newCulture and translates.
        /// </summary>
        public StringWithCultureInfo TranslateTo(CultureInfo newCulture)
        {
            if (newCulture.Equals(LanguagePack.Culture))
                return this;
            return LanguagePack.Translate(this, newCulture);
        }

        public bool IsKey(string key)
        {
            return LanguagePack.IsKey(this, key);
        }
    }
}
