// Written from its caller (ExceptionService.CreateClientException): the exception the client raises for its own faults.
using System;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

namespace Siemens.Automation.PMC.Client.Base
{
	[Serializable()]
	public class ClientException : PMCException
	{
		public ClientException()
			: base()
		{
		}

		public ClientException(string message)
			: base(message)
		{
		}
	}
}
