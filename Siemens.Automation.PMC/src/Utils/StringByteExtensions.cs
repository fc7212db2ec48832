using System.Text;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// Text to the bytes written into test log records (ASCII, like the rest of the test log).
    /// </summary>
    public static class StringByteExtensions
    {
        public static byte[] ToByteArray(this string value)
        {
            return Encoding.ASCII.GetBytes(value ?? string.Empty);
        }
    }
}
