using System;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;
using log4net;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Settings;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
	/// <summary>
	/// The LocalizedText provides a Text which can hold for all supported
	/// culture infos a language specific string.<para/>
	/// Concept:<para/>
	/// <list type="bullet">
	/// <item>Every past in SPC that wants to display a text for a user has to create a corresponding container for it.</item>
	/// <item>The Container has to be stored into the LocalizedTexts class, so that it is aktually accessable.</item>
	/// <item>In the GUI the corresponding class (SPCPropertyGrid) is able to get the right text value for the current CultureInfo.</item>
	/// </list>
	/// </summary>
	[DataContract(Name = "LocalizedText")]
	public class LocalizedText : ICloneable, IObservableObject
	{
		#region IObservableObject
		#region event handling
		/// <summary>
		/// Called when a property has changed.
		/// </summary>
		public event EventHandler<PropertyChangedEventArgs> PropertyChanged
		{
			// Add and remove are synchronized on this instance so that subscribing from several
			// threads cannot lose a handler; raising the event is not synchronized.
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
		/// Simplifies firing of the propertyChange-Event.<para/>
		/// Use this method after your Property has changed through the CN-Layer.
		/// </summary>
		/// <param name="cultureInfoName">Name of the two letter iso culture info</param>
		/// <param name="oldText">Old text value.</param>
		/// <param name="newText">New text value.</param>
		protected void FirePropertyChangeEvent(string cultureInfoName, object oldText, object newText)
		{
			if (propertyChanged != null)
				propertyChanged(
					this,
					new PropertyChangedEventArgs(
						ChangeTypeEnum.UpdateProperty,
						cultureInfoName,
						oldText,
						newText,
						null
					)
				);
		}
		#endregion
		#endregion

		#region attributes
		/// <summary>
		/// Not a data member, so subscribers are not serialized and are null after a LocalizedText
		/// is deserialized.
		/// </summary>
		private EventHandler<PropertyChangedEventArgs> propertyChanged;

		/// <summary>
		/// Keyed by the LCID of a neutral culture only; every accessor maps a specific culture to
		/// its parent before using the key.
		/// </summary>
		[DataMember(Name = "LocalizedTextTexts")]
		private Dictionary<int, String> texts = new Dictionary<int, string>();
		/// <summary>
		/// Starts true, so a freshly created text counts as changed until someone resets the flag.
		/// </summary>
		[DataMember(Name = "LocalizedTextDirty")]
		private bool dirty = true;
		#endregion

		#region constructors
		/// <summary>
		/// Default constructor.
		/// </summary>
		public LocalizedText()
		{
		}

		/// <summary>
		/// Special constructor for creating theleanest ResourceText object.<para/>
		/// The text is stored for the neutral culture of the supplied CultureInfo.<para/>
		/// Examples:
		/// 	new LocalizedText(new CultureInfo("de-AT"), "localized text")
		/// What raises the following undirectly behaviour:
		/// 	LocalizedText obj = new LocalizedText(ci, "text");
		/// 	obj[ci]					= "text"
		/// 	obj[new CultureInfo("de")]		= "text"
		/// 	obj[new CultureInfo("de-DE")]	= "text"
		/// 	obj[new CultureInfo("en-GB")]	= default language of the ResourceManager (for example "text english")
		/// </summary>
		/// <param name="ci">CultureInfo of the language package.</param>
		/// <param name="text">Localized text belonging to CultureInfo.</param>
		public LocalizedText(CultureInfo ci, string text)
		{
			// A specific culture such as de-AT is stored under its neutral parent de, so every
			// de-* culture shares one entry.
			if (!ci.IsNeutralCulture)
				ci = ci.Parent;

			// The dictionary is always empty at this point in a constructor, so this check never
			// finds a key.
			if (texts.ContainsKey(ci.LCID))
				texts.Remove(ci.LCID);

			texts.Add(ci.LCID, text);
		}

		/// <summary>
		/// Special constructor to clone a ResourceText object.<para/>
		/// Example:
		/// 	new LocalizedText(sourceTexts)
		/// </summary>
		/// <param name="sourceTexts">The source texts which is copied.</param>
		public LocalizedText(IDictionary<int, String> sourceTexts)
		{
			if (sourceTexts == null)
				throw new ArgumentNullException("sourceTexts");

			// Keys are copied as they are, without mapping to neutral cultures; a duplicate key
			// cannot occur because the source is itself a dictionary.
			foreach (var kvp in sourceTexts)
			{
				texts.Add(kvp.Key, kvp.Value);
			}
		}
		#endregion

		#region static members
		/// <summary>
		/// Create a LocalizedText from a ResourceText.
		/// </summary>
		/// <param name="resourceText">The resource text which will be copied.</param>
		/// <returns>LocalizedText object.</returns>
		public static LocalizedText CreateFrom(ResourceText resourceText)
		{
			if (resourceText == null)
				throw new ArgumentNullException("resourceText");

			var result = new LocalizedText();
			// Only the supported cultures are copied, so texts for other cultures in the resource
			// text are dropped.
			foreach (CultureInfo item in ProjectFactory.SupportedCultureInfos)
			{
				result.SetText(item, resourceText.GetText(item));
			}

			return result;
		}
		#endregion

		#region properties
		/// <summary>
		/// Returns the localized text for the provided Culture.
		/// If the text is not available for the requested culture info, the text for
		/// the Default culture info will be returned. See: LocalizationSectionHandler.DefaultCultureInfo
		/// </summary>
		/// <param name="cultureInfo">CultureInfo for which the localized text is required.</param>
		/// <returns>String containing the localized text.</returns>
		public String this[CultureInfo cultureInfo]
		{
			get
			{
				// Reads use the same neutral-parent mapping as writes, so a text set for de-AT is
				// found for de-DE.
				if (!cultureInfo.IsNeutralCulture)
					cultureInfo = cultureInfo.Parent;
				// When the text is missing, the default culture's text is returned and also stored
				// into this object as a side effect, which adds one entry to the dictionary.
				if (!texts.ContainsKey(cultureInfo.LCID))
					return GetTextForDefaultCultureInfo();
				return texts[cultureInfo.LCID];
			}
			set
			{
				if (!cultureInfo.IsNeutralCulture)
					cultureInfo = cultureInfo.Parent;
				// The old value is reported as an empty string when no text existed before, not as
				// null.
				string oldValue = string.Empty;
				if (texts.ContainsKey(cultureInfo.LCID))
				{
					oldValue = texts[cultureInfo.LCID];
					texts.Remove(cultureInfo.LCID);
				}
				// Setting through the indexer adds or replaces the entry, so the Remove above it
				// is not required for correctness.
				texts[cultureInfo.LCID] = value;
				// Every set marks the object dirty and raises the event, even when the new value
				// equals the old one.
				Dirty = true;
				FirePropertyChangeEvent(cultureInfo.TwoLetterISOLanguageName, oldValue, value);
			}
		}

		/// <summary>
		/// Gets a dictionary which holds all languages and its texts which the ResourceText-Object currently holds.<para/>
		/// This returns a readonly dictionary, which should not be changed!
		/// </summary>
		public ReadOnlyDictionary<int, string> Texts
		{
			get 
			{
				// This is a read-only wrapper over the live dictionary, so later changes to the
				// texts can be seen through it.
				return ReadOnlyDictionary<int, string>.ReadOnly(texts);
			}
		}
		#endregion

		#region protected and private methods
		protected string GetTextForDefaultCultureInfo()
		{
			// The cast with "as" yields null if the section is missing or has another type, and
			// the next line then throws NullReferenceException.
			var localizationSection = SPCPreferences.Instance.GetSection(LocalizationSectionHandler.SECTIONNAME) as LocalizationSectionHandler;
			if (!texts.ContainsKey(localizationSection.DefaultCultureInfo.LCID))
				return localizationSection.DefaultText;
			return texts[localizationSection.DefaultCultureInfo.LCID];
		}
		#endregion

		#region members
		private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Sets the text for a special language.<para/>
		/// If the culture info already exists text is overwritten.
		/// </summary>
		/// <param name="cultureInfo">CultureInfo for which the localized text is required.</param>
		/// <param name="text">Text which has to be set.</param>
		public void SetText(CultureInfo cultureInfo, string text)
		{
			this[cultureInfo] = text;
		}

		/// <summary>
		/// Returns the text for a special language.
		/// If the CultureInfo wasn't added the text for the default culture info is returned.
		/// </summary>
		/// <param name="cultureInfo">CultureInfo for which the localized text is required.</param>
		/// <returns>Localizedtext for the asked culture info, or the default text</returns>
		public String GetText(CultureInfo cultureInfo)
		{
			return this[cultureInfo];
		}

		/// <summary>
		/// Creates a deep copy of the LocalizedText object.
		/// </summary>
		/// <returns>New instance of the LocalizedText object.</returns>
		public object Clone()
		{
			// The strings are shared but the dictionary is new; Dirty and subscribers are not
			// copied, so the clone starts out dirty.
			return new LocalizedText(texts);
		}

		/// <summary>
		/// GetHashCode is not overridden, so equal instances may hash differently in hash-based
		/// collections.
		/// </summary>
		public override bool Equals(object obj)
		{
			LocalizedText objAsLocalizedText = obj as LocalizedText;
			
			if (objAsLocalizedText == null)
				return false;
			
			return Equals(objAsLocalizedText);
		}

		public bool Equals(LocalizedText obj)
		{
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			// Comparing counts first plus checking each key makes the two key sets equal; the
			// strings are then compared ordinally and case-sensitively.
			if (texts.Count != obj.texts.Count)
				return false;

			// objKeys is not used in the loop below.
			ICollection<int> esKeys = texts.Keys;
			ICollection<int> objKeys = obj.texts.Keys;
			foreach (int index in esKeys)
			{
				//Gleicher Text in unterschiedlichen Sprachen
				if (!obj.texts.ContainsKey(index))
					return false;
				//Text in gleicher Sprache ist unterschiedlich
				if (texts[index] != obj.texts[index])
					return false;
			}

			return true;
		}

		/// <summary>
		/// Indicates whether the LocalizedText (including all culture infos) has changed.<para/>
		/// Use case: Import can decide easier whether it has to switch the selected Language-Packages.
		/// </summary>
		public bool Dirty
		{
			get
			{
				return this.dirty;
			}
			set
			{
				this.dirty = value;
			}
		}
		#endregion
	}
}
