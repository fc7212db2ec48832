using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Globalization;

using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Util.IO;
using Siemens.Automation.PMC.Base.Util.Logging;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Runtime.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportD;
 
using System.IO;
using Siemens.Automation.PMC.Base.Reporting.DataExportA;
using Siemens.Automation.PMC.Base.DOM.Tasks.DataExportMA;
using Siemens.Automation.PMC.Base.Runtime.Archiving;
namespace Siemens.Automation.PMC.Base.Reporting.DataExportMA
{
/// <summary>
/// This task writes a report - it exports all existing measurements made in the
/// specified timespan to a file using comma-seperated values
/// Execpath is a external program that will be started with a commandline argument specifying the generated file
/// </summary>
public class RTDataExportMATask : RuntimeTask
{
	/// <summary>
	/// Exports archived messages of the configured elements for the task's time frame to a CSV or
	/// XML file, then may start an external program on it.
	/// </summary>
	private DataExportMATask config;
	private IMessagesArchive archive;
	private string fileOutput = "";
	
	public RTDataExportMATask(DataExportMATask inConfig, DueTask dueAt, IMessagesArchive inArchive): base(dueAt)
	{
		this.config = inConfig;
		this.archive = inArchive;
	}

	public override void Execute()
	{
		// Every format other than CSV produces XML.
		if(config.OutputFormat == OutputFormatEnum.CSV)
		{
			OutputCSV();
		}
		else
		{
			OutputXML();
		}
		// external program to be opened
		if (config.ExecPath != null && config.ExecPath.Length != 0)
		{
			// fileOutput is set by the output method above, so this call must follow it.
			RTDataExportATask.StartProcessWithParameter(config.ExecPath,fileOutput);
		}
	}
	private void OutputCSV()
	{
		// use this culture only for this task!
		CultureInfo ci = new CultureInfo("en-US");

		MessageRuntime[] values = GetData(ci);
		IDictionary<int, ConfigurableElement> elements = 
			Helpers.CreateDictWithIDsAsKeys<ConfigurableElement>(config.ElementsToBeExported);
		
		fileOutput = FileName.CreateFromPlaceHoldersExpressionAddExtension(config.OutputFilePath, dueAt, ".csv");

		// An existing file with the same name is replaced, not appended to.
		if (File.Exists(fileOutput))
		{
			logger.Info("File " + fileOutput + " exists. removing it.");
			File.Delete(fileOutput);
		}

		// Source names and texts are quoted when they contain the delimiter, a quote or a line
		// break, so the columns stay aligned.
		string delimiter = @";";

		// StreamWriter is buffered so it is faster than File.AppendText each time
		using (StreamWriter sw = File.CreateText(fileOutput))
		{
			sw.WriteLine("Timestamp" + delimiter + "SourceAsString" + delimiter + "Quality" + delimiter + "MessageID" + delimiter + "SourceID" + delimiter + "State" + delimiter + "Text");
			foreach (MessageRuntime value in values)
			{
				StringBuilder lBuffer = new StringBuilder();
				// Timestamps are written in UTC.
				lBuffer.Append(value.Timestamp.ToUniversalTime().ToString(ci)
					+ delimiter
					+ CsvField(value.SourceAsString, delimiter)
					+ delimiter
					+ RTDataExportATask.QualityString(value.Quality)
					+ delimiter
					+ value.MessageID
					+ delimiter
					+ value.SourceID
					+ delimiter
					+ value.State
					+ delimiter
					+ CsvField(value.Text, delimiter));
				sw.WriteLine(lBuffer.ToString());
			}
			sw.Flush();
		}
	}
	
	private static string CsvField(string value, string delimiter)
	{
		if (value == null)
		{
			return "";
		}
		if (value.IndexOf(delimiter) < 0 && value.IndexOfAny(new char[] { '"', '\r', '\n' }) < 0)
		{
			return value;
		}
		return "\"" + value.Replace("\"", "\"\"") + "\"";
	}

  private void OutputXML()
  {
		// use this culture only for this task!
		CultureInfo ci = new CultureInfo("en-US");

		MessageRuntime[] values = GetData(ci);
		IDictionary<int, ConfigurableElement> elements =
			Helpers.CreateDictWithIDsAsKeys<ConfigurableElement>(config.ElementsToBeExported);

    // create XML file
    XmlDocument xmlDoc = new XmlDocument();
    XmlDeclaration xmlDecl = xmlDoc.CreateXmlDeclaration("1.0", null, null);
    xmlDecl.Encoding = "UTF-8";
    // The declaration is inserted before the root once the root is attached, so it comes first in
    // the file.
    xmlDecl.Standalone = "yes";

    XmlElement root = xmlDoc.CreateElement("Timestamp");
    // The root carries the due time of the run, formatted with the en-US culture.
    root.SetAttribute("Value", dueAt.ToString(ci));

    xmlDoc.AppendChild(root);
    xmlDoc.InsertBefore(xmlDecl, root);

    int rowCounter = 0;

    foreach (MessageRuntime value in values)
    {
      //add a row
      XmlElement row = xmlDoc.CreateElement("Row");
      // Rows are numbered from 0 in archive order.
      row.SetAttribute("Value", rowCounter.ToString());
      row.SetAttribute("Timestamp", value.Timestamp.ToUniversalTime().ToString(ci));
      row.SetAttribute("SourceAsString", value.SourceAsString);
      row.SetAttribute("Quality", RTDataExportATask.QualityString(value.Quality));
      row.SetAttribute("MessageID", value.MessageID.ToString());
      row.SetAttribute("SourceID", value.SourceID.ToString());
      row.SetAttribute("State", value.State.ToString());
      row.SetAttribute("Text", value.Text);

      root.AppendChild(row);

      rowCounter++;
    }

		fileOutput = FileName.CreateFromPlaceHoldersExpressionAddExtension(config.OutputFilePath, dueAt, ".xml");

    if (File.Exists(fileOutput))
    {
      logger.Info("File " + fileOutput + " exists. removing it.");
      File.Delete(fileOutput);
    }

    using (XmlWriter writer = XmlWriter.Create(fileOutput))
    {
      xmlDoc.WriteTo(writer);
      writer.Flush();
    }
  }

	/// <summary>
	/// read all messages of the archive for these elements
	/// </summary>
	/// <returns>values read from the archive</returns>
	private MessageRuntime[] GetData(CultureInfo ci)
	{
		DateTime from;
		DateTime to;
		// The time frame is resolved in local time and then converted to UTC for the archive
		// query.
		TimeFrameInfo.GetTimespan(dueAt.ToLocalTime(), config.TimeFrame, out from, out to);
		
		// convert it to universal
		DateTime fromUniversal = from.ToUniversalTime();
		DateTime toUniversal = to.ToUniversalTime();
		
		// Closed-open range, so a message stamped exactly at the end belongs to the next period.
		TimeRange range = new TimeRange(fromUniversal, toUniversal, TimeRangeKind.EndExclusive);

		IList<int> ids =
			Helpers.CreateIDList<ConfigurableElement>(config.ElementsToBeExported);

    IDictionary<int, string> sourceMap =
      Helpers.CreateDictWithIDsAsKeysAndNamesAsValues<ConfigurableElement>(config.ElementsToBeExported);

    return archive.GetMessageRuntimesBySourceId(ids, sourceMap, range, ci);
	}
}
}
