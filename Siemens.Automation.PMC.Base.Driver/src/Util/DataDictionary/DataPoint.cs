/*
 * Holds the description of one data point: identifier, data type name, .NET type, register count,
 * address, and string-keyed read and write maps of byte values. Values are set only by the
 * constructor and returned as given, without checks, so null or negative values are kept. The two
 * dictionaries are kept by reference, so changes the caller makes to them show through
 * ReadCommands and WriteCommands.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Driver.Helpers.Converter;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Util;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Base.Driver.Util.DataDictionary
{
    public class DataPoint
    {
        private string identifier;
        private string dataType;
        private Type format;
        private int numRegs;
        private int address;
        private IDictionary<string, byte> readCommands;
        private IDictionary<string, byte> writeCommands;

        public string Identifier { get { return identifier; } }
        public string DataType { get { return dataType; } }
        public Type Format { get { return format; } }
        public int NumRegs { get { return numRegs; } }
        public int Address { get { return address; } }
        public IDictionary<string, byte> ReadCommands { get { return readCommands; } }
        public IDictionary<string, byte> WriteCommands { get { return writeCommands; } }

        public DataPoint(
                         string identifier,
                         string dataType,
                         Type format,
                         int numRegs,
                         int address,
        IDictionary<string, byte> readCommands,
        IDictionary<string, byte> writeCommands
        )
        {
            this.identifier = identifier;
            this.dataType = dataType;
            this.format = format;
            this.numRegs = numRegs;
            this.address = address;
            this.readCommands = readCommands;
            this.writeCommands = writeCommands;
        }
    }
}
