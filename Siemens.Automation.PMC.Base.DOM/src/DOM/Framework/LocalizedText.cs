/*
 * Stores one text per culture in a dictionary keyed by LCID. The indexer folds a specific culture
 * into its parent, so "en-US" becomes "en", on every read and write. A read for a culture with no
 * entry falls back to the configured default culture's text, and then to the configured default
 * text. Every write through the indexer sets Dirty and raises PropertyChanged with the language's
 * two-letter name, the old text and the new text. Equality compares entries key by key, and Clone
 * copies the entries into a new instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

using log4net;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;


namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    /// <summary>
    /// Subscribers are not serialized; after deserialization the handler field is null, and
    /// FirePropertyChangeEvent checks for that.
    /// </summary>
    [Serializable()]
    public class LocalizedText : ICloneable, IObservableObject
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [NonSerialized()]
        private EventHandler<PropertyChangedEventArgs> propertyChanged;
        /// <summary>
        /// Synchronized add and remove lock on the instance while the handler field is combined or
        /// reduced.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> PropertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                propertyChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                propertyChanged -= value;
            }
        }

        /// <summary>
        /// Keys are LCIDs. The indexer and the culture constructor store neutral-culture LCIDs,
        /// while the dictionary constructor copies keys unchanged.
        /// </summary>
        Dictionary<int, string> texts = new Dictionary<int, string>();
        bool dirty = true;

        #region construction
        public LocalizedText()
        { 
        }

        /// <summary>
        /// Folds ci into its parent before storing the text. Dirty keeps its initial true value,
        /// and no event is raised.
        /// </summary>
        public LocalizedText(CultureInfo ci, string text)
        {
            // use neutral culture info ("en-US" == > "en")
            if (!ci.IsNeutralCulture)
            {
                ci = ci.Parent;
            }
            //overwritten in default case
            if (this.texts.ContainsKey(ci.LCID))
            {
                this.texts.Remove(ci.LCID);
            }

            this.texts.Add(ci.LCID, text);
        }

        /// <summary>
        /// Copies the entries as they are, with no culture folding; a null source throws. Clone
        /// relies on this constructor.
        /// </summary>
        public LocalizedText(IDictionary<int, string> sourceTexts)
        {
            if (sourceTexts == null)
            {
                throw new ArgumentNullException("sourceTexts");
            }

            foreach (KeyValuePair<int, string> keyValuePair in sourceTexts)
            {
                texts.Add(keyValuePair.Key, keyValuePair.Value);
            }
        }

        /// <summary>
        /// Sets a text for each supported culture through the indexer. Cultures that share a
        /// neutral parent land on the same key, so for en-US followed by en-GB the en-GB text is
        /// the one kept.
        /// </summary>
        public static LocalizedText CreateFrom(ResourceText resourceText)
        {
            if (resourceText == null)
            {
                throw new ArgumentNullException("resourceText");
            }

            LocalizedText result = new LocalizedText();

            foreach (CultureInfo ci in ProjectFactory.SupportedCultureInfos)
            {
                result.SetText(ci, resourceText.GetText(ci));
            }

            return result;
        }

        #endregion

        #region indexers
        public string this[CultureInfo cultureInfo]
        {
            get
            {
                // if we're not already using a neutral culture info (e.g. en-US), we use one (en)
                if (!cultureInfo.IsNeutralCulture)
                {
                    cultureInfo = cultureInfo.Parent;
                }

                // if we don't have a text for given culture, use default text
                if (!this.texts.ContainsKey(cultureInfo.LCID))
                {
                    // Used for any culture whose neutral LCID has no entry.
                    return GetTextForDefaultCultureInfo();
                }
                return this.texts[cultureInfo.LCID];
            }
            // Before the write, oldText is empty when no entry exists for the culture. Dirty is
            // set and the event fires even when the new value equals the old one.
            set
            {
                // use neutral culture info ("en-US" == > "en")
                if (!cultureInfo.IsNeutralCulture)
                {
                    cultureInfo = cultureInfo.Parent;
                }
                // save the old value, if we want to delete it
                string oldText = string.Empty;
                // check if the value for this culture exist yet:
                // if yes -> remove it to make sure the new value will be saved
                if (this.texts.ContainsKey(cultureInfo.LCID))
                {
                    oldText = this.texts[cultureInfo.LCID];
                    this.texts.Remove(cultureInfo.LCID);
                }
                // save it to the dictionary
                this.texts[cultureInfo.LCID] = value;

                this.Dirty = true;
                 //  property has been changed -> raise event
                FirePropertyChangeEvent(cultureInfo.TwoLetterISOLanguageName, oldText, value);
            }
        }

        public ReadOnlyDictionary<int, string> Texts
        {
            get
            {
                return ReadOnlyDictionary<int, string>.ReadOnly(this.texts);
            }
        }
        #endregion 

        
        /// <summary>
        /// Reads the localization section from SPCPreferences. The default culture's LCID is used
        /// as given, without folding, so only an exactly matching key is found; otherwise the
        /// configured DefaultText is returned.
        /// </summary>
        protected string GetTextForDefaultCultureInfo()
        {
            LocalizationSectionHandler localizationConfig = SPCPreferences.Instance.GetSection(LocalizationSectionHandler.SECTIONNAME) as LocalizationSectionHandler;
            if (!this.texts.ContainsKey(localizationConfig.DefaultCultureInfo.LCID))
            {
                return localizationConfig.DefaultText;
            }
            return this.texts[localizationConfig.DefaultCultureInfo.LCID];
        }
		
        /// <summary>
        /// Goes through the indexer, so it folds the culture, sets Dirty and raises
        /// PropertyChanged.
        /// </summary>
        public void SetText(CultureInfo cultureInfo, string text)
        {
            this[cultureInfo] = text;
        }

        /// <summary>
        /// Goes through the indexer, so a missing culture yields the default-culture fallback
        /// rather than null.
        /// </summary>
        public string GetText(CultureInfo cultureInfo)
        {
            return this[cultureInfo];
        }

        #region ICloneable and IEquatable

        /// <summary>
        /// The copy has the same entries, starts with Dirty set to true and has no subscribers.
        /// </summary>
        public object Clone()
        {
            return new LocalizedText(this.texts);
        }

        public override bool Equals(object obj)
        {
            LocalizedText other = obj as LocalizedText;
            if (other == null)
            {
                return false;
            }

            return this.Equals(other);
        }

        /// <summary>
        /// Dirty and subscribers are ignored. Texts are compared with the string == operator.
        /// </summary>
        public bool Equals(LocalizedText obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            // Because the counts already match, checking that every local key is present in obj is
            // enough to show that both hold the same key set.
            if (this.texts.Count != obj.texts.Count)
            {
                return false;
            }

            ICollection<int> localKeys = this.texts.Keys;

            foreach (int thisKey in localKeys)
            {
                if (!obj.texts.ContainsKey(thisKey))
                {
                    return false;
                }

                if (this.texts[thisKey] != obj.texts[thisKey])
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        /// <summary>
        /// dirty is true by default, to make sure the entries of this LocalizedText are available at startup -> doesn't have to called
        /// </summary>
        public bool Dirty
        {
            get
            {
                return dirty;
            }
            set
            {
                dirty = value;
            }
        }

        #region raise/forward events

        /// <summary>
        /// Always reports ChangeTypeEnum.Replace, with the culture name as the changed property and
        /// null as the final argument.
        /// </summary>
        protected void FirePropertyChangeEvent(string cultureInfoName, object oldText, object newText)
        {
            //raise event that value has been modified
            if (this.propertyChanged != null)
            {
                this.propertyChanged(this, new PropertyChangedEventArgs(
                    ChangeTypeEnum.Replace,
                    cultureInfoName,
                    oldText, 
                    newText,
                    null));
            }
        }

        #endregion
    }

}
