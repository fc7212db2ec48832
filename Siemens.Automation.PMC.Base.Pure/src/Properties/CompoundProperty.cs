/*
 * Holds a multi-byte property value as a raw byte array whose length is CompoundSize, and converts
 * that array to and from 16-bit transport words. Callers write or read byte slices with SetCrumb
 * and GetCrumb, or the whole value through TransportValue. Whichever of these runs first creates
 * the array. Value carries nothing, and two cached getters derive a command address and a command
 * value from the parameter set and the selector.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Siemens.Automation.PMC.Base.Properties
{
    /// <summary>
    /// This class handles properties that are built of crumbs bigger than 16 bit, for example for the DriveStatus
    /// in TEDOM DCLib.
    /// </summary>
    [DataContract(Name="CompoundProperty")]
    public class CompoundProperty : PropertyGroup
    {
        #region Construction
        public CompoundProperty()
        {
        }
        #endregion Construction

        #region Variables
        private byte[] m_Crumbs;
        private ushort m_CommandAddress;
        private ushort m_CommandValue;
        #endregion Variables

        #region Properties: Public
        [XmlAttribute]
        [DataMember(Name = "CompoundSize")]
        public int CompoundSize { get; set; }

        [XmlIgnore()]
        [Browsable(false)]        
        public override UInt16[] TransportValue
        {
            get
            {
                // Packs two bytes into each word, so a CompoundSize of 6 gives three words and an
                // odd size drops the last byte. Without crumbs, every word is zero.
                ushort[] retValue = new UInt16[CompoundSize/2];
                if (m_Crumbs != null)
                {
                    Union union = new Union();
                    for (int index = 0; index < (CompoundSize / 2); index++)
                    {
                        
                        // The byte at the even index goes into B1 and the byte after it into B0,
                        // e.g. crumbs 0x12,0x34 build the word from B1=0x12 and B0=0x34.
                        union.B0 = m_Crumbs[2 * index + 1];
                        union.B1 = m_Crumbs[2 * index];
                        retValue[index] = union.UShort;
                    }
                }
                return retValue;
            }
            set
            {
                if (m_Crumbs == null)
                {
                    m_Crumbs = new byte[CrumbCount];
                }
                Union union = new Union();

                for (UInt32 index = (UInt32)0; index < value.Length; index++)
                {
                    // Reverses the getter: word i fills byte 2i from B1 and byte 2i+1 from B0.
                    UInt32 j = (uint)index * (uint)2;
                    union.UShort = value[index];
                    m_Crumbs[j + 1] = union.B0;
                    m_Crumbs[j] = union.B1;
                }
            }
        }

        [XmlIgnore()]
        [Browsable(false)]        
        public override byte[] Crumbs
        {
            get
            {
                return m_Crumbs;
            }
        }

        [XmlIgnore()]
        [Browsable(false)]        
        public override object Value
        {
            get
            {
                // The value lives only in the crumbs, so this always returns null and ignores
                // assignments.
                return null;
            }
            set
            {
            }
        }

        [XmlIgnore()]
        [Browsable(false)]        
        public override int CrumbCount
        {
            get
            {
                return CompoundSize;
            }
        }

        [XmlIgnore()]
        [Browsable(false)]
        public UInt16 CommandAddress
        {
            get
            {
                // Zero marks the address as not yet computed, so a data point with Address 1
                // yields 0 and is looked up again on every read.
                if (m_CommandAddress == 0)
                {
                    if (this.ParameterSet.DictionaryDataPoints.ContainsKey(this.ParameterSelector))
                    {
                        DataPoint dataPoint = this.ParameterSet.DictionaryDataPoints[this.ParameterSelector];
                        // Stored one below the data point's address, e.g. Address 100 gives 99. An
                        // unknown selector caches UInt16.MaxValue instead.
                        m_CommandAddress = (UInt16)(dataPoint.Address - 1);
                    }
                    else
                    {
                        m_CommandAddress = UInt16.MaxValue;
                    }
                }

                return m_CommandAddress;
            }
        }

        [XmlIgnore()]
        [Browsable(false)]
        public UInt16 CommandValue
        {
            get
            {
                if (m_CommandValue == 0)
                {
                    // A SelectorValue of "42" caches 42, and text that does not parse caches
                    // UInt16.MaxValue. "0" is parsed again on each read because zero means not yet
                    // computed.
                    bool valid = UInt16.TryParse(SelectorValue, out m_CommandValue);

                    if (!valid)
                    {
                        m_CommandValue = UInt16.MaxValue;
                    }
                }

                return m_CommandValue;
            }
        }
        #endregion Properties

        #region Methods: Public
        public void SetCrumb(int position, byte[] crumb)
        {
            // Make sure that the byteArray for the bitField exists.
            if (m_Crumbs == null)
            {
                m_Crumbs = new byte[CrumbCount];
            }
            // Copy the crumb into the byteAray at the right position. The position is relative counted from the leftmost crumb
            for (int index = 0; index < crumb.Length; index++)
            {
                // Position is a byte offset from the leftmost crumb, e.g. position 2 with a
                // two-byte crumb overwrites bytes 2 and 3.
                m_Crumbs[position + index] = crumb[index];
            }
        }

        public byte[] GetCrumb(int position, int length)
        {
            if (m_Crumbs == null)
            {
                m_Crumbs = new byte[CrumbCount];
            }

            byte[] crumb = new byte[length];

            try
            {
                // Copy the crumb into the byteArray at the right position. The position is relative counted from the leftmost crumb
                for (int index = 0; index < crumb.Length; index++)
                {
                    // If position plus length runs past the array, the index error is caught
                    // below. The bytes copied so far are kept and the rest of the result stays
                    // zero.
                    crumb[index] = m_Crumbs[position + index];
                }
            }
            catch (Exception)
            {
                // Sometimes the Crumbs are not correctly resetted and contain values for CompoundProperties with a
                // different CrumbCount. This is a quick hack and may lead to wrong behavior.
            }

            return crumb;
        }
        #endregion Methods: Public
    }
}
