/*
 * A device property whose register words are laid out as byte ranges of compound elements. Its
 * pre-selector address and ID come from its own selector values. NewItem builds an instance with a
 * GUID name and, when a factory parameter set exists, registers empty text and description
 * resources. CompareTo checks two register images for equality, but only inside each element's
 * byte range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Properties
{
    [Serializable]
    public class CompoundProperty : DeviceProperty, IRegisterAddress
    {
        private const int COMPPROP_IMAGE_INDEX = 40;

        [XmlAttribute]
        [Category("Device Interface")]
        public virtual UInt16 SelectorAddress { get; set; }

        /// <summary>
        /// Returns the property's own SelectorAddress, so a compound property acts as its own
        /// pre-selector.
        /// </summary>
        [XmlIgnore]
        public override UInt16 PreSelectorAddress
        {
            get { return SelectorAddress; }
        }

        /// <summary>
        /// Mirrors SelectorId in the same way PreSelectorAddress mirrors SelectorAddress.
        /// </summary>
        [XmlIgnore]
        public override UInt16 PreSelectorId
        {
            get { return SelectorId; }
        }

        public CompoundProperty()
            : this(COMPPROP_IMAGE_INDEX)
        { }

        protected CompoundProperty(Int32 imageIndex)
            : base(imageIndex)
        {
            // Do nothing
        }

        /// <summary>
        /// ID and m_Name share the same new GUID. The "_Text" and "_Description" resources are
        /// added only when ParameterSet.GetFactory returns an instance.
        /// </summary>
        public static CompoundProperty NewItem()
        {
            var item = new CompoundProperty { ID = Guid.NewGuid() };
            item.m_Name = item.ID.ToString();
            item.Visible = true;
            if ((item.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                item.ParameterSet.AddResource(item.m_Name + "_Text", string.Empty);
                item.ParameterSet.AddResource(item.m_Name + "_Description", string.Empty);
            }
            return item;
        }

        /// <summary>
        /// Returns true when every byte in each element's range [ByteOffset, ByteOffset +
        /// ByteCount) matches. For example, ByteOffset 2 with ByteCount 2 compares indices 2 and 3
        /// only. Bytes outside all ranges are ignored, and an empty element list gives true. Both
        /// arrays must be long enough to cover every range, otherwise indexing throws.
        /// </summary>
        internal static bool CompareTo(UInt16[] toBeCompared, IEnumerable<ICompoundElement> compoundElements, byte[] toCompareWith)
        {
            // The register words are converted into a byte array so they can be indexed with the
            // same byte offsets as toCompareWith.
            byte[] compareTo = TransportValueConverter.TransportValueToCrumbs(toBeCompared);
            foreach (var compoundElement in compoundElements)
            {
                for (int i = compoundElement.ByteOffset; i < compoundElement.ByteOffset + compoundElement.ByteCount; i++)
                {
                    if (compareTo[i] != toCompareWith[i])
                        return false;
                }
            }
            return true;
        }
    }
}
