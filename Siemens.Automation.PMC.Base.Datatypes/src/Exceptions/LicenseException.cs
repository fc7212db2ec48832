using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums.LicenseSystem;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions {
	/// <summary>
	/// Exception thrown on license errors.
	/// Note that this should not get public. 
	/// catch the LicenseManager.LicenseException instead to provide seemless license 
	/// handling by LicenseManager.
	/// </summary>
	public class LicenseException : PMCException {

		/// <summary>
		/// Indicated the reason for which the license manager caused the exception.
		/// </summary>
		public readonly LicenseErrorEnum Reason;

		/// <summary>
		/// A new LicenseException without Message.
		/// </summary>
		public LicenseException() : base() { }
		
		/// <summary>
		/// A new LicenseException without Message.
		/// </summary>
		public LicenseException(LicenseErrorEnum reason) : base() { this.Reason = reason; }

		/// <summary>
		/// A new LicenseException with Message.
		/// </summary>
		/// <param name="message">The Message.</param>
		/// 
		public LicenseException(string message) : this( message, LicenseErrorEnum.Unknown) {
		
		}

		/// <summary>
		/// Also used by the message-only constructor with Unknown. The parameterless constructor
		/// leaves Reason at the enum's zero value, set explicitly nowhere.
		/// </summary>
		public LicenseException(string message, LicenseErrorEnum reason) : base(message) {
			this.Reason = reason;
		}

		/// <summary>
		/// A new LicenseException with inner Exception.
		/// </summary>
		/// <param name="message">The Message.</param>
		/// <param name="inner">An Exception that is the original cause
		/// of the LicenseException.</param>
		public LicenseException(string message, Exception inner) 
			: this(message, inner, LicenseErrorEnum.Unknown) {
		}


		/// <summary>
		/// Also used by the message-plus-inner constructor with Unknown.
		/// </summary>
		public LicenseException(string message, Exception inner, LicenseErrorEnum reason)
			: base(message, inner) {
			this.Reason = reason;
		}



	}
}
