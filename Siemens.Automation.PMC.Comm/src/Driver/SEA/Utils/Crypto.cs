using System;
using System.Security.Cryptography;
using System.Text;

namespace Siemens.Automation.PMC.Driver.SEA.Utils
{
	public class Crypto
	{
	  private string m_strKey;
		private TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
		private MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();

    /// <summary>
    /// Constructor
    /// </summary>
    public Crypto()
    {
      m_strKey = "<encryption-key>";
    }
    /// <summary>
    /// Constructor
    /// </summary>
    public Crypto(string strKey)
    {
      m_strKey = strKey;
    }
    
    /// <summary>
    /// Decrypt a string using Triple DES
    /// </summary>
    public string Decrypt( string strValue )
    {
      //hash the key string using MD5
      des.Key = hashmd5.ComputeHash( ASCIIEncoding.ASCII.GetBytes( m_strKey ) );
      des.Mode = System.Security.Cryptography.CipherMode.ECB;
      //transform the specified value using the specified key
      System.Security.Cryptography.ICryptoTransform DESDecrypt = des.CreateDecryptor();
      byte[] Buffer = Convert.FromBase64String( strValue );
      return Encoding.UTF8.GetString( DESDecrypt.TransformFinalBlock(Buffer, 0, Buffer.Length) );
    }
    /// <summary>
    /// Encrypt a string using Triple DES
    /// </summary>
    public string Encrypt( string strValue )
    {
      //hash the key string using MD5
      des.Key = hashmd5.ComputeHash( ASCIIEncoding.ASCII.GetBytes( m_strKey ) );
      des.Mode = System.Security.Cryptography.CipherMode.ECB;

      //transform the specified value using the specified key
      System.Security.Cryptography.ICryptoTransform DESEncrypt = des.CreateEncryptor();
      byte[] Buffer = Encoding.UTF8.GetBytes(strValue);
      return Convert.ToBase64String(DESEncrypt.TransformFinalBlock(Buffer, 0, Buffer.Length));
    }
	}
}
