/*
 * Reads compound values from the connected device through the device action and caches the raw
 * transport words per compound, so a compound is fetched once per reader however many of its
 * elements are requested. Callers pick how a crumb is rendered: as text through its shadow, as a
 * 16-bit word cut from the raw words, or as a bit value decoded by the compound. Bootloader mode
 * must be set before a compound's first read, because it only changes how uncached data is
 * fetched.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using Business.Properties;
    using Business.Properties.TypeConverters;
    using Protocols;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class CrumbReader : ICrumbReader
    {
        readonly DeviceAction m_DeviceAction;
        /// <summary>
        /// Keyed only by compound, not by bootloader mode, so a value cached in one mode is reused
        /// after the mode changes.
        /// </summary>
        readonly Dictionary<ICompound, ushort[]> m_OnlineValues = new Dictionary<ICompound, ushort[]>();
        bool m_BootloaderMode;

        public CrumbReader(DeviceAction deviceAction)
        {
            m_DeviceAction = deviceAction;
        }

        public void SetBootloaderMode(bool isBootloaderMode)
        {
            m_BootloaderMode = isBootloaderMode;
        }

        public string GetCrumbAsText(ICompoundElement crumb)
        {
            var dataRead = GetCrumbData( crumb );

            if ( dataRead == null )
            {
                return "";
            }
            else
            {
                var shadow = crumb.GetShadow<ICompoundElement>();
                shadow.Content = shadow.GetBytes( dataRead );
                // Passing an empty array to TrimEnd removes trailing white space.
                return shadow.Value.ToString().TrimEnd( new char[] { } );
            }
        }

        public ushort GetCrumbAsUshort(ICompoundElement crumb)
        {
            var dataRead = GetCrumbData( crumb );

            if ( dataRead == null )
            {
                return 0;
            }
            else
            {
                // Byte offset and count are halved into word positions; for ByteOffset 4 and
                // ByteCount 2 this skips two words and takes one.
                return TransportValueConverter.TransportValueToUInt16( dataRead.Skip( crumb.ByteOffset / 2 ).Take( crumb.ByteCount / 2 ).ToArray() );
            }
        }

        public ushort GetBitCrumbAsUshort(ICompoundElement crumb)
        {
            var dataRead = GetCrumbData( crumb );

            if ( dataRead == null )
            {
                return 0;
            }
            else
            {
                // This writes the raw words into the compound itself, so the compound keeps them
                // after the call.
                crumb.Compound.TransportValue = dataRead;

                return crumb.Value.ToUShort();
            }
        }

        /// <summary>
        /// Returns the cached words or fetches them; a failed receive returns null and caches
        /// nothing, so the next call asks the device again.
        /// </summary>
        ushort[] GetCrumbData(ICompoundElement crumb)
        {
            ushort[] data;

            if (!m_OnlineValues.TryGetValue(crumb.Compound, out data))
            {
                bool dataReceived = false;

                if ( m_BootloaderMode )
                {
                    m_DeviceAction.RunActionWithTemporaryAddress( 255, () =>
                    {
                        dataReceived = m_DeviceAction.ReceiveFromDevice( crumb.Compound, out data );
                    } );
                }
                else
                {
                    dataReceived = m_DeviceAction.ReceiveFromDevice( crumb.Compound, out data );
                }

                if ( !dataReceived ) return null;

                m_OnlineValues.Add(crumb.Compound, data);
            }

            return data;
        }
    }
}
