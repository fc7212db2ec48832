// Stands in for Windows.Storage.Streams (WinRT): byte buffers and their reader and writer.
using System;
using System.Collections.Generic;

namespace Windows.Storage.Streams
{
    public enum ByteOrder
    {
        LittleEndian,
        BigEndian
    }

    public interface IBuffer
    {
        uint Length { get; }
    }

    internal class Buffer : IBuffer
    {
        public Buffer(byte[] bytes)
        {
            Bytes = bytes;
        }

        public byte[] Bytes { get; }

        public uint Length => (uint)Bytes.Length;
    }

    public class DataReader
    {
        private readonly byte[] m_Bytes;
        private int m_Position;

        private DataReader(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public uint UnconsumedBufferLength => (uint)(m_Bytes.Length - m_Position);

        public static DataReader FromBuffer(IBuffer buffer)
        {
            return new DataReader(((Buffer)buffer).Bytes);
        }

        public void ReadBytes(byte[] value)
        {
            if (value.Length > UnconsumedBufferLength)
            {
                throw new ArgumentOutOfRangeException(nameof(value));
            }
            Array.Copy(m_Bytes, m_Position, value, 0, value.Length);
            m_Position += value.Length;
        }
    }

    public class DataWriter
    {
        private readonly List<byte> m_Bytes = new List<byte>();

        public ByteOrder ByteOrder { get; set; }

        public void WriteBytes(byte[] value)
        {
            m_Bytes.AddRange(value);
        }

        public IBuffer DetachBuffer()
        {
            var buffer = new Buffer(m_Bytes.ToArray());
            m_Bytes.Clear();
            return buffer;
        }
    }
}
