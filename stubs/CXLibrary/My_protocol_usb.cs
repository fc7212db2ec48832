// Stands in for CXLibrary.My_protocol_usb (USB-to-RS485 adapter driver). No adapter is attached, so opening fails.
using System.IO;

namespace CXLibrary
{
    public class My_protocol_usb
    {
        public byte[] RX_Buffer { get; } = new byte[256];

        public bool Open_USB()
        {
            throw new IOException("No USB adapter is attached.");
        }

        public void Send_USB(byte count, byte[] buffer)
        {
            throw new IOException("No USB adapter is attached.");
        }

        public int Read_USB()
        {
            throw new IOException("No USB adapter is attached.");
        }

        public void Close_USB()
        {
        }
    }
}
