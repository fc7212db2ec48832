using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection
{
	/// <summary>
	/// Base of the connection parameters of a device; the kind of connection is its Type.
	/// </summary>
	[Serializable]
	public class Connection
	{
		private ConnectionTypeEnum type;

		public Connection(ConnectionTypeEnum type)
		{
			this.type = type;
		}

		public ConnectionTypeEnum Type
		{
			get { return type; }
			set { type = value; }
		}
	}
}
