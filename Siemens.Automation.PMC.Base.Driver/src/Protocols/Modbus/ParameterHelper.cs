using System.IO.Ports;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus
{
    /// <summary>
    /// Register codes of the serial communication parameters: baud rates 1200..38400 are 0..5;
    /// parity none (8N2) is 0, odd 1, even 2. Unknown values give 255.
    /// </summary>
    public static class ParameterHelper
    {
        public static byte BaudrateToRegParam(int baudRate)
        {
            switch (baudRate)
            {
                case 1200: return 0;
                case 2400: return 1;
                case 4800: return 2;
                case 9600: return 3;
                case 19200: return 4;
                case 38400: return 5;
                default: return 255;
            }
        }

        public static byte ParityToByte(Parity parity)
        {
            switch (parity)
            {
                case Parity.None: return 0;
                case Parity.Odd: return 1;
                case Parity.Even: return 2;
                default: return 255;
            }
        }
    }
}
