namespace Siemens.Automation.PMC.Base.Datatypes.Enums {
	/// <summary>
	/// Defines the crypto service providers.
	/// </summary>
	public enum CryptoServiceProviderEnum {
		/// <summary>
		/// Names equal the System.Security.Cryptography class names, so ToString yields those class
		/// names.
		/// </summary>
		DESCryptoServiceProvider,
		TripleDESCryptoServiceProvider,
		Md5
	}
}
