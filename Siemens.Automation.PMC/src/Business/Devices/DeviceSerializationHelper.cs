using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class DeviceSerializationHelper
    {
        /// <summary>
        ///     Writes the device's properties as "Property" elements, each with an "n"
        ///     attribute holding the property name and the value as CDATA, into a
        ///     "Properties" element below the given root element.
        /// </summary>
        public static void ToXml(Device device, XElement rootElement)
        {
            // Properties are written in enumeration order; internal, compound, property-byte and
            // tag-filtered ones are left out.
            rootElement.Add(new XElement("Properties",
                from IProperty property in EnumerateOverProperties(device)
                select new XElement("Property",
                    new XAttribute("n", property.Name),
                    new XCData(property.Value.ToSaveString())
                    )
            ));
        }

        /// <summary>
        ///     Fills the device's property values from the child elements of the given
        ///     element, each having an "n" attribute with the name of the property.
        /// </summary>
        public static void FillParametersFromXml(XElement rootElement, Device device)
        {
            foreach (XElement propertyElement in rootElement.Elements())
            {
                // A missing "n" attribute throws NullReferenceException; a name with no matching
                // property is skipped, so older files still load.
                IProperty property = device.ParameterSetProperties.Get<IProperty>(propertyElement.Attribute("n").Value);
                if (property == null)
                {
                    continue;
                }

                // The value text is parsed with the property's own scale, so it must be in the
                // format ToSaveString wrote.
                property.Value.Init(propertyElement.Value, property.GetScale());
            }
        }

        
        /// <summary>
        /// this function is called before the serialization and stores all 
        /// values inside a parameter collection
        /// </summary>
        /// <param name="device"></param>
        public static ParameterCollection PrepareXmlSerialization(Device device)
        {
            var serParameters = new ParameterCollection();

            //Access the parameters and serialize them inside the paramterCollection
            foreach (IProperty property in EnumerateOverProperties(device))
            {
                // Stores the name, the saved value and the property byte, so AfterDeserialization
                // can restore all three.
                serParameters.Add(new Parameter(property.Name, property.Value.ToSaveString(), property.PropertyByte));
            }

            return serParameters;
        }

        public static void AfterDeserialization(ParameterCollection parameterCollection, Device device)
        {
            // A null collection or device makes this a no-op.
            if (parameterCollection != null && device != null)
            {
                var items = from x in parameterCollection
                            let property = device.ParameterSetProperties.Get<IProperty>(x.K)
                            select new { Parameter = x, Property = property };

                // Parameters whose names no longer match a property are skipped, so older files
                // still load.
                items = items.Where(x => x.Property != null);

                // ToDictionary throws ArgumentException if the collection holds the same name
                // twice.
                var dictionary = items.ToDictionary(x => x.Parameter.K);
               
                foreach (var item in dictionary.Values)
                {
                    // The value is restored from C and the property byte from V, mirroring how
                    // Parameter was built in PrepareXmlSerialization.
                    item.Property.Value.Init(item.Parameter.C, item.Property.GetScale());
                    item.Property.PropertyByte = item.Parameter.V;
                }
            }
        }

        /// <summary>
        /// The filter shared by writing and saving, so both always cover the same set of
        /// properties.
        /// </summary>
        private static IEnumerable<IProperty> EnumerateOverProperties(Device device, bool tagFilterParameters = true)
        {
            foreach (IParameterSetItem parameterItem in device.ParameterSetProperties.GetAll())
            {
                // Property bytes and compounds are skipped even when they also implement
                // IProperty.
                if (parameterItem is IPropertyByte || parameterItem is ICompound)
                {
                    continue;
                }

                IProperty property = parameterItem as IProperty;
                if (property == null || property.Internal)
                {
                    continue;
                }

                // By default, properties excluded by the device's supported tags are skipped too.
                if (tagFilterParameters && property.FilteredBySupportedTags())
                {
                    continue;
                }

                yield return property;
            }
        }
    }
}
