/*
 * Builds the serial port settings to try on one PC port by taking the cross product of protocol
 * types, formats and baud rates held in the nested AllCommunicationParameters bag. The caller
 * builds that bag and passes it in. EnumerateAllSerialParameters then lazily yields one
 * SerialPortParameters per combination, all sharing the same port data.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    internal class SerialPortParameterCombinator
    {
        private readonly AllCommunicationParameters m_AllCommunicationParameters;

        public PCInterfacePortData PcInterfacePortData => m_AllCommunicationParameters.PcInterfacePortData;

        public SerialPortParameterCombinator(AllCommunicationParameters allParameters)
        {
            m_AllCommunicationParameters = allParameters;
        }

        /// <summary>
        /// Baud rate varies fastest, then format, then protocol. With 2 protocols, 3 formats and 4
        /// baud rates it yields 24 items, and the first 4 cover every baud rate for the first
        /// protocol and format. An empty set yields nothing, and the inner sequences are
        /// re-enumerated for each outer item.
        /// </summary>
        public IEnumerable<SerialPortParameters> EnumerateAllSerialParameters()
        {
            foreach (var serialProtocolType in m_AllCommunicationParameters.SerialProtocolTypes)
            {
                foreach (var formatString in m_AllCommunicationParameters.Formats)
                {
                    foreach (var baudRate in m_AllCommunicationParameters.BaudRates)
                    {
                        yield return new SerialPortParameters(m_AllCommunicationParameters.PcInterfacePortData, baudRate,
                            formatString, serialProtocolType);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the candidate sets exactly as given, by reference, so deferred sequences are
        /// evaluated each time the combinator enumerates them.
        /// </summary>
        internal class AllCommunicationParameters
        {
            public PCInterfacePortData PcInterfacePortData { get; private set; }
            public IEnumerable<BaudRate> BaudRates { get; private set; }
            public IEnumerable<Format> Formats { get; private set; }
            public IEnumerable<SerialProtocolType> SerialProtocolTypes { get; private set; }

            public AllCommunicationParameters(PCInterfacePortData pcInterfacePortData,
                IEnumerable<BaudRate> baudRates, IEnumerable<Format> formats, IEnumerable<SerialProtocolType> serialProtocolType)
            {
                PcInterfacePortData = pcInterfacePortData;
                BaudRates = baudRates;
                Formats = formats;
                SerialProtocolTypes = serialProtocolType;
            }
        }
    }
}
