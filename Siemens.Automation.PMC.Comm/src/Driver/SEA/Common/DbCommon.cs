/*
 * Gives a device/register pair that can serve as a hash key, plus five serializable
 * ApplicationException subclasses that differ only in type name. Each exception records the name
 * of the machine where it was built and carries that name through serialization, so a catcher in
 * another process can read where it was raised. RegKey's hash and equality depend only on its two
 * public ids, so those ids must stay unchanged while a key sits in a hashtable.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Driver.SEA.Common
{
	/// <summary>
	/// This class has a device number and a register number. This is used
	/// as a key in a Hashtable to store allocations.
	/// </summary>
	[Serializable]
	public class RegKey
	{

		#region DataMembers

		/// <summary>
		/// These ids are public and mutable; changing either one on a key already stored in a
		/// Hashtable changes its hash, so later lookups with an equal key miss the entry.
		/// </summary>
		public int m_nDevID;
		public int m_nRegID;

		#endregion DataMembers

		#region Constructor

		public RegKey ( )
		{
			m_nDevID = 0;
			m_nRegID = 0;
		}

		public RegKey ( int nDevID, int nRegID )
		{
			m_nDevID = nDevID;
			m_nRegID = nRegID;
		}

		#endregion Constructor

		#region Public Methods

		#region Obvious collision problem, but not an issue since we only need
		//         "local" uniqueness
		
		public override int GetHashCode ( )
		{
			string sConcat;

			// The ids are joined with a "0" between them, so (12, 7) gives "1207". Different pairs
			// can give the same string: (1, 101) and (101, 1) both give "10101". Such pairs only
			// share a bucket, because Equals still tells them apart.
			sConcat = m_nDevID.ToString ( ) + "0" + m_nRegID.ToString ( );
			return sConcat.GetHashCode ( );
		}

		#endregion Obvious collision problem, but not an issue since we only
        //       need "local" uniqueness
				
		#region Method Equals (overrides Object.Equals)
		public override bool Equals(object obj)
		{
			// The runtime types must match exactly, so an instance of a RegKey subclass never
			// equals a plain RegKey, even with the same ids; null or any other type gives false.
			if(obj == null || GetType() != obj.GetType())
				return false;
			RegKey pkObject = (RegKey)obj;

			// Keys that are equal here always build the same concatenated string and so the same
			// hash, which hashtable lookup relies on.
			return m_nDevID.Equals(pkObject.m_nDevID) && m_nRegID.Equals(pkObject.m_nRegID);
		}
		#endregion Method Equals (overrides Object.Equals)

		#endregion Public Methods
	}//end of class RegKey

	/// <summary>
	/// Meta data only, lets caller know this is a PMC specific exception
	/// </summary>
	[Serializable]
	public class EmptyReportException:System.ApplicationException
	{

		#region DataMembers

		/// <summary>
		/// The field initializer runs for every constructor, so the name is that of the machine
		/// where this exception object is created.
		/// </summary>
		private string m_strMachineName = System.Environment.MachineName;
		
		#endregion DataMembers

		#region Constructor

		public EmptyReportException() : base() 
		{
		}

		public EmptyReportException(string message) : base(message) 
		{
		}

		public EmptyReportException(string message, System.Exception inner) : base(message, inner) 
		{
		}

		/// <summary>
		/// Runs when the exception is deserialized; the stored name replaces the local one set by
		/// the initializer, so the receiver sees the original machine.
		/// </summary>
		protected EmptyReportException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_strMachineName = info.GetString("m_strMachineName");
		}
		#endregion Constructor

		#region Serialization

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The key must match the one read in the serialization constructor, or deserialization
			// fails to find the name; base data is added after it.
			info.AddValue("m_strMachineName", m_strMachineName, typeof(string));
			base.GetObjectData(info, context);
		}

		#endregion Serialization

		#region DataMembers

		public string MachineName 
		{
			get { return m_strMachineName; } 
			set { m_strMachineName = value; } 
		}

		#endregion DataMembers

	} //end of class EmptyReportException

	/// <summary>
	/// Meta data only, lets caller know this is a PMC specific exception
	/// </summary>
	[Serializable]
	public class DuplicateNameException:System.ApplicationException
	{

		#region DataMembers

		/// <summary>
		/// Same capture and round trip as EmptyReportException; the "m_strMachineName" key written
		/// in GetObjectData and read in the protected constructor must stay identical.
		/// </summary>
		private string m_strMachineName = System.Environment.MachineName;

		#endregion DataMembers

		#region Constructor

		public DuplicateNameException() : base() 
		{
		}

		public DuplicateNameException(string message) : base(message) 
		{
		}

		public DuplicateNameException(string message, System.Exception inner) : base(message, inner) 
		{
		}

		protected DuplicateNameException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_strMachineName = info.GetString("m_strMachineName");
		}

		#endregion Constructor

		#region Serialization

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_strMachineName", m_strMachineName, typeof(string));
			base.GetObjectData(info, context);
		}

		#endregion Serialization

		#region DataMembers

		public string MachineName 
		{
			get { return m_strMachineName; } 
			set { m_strMachineName = value; } 
		}

		#endregion DataMembers
		
	}//end of class DuplicateNameException

	/// <summary>
	/// Meta data only, lets caller know this is a LLI specific exception
	/// </summary>
	[Serializable]
	public class LLIPortException:System.ApplicationException
	{

		#region DataMembers

		/// <summary>
		/// Captured here on creation and overwritten from the serialized data when the exception is
		/// rebuilt elsewhere.
		/// </summary>
		private string m_strMachineName = System.Environment.MachineName;
		#endregion DataMembers

		#region Constructor

		public LLIPortException() : base() 
		{
		}

		public LLIPortException(string message) : base(message) 
		{
		}

		public LLIPortException(string message, System.Exception inner) : base(message, inner) 
		{
		}

		protected LLIPortException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_strMachineName = info.GetString("m_strMachineName");
		}

		#endregion Constructor

		#region Serialization

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_strMachineName", m_strMachineName, typeof(string));
			base.GetObjectData(info, context);
		}

		#endregion Serialization

		#region DataMembers

		public string MachineName 
		{
			get { return m_strMachineName; } 
			set { m_strMachineName = value; } 
		}

		#endregion DataMembers

	} //end of class LLIPortException

	/// <summary>
	/// Meta data only, lets caller know this is a LLI specific exception
	/// </summary>
	[Serializable]
	public class LLISocketException:System.ApplicationException
	{

		#region DataMembers

		/// <summary>
		/// Captured here on creation and overwritten from the serialized data when the exception is
		/// rebuilt elsewhere.
		/// </summary>
		private string m_strMachineName = System.Environment.MachineName;

		#endregion DataMembers

		#region Constructor

		public LLISocketException() : base() 
		{
		}

		public LLISocketException(string message) : base(message) 
		{
		}

		public LLISocketException(string message, System.Exception inner) : base(message, inner) 
		{
		}

		protected LLISocketException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_strMachineName = info.GetString("m_strMachineName");
		}

		#endregion Constructor

		#region Serialization

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_strMachineName", m_strMachineName, typeof(string));
			base.GetObjectData(info, context);
		}

		#endregion Serialization

		#region DataMembers

		public string MachineName 
		{
			get { return m_strMachineName; } 
			set { m_strMachineName = value; } 
		}

		#endregion DataMembers

	}//end of class LLISocketException

	/// <summary>
	/// Meta data only, lets caller know this is a LLI specific exception
	/// </summary>
	[Serializable]
	public class LLICommunicationsFailureException:System.ApplicationException
	{

		#region DataMembers

		/// <summary>
		/// Captured here on creation and overwritten from the serialized data when the exception is
		/// rebuilt elsewhere.
		/// </summary>
		private string m_strMachineName = System.Environment.MachineName;
		
		#endregion DataMembers

		#region Constructor

		public LLICommunicationsFailureException() : base() 
		{
		}

		public LLICommunicationsFailureException(string message) : base(message) 
		{
		}

		public LLICommunicationsFailureException(string message, System.Exception inner) : base(message, inner) 
		{
		}

		protected LLICommunicationsFailureException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_strMachineName = info.GetString("m_strMachineName");
		}

		#endregion Constructor

		#region Serialization

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_strMachineName", m_strMachineName, typeof(string));
			base.GetObjectData(info, context);
		}

		#endregion Serialization

		#region DataMembers

		/// <summary>
		/// The setter lets a catcher replace the recorded name before serializing the exception
		/// again.
		/// </summary>
		public string MachineName 
		{
			get { return m_strMachineName; } 
			set { m_strMachineName = value; } 
		}

		#endregion DataMembers

	} //end of class LLICommunicationsFailureException
} //end of namespace Siemens.Automation.PMC.Driver.SEA.Common
