/*
 * Sends a copy of the device's local project to the UDC. DeviceValidation builds the copy in
 * ProjectToSend; when the copy has duplicate external identifiers, it lets the user resolve them
 * in a dialog. Execute then converts the copy to V315 package bytes, posts them as command 2004
 * and reports the outcome. ProjectToSend is shared between the two calls, so DeviceValidation must
 * run first. Execute returns without sending when ProjectToSend is null, and disposes it in its
 * finally block.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.UdcClient.Commands;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Siemens.Automation.PMC.Utils;
using System;
using System.IO;

namespace Siemens.Automation.PMC.Business.Devices.UDC.Action
{
    /// <summary>
    /// Action for importing a project to a device.
    /// </summary>
    public class ImportProject : UDCDeviceAction
    {

        public Project ProjectToSend { get; set; }

        public ImportProject(Device device, string text)
            : base(device, text)
        { }

        /// <summary>
        /// Returns true when there are no duplicate identifiers or the dialog ends with OK. Cancel
        /// also disposes and clears ProjectToSend and sets Status.IsCancelled. Any other dialog
        /// result returns false and keeps the project.
        /// </summary>
        public override bool DeviceValidation() {

            ProgressBarDialog.PerformStep(3);
            base.DeviceValidation();
            ProgressBarDialog.PerformStep(3);

            ProjectToSend = GetProjectToSend();

            if (ProjectToSend.IsProjectHavingDuplicateExtIdentifier())
            {
                ExternalIdentifierHandling externalIdentifierDlg = new ExternalIdentifierHandling(ProjectToSend, Device);
                DialogResult result =  externalIdentifierDlg.ShowDialog();
                if (result == DialogResult.Cancel)
                {         
                    ProjectToSend.Dispose();
                    ProjectToSend = null;
                    Status.IsCancelled = true;
                }

                return result == DialogResult.OK;
            }
            else
            {
                ProgressBarDialog.PerformStep(10);
            }

            return true;
        }

        public override void Execute()
        {
            try
            {
                ProgressBarDialog.PerformStep(10);
                // Each stop check copies the dialog's stop flag into Status before returning.
                // Because the return is inside the try, the finally block still disposes
                // ProjectToSend.
                if (GotStopped())
                {
                    return;
                }

                ProgressBarDialog.PerformStep(10);
                if (GotStopped())
                {
                    return;
                }

                ProgressBarDialog.PerformStep(20);
                // Null here means DeviceValidation was cancelled or did not run, so nothing is
                // sent.
                if (ProjectToSend == null)
                {
                    return;
                }

                //Generating ael file
                var projectBytes = GetConvertedProjectBytes(ProjectToSend);

                if (GotStopped())
                {
                    return;
                }

                ProgressBarDialog.PerformStep(30);
                var command = new PostAsBinCommand(
                    HttpCommunicationContext, projectBytes,
                    HttpCommunicationContext.UriProvider.GetCommandsUri(
                        HttpCommunicationContext.UdcId,
                        "2004")) ;

                command.ExecuteAsync().Wait();

                // On failure, the device's Problem detail and extended explanation are shown
                // together; on success, an informational finished message is shown. Neither branch
                // sets the error status; only the catch does that.
                if (command.Status.State != UdcClient.Status.State.FinishedSuccessfully)
                {
                    var errorMessage = command.Status.Problem.Detail;
                    var extErrorMessage = command.Status.Problem.ExtExplanation;
                    FeedbackComposer.ShowCommunicationError(errorMessage, extErrorMessage, PmcFeedbackBoxButton.OK);
                }
                else
                {
                    FeedbackHandler.Show( Automation.PMC.Properties.Resource.ActLoadProjectToDevice_FinishedMsg, "",
                    PmcFeedbackBoxButton.OK,
                    PmcFeedbackBoxIcon.Info,
                    PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
                }

                // ProjectToSend is disposed in the finally block on every path.
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex);
                Status.SetError<CommandFailedError>();
            }
            finally
            {
                if (ProjectToSend != null)
                {
                    ProjectToSend.Dispose();
                }
            }
        }

        private void SaveToFile( byte[] projectBytes )
        {
            string path = null;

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
        /// Saves the whole device project into a temporary package. From it, copies only the item
        /// whose ObjectId equals this device's handle into a fresh project, under that project's
        /// root Project item. The copy reports completion through the callback, so the method polls
        /// every 500 ms and blocks until loaded is set.
        /// </summary>
        private Project GetProjectToSend()
        {
            var uploadStream = new MemoryStream();
            Device.Project.SaveToTempPackage(uploadStream, new FeedbackProgressToken(string.Empty, false));
            var neW = Project.NewProject();
            var loaded = false;

            var cloneParams = new CopyProjectItemsWithSameIdsParameters( uploadStream,
                i => i.ObjectId == Device.Handle.ObjectId,
                neW, neW.Index.Items.FirstOrDefault( i => i.TypeId == TypeId.Project ), true,
                () => { loaded = true; } );

            new CopyProjectItemsWithSameIds().Copy( cloneParams );
            
            while (!loaded)
            {
                Thread.Sleep( 500 );
            }
            return neW;
        }

        /// <summary>
        /// Saves the project to a package in memory, converts the stream in place to V315 and
        /// returns its contents. ToArray copies the whole buffer regardless of the stream position.
        /// </summary>
        private static byte[] GetConvertedProjectBytes(Project project)
        {
            byte[] projectBytes;
            using (var ms = new MemoryStream())
            {
                project.SaveToTempPackage(ms, new FeedbackProgressToken(string.Empty, false));
                ProjectHandler.ConvertProjectPackage(ms, ProjectHandler.ReleaseVersion.V315);
                projectBytes = ms.ToArray();
            }

            return projectBytes;
        }

        private bool GotStopped()
        {
            Status.IsStopped = ProgressBarDialog.IsStopped;
            return ProgressBarDialog.IsStopped;
        }

    }
}
