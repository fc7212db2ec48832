/*
 * Shared base for the response builders, which work in two directions. Build fills in what the
 * caller did not set: it computes the CRC over BuildBytesForCrc, forms the raw frame as those
 * bytes plus the CRC, and then calls the subclass's BuildFrame. TryBuildFromRawBytes goes the
 * other way: it reads the slave address and function code, lets the subclass read its fields
 * through a shared index, takes the next two bytes as the CRC and builds the frame. The flags
 * raised by the Crc and RawBytes setters decide which values Build still computes.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Protocols.Modbus.Util;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames.ModbusFrameBuilders
{
    public abstract class ModbusFrameBuilder
    {
        #region Members

        private byte[] _crc = new byte[0];
        private List<byte> _rawBytes = new List<byte>();
        protected bool areRawBytesSet;
        protected bool isCrcSet;

        #endregion

        #region Properties

        public byte SlaveAddress { get; set; }
        public byte FunctionCode { get; set; }

        public byte[] Crc
        {
            get
            {
                return _crc;
            }
            set
            {
                _crc = value;
                isCrcSet = true;
            }
        }

        public List<byte> RawBytes
        {
            get
            {
                return _rawBytes;
            }
            set
            {
                _rawBytes = value;
                areRawBytesSet = true;
            }
        }
        #endregion

        #region Protected/internal methods

        /// <summary>
        /// The CRC is filled first because FillRawBytes appends Crc; with the order reversed, the
        /// still-empty initial array would be appended.
        /// </summary>
        public ModbusFrame Build()
        {
            if (!isCrcSet)
            {
                FillCrc();
            }

            if (!areRawBytesSet)
            {
                FillRawBytes();
            }

            return BuildFrame();
        }

        protected abstract ModbusFrame BuildFrame();

        /// <summary>
        /// Lists shorter than five bytes fail at once. The list is kept by reference as RawBytes,
        /// and any bytes after the CRC are not read.
        /// </summary>
        public bool TryBuildFromRawBytes(List<byte> bytes, out ModbusFrame frame)
        {
            if (bytes.Count < ModbusFrame.MINIMUM_SIZE)
            {
                frame = null;
                return false;
            }
            int index = 0;
            RawBytes = bytes;
            SlaveAddress = RawBytes[index++];
            FunctionCode = RawBytes[index++];
            if (!FillConcreteFrameValuesFromRawBytes(ref index) || RawBytes.Count < index + 2)
            {
                frame = null;
                return false;
            }

            Crc = new byte[2] {RawBytes[index], RawBytes[index + 1]};
            index += 2;

            frame = BuildFrame();

            return true;
        }

        private void FillCrc()
        {
            List<byte> bytesForCrc = BuildBytesForCrc();
            Crc = CRC16.CalculateCrc(bytesForCrc.ToArray(), 0, Convert.ToUInt16(bytesForCrc.Count));
        }

        private void FillRawBytes()
        {
            List<byte> bytesForCrc = BuildBytesForCrc();
            bytesForCrc.AddRange(Crc);
            RawBytes = bytesForCrc;
        }

        protected abstract bool FillConcreteFrameValuesFromRawBytes(ref int index);

        protected abstract List<byte> BuildBytesForCrc();

        #endregion
    }
}
