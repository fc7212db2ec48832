using System;
using System.Globalization;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    /// <summary>
    /// Represents a readonly text. Must get a string ID from a locaiton resource..
    /// </summary>
    [Serializable]
    public class ResourceText
    {
        private string stringID;
        private string text;
        private CultureInfo cultureInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceText"/> class.
        /// </summary>
        /// <param name="stringID">A string identifier of a text located in the local resource file.</param>
        public ResourceText(string stringID)
        {
            // An empty ID is rejected the same way as null, so every instance has a usable key for
            // lookups, equality and hashing.
            if (string.IsNullOrEmpty(stringID))
            {
                throw new ArgumentNullException("stringID");
            }

            this.stringID = stringID;
            // The English text is resolved once at construction; culture-specific text is always
            // fetched fresh through GetText.
            cultureInfo = new CultureInfo("en");
            text = GetTextInt(cultureInfo);

        }

        private string GetTextInt(CultureInfo cultureInfo)
        {
            // When the resource has no entry or an empty one, the ID itself is returned, so
            // callers never receive null or an empty string.
            string text = Siemens.Automation.PMC.Properties.Resources.ResourceManager.GetString(stringID, cultureInfo);
            if(string.IsNullOrEmpty(text))
            {
                return stringID;
            }
            else
            {
                return text;
            }
        }

        /// <summary>
        /// Gets the localized text
        /// </summary>
        /// <value>The localized text.</value>
        public string GetText(CultureInfo cultureInfo)
        {
                return GetTextInt(cultureInfo);
        }
      /// <summary>
      /// gets the identifier of the containing localized text.
      /// </summary>
      public string ID
      {
          get
          {
              return stringID;
          }
      }
    }

}
