/*
 * Converts strings to and from Base64 ciphertext with DES or TripleDES, using static key and IV
 * byte arrays shared by both methods. EncryptString encodes the text as UTF-8, passes it through a
 * CryptoStream encryptor and returns Base64. DecryptString reverses each step and releases the
 * transform and provider afterwards. A value decrypts correctly only with the same enum value it
 * was encrypted with, because that choice selects both the algorithm and the key.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

using Siemens.Automation.PMC.Base.Datatypes.Enums;


namespace Siemens.Automation.PMC.Base.Util
{
    /// <summary>
    /// Helper class to allow en/decrypting of strings
    /// </summary>
    public class Encryption
    {
        #region Members
        /// <summary>
        /// Both methods set this as the IV. DES and TripleDES both use a 64-bit block, so it has to
        /// stay 8 bytes long.
        /// </summary>
        private static byte[] initVec = UTF8Encoding.ASCII.GetBytes("init vec");
        /// <summary>
        /// The key for each algorithm, read by both methods; changing either array leaves earlier
        /// ciphertext of that algorithm undecryptable.
        /// </summary>
        private static byte[] encKeyDES = UTF8Encoding.ASCII.GetBytes("<DESKEY>");
        private static byte[] encKeyTripleDES = UTF8Encoding.ASCII.GetBytes("<TRIPLE_DES_KEY>");
        #endregion

        #region (De-)Construction

        public Encryption()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Encrypts a string
        /// </summary>
        /// <param name="valueToEncrypt">String to encrypt</param>
        /// <param name="encrType">Enum: decides whether DES or TripleDES Encryption is used</param>
        /// <returns>encrypted String</returns>
        public static string EncryptString(string valueToEncrypt, CryptoServiceProviderEnum encrType)
        {
            SymmetricAlgorithm encrProvider;

            // Any enum value other than DESCryptoServiceProvider, including an unknown one, falls
            // through to TripleDES.
            switch (encrType)
            {
                case CryptoServiceProviderEnum.DESCryptoServiceProvider:
                    encrProvider = new DESCryptoServiceProvider();
                     encrProvider.Key = encKeyDES; break;
                case CryptoServiceProviderEnum.TripleDESCryptoServiceProvider:
                default:
                    encrProvider = new TripleDESCryptoServiceProvider();
                    encrProvider.Key = encKeyTripleDES;break;
            }

            encrProvider.IV = initVec;
            
            ICryptoTransform encryptor = encrProvider.CreateEncryptor(encrProvider.Key, encrProvider.IV);

            MemoryStream msEncrypt = new MemoryStream();
            CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
            // FlushFinalBlock pads the last block, so output is a multiple of 8 bytes. Even an
            // empty string gives one 8-byte block, a 12-character Base64 string.
            byte[] toEncrypt = UTF8Encoding.UTF8.GetBytes(valueToEncrypt);
            csEncrypt.Write(toEncrypt, 0, toEncrypt.Length);
            csEncrypt.FlushFinalBlock();
            csEncrypt.Close();

            return Convert.ToBase64String(msEncrypt.ToArray());
        }

        /// <summary>
        /// Decrypts a string
        /// </summary>
        /// <param name="valueToDecrypt">encrypted string</param>
        /// <param name="encrType">Enum: decides whether DES or TripleDES Encryption is used</param>
        /// <returns>decrypted string</returns>
        public static string DecryptString(string valueToDecrypt, CryptoServiceProviderEnum encrType)
        {
            SymmetricAlgorithm encrProvider=null;

            // This must choose the same algorithm and key EncryptString used for this value; with
            // a mismatch the padding check at FlushFinalBlock usually throws a
            // CryptographicException.
            switch (encrType)
            {
                case CryptoServiceProviderEnum.DESCryptoServiceProvider:
                    encrProvider = new DESCryptoServiceProvider();
                     encrProvider.Key = encKeyDES; break;
                case CryptoServiceProviderEnum.TripleDESCryptoServiceProvider:
                default:
                    encrProvider = new TripleDESCryptoServiceProvider();
                    encrProvider.Key = encKeyTripleDES;break;
            }
            
            encrProvider.IV = initVec;

            ICryptoTransform decryptor = encrProvider.CreateDecryptor(encrProvider.Key, encrProvider.IV);

            // Throws FormatException for text that is not valid Base64, before any stream is
            // created.
            byte[] toDecrypt = Convert.FromBase64String(valueToDecrypt);
            MemoryStream msDecrypt = new MemoryStream();

            CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write);
            try
            {
                csDecrypt.Write(toDecrypt, 0, toDecrypt.Length);

                csDecrypt.FlushFinalBlock();
            }
            finally
            {
                // Close retries the final block and throws again after a padding error.
                try
                {
                    csDecrypt.Close();
                }
                finally
                {
                    // Runs even when decryption throws, disposing the transform and clearing the
                    // key material held by the provider.
                    decryptor.Dispose();
                    encrProvider.Clear();
                }
            }

            // The decrypted bytes are read as UTF-8, mirroring the encoding EncryptString applies.
            return UTF8Encoding.UTF8.GetString(msDecrypt.ToArray());
        }

       #endregion
    }
}
