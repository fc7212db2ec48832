/*
 * Models a language as a UI culture with optional separate cultures for resources and the Wix
 * installer, each falling back to the UI culture when unset. Instances come from fixed static
 * fields, from a short code, or from a "Language" XML element. The private
 * UseParentForResourceFile flag decides whether resource file extensions and the language string
 * use the neutral parent culture or the full name. Equality, hashing and the == operators all
 * compare ToLanguageString, so an instance read from a file can equal a static one.
 */
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    [System.Serializable]
    [DebuggerDisplay("Language={CultureInfoUi.Name}")]
    public class Language
    {
        /// <summary>
        /// Resources use the invariant culture, so EN counts as the default language and its resx
        /// name has no culture part; the UI stays en-GB while Wix gets en-US.
        /// </summary>
        public static readonly Language EN = new Language("en-GB") 
        {
            CultureInfoResources = CultureInfo.InvariantCulture,
            CultureInfoWix = new CultureInfo("en-US")
        };
        
        public static readonly Language DE = new Language("de-DE"); 
        public static readonly Language ES = new Language("es-MX");
        public static readonly Language FR = new Language("fr-FR");
        /// <summary>
        /// Clearing the flag keeps the full name, so resources and the language string use "pt-BR"
        /// rather than the parent "pt".
        /// </summary>
        public static readonly Language PT_BR = new Language("pt-BR") { UseParentForResourceFile = false };
        public static readonly Language ZH_HANS = new Language("zh-Hans") { UseParentForResourceFile = false };
        public static readonly Language IT = new Language("it-IT");
        public static readonly Language TR = new Language("tr-TR");
        /// <summary>
        /// FromShortString has no case for this instance.
        /// </summary>
        public static readonly Language FAKE = new Language("id-ID");
        
        private CultureInfo m_CultureInfoResources;
        private CultureInfo m_CultureInfoWix;

        public CultureInfo CultureInfoResources
        {
            get
            {
                // Null until an initializer sets it; only EN does among the static instances.
                return m_CultureInfoResources == null
                    ? CultureInfoUi
                    : m_CultureInfoResources;
            }
            private set { m_CultureInfoResources = value; }
        }

        public CultureInfo CultureInfoUi { get; private set; }

        public CultureInfo CultureInfoWix
        {
            get
            {
                return m_CultureInfoWix == null
                    ? CultureInfoUi
                    : m_CultureInfoWix;
            }
            private set { m_CultureInfoWix = value; }
        }
            
        public string DisplayText
        {
            get { return CultureInfoUi.NativeName; }
        }

        /// <summary>
        /// True when the resources culture is the invariant culture, as set for EN.
        /// </summary>
        private bool IsDefaultLanguage
        {
            get { return CultureInfoResources.Equals(CultureInfo.InvariantCulture); }
        }

        private bool UseParentForResourceFile { get; set; }

        /// <summary>
        /// The flag defaults to true, so "de-DE" yields the language string "de" and the resource
        /// extension "de".
        /// </summary>
        private Language(string language)
        {
            CultureInfoUi = new CultureInfo(language);
            UseParentForResourceFile = true;
        }

        public static Language FromDocument(XDocument document)
        {
            XElement languageElement = document.GetElement("Language");

            string language = languageElement.GetAttributeValue("language", "");
            string culture = languageElement.GetAttributeValue("culture", "");

            // For language "de" and culture "AT" this builds "de-AT"; with an empty culture it
            // builds just "de".
            Language result = new Language(language + (culture.IsNotNullOrEmpty() ? "-" + culture : culture));

            // The name is already neutral here, so the flag is cleared to use the name itself
            // instead of its parent.
            if (culture.IsNullOrEmpty())
            {
                result.UseParentForResourceFile = false;
            }

            return result;
        }

        public static Language FromFile(string fileName)
        {
            return FromDocument(XDocument.Load(fileName));
        }
        
        public static Language FromShortString(string shortString)
        {
            switch (shortString)
            {
                case "EN": return EN;
                case "DE": return DE;
                case "ES": return ES;
                case "FR": return FR;
                case "PT_BR": return PT_BR;
                case "ZH_HANS": return ZH_HANS;
                case "IT": return IT;
                case "TR": return TR;
                // Matching is case-sensitive; any other code, including "FAKE", returns null.
                default: return null;
            }
        }
        
        protected bool Equals(Language other)
        {
            // Compares language strings, so "de-CH" read from a file (parent "de") equals DE.
            return Equals(ToLanguageString(), other.ToLanguageString());
        }
        
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type check, so subclass instances never compare equal.
            if (obj.GetType() != typeof(Language)) return false;
            return Equals((Language)obj);
        }
        
        public override int GetHashCode()
        {
            return ToLanguageString().GetHashCode();
        }

        public static bool operator ==(Language left, Language right) 
        {
            // The static object.Equals handles null operands before calling the override.
            return Equals(left, right);
        }

        public static bool operator !=(Language left, Language right) 
        {
            return !Equals(left, right);
        }
        
        public PhaseIdentifierType GetDefaultPhaseIdentifier()
        {
            // Uses language-string equality, so "es-ES" from a file also matches ES through "es".
            if ((this == DE) || (this == ES) || (this == PT_BR) || (this == IT))
            {
                return PhaseIdentifierType.IEC;
            }
            
            if ((this == EN) || (this == ZH_HANS))
            {
            	return PhaseIdentifierType.ANSI;
            }
            
            // All other languages, such as FR or TR, fall back to IEC.
            return PhaseIdentifierType.IEC;
        }

        public string GetResourceFileExtension()
        {
            if (UseParentForResourceFile)
            {
                // DE gives "de"; PT_BR, with the flag cleared, gives "pt-BR" from the next return.
                return CultureInfoResources.Parent.Name;    
            }

            return CultureInfoResources.Name;
        }
        
        public string GetResxFileName(string fileName)
        {
            if (!IsDefaultLanguage)
            {
                // For "Strings", DE gives "Strings.de.resx" while EN gives "Strings.resx".
                return string.Format("{0}.{1}.resx", fileName, GetResourceFileExtension());
            }
                
            return string.Format("{0}.resx", fileName);
        }

        public string ToCultureString()
        {
            if (UseParentForResourceFile)
            {
                // Takes the last dash-separated part, e.g. "DE" from "de-DE".
                return CultureInfoUi.Name.Split('-').Last();
            }
            
            return "";
        }

        public string ToLanguageString()
        {
            if (UseParentForResourceFile)
            {
                // A file with language "fr" and no culture skips this branch and returns "fr".
                return CultureInfoUi.Parent.Name;
            }

            return CultureInfoUi.Name;
        }
    }
}
