/*
 * Wraps a sensitive value that is held either as a SecureString or as bytes that are already
 * encrypted. It exposes only a masked length, a fixed mask text and an encrypted byte form.
 * Encrypt returns the stored bytes. If there are none, it decodes the SecureString to plain text,
 * passes it to TextCryptor.Encrypt and caches the result.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;

namespace CommunicationSettings.Security
{
    /// <summary>
    /// Represent string which sensetive for security.
    /// Providing string in masked and encrypted view.
    /// </summary>
    public sealed class SafeString
    {
        /// <summary>
        /// Set directly by the byte-array constructor, or filled on the first Encrypt call; once
        /// non-null it is returned without encrypting again.
        /// </summary>
        private byte[] m_Encrypted;
        /// <summary>
        /// Stays null when the instance is built from bytes, so each constructor sets exactly one
        /// of the two fields.
        /// </summary>
        private readonly SecureString m_SecureValue;

        public SafeString()
            : this(new SecureString())
        {
        }

        public SafeString(SecureString secureString)
        {
            if (secureString == null)
            {
                throw new ArgumentNullException("secureString");
            }

            m_SecureValue = secureString;
        }

        public SafeString(byte[] encypted)
        {
            if (encypted == null)
            {
                throw new ArgumentNullException("encypted");
            }

            m_Encrypted = encypted;
        }

        public int Length
        {
            get
            {
                // Masked length: an empty value gives 0, and any other value gives 5, so a
                // 12-character secret still reports 5.
                if (m_SecureValue != null)
                {
                    return m_SecureValue.Length == 0 ? 0 : 5;
                }

                // Bytes-only instance: a non-empty array reports 5 and an empty array reports 0.
                if (m_Encrypted != null && m_Encrypted.Any())
                {
                    return 5;
                }

                return 0;
            }
        }

        public byte[] Encrypt()
        {
            // The first call encrypts and stores the result, and later calls return that same
            // array instance.
            return m_Encrypted ?? (m_Encrypted = EncryptCore());
        }

        public override string ToString()
        {
            // Shows the fixed five-character mask for any non-empty value, matching Length.
            return Length == 0 ? String.Empty : "12345";
        }

        private byte[] EncryptCore()
        {
            var text = ConvertToString(m_SecureValue);
            return TextCryptor.Encrypt(text);
        }

        private static string ConvertToString(SecureString value)
        {
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.SecureStringToGlobalAllocUnicode(value);
                return Marshal.PtrToStringUni(ptr);
            }
            finally
            {
                // Runs even if the conversion throws, so the unmanaged copy of the secret is
                // zeroed before it is released.
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
        }
    }
}
