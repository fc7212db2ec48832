using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Datatypes.Events
{
	/// <summary>
	/// Argumente für CommunicationStateChanged-Event an ConnectionAgent-Interface.
	/// </summary>
	public class CommunicationStateChangedEventArgs : EventArgs
	{
		private CommunicationStateEnum communicationState;
		/// <summary>
		/// The flag is only carried here. Nothing in this class acts on it.
		/// </summary>
		private bool addEventNotification;
		
		/// <summary>
		/// Default-Konstruktor wird zugriffsbeschränkt, um die
		/// parameterisierte Verwendung zu fordern.
		/// </summary>
		private CommunicationStateChangedEventArgs() {}

	    /// <summary>
	    /// This is the only public constructor, because the parameterless one is private. Both the
	    /// new state and the notification flag are fixed here and are read-only afterwards.
	    /// </summary>
	    public CommunicationStateChangedEventArgs(CommunicationStateEnum state, bool addEvent)
		{
			communicationState = state;
			addEventNotification = addEvent;
		}

	    /// <summary>
	    /// Der neue Verbindungsstatus.
	    /// </summary>
	    public CommunicationStateEnum CommunicationState
	    {
	        get { return communicationState; }
	    }

	    /// <summary>
	    /// Indicates if a notification about the change of the connection state should be shown or not.
	    /// If the connection switches to the current communication state than true should be
	    /// send with this parameter. The system messages will not be shown.
	    /// Mainly used for unplugged devices to the state Unknown.
	    /// </summary>
	    public bool AddEventNotification
	    {
	        get { return addEventNotification; }
	    }
	}
}
