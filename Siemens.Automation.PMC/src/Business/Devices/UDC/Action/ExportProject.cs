/*
 * Fetches the project held on the UDC and merges it into the local project under this device.
 * Execute posts command 2005 with an ExportPayload built from IncludeSelf. On a successful reply
 * with data, it passes the bytes to OpenProjectFromBytesAndDoProjectAdjustments, which converts
 * the package and runs CommandUDCExportProject through the CommandProcessor. GotStopped is checked
 * before the request and again before the merge, so a stop in the progress dialog ends the action
 * early.
 */
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.UdcClient.Commands;
using Siemens.Automation.PMC.UdcClient.Models.Payloads;
using Siemens.Automation.PMC.UdcClient.Status;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.UDC.Action
{
    /// <summary>
    /// Action for exporting the project from a device.
    /// </summary>
    public class ExportProject : UDCDeviceAction
    {
        /// <summary>
        /// Has IncludeSelf of Export/Import Command to set. The device itself is included unless a
        /// caller sets it to false.
        /// </summary>
        public bool IncludeSelf { get; set; } = true;

        /// <summary>
        /// Max version of UDC to set
        /// </summary>
        public Version MaxVersion { get; set; }

        public ExportProject(Device device, string text)
            : base(device, text)
        { }

        public override void Execute()
        {
            try
            {
                var exportCommand = new PostActionWithResponseCommand(
                                        HttpCommunicationContext,
                                        new ExportPayload() { IncludeSelf = IncludeSelf },
                                        HttpCommunicationContext.UriProvider.GetCommandsUri(
                                            HttpCommunicationContext.UdcId,
                                            "2005"));

                if (GotStopped())
                {
                    return;
                }
                ProgressBarDialog.PerformStep( 20 );

                exportCommand.ExecuteAsync().Wait();

                // Both a non-successful state and a missing response body count as failure and set
                // CommandFailedError.
                if (exportCommand.Status.State == State.FinishedSuccessfully && exportCommand.ResponseData != null)
                {
                    if (GotStopped())
                    {
                        return;
                    }
                    ProgressBarDialog.PerformStep( 30 );

                    OpenProjectFromBytesAndDoProjectAdjustments(exportCommand.ResponseData);
                }
                else
                {
                    Status.SetError<CommandFailedError>();
                }
            }
            catch(System.Exception ex)
            {
                Console.WriteLine(ex);
                Status.SetError<CommandFailedError>();
            }
           
        }

        private void SaveToFile( byte[] projectBytes )
        {
            string path = null;

            // The dialog runs through DoInMainThread and only the chosen path comes back. A
            // cancelled dialog or a blank name leaves path null and nothing is written. An
            // existing file is overwritten because of FileMode.Create.
            DoInMainThread(() =>
            {
                var saveDialog = new SaveFileDialog();
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    path = saveDialog
                        .FileName;
                }
            });
            if (!string.IsNullOrWhiteSpace(path))
            {
                using (var fileStream = new FileStream(path, FileMode.Create))
                {
                    fileStream.Write(projectBytes, 0, projectBytes.Length);
                }
            }
        }

        /// <summary>
        /// The bytes are copied into a MemoryStream and converted to the V315 package format. Only
        /// when the conversion reports success are items of TypeId.Project copied into
        /// Device.Project, under the parent of the device handle.
        /// </summary>
        private void OpenProjectFromBytesAndDoProjectAdjustments(byte[] projectBytes)
        {
            var mem = new MemoryStream();
            mem.Write(projectBytes, 0, projectBytes.Length);

            var converted = ProjectHandler.ConvertProjectPackage(mem, ProjectHandler.ReleaseVersion.V315);
            if (converted)
            {
                // mem.Dispose is passed as the completion callback, so the stream must stay open
                // here; disposing it is left to that callback.
                var copyProjectItemsWithSameIdsParameters = new CopyProjectItemsWithSameIdsParameters(mem,
                    i => i.TypeId == TypeId.Project,
                    Device.Project, Device.Handle.GetParent(), false, mem.Dispose);

                CommandProcessor.Instance.Do(new CommandUDCExportProject( Device.Handle, copyProjectItemsWithSameIdsParameters));

                FeedbackHandler.Trace(() => Automation.PMC.Properties.Resource.Export_Project_Warning, () => TraceMessageType.Warning);
            }

        }

        /// <summary>
        /// Copies the dialog's stop flag into Status.IsStopped so the action's status records the
        /// stop, then returns the same flag.
        /// </summary>
        private bool GotStopped()
        {
            Status.IsStopped = ProgressBarDialog.IsStopped;
            return ProgressBarDialog.IsStopped;
        }
    }
}
