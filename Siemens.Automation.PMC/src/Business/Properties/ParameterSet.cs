/*
 * Holds one device's parameter definitions as seven item trees plus one language pack of text
 * resources per language, and loads and saves them as XML with XmlSerializer. Open deserializes
 * the file, then Initialize reloads the current-language pack and wires each tree (strategy, tag,
 * item links, name dictionary). A static Factory instance, set by SetFactory, is the set that
 * items' NewItem methods register their resources with. Text lookups try the active language pack,
 * then a resource manager named after the set, and otherwise return "[key]". Two lazily built
 * caches hold channels by source ID and a generated channel drop-down list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using log4net;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Utils;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Business.Properties
{
    [DebuggerDisplay("{Name}, {FileName}")]
    public class ParameterSet
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        [XmlAttribute]
        public string Name { get; set; }

        [Browsable(false)]
        [XmlIgnore]
        public string FileName { get; set; }

        [Browsable(false)]
        public DataSetVersionFirmwareMap CopacabanaDataSetFirmwareMapping { get; set; }

        [Browsable(false)]
        public DataSetVersionFirmwareMap CopacabanaDataSetFirmwareMappingComponent1 { get; set; }

        /// <summary>
        /// Static, so one instance is shared process-wide; it stays null until SetFactory runs, and
        /// item factories skip resource registration in that case.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public static ParameterSet Factory { get; set; }

        /// <summary>
        /// Computed on every read and not written to the XML.
        /// </summary>
        [XmlIgnore] [ReadOnly(true)] public Language[] SupportedLanguages
        {
            get { return Languages.Instance.GetDefaultLanguages().ToArray(); }
        }

        [TypeConverter(typeof(StringArrayTypeConverter))]
        public string[] SupportedFirmwareRevisions { get; set; }

        [TypeConverter(typeof(StringArrayTypeConverter))]
        public string[] SupportedTags { get; set; }

        [TypeConverter(typeof(StringArrayTypeConverter))]
        public string[] SupportedReadOnlyTags { get; set; }

        /// <summary>
        /// Filled only by Initialize, keyed by tree name. A ParameterSet built by the constructor
        /// has it empty until Initialize runs.
        /// </summary>
        private readonly Dictionary<string, ItemTree> m_DictionaryTrees = new Dictionary<string, ItemTree>();

        [Browsable(false)]
        [XmlIgnore]
        internal LanguagePack LanguagePackActive
        {
            get { return LanguagePacks.GetCurrent(); }
        }

        [Browsable(false)]
        public ItemTree PropertyTree { get; set; }

        [Browsable(false)]
        public ItemTree DropDownTree { get; set; }

        [Browsable(false)]
        public ItemTree ChannelTree { get; set; }

        [Browsable(false)]
        public ItemTree HardwareChannelTree { get; set; }

        [Browsable(false)]
        public ItemTree CommandTree { get; set; }

        [Browsable(false)]
        public ItemTree DeviceCommandTree { get; set; }

        [Browsable(false)]
        public ItemTree CockpitTree { get; set; }

        /// <summary>
        /// These dictionary properties just expose each tree's own dictionary and are excluded from
        /// the XML.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public Dictionary<string, Item> DictionaryProperties
        {
            get { return PropertyTree.Dictionary; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public Dictionary<string, Item> DictionaryChannels
        {
            get { return ChannelTree.Dictionary; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public Dictionary<string, Item> DictionaryHardwareChannels
        {
            get { return HardwareChannelTree.Dictionary; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public Dictionary<string, Item> DictionaryCommands
        {
            get { return CommandTree.Dictionary; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public Dictionary<string, Item> DictionaryDeviceCommands
        {
            get { return DeviceCommandTree.Dictionary; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public Dictionary<string, Item> DictionaryCockpits
        {
            get { return CockpitTree.Dictionary; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public Dictionary<string, Item> DictionaryDropDown
        {
            get { return DropDownTree.Dictionary; }
        }

        [XmlIgnore]
        public Dictionary<string, ItemTree> DictionaryTrees
        {
            get { return m_DictionaryTrees; }
        }

        /// <summary>
        /// Private, so XmlSerializer does not write it. Resource texts are persisted separately as
        /// resx files in Save.
        /// </summary>
        private LanguagePacks LanguagePacks { get; set; }

        private Dictionary<int, Channel> m_DictionaryChannelSourceIds;

        /// <summary>
        /// Built once on first access from channels whose SourceID is not -1; on a duplicate
        /// SourceID the first channel found is kept. Reset does not clear it, so it reflects the
        /// channels present at that first access.
        /// </summary>
        private Dictionary<int, Channel> DictionaryChannelSourceIds
        {
            get
            {
                if (m_DictionaryChannelSourceIds == null)
                {
                    m_DictionaryChannelSourceIds = new Dictionary<int, Channel>();
                    foreach (var channel in DictionaryChannels.Values.OfType<Channel>())
                    {
                        if (channel.SourceID != -1 && !m_DictionaryChannelSourceIds.ContainsKey(channel.SourceID))
                            m_DictionaryChannelSourceIds.Add(channel.SourceID, channel);
                    }
                }
                return m_DictionaryChannelSourceIds;
            }
        }

        /// <summary>
        /// Creates an empty set with one language pack per default language, each with an empty
        /// Device name.
        /// </summary>
        public static ParameterSet NewParameterSet()
        {
            var result = new ParameterSet();
            foreach (var language in result.SupportedLanguages)
            {
                var languagePack = new LanguagePack
                {
                    Language = language,
                    Device = string.Empty
                };
                result.LanguagePacks.Add(languagePack);
            }
            return result;
        }

        /// <summary>
        /// Cache of generated drop-down collections. It is null until first requested and is set
        /// back to null by Reset.
        /// </summary>
        private Dictionary<string, DropDownCollection> m_DictionariesDownCollections;

        /// <summary>
        /// Defaults for a new set, which deserialization overwrites with file values. The trees get
        /// their strategy here and again in InitializeTree.
        /// </summary>
        private ParameterSet()
        {
            Name = "ParameterSet";
            SupportedFirmwareRevisions = new[] {"1.0.0"};
            SupportedTags = new[] {string.Empty};
            SupportedReadOnlyTags = new[] {string.Empty};
            PropertyTree = new ItemTree(this, "Property") {Strategy = new ItemTreeStrategyParameterSet(this)};
            DropDownTree = new ItemTree(this, "DropDown") {Strategy = new ItemTreeStrategyParameterSet(this)};
            ChannelTree = new ItemTree(this, "Channel") {Strategy = new ItemTreeStrategyParameterSet(this)};
            HardwareChannelTree = new ItemTree(this, "HardwareChannel") {Strategy = new ItemTreeStrategyParameterSet(this)};
            CommandTree = new ItemTree(this, "Command") {Strategy = new ItemTreeStrategyParameterSet(this)};
            CockpitTree = new ItemTree(this, "Cockpit") {Strategy = new ItemTreeStrategyParameterSet(this)};
            DeviceCommandTree = new ItemTree(this, "DeviceCommand") {Strategy = new ItemTreeStrategyParameterSet(this)};
            LanguagePacks = new LanguagePacks();
        }

        /// <summary>
        /// Dropping the cache makes the next drop-down request rebuild the channel list, picking up
        /// channel texts in the current culture.
        /// </summary>
        public void Reset() {
            m_DictionariesDownCollections = null;
        }

        /// <summary>
        /// Both the UI culture and the formatting culture take the language's UI culture. Reset is
        /// then called so cached drop-down texts are rebuilt in that language.
        /// </summary>
        public void SetCulture(Language language)
        {
            Thread.CurrentThread.CurrentUICulture = language.CultureInfoUi;
            System.Threading.Thread.CurrentThread.CurrentCulture = language.CultureInfoUi;
            Reset();
        }

        public static ParameterSet GetFactory()
        {
            return Factory;
        }

        /// <summary>
        /// Must run after FileName is known, because the language packs are read from files next to
        /// it.
        /// </summary>
        public void SetFactory()
        {
            Factory = this;
            InitializeLanguagePacks();
        }

        /// <summary>
        /// Adds the pack for the current language only, found by the set's Name.
        /// </summary>
        public void LoadLanguagePack()
        {
            var languagePack = LanguagePack.Open(Name, Languages.GetCurrentLanguage());
            LanguagePacks.Add(languagePack);
        }

        /// <summary>
        /// The file is expected at &lt;current directory&gt;\&lt;name&gt;\&lt;name&gt;.xml; for
        /// example "MCCB" resolves to ...\MCCB\MCCB.xml.
        /// </summary>
        public static ParameterSet OpenFromName(string parameterSetName)
        {
            s_Logger.InfoFormat("Opening parameter set {0} in language {1}", parameterSetName, Thread.CurrentThread.CurrentUICulture);

            var startupPath = PowerManagement.GetCurrentDirectory();

            return Open(Path.Combine(Path.Combine(startupPath, parameterSetName), parameterSetName + ".xml"));
        }

        /// <summary>
        /// A missing file throws, but any read or deserialization failure shows a message box and
        /// returns null, so callers must check for null.
        /// </summary>
        public static ParameterSet Open(string fileName)
        {
            if (!File.Exists(fileName))
                throw new Exception(string.Format("ParameterSet.Open: Parameter set file {0} does not exists", fileName));

            try
            {
                using (var reader = XmlReader.Create(fileName))
                {
                    var xmlSerializer = new XmlSerializer(typeof(ParameterSet));
                    var parameterSet = (ParameterSet)xmlSerializer.Deserialize(reader);
                    // FileName is excluded from the XML, so it is restored from the path that was
                    // read.
                    parameterSet.FileName = fileName;
                    parameterSet.Initialize();
                    return parameterSet;
                }
            }
            catch (Exception exception)
            {
                // ReSharper disable once LocalizableElement
                MessageBox.Show(string.Format("ParameterSet.Open: {0} {1}", exception, exception.InnerException));
            }
            return null;
        }

        /// <summary>
        /// Trims the language packs, then writes the XML. On success it sets FileName and saves
        /// each default language's pack as resx in the same folder, named after the file; for
        /// example C:\sets\A.xml gives Device "A" and resx base C:\sets\A. An access error returns
        /// false before FileName changes. Any other error shows the exception (and its inner one)
        /// and returns false.
        /// </summary>
        public bool Save(string fileName)
        {
            LanguagePacks.Trim(this);
            try
            {
                try
                {
                    using (var stream = new StreamWriter(fileName))
                        new XmlSerializer(typeof (ParameterSet)).Serialize(stream, this);
                }
                catch (UnauthorizedAccessException exception)
                {
                    // ReSharper disable once LocalizableElement
                    // ReSharper disable once PossibleIntendedRethrow
                    MessageBox.Show(string.Format("Cannot save to {0}: {1}", fileName, exception), "Error");
                    return false;
                }
                // Reached only after the XML was written, so FileName and the resx files are
                // updated to match it.
                FileName = fileName;
                // GetDirectoryName returns null for a root path, so an empty string keeps
                // Path.Combine working.
                string directoryName = Path.GetDirectoryName(fileName) ?? string.Empty;
                foreach (LanguagePack lanuguagePack in Languages.Instance.GetDefaultLanguages().Select(x => LanguagePacks.Get(x)))
                {
                    if (lanuguagePack != null)
                    {
                        lanuguagePack.Device = Path.GetFileNameWithoutExtension(fileName);
                        lanuguagePack.SaveResx(Path.Combine(directoryName, lanuguagePack.Device));
                    }
                }
            }
            catch (Exception exception)
            {
                // ReSharper disable once LocalizableElement
                MessageBox.Show(exception.ToString());
                if (exception.InnerException != null)
                    // ReSharper disable once LocalizableElement
                    MessageBox.Show(exception.InnerException.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Empties the property, drop-down, command, device-command and channel trees and all
        /// language packs; the hardware-channel and cockpit trees are left as they are.
        /// </summary>
        public void Clear()
        {
            PropertyTree.Clear();
            DropDownTree.Clear();
            CommandTree.Clear();
            DeviceCommandTree.Clear();
            ChannelTree.Clear();
            LanguagePacks.Clear();
        }

        /// <summary>
        /// Only the property and drop-down trees are emptied.
        /// </summary>
        public void Close()
        {
            PropertyTree.Clear();
            DropDownTree.Clear();
        }

        public void AddResource(string key, string value)
        {
            LanguagePacks.AddResource(key, value);
        }

        public void ChangeResourceName(string oldName, string newName)
        {
            LanguagePacks.ChangeResourceKey(oldName, newName);
        }

        public List<Dictionary<Language, string>> GetItemResources(ParameterSetItem parameterSetItem)
        {
            return GetItemResources(parameterSetItem, false);
        }

        /// <summary>
        /// Lazily yields one pair per defined full appendix: the value is always read under Name +
        /// appendix. The returned key uses Mnemonic + appendix instead when useMmnemonicAsKey is
        /// set and the mnemonic is not empty.
        /// </summary>
        public IEnumerable<Tuple<string, string>> GetItemResources(Language language, ParameterSetItem parameterSetItem, bool useMmnemonicAsKey)
        {
            var languagePack = LanguagePacks.Get(language);
            foreach (string appendix in LocalizedAttribute.GetDefinedFullAppendixes())
            {
                string key = parameterSetItem.Name + appendix;
                string keyToUse = useMmnemonicAsKey && parameterSetItem.Mnemonic.IsNotNullOrEmpty() ?
                    parameterSetItem.Mnemonic + appendix : key;
                yield return Tuple.Create(keyToUse, languagePack[key]);
            }
        }

        /// <summary>
        /// With no item, the key is resourceKey itself, looked up through the same fallback chain
        /// as item texts.
        /// </summary>
        public string GetResource(string resourceKey)
        {
            return GetResourceText(null, resourceKey);
        }

        public string GetResourceValue(Language language, string key)
        {
            var languagePack = LanguagePacks.Get(language);
            return languagePack[key];
        }

        public void SetResourceValue(Language language, string key, string value)
        {
            LanguagePacks.SetResourceValue(language, key, value);
        }

        /// <summary>
        /// Checks the property, drop-down, channel, hardware-channel, command and cockpit
        /// dictionaries; device commands are not checked. Numbering starts at 2, so if "Speed" and
        /// "Speed #2" are taken the result is "Speed #3".
        /// </summary>
        public string GetUniqueName(string preferedName)
        {
            string candidate = preferedName;
            int candidateIndex = 1;
            while(DictionaryProperties.ContainsKey(candidate) ||
                  DictionaryDropDown.ContainsKey(candidate) ||
                  DictionaryChannels.ContainsKey(candidate) ||
                  DictionaryHardwareChannels.ContainsKey(candidate) ||
                  DictionaryCommands.ContainsKey(candidate) ||
                  DictionaryCockpits.ContainsKey(candidate))
            {
                ++candidateIndex;
                candidate = string.Format("{0} #{1}", preferedName, candidateIndex);
            }
            return candidate;
        }
        
        /// <summary>
        /// Returns the item's per-language resources and removes them from the packs;
        /// SetItemResources can put them back under the item's current name.
        /// </summary>
        public List<Dictionary<Language, string>> IsolateItemResources(ParameterSetItem parameterSetItem)
        {
            return GetItemResources(parameterSetItem, true);
        }

        /// <summary>
        /// Only the active language pack is consulted, not the resource manager fallback.
        /// </summary>
        public bool ResourceContainsKey(string key)
        {
            return LanguagePackActive.ContainsKey(key);
        }

        public void RemoveResource(string key)
        {
            LanguagePacks.RemoveResource(key);
        }

        /// <summary>
        /// Expects the list in the order GetItemResources produces it: entry i belongs to appendix
        /// i of the item's Localized attribute. A null list does nothing, and a list shorter than
        /// the appendixes throws.
        /// </summary>
        public void SetItemResources(ParameterSetItem parameterSetItem, List<Dictionary<Language, string>> itemResources)
        {
            if (itemResources == null)
                return;
            object[] attributes = parameterSetItem.GetType().GetCustomAttributes(true);
            foreach (object attribute in attributes)
            {
                var localizedAttribute = attribute as LocalizedAttribute;
                if (localizedAttribute != null)
                {
                    for (int index = localizedAttribute.Appendixes.Length - 1; index >= 0; index--)
                    {
                        string appendix = localizedAttribute.Appendixes[index];
                        string key = parameterSetItem.Name + "_" + appendix;
                        var resource = itemResources[index];
                        LanguagePacks.AddResource(key, resource);
                    }
                }
            }
        }

        /// <summary>
        /// Returns an array of the same length. Keys found in the active pack are replaced by their
        /// macro-expanded text, and any other key is copied unchanged.
        /// </summary>
        public string[] BoilerPlatesFormat(string[] boilerPlates)
        {
            string[] result = new string[boilerPlates.Length];
            for (int index = 0; index < boilerPlates.Length; index++)
            {
                // resource value
                string key = boilerPlates[index];
                if (LanguagePackActive != null && LanguagePackActive.ContainsKey(key))
                {
                    result[index] = Macro.Expand(LanguagePackActive[key]);
                }
                else
                {
                    result[index] = key;
                }
            }
            return result;
        }

        public string GetActionText(ParameterSetItem item)
        {
            return GetResourceText(item, "_ActionText");
        }

        /// <summary>
        /// Returns null when no channel has that source ID.
        /// </summary>
        public Channel GetChannelBySourceId(int sourceId)
        {
            Channel channel;
            DictionaryChannelSourceIds.TryGetValue(sourceId, out channel);
            return channel;
        }

        public string GetDescription(ParameterSetItem item)
        {
            return GetResourceText(item, "_Description");
        }

        public string GetText(ParameterSetItem item)
        {
            return GetResourceText(item, "_Text");
        }

        public Dictionary<Language, string> GetTextCollection(string name)
        {
            return LanguagePacks.GetResource(name);
        }

        public void SetText(ParameterSetItem item, string text)
        {
            LanguagePacks.ChangeResourceValueText(item, text);
        }

        /// <summary>
        /// An empty name gives null. The drop-down tree is searched first, and only if the name is
        /// not there is the generated "ChannelsDictionary" cache tried. A tree item that is not a
        /// DropDownCollection yields null.
        /// </summary>
        public DropDownCollection GetDropDownCollection(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            Item item;
            if (DictionaryDropDown == null || !DictionaryDropDown.TryGetValue(name, out item))
            {
                DropDownCollection collection;
                GetDictionariesDownCollections().TryGetValue(name, out collection);
                return collection;
            }
            return item as DropDownCollection;
        }

        /// <summary>
        /// Combines tree collections with the generated channel collection and sorts them by Name
        /// using ordinal comparison.
        /// </summary>
        public List<DropDownCollection> GetAllDropDownCollection()
        {
            var dropDownCollections = DictionaryDropDown.Values.OfType<DropDownCollection>().Concat(GetDictionariesDownCollections().Values).ToList();
            dropDownCollections.Sort((x,y) => string.CompareOrdinal(x.Name, y.Name));
            return dropDownCollections;
        }

        /// <summary>
        /// Keys cockpits by Topic. A topic already in the result is replaced on the cockpit itself
        /// with a new GUID so Add does not throw. Internal cockpits are included only when the
        /// internal feature toggle is active, and skipped ones do not count as duplicates.
        /// </summary>
        public Dictionary<string, Cockpit> GetCockpits()
        {
            var dictionary = new Dictionary<string, Cockpit>();

            foreach (var cockpit in DictionaryCockpits.Values.OfType<Cockpit>())
            {
                if (dictionary.ContainsKey(cockpit.Topic))
                {
                    // Duplicate topic found, give temporary topic
                    cockpit.Topic = Guid.NewGuid().ToString();
                }

                if (!cockpit.Internal || FeatureToggle.Internal.IsActive)
                {
                    dictionary.Add(cockpit.Topic, cockpit);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// The language pack is loaded before the trees are wired. m_DictionaryTrees is cleared
        /// first because InitializeTree adds by name and would throw on a second run.
        /// </summary>
        private void Initialize()
        {
            LanguagePacks.Clear();
            LoadLanguagePack();
            m_DictionaryTrees.Clear();
            InitializeTree("Property", PropertyTree, PropertyTree.Dictionary);
            InitializeTree("DropDown", DropDownTree, DropDownTree.Dictionary);
            InitializeTree("Channel", ChannelTree, ChannelTree.Dictionary);
            InitializeTree("HardwareChannel", HardwareChannelTree, ChannelTree.Dictionary);
            InitializeTree("Command", CommandTree, CommandTree.Dictionary);
            InitializeTree("DeviceCommand", DeviceCommandTree, DeviceCommandTree.Dictionary);
            InitializeTree("Cockpit", CockpitTree, CockpitTree.Dictionary);
        }

        /// <summary>
        /// Loads one pack per supported language from the folder and base name of FileName; for
        /// example C:\sets\A.xml gives C:\sets\A. With no FileName every pack is skipped, leaving
        /// LanguagePacks empty.
        /// </summary>
        public void InitializeLanguagePacks()
        {
            LanguagePacks.Clear();
            foreach (var language in SupportedLanguages)
            {
                if (FileName.IsNotNullOrEmpty())
                {
                    LanguagePack languagePack = LanguagePack.Open(Name, language, Path.Combine(Path.GetDirectoryName(FileName), Path.GetFileNameWithoutExtension(FileName)));
                    LanguagePacks.Add(languagePack);
                }
            }
        }

        /// <summary>
        /// Clears the tree's own dictionary, registers the tree by name, and attaches this set as
        /// strategy owner and tag. ConnectItems then runs before InitializeDictionary fills the
        /// given dictionary.
        /// </summary>
        private void InitializeTree(string name, ItemTree tree, Dictionary<string, Item> dictionary)
        {
            tree.Dictionary.Clear();
            tree.Name = name;
            m_DictionaryTrees.Add(tree.Name, tree);
            tree.Strategy = new ItemTreeStrategyParameterSet(this);
            tree.Tag = this;
            tree.ConnectItems();
            tree.InitializeDictionary(dictionary);
        }

        /// <summary>
        /// Builds a single collection named "ChannelsDictionary" from channels with a SourceID
        /// other than -1. For a set named "MCCB", only channels with LimitMonitoring are included.
        /// ValueMember is the SourceID in invariant culture (17 becomes "17"), and a null or empty
        /// channel text becomes "".
        /// </summary>
        private Dictionary<string, DropDownCollection> GetDictionariesDownCollections()
        {
            if (m_DictionariesDownCollections == null)
            {
                m_DictionariesDownCollections = new Dictionary<string, DropDownCollection>();
                var dicDropDown = new DropDownCollection {Name = "ChannelsDictionary"};
                foreach (Channel item in DictionaryChannels.Values.OfType<Channel>().Where(x => x.SourceID != -1))
                {
                    if (Name == "MCCB" && !item.LimitMonitoring) continue;
                    var dropItem = new DropDownListItem()
                    {
                        Text = string.IsNullOrEmpty(item.Text) ? "" : item.Text,
                        ValueMember = item.SourceID.ToString(CultureInfo.InvariantCulture),
                        SupportedFirmware = item.SupportedFirmware,
                        Internal = item.Internal,
                        Name = item.Name
                    };
                    dicDropDown.Items.Add(dropItem);
                }
                m_DictionariesDownCollections.Add(dicDropDown.Name, dicDropDown);
            }
            return m_DictionariesDownCollections;
        }

        /// <summary>
        /// Walks the appendixes backwards and inserts each at position 0, so the list ends up in
        /// Appendixes order; for example ["Text","Description"] gives [Name_Text,
        /// Name_Description]. When remove is true, each key is deleted right after its values are
        /// read.
        /// </summary>
        private List<Dictionary<Language, string>> GetItemResources(ParameterSetItem parameterSetItem, bool remove)
        {
            var resources = new List<Dictionary<Language, string>>();
            object[] attributes = parameterSetItem.GetType().GetCustomAttributes(true);
            foreach (object attribute in attributes)
            {
                var localizedAttribute = attribute as LocalizedAttribute;
                if (localizedAttribute != null)
                {
                    for (int index = localizedAttribute.Appendixes.Length - 1; index >= 0; index--)
                    {
                        string appendix = localizedAttribute.Appendixes[index];
                        string key = parameterSetItem.Name + "_" + appendix;
                        resources.Insert(0, GetTextCollection(key));
                        if (remove)
                        {
                            RemoveResource(key);
                        }
                    }
                }
            }
            return resources;
        }

        /// <summary>
        /// Key is the item name plus suffix, or the suffix alone for a null item. The active pack
        /// is tried first with macro expansion, then the resource manager named after the set,
        /// where a null string becomes empty and a missing manifest is ignored. Otherwise the
        /// result is the bracketed key, for example "[Speed_Text]".
        /// </summary>
        private string GetResourceText(ParameterSetItem item, string suffix)
        {
            string key = (item != null ? item.Name : string.Empty) + suffix;
            if (LanguagePackActive != null && LanguagePackActive.ContainsKey(key))
                return Macro.Expand(LanguagePackActive[key]);
            var resourceManager = Languages.GetResourceManager(Name);
            if (resourceManager != null)
                try
                {
                    var result = resourceManager.GetString(key) ?? string.Empty;
                    return Macro.Expand(result);
                }
                catch (MissingManifestResourceException)
                {
                }
            return "[" + key + "]";
        }

    }
}
