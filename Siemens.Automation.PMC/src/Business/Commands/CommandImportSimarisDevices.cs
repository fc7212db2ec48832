/*
 * Imports devices from a Simaris file into the project. ParseImportFile parses the file, shows any
 * errors in a message box and traces every feedback message; only a result without errors is used.
 * Do then copies header attributes onto an empty target project and creates the device tree
 * recursively. Each device's parameters are assigned, and its own feedback is traced against the
 * item those parameters went to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.SimarisImport;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using Resource = Siemens.Automation.PMC.Properties.Resource;

namespace Siemens.Automation.PMC.Business.Commands
{
  public class CommandImportSimarisDevices : CreatorCommandBase
  {
    private readonly ObjectHandlerProject m_ObjectHandler;
    private readonly InsertPosition m_InsertPosition;
    private readonly IProjectItemHandle m_TargetHandle;
    private readonly string m_ImportFileName;

    public CommandImportSimarisDevices(ObjectHandlerProject objectHandler, InsertPosition insertPosition, IProjectItemHandle targetHandle,
      string importFileName)
      : base(() => Resources.CommandImportSimaris_Text)
    {
      m_ObjectHandler = objectHandler;
      m_InsertPosition = insertPosition;
      m_TargetHandle = targetHandle;
      m_ImportFileName = importFileName;
    }

    protected override CommandResult Do()
    {
      var parseResult = ParseImportFile(m_ImportFileName);

      // A parse error, or a file without devices, cancels without changing the project.
      if (parseResult == null || !parseResult.ParsedDevices.Any())
      {
        return CommandResult.Canceled;
      }

      // Assign global project attributes from header add if target project is empty
      if (m_TargetHandle.TypeId == TypeId.Project && !m_TargetHandle.GetChildren().Any())
        parseResult.HeaderInformation.AssignSimarisProjectAttributes(m_TargetHandle);

      CreateSimarisProjectItems(parseResult.ParsedDevices, m_TargetHandle);

      return CommandResult.Success;
    }

    /// <summary>
    /// Walks the device tree depth first. An accessory of the current target gets no item of its
    /// own: its parameters are assigned to the target, and its children are processed under that
    /// target as well. Each call ends by overwriting Handles with the items it created itself.
    /// Because the outermost call finishes last, Handles ends up holding only the items created for
    /// the top-level devices.
    /// </summary>
    private void CreateSimarisProjectItems(IEnumerable<SimarisDevice> simarisDevices, IProjectItemHandle targetHandle)
    {
      var handles = new List<IProjectItemHandle>();

      foreach (var simarisDevice in simarisDevices)
      {
        IProjectItemHandle currentHandle = targetHandle;

        if (!(simarisDevice.IsAccessoryOf(targetHandle)))
        {
          // The user-given device name is used when present; otherwise the Simaris name is used.
          currentHandle = m_ObjectHandler.CreateProjectItem(simarisDevice.TypeId, m_InsertPosition, targetHandle,
            string.IsNullOrEmpty(simarisDevice.DeviceUserName) ? simarisDevice.Name : simarisDevice.DeviceUserName);

          handles.Add(currentHandle);
        }

        simarisDevice.AssignSimarisParameters(currentHandle);
        ReportError(simarisDevice, currentHandle);

        if (simarisDevice.Children != null)
        {
          CreateSimarisProjectItems(simarisDevice.Children, currentHandle);
        }
      }
      
      Handles = handles.ToArray();
    }
    
    /// <summary>
    /// Traces each feedback message of the device against the handle its parameters were assigned
    /// to.
    /// </summary>
    private static void ReportError(SimarisDevice simarisDevice, IProjectItemHandle currentHandle)
    {
      if (simarisDevice.FeedBackCollection.HasError
          || simarisDevice.FeedBackCollection.HasWarning
          || simarisDevice.FeedBackCollection.HasInformation)
      {
        foreach (var messageGenerator in simarisDevice.FeedBackCollection.MessageGenerators)
        {
          Utils.FeedbackHandler.Trace(messageGenerator.MessageGenerator, currentHandle,
            () => ToTraceMessageType(messageGenerator.Severity));
        }
      }
    }

    /// <summary>
    /// Returns null when parsing reported any error. Before that, the error messages are shown in a
    /// message box and all feedback messages, errors included, are traced. Warnings and information
    /// on their own do not reject the result.
    /// </summary>
    private static SimarisParseResult ParseImportFile(string fileName)
    {
      var feedbackCollection = new ParseFeedbackCollection();
      var simarisParseResult = Parser.Parse(fileName, feedbackCollection);

      if (feedbackCollection.HasError)
      {
        Utils.FeedbackHandler.Show(String.Format(Resource.SimarisErrorMsgBoxText_CAT_MESSAGE,
          feedbackCollection.GetMessageGenerators(ParseFeedbackCollection.Severity.Error).Select(x => x.Invoke()).ToString(Environment.NewLine)),
          "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
      }

      if (feedbackCollection.HasError || feedbackCollection.HasWarning || feedbackCollection.HasInformation)
      {
        foreach (var messageGenerator in feedbackCollection.MessageGenerators)
        {
          Utils.FeedbackHandler.Trace(messageGenerator.MessageGenerator,
            () => ToTraceMessageType(messageGenerator.Severity));
        }
      }

      if (feedbackCollection.HasError)
      {
        return null;
      }

      return simarisParseResult;
    }

    /// <summary>
    /// Any severity other than Warning and Error maps to Information.
    /// </summary>
    private static TraceMessageType ToTraceMessageType(ParseFeedbackCollection.Severity severity)
    {
      switch (severity)
      {
        case ParseFeedbackCollection.Severity.Warning:
          return TraceMessageType.Warning;
        case ParseFeedbackCollection.Severity.Error:
          return TraceMessageType.Error;
        default:
          return TraceMessageType.Information;
      }
    }
  }
}
