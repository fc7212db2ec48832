using Siemens.Automation.PMC.Base.DOM.Runtime.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Interfaces;
using System;
using System.Reflection;
using log4net;

namespace Siemens.Automation.PMC.Base.Communication
{
	/// <summary>
	/// This class is used to connect with the EDIMain
	/// </summary>
	public class ServerConnector
	{
		private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private ISession session=null;
		private IEDIMain ediMain;



		/// <summary>
		/// This Function connects the ServerProxy with the EDIMain
		/// </summary>
		/// <param name="protocol">Contains the ServerProtocolEnum</param>
		/// <param name="serverNameOrIP">Contains the ServerNameOrIP</param>
		/// <param name="serverPort">Contains the ServerPort</param>
		/// <param name="sessionListener">Contains the SessionListener</param>
		public void Connect(ServerProtocolEnum protocol, String serverNameOrIP, int serverPort, ISessionListener sessionListener)
		{
			string url;

			if (protocol == ServerProtocolEnum.TCP)
			{
				url = "tcp://" + serverNameOrIP + ":" + serverPort.ToString() + "/EDIServer/EDIMain";
			}
			else if (protocol == ServerProtocolEnum.HTTP)
			{
				url = "http://" + serverNameOrIP + ":" + serverPort.ToString() + "/EDIServer/EDIMain";
			}
			else
			{
				// Any protocol other than TCP or HTTP falls back to local IPC, and serverNameOrIP
				// and serverPort are then ignored.
				url = "ipc://HmiIpc/EDIServer/EDIMain";
			}

			logger.Info("Trying to connect to '" + url + "'");
			// Activator.GetObject only builds a remoting proxy without contacting the server, so
			// an unreachable server usually shows up first at GetNewSession below.
			ediMain = (IEDIMain) Activator.GetObject(typeof(IEDIMain), url);

			if (ediMain==null)
			{
				logger.Error("Could not connect to the server");
				throw new PMCException("Could not connect to the server");
			}
			else
			{
				// A failure here leaves ediMain set while session stays as it was before, so a
				// later Disconnect(true) passes that session value to DisposeSession.
				session = ediMain.GetNewSession();
				if (session == null)
				{
					if (logger.IsErrorEnabled)
					{
						logger.Error("Could not create a session object for us");
					}
					throw new PMCException("Could not create a session object for us");
				}

				if (sessionListener == null)
				{
					// Create a dummy-listener object which is for example used from PMC-Communication
					sessionListener = new SessionListener();
				}
				session.SetListener(sessionListener);

			}
			logger.Info("Connect successful to '" + url + "'");
		}


		/// <summary>
		/// This Function disconnects the ServerProxy from the EDIMain
		/// </summary>
		public void Disconnect(bool disposeSession )
		{
			// With disposeSession false the server-side session is simply dropped locally and not
			// released on the server.
			if( disposeSession )
			{
				try
				{
					if( ediMain != null )
					{
						ediMain.DisposeSession( session );
					}

				}
				catch( Exception ex)
				{
					// Disposal errors are logged and swallowed so the local references below are
					// always cleared.
					logger.Error("Could not dispose session - Exception: " + ex.Message);
				}
			}

			// After this, Session returns null until Connect is called again.
			ediMain = null;
			session = null;
		}

		/// <summary>
		/// Session object for session management
		/// </summary>
		public ISession Session
		{
			get
			{
				return session;
			}
		}

	}
}
