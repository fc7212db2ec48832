using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using System.Reflection;
using System.Xml;
namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// The class declares the connections defined in ParameterDependencies.xml as objects
    /// </summary>
    internal class ParameterDependencies
    {
        /// <summary>
        /// Loads the specified file and creates a new instance of <see cref="ParameterDependencies"/>.
        /// </summary>
        /// <param name="fileName">Name of the file containing the XML representation of <see cref="ParameterDependencies"/>.</param>
        /// <param name="parameterSet">The parameter set.</param>
        /// <returns></returns>
        internal static ParameterDependencies Load(string fileName, ParameterSet parameterSet)
        {
            // The file name goes straight to XDocument.Load, so a relative name resolves against
            // the process working directory, unlike Include files, which resolve against the
            // assembly folder.
            return Load(XDocument.Load(fileName), parameterSet);
        }
        /// <summary>
        /// Loads the specified XML and creates a new instance of <see cref="ParameterDependencies"/>.
        /// </summary>
        /// <param name="xml">The XML representation of <see cref="ParameterDependencies"/>.</param>
        /// <param name="parameterSet">The parameter set.</param>
        /// <returns></returns>
        internal static ParameterDependencies Load(XDocument xml, ParameterSet parameterSet)
        {
            ParameterDependencies result = new ParameterDependencies();
            // Item constructors register their references with this instance while loading, so the
            // reference lists are filled before Load returns.
            result.LoadFromXDocument(xml, parameterSet);
            return result;
        }

        /// <summary>
        /// Adds a reference to a <see cref="ISimplyEvaluatableParameterDependencyItem"/>
        /// </summary>
        /// <param name="namePattern">The attribute &quot;name&quot; as 'regular expression'.</param>
        /// <param name="item">The item.</param>
        internal void AddSimpleEvaluatableReference(string namePattern, ISimplyEvaluatableParameterDependencyItem item)
        {
            // The pattern is compared by plain string equality in Adjust and EvaluateSetValue, not
            // as a regular expression, so only an exact property name triggers the item.
            m_SetValueReferences.Add(Tuple.Create(namePattern, item));
        }

        /// <summary>
        /// Adds a reference to a <see cref="IWithOldValueEvaluatableParameterDependencyItem"/>
        /// </summary>
        /// <param name="namePattern">The attribute &quot;name&quot; as 'regular expression'.</param>
        /// <param name="item">The item.</param>
        internal void AddWithOldValueEvaluatableReference(string namePattern, IWithOldValueEvaluatableParameterDependencyItem item)
        {
            m_SetWithOldValueReferences.Add(Tuple.Create(namePattern, item));
        }


        /// <summary>
        /// This adjust all parameters which are depending on the handle defined in ParameterDependencies.xml to the current state
        /// </summary>
        /// <param name="device">The device.</param>
        internal void AdjustHandle(Device device)
        {
            AdjustHandle(new DeviceParameterDependenciesFacade(device));
        }
        /// <summary>
        /// This adjust all parameters which are depending on the handle defined in ParameterDependencies.xml to the current state
        /// </summary>
        /// <param name="device">The device.</param>
        internal void AdjustHandle(IDeviceParameterDependenciesFacade device)
        {
            // The list collects names reported as changed, but handle adjustment does not follow
            // them up in further rounds.
            var changedProperties = new List<string>();
            foreach (var handleItem in m_HandleItems)
            {
                handleItem.Evaluate(device, changedProperties);
            }
        }

        /// <summary>
        /// This adjust all parameters which are depending on the given 'Property' defined in ParameterDependencies.xml to the current state
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="property">The property.</param>
        internal void Adjust(Device device, IParameterSetItem property)
        {
            Adjust(new DeviceParameterDependenciesFacade(device), property);
        }
        /// <summary>
        /// This adjust all parameters which are depending on the given 'Property' defined in ParameterDependencies.xml to the current state
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="property">The property.</param>
        internal void Adjust(IDeviceParameterDependenciesFacade device, IParameterSetItem property)
        {
            // A null property is ignored, so there is nothing to re-check.
            if (property == null)
            {
                return;
            }
            var changedProperties = new List<string>();
            // All simple references run before any with-old-value reference, and the old value
            // passed is empty because no previous value is known here.
            m_SetValueReferences.Where(x => x.Item1 == property.Name)
                .ForEach(x => x.Item2.Evaluate(device, changedProperties));

            m_SetWithOldValueReferences.Where(x => x.Item1 == property.Name)
                .ForEach(x => x.Item2.Evaluate(device, changedProperties, string.Empty));
        }
        /// <summary>
        /// If the value of a 'handle' changed this method should be called
        /// </summary>
        /// <param name="handle">The handle.</param>
        /// <param name="propertyName">Name of the property.</param>
        internal void OnSetHandleValue(IProjectItemHandle handle, string propertyName)
        {
            OnSetHandleValue(new DeviceParameterDependenciesFacade(handle.GetBody<Device>()), propertyName);
        }
        /// <summary>
        /// If the value of a 'handle' changed this method should be called
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="propertyName">Name of the property.</param>
        internal void OnSetHandleValue(IDeviceParameterDependenciesFacade device, string propertyName)
        {
            var changedProperties = new List<string>();
            // Handle references are registered under "Handle." plus the handle name, so the
            // property name is prefixed the same way before matching.
            foreach (var item in m_SetValueReferences.Where(x => x.Item1 == string.Format("Handle.{0}", propertyName)))
            {
                item.Item2.Evaluate(device, changedProperties);
            }
        }

        /// <summary>
        /// Sets the value of the property and evaluates the dependencies.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="property">The property.</param>
        /// <param name="value">The new value.</param>
        /// <returns><c>True</c> if new and old value are different, otherwise <c>false</c>.</returns>
        internal bool SetValue(Device device, IProperty property, object value)
        {
            return SetValue(new DeviceParameterDependenciesFacade(device), property, value);
        }
        /// <summary>
        /// Sets the value of the property and evaluates the dependencies.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="property">The property.</param>
        /// <param name="value">The new value.</param>
        /// <returns><c>True</c> if new and old value are different, otherwise <c>false</c>.</returns>
        internal bool SetValue(IDeviceParameterDependenciesFacade device, IProperty property, object value)
        {
            // The old value is captured as text before the set, because change detection compares
            // string forms.
            var valueOld = property.Value.ToString();
            property.Value.SetValue(value, property.GetScale());

            return EvaluateSetValue(device, property, valueOld);
        }

        private bool EvaluateSetValue(IDeviceParameterDependenciesFacade device, IProperty property, string valueOld)
        {
            // Values are compared by their string form, so a change that formats the same, for
            // example a difference hidden by rounding, counts as no change and triggers nothing.
            var isValueChange = valueOld != property.Value.ToString();
            if (isValueChange)
            {
                // The call level is static and shared by all instances; it only numbers nested
                // calls in the log output.
                callLevel++;
                s_Logger.DebugFormat("EvaluateSetValueCallLevel: {3} Start EvaluateSetValue with property:{0}(current value:{1}, old value: {2})", property.Name, property.Value, valueOld, callLevel);
                // The first round starts from the changed property alone; each later round works
                // on the names the previous round reported as changed.
                var properties = new[] { property.Name };
                do
                {
                    var changedProperties = new List<string>();
                    foreach (var item in properties)
                    {
                        s_Logger.Debug("{");
                        var propertyNameTmp = item;
                        s_Logger.DebugFormat("Evaluation of {0} related dependencies is starting now:", propertyNameTmp);
                        s_Logger.DebugFormat("{0}. Evaluating dependencies affecting other elements:", callLevel);
                        // Items that depend on this name but belong to other properties run first;
                        // items on the property itself run after them, so they see the other
                        // items' results.
                        foreach (var sv in m_SetValueReferences.Where(x => x.Item1 == propertyNameTmp && x.Item2.Name != propertyNameTmp))
                        {
                            s_Logger.DebugFormat("Evaluating item: {0}", sv.Item2.Name);
                            sv.Item2.Evaluate(device, changedProperties);
                        }
                        foreach (var sv in m_SetWithOldValueReferences.Where(x => x.Item1 == propertyNameTmp && x.Item2.Name != propertyNameTmp))
                        {
                            // Every round passes the old value of the original property, even for
                            // properties that changed in later rounds.
                            sv.Item2.Evaluate(device, changedProperties, valueOld);
                        }
                        s_Logger.DebugFormat("{0}. Evaluating dependencies affecting this property elements:", callLevel);
                        foreach (var sv in m_SetValueReferences.Where(x => x.Item1 == propertyNameTmp && x.Item2.Name == propertyNameTmp))
                        {
                            sv.Item2.Evaluate(device, changedProperties);
                        }
                        foreach (var svwv in m_SetWithOldValueReferences.Where(x => x.Item1 == propertyNameTmp && x.Item2.Name == propertyNameTmp))
                        {
                            svwv.Item2.Evaluate(device, changedProperties, valueOld);
                        }
                        s_Logger.Debug("}");
                    }
                    // Distinct stops a name reported by several items from being evaluated twice
                    // in one round. The loop only ends once a round reports no changes, so rules
                    // that keep changing each other never terminate.
                    properties = changedProperties.Distinct().ToArray();
                    s_Logger.DebugFormat("Properties which have been changed on evaluation:");
                    s_Logger.DebugFormat("\t{0}\r\n", string.Join("\r\n\t", properties));

                } while (properties.Length != 0);
                // An exception thrown by an item skips this decrement and leaves the level raised.
                callLevel--;
            }
            return isValueChange;
        }

        private void LoadFromXDocument(XDocument xml, ParameterSet parameterSet)
        {
            var handleItems = new List<ParameterDependencyHandleItem>(32);
            var items = new List<IParameterDependencyItem>(32);
            LoadFromXDocument(xml, parameterSet, handleItems, items);
            // Handle items keep file order, including the order that Include elements bring in.
            m_HandleItems = handleItems.ToArray();
            // Items are grouped by name, so several rules for the same property all stay in the
            // dictionary.
            m_Items = items
                .GroupBy(x => x.Name)
                .ToDictionary(x => x.Key, x => x.ToArray());
        }

        private void LoadFromXDocument(XDocument xml, ParameterSet parameterSet, List<ParameterDependencyHandleItem> handleItems, List<IParameterDependencyItem> items)
        {
            // Only children of the root element are read; unknown element names are skipped.
            foreach (var element in xml.Elements().First().Elements())
            {
                var localName = element.Name.LocalName;
                switch (localName)
                {
                    case "Include":
                        // The included file is resolved against the folder of the executing
                        // assembly, not against the including file. A missing "file" attribute
                        // resolves to that folder itself, so the load fails.
                        var xDocument = XDocument.Load(Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), element.GetAttributeValue("file", "")));
                        // Included content is added to the same lists at the point of the Include,
                        // so the order is kept. An include cycle recurses until the stack
                        // overflows.
                        LoadFromXDocument(xDocument, parameterSet, handleItems, items);
                        break;
                    case "HandleItem":
                        handleItems.Add(new ParameterDependencyHandleItem(this, element));
                        break;
                    case "Item":
                        AddingItemsFromXml<SimplyEvaluatableParameterDependencyItem>(parameterSet, items, element);
                        break;
                    case "ItemWithChannelRef":
                        AddingItemsFromXml<ParameterDependencyItemWithChannelRef>(parameterSet, items, element);
                        break;
                }
            }
        }

        private void AddingItemsFromXml<T>(ParameterSet parameterSet, List<IParameterDependencyItem> items, XElement element) where T : IParameterDependencyItem
        {
            // "||" separates alternatives; each alternative is its own pattern, so a property
            // matching two alternatives gets two items.
            var names = element.GetAttributeValue("name", "").Split(new[] { "||" }, StringSplitOptions.None);
            for (int i = 0; i < names.Length; i++)
            {
                var name = names[i];
                // The pattern is anchored, so it has to match the whole property name. Regex
                // metacharacters in the name stay active.
                var pattern = new System.Text.RegularExpressions.Regex("^" + name + "$");

                // One item is created for every property whose key matches, through a constructor
                // that takes (ParameterDependencies, string, string, XElement), with the raw
                // pattern and the concrete name. A pattern matching nothing adds no item.
                items.AddRange(parameterSet.DictionaryProperties.Keys.Where(x => pattern.IsMatch(x)).Select(x =>
                    (IParameterDependencyItem)Activator.CreateInstance(typeof(T), this, name, x, element)
                ));
            }
        }

        private readonly List<Tuple<string, ISimplyEvaluatableParameterDependencyItem>> m_SetValueReferences = new List<Tuple<string, ISimplyEvaluatableParameterDependencyItem>>();

        private readonly List<Tuple<string, IWithOldValueEvaluatableParameterDependencyItem>> m_SetWithOldValueReferences = new List<Tuple<string, IWithOldValueEvaluatableParameterDependencyItem>>();

        private Dictionary<string, IParameterDependencyItem[]> m_Items = new Dictionary<string, IParameterDependencyItem[]>();
        private ParameterDependencyHandleItem[] m_HandleItems = new ParameterDependencyHandleItem[0];

        internal static readonly XNamespace Namespace = "http://www.siemens.com/powerconfig/2015/ParameterDependencies";
        internal static readonly IXmlNamespaceResolver NamespaceR = XML.GetResolver("ns", Namespace);
        private static readonly log4net.ILog s_Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static int callLevel = 0;
    }
}
