/*
 * Encrypts text through a native routine, choosing the 32-bit or 64-bit wrapper DLL. Encrypt
 * writes the text as UTF-8 into a fixed 256-byte buffer and copies it, plus a zeroed 256-byte
 * local-id buffer, into unmanaged memory. It then passes pointers to these, an output block and a
 * size slot to the native call. A non-zero result becomes a Win32Exception. Otherwise the reported
 * number of output bytes is copied back, and every unmanaged block is freed in finally.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace CommunicationSettings.Security
{
    static class TextCryptor
    {
        /// <summary>
        /// Both imports use the same entry point and signature and differ only in DLL. The ref
        /// IntPtr parameters pass the address of each pointer variable.
        /// </summary>
        [DllImport(@"TextHelperWrapper.dll", EntryPoint = "cryptPlainToLcc_wrapped")]
        private static extern int CryptPlainToLcc(
            [In] ref IntPtr inBuffer,
            Int32 inBufferSize,
            [In] ref IntPtr localId,
            Int32 localIdSize,
            [In] ref IntPtr outBuffer,
            [In, Out]IntPtr outSize);

        [DllImport(@"TextHelperWrapper64.dll", EntryPoint = "cryptPlainToLcc_wrapped")]
        private static extern int CryptPlainToLcc64(
            [In] ref IntPtr inBuffer,
            Int32 inBufferSize,
            [In] ref IntPtr localId,
            Int32 localIdSize,
            [In] ref IntPtr outBuffer,
            [In, Out]IntPtr outSize);

        internal static byte[] Encrypt(string text)
        {
            // The UTF-8 bytes must fit in 256; otherwise GetBytes throws ArgumentException before
            // any unmanaged memory is allocated.
            var inBuffer = new byte[0x100];
            var localIdBuffer = new byte[0x100];
            // inSize is the encoded byte count; for example "abc" gives 3 and "é" gives 2.
            var inSize = Encoding.UTF8.GetBytes(text, 0, text.Length, inBuffer, 0);
            var inBufferPtr = Marshal.AllocHGlobal(0x100);
            var localIdPtr = Marshal.AllocHGlobal(0x100);
            var outputPtr = Marshal.AllocHGlobal(0x100);
            var outSizePtr = Marshal.AllocHGlobal(sizeof(int));

            try
            {
                // All 256 bytes are copied, so the bytes after inSize are zeros.
                Marshal.Copy(inBuffer, 0, inBufferPtr, 0x100);
                Marshal.Copy(localIdBuffer, 0, localIdPtr, 0x100);

                int result = Is64BitSystem() ?
                    CryptPlainToLcc64(ref inBufferPtr, inSize, ref localIdPtr, 0, ref outputPtr, outSizePtr) :
                    CryptPlainToLcc(ref inBufferPtr, inSize, ref localIdPtr, 0, ref outputPtr, outSizePtr);

                if (result != 0)
                {
                    throw new Win32Exception(result);
                }

                // The native call writes the byte count into the size slot; that many bytes are
                // then read from whatever outputPtr holds after the call.
                int outSize = Marshal.ReadInt32(outSizePtr, 0);
                return Enumerable.Range(0, outSize)
                            .Select(i => Marshal.ReadByte(outputPtr, i))
                            .ToArray();
            }
            finally
            {
                Marshal.FreeHGlobal(inBufferPtr);
                Marshal.FreeHGlobal(localIdPtr);
                Marshal.FreeHGlobal(outputPtr);
                Marshal.FreeHGlobal(outSizePtr);
            }
        }

        private static bool Is64BitSystem()
        {
            // Any value other than exactly "AMD64", including an unset variable, selects the
            // 32-bit DLL.
            return Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64";
        }
    }
}
