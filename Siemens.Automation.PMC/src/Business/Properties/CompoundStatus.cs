/*
 * Describes a device property in compound format that is read through a selector address and
 * carries a measurement type, a format type and a sample interval, all persisted as XML
 * attributes. NewItem creates an instance with a GUID name plus empty text and description
 * resources. CompareTo checks whether a raw transport value agrees with a reference byte array on
 * every bit covered by a set of compound elements.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Properties
{
    [Serializable]
    public class CompoundStatus : DeviceProperty, IRegisterAddress
    {
        private MeasurementType m_MeasurementType;
        private TimeSpan m_SampleRate;

        private const int COMPPROP_IMAGE_INDEX = 40;

        [XmlAttribute]
        [Category("Device Interface")]
        public virtual ushort SelectorAddress { get; set; }

        [XmlAttribute]
        [Category("Device Interface")]
        public virtual MeasurementFormatType FormatType { get; set; }

        public DisplayFormatType DisplayFormat
        {
            get { return DisplayFormatType.None; }
        }

        [XmlAttribute]
        [Category("Channel Specific")]
        public virtual MeasurementType MeasurementType
        {
            get { return m_MeasurementType; }
            set { m_MeasurementType = value; }
        }

        /// <summary>
        /// Saved as the TimeSpan's string form. A value TryParse cannot read sets the sample rate
        /// to TimeSpan.Zero instead of throwing.
        /// </summary>
        [XmlAttribute]
        [Browsable(false)]
        public virtual string TimeInterval
        {
            get { return m_SampleRate.ToString(); }
            set { TimeSpan.TryParse(value, out m_SampleRate); }
        }

        /// <summary>
        /// Both pre-selector overrides simply forward the selector address and id.
        /// </summary>
        [XmlIgnore]
        public override ushort PreSelectorAddress
        {
            get { return SelectorAddress; }
        }

        [XmlIgnore]
        public override ushort PreSelectorId
        {
            get { return SelectorId; }
        }

        public CompoundStatus()
            : this(COMPPROP_IMAGE_INDEX)
        {
        }

        protected CompoundStatus(int imageIndex)
            : base(imageIndex)
        {
            // Every instance, including those built through the protected constructor, starts in
            // compound format.
            Format = PropertyFormat.Compound;
        }

        public static new CompoundStatus NewItem()
        {
            var retVal = new CompoundStatus {ID = Guid.NewGuid()};
            retVal.m_Name = retVal.ID.ToString();
            retVal.Visible = true;

            if ((retVal.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                retVal.ParameterSet.AddResource(retVal.m_Name + "_Text", "");
                retVal.ParameterSet.AddResource(retVal.m_Name + "_Description", "");
            }

            return retVal;
        }
        
        /// <summary>
        /// Converts the transport value to bytes and checks each element's bits from BitOffset to
        /// BitOffset+BitCount-1, masking the same bit in both arrays. Example: BitOffset 10 and
        /// BitCount 3 check bits 2, 3 and 4 of byte 1. It returns false at the first differing bit,
        /// and true when all bits match or no elements are given. Both arrays must reach the
        /// highest bit index checked.
        /// </summary>
        internal static bool CompareTo(ushort[] toBeCompared, IEnumerable<ICompoundElement> bitCrumbs, byte[] toCompareWith)
        {
            var actualCompoundStatusBytes = TransportValueConverter.TransportValueToCrumbs(toBeCompared);

            foreach (var compoundElement in bitCrumbs)
            {
                for (var i = compoundElement.BitOffset; i < compoundElement.BitOffset + compoundElement.BitCount; i++)
                {
                    // Bit i lies in byte i/8 at position i%8, counting from the lowest bit.
                    var actualBitOfCompStatus = (byte) ((1 << (i%8)) & actualCompoundStatusBytes[i/8]);
                    var toCompareWithBit = (byte) ((1 << (i%8)) & toCompareWith[i/8]);

                    if (actualBitOfCompStatus != toCompareWithBit)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
