using Siemens.Automation.PMC.Base.DOM.Runtime.Entities;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using System.Net.Sockets;
using System;

namespace Siemens.Automation.PMC.Base.Communication
{

	/// <summary>
    /// The session listener calls back to the client inside of an own thread.
	/// </summary>
	public class EDISessionListener : SessionListener
	{
		private bool isAlive = true;

		/// <returns>ApplicationInformation</returns>
		public override ApplicationInformation ApplicationInformation
		{
			get
			{
				return new ApplicationInformation();
			}
		}

		/// <summary>
		/// CheckAlive is used to check if the connection to the server is still alive
		/// </summary>
        public override void CheckAlive()
		{
			if(!isAlive)
				throw new SocketException(Convert.ToInt32(SocketError.ConnectionAborted));
		}

		/// <value>IsAlive sets isAlive.</value>	
		public bool IsAlive
		{
			set
			{
                isAlive = value;
			}
		}
	}
}
