using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Datatypes.Drivers
{
	/// <summary>
	/// Arguments of IConnectable.ConnectionStateChangedEvent.
	/// </summary>
	public class ConnectionStateChangedEventArgs : EventArgs
	{
		private bool isConnected;
		private CommunicationStateEnum communicationState;

		public ConnectionStateChangedEventArgs(bool isConnected, CommunicationStateEnum communicationState)
		{
			this.isConnected = isConnected;
			this.communicationState = communicationState;
		}

		public bool IsConnected
		{
			get { return isConnected; }
		}

		public CommunicationStateEnum CommunicationState
		{
			get { return communicationState; }
		}
	}
}
