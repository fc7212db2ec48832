/*
 * Mutable result holder that bundles the raw response bytes, a CommunicationError and the parsed
 * ModbusFrame; each property is a plain get/set over its backing field and stays null until
 * assigned.
 */
using Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.CommunicationStream
{
    public class CommunicationResponse
    {
        private List<byte> m_Data;
        public List<byte> Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        private CommunicationError m_Error;
        public CommunicationError Error
        {
            get { return m_Error; }
            set { m_Error = value; }
        }

        private ModbusFrame m_Frame;
        public ModbusFrame Frame
        {
            get { return m_Frame; }
            set { m_Frame = value; }
        }
    }
}
