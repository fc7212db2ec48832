/*
 * Writes export output per file name: a header with timestamp, then item lines; header items are
 * set separately.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.Interfaces
{
	public interface IExporter 
	{
		void SetHeaderInfo(object[] headerItems);
		void WriteHeader(string fileName, DateTime timestamp);
		void WriteLine(string fileName, object[] lineItems);
	}
}
