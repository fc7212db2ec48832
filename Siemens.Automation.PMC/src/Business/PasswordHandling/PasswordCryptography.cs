/*
 * Encrypts and decrypts password strings with Windows DPAPI in current-user scope, encoding text
 * as ASCII and ciphertext as Base64 so it can be stored as text. Both directions pass the same
 * entropy array, which Unprotect requires to match the one used by Protect.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.PasswordHandling
{
    public class PasswordCryptography
    {
        private static readonly byte[] m_Entropy = { 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// Decrypts the specified cryptography.
        /// </summary>
        /// <param name="value">The cryptography.</param>
        /// <returns></returns>
        public static string Decrypt(string value)
        {
            // Null or empty maps to an empty string both ways, so an empty password round-trips
            // without calling DPAPI.
            if (value.IsNullOrEmpty())
                return "";

            var cryptography = Convert.FromBase64String(value);
            var decryptedValue = ProtectedData.Unprotect(cryptography, m_Entropy, DataProtectionScope.CurrentUser);
            // Since Encrypt uses ASCII, non-ASCII characters do not survive the round trip.
            return Encoding.ASCII.GetString(decryptedValue);
        }

        /// <summary>
        /// Encrypts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string Encrypt(string value)
        {
            if (value.IsNullOrEmpty())
                return "";

            var encryptedValue = ProtectedData.Protect(Encoding.ASCII.GetBytes(value), m_Entropy, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(encryptedValue);
        }
    }
}
