using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection
{
	/// <summary>
	/// Connection of a PLC, given by its connection string.
	/// </summary>
	[Serializable]
	public class PlcConnection : Connection
	{
		private string connectionString;

		public PlcConnection(string connectionString)
			: base(ConnectionTypeEnum.plc)
		{
			this.connectionString = connectionString;
		}

		public string ConnectionString
		{
			get { return connectionString; }
		}
	}
}
