using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business.Devices.UDC;
using Siemens.Automation.PMC.UdcClient.Commands;
using Siemens.Automation.PMC.UdcClient.Contexts;
using Siemens.Automation.PMC.UdcClient.Models.Payloads;
using Siemens.Automation.PMC.UdcClient.Models.Responses;
using Siemens.Automation.PMC.UdcClient.Queries;
using Siemens.Automation.PMC.UdcClient.Queries.UriData;
using Siemens.Automation.PMC.UdcClient.Status;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Downloads the energy value report of a UDC device for the chosen days: the device makes it
    /// as a one-time value_report job; once the job is finished its result is saved to the chosen
    /// file and the job is deleted.
    /// </summary>
    public class EnergyValueReportDownload : XtraForm
    {
        private const string JobFinished = "finished";
        private const int JobTimeout = 60000;
        private const int PollInterval = 1000;
        private readonly UDCDeviceAction m_Action;
        private readonly DateTimePicker m_FromPicker;
        private readonly DateTimePicker m_ToPicker;
        private readonly Label m_StateLabel;
        private readonly SimpleButton m_DownloadButton;

        public EnergyValueReportDownload(UDCDeviceAction action)
        {
            m_Action = action;
            Text = action.Text;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 130);

            m_FromPicker = new DateTimePicker { Format = DateTimePickerFormat.Short, Value = DateTime.Today.AddDays(-1), Location = new Point(12, 12), Size = new Size(160, 20) };
            m_ToPicker = new DateTimePicker { Format = DateTimePickerFormat.Short, Value = DateTime.Today, Location = new Point(188, 12), Size = new Size(160, 20) };
            m_StateLabel = new Label { Location = new Point(12, 44), Size = new Size(336, 48) };
            m_DownloadButton = new SimpleButton { Text = "Download", Location = new Point(192, 98), Size = new Size(75, 23) };
            var closeButton = new SimpleButton { Text = "Close", DialogResult = DialogResult.OK, Location = new Point(273, 98), Size = new Size(75, 23) };
            m_DownloadButton.Click += (sender, e) => Download();
            Controls.Add(m_FromPicker);
            Controls.Add(m_ToPicker);
            Controls.Add(m_StateLabel);
            Controls.Add(m_DownloadButton);
            Controls.Add(closeButton);
            CancelButton = closeButton;
        }

        private void Download()
        {
            string path;
            int selectedElement;
            if (FeedbackHandler.ShowSaveFileDialog(new FileDialogOptions { DefaultExt = "csv", Filter = "csv (*.csv)|*.csv", Title = Text },
                    "EnergyValueReport", out path, out selectedElement) != DialogResult.OK)
            {
                return;
            }
            m_DownloadButton.Enabled = false;
            SetState("The device makes the report...");
            bool saved;
            try
            {
                saved = DownloadReport(path);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                saved = false;
            }
            SetState(saved ? "The report was saved." : "The report could not be downloaded.");
            m_DownloadButton.Enabled = true;
        }

        private bool DownloadReport(string path)
        {
            IContext context = m_Action.HttpCommunicationContext;
            JobItemsDto jobs = new JobsQuery(context, new JobsQueryData()).ExecuteAsync().Result;
            if (jobs == null)
            {
                return false;
            }
            var knownJobs = jobs.Item.Select(j => j.Id).ToList();

            var payload = new JobPayload();
            payload.Options.From = ToDeviceTime(m_FromPicker.Value.Date);
            payload.Options.To = ToDeviceTime(m_ToPicker.Value.Date.AddDays(1));
            payload.Options.ItemIds = new[] { context.UdcId.ToString() };
            var post = new PostActionCommand<JobPayload>(context, payload, new Uri(context.UriProvider.ItemsUri + "/" + context.UdcId + "/jobs", UriKind.Relative));
            post.ExecuteAsync().Wait();
            if (post.Status.State != State.FinishedSuccessfully)
            {
                return false;
            }

            JobItem job = new JobsQuery(context, new JobsQueryData()).ExecuteAsync().Result?.Item.FirstOrDefault(j => !knownJobs.Contains(j.Id));
            if (job == null)
            {
                return false;
            }
            string jobId = job.Id;
            try
            {
                // The job is read until it is finished; it is deleted whether or not its result was fetched.
                Stopwatch watch = Stopwatch.StartNew();
                while (job.StatusProperty.State != JobFinished)
                {
                    if (watch.ElapsedMilliseconds > JobTimeout)
                    {
                        return false;
                    }
                    SetState("The device makes the report... " + job.StatusProperty.Progress + "%");
                    Thread.Sleep(PollInterval);
                    job = new JobsQuery(context, new JobsQueryData()).ExecuteAsync().Result?.Item.FirstOrDefault(j => j.Id == jobId);
                    if (job == null)
                    {
                        return false;
                    }
                }

                var result = new JobsProcessQuery(context, new JobsQueryData(), jobId);
                result.ExecuteAsync().Wait();
                if (result.Status.State != State.FinishedSuccessfully)
                {
                    return false;
                }
                File.WriteAllBytes(path, result.ResponseData.Content.ReadAsByteArrayAsync().Result);
                return true;
            }
            finally
            {
                new JobsProcessQuery(context, new JobsQueryData(), jobId, true).ExecuteAsync().Wait();
            }
        }

        private static string ToDeviceTime(DateTime time)
        {
            return time.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
        }

        private void SetState(string text)
        {
            m_StateLabel.Text = text;
            m_StateLabel.Refresh();
        }
    }
}
