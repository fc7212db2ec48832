using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business.Update;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.PowerConfig;
using Siemens.Automation.PMC.Utils;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>
    /// Help &gt; Check for updates in the main window answers from an inventory served on 127.0.0.1; its entry shows in the
    /// system trace, which Clear empties. The window is built in an application domain of its own.
    /// </summary>
    public class Part030SystemTraceTests
    {
        [Fact]
        public void UpdateCheckAnswersFromALocalInventoryAndTheSystemTraceListsItsEntryTillCleared()
        {
            // not unloaded: Mono's unload of a domain that ran windows can bring the process down later
            var domain = AppDomain.CreateDomain("Part030SystemTrace" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Assert.Equal("Open link,Cancel Yes | Type,Time,Message | the update's entry | 0", runner.CheckForUpdates());
        }

        public class Runner : MarshalByRefObject
        {
            public string CheckForUpdates()
            {
                var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                var ns = UpdateCheckerPublic.TargetNameSpace;
                byte[] inventory = System.Text.Encoding.ASCII.GetBytes(new XDocument(new XElement(ns + "Inventory",
                    new XElement(ns + "Product", new XElement(ns + "Name", "Powerconfig"), new XElement(ns + "ProductVersion", "V99.1")))).ToString());
                using (var server = new HttpListener())
                {
                    server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                    server.Start();
                    AsyncCallback serve = null;
                    serve = ar =>
                    {
                        HttpListenerContext context;
                        try { context = server.EndGetContext(ar); } catch (Exception) { return; }
                        server.BeginGetContext(serve, null);
                        context.Response.OutputStream.Write(inventory, 0, inventory.Length);
                        context.Response.Close();
                    };
                    server.BeginGetContext(serve, null);
                    string result = null;
                    // on this domain's window thread, whose synchronization context the window's traces and boxes are sent to
                    WindowThread.Run(() =>
                    {
                        using (var form = new FormMain())
                        {
                            // the user answers the update's box with its "Open link" button, and any other box (the test
                            // host's arguments, taken as a project file when the window is shown) with its first one
                            string answer = "no box";
                            var user = new System.Windows.Forms.Timer { Interval = 200 };
                            user.Tick += (s, e) =>
                            {
                                var box = PmcFeedbackBox.Actual;
                                if (box == null) return;
                                var buttons = Descendants(box).OfType<Button>().ToList();
                                var link = buttons.FirstOrDefault(x => x.Text == "Open link");
                                (link ?? buttons.First()).PerformClick();
                                if (link != null) answer = string.Join(",", buttons.Select(x => x.Text)) + " " + box.DialogResult;
                            };
                            user.Start();
                            // shown: loading binds the trace to its grid and sets the kernel from the settings
                            form.Show();
                            Application.DoEvents();
                            KernelSettings.Default.UpdateXmlLocation = "http://127.0.0.1:" + port + "/inventory.xml";
                            // what the start traced goes first
                            ((BarItem)Field(form, "barButtonItemClearSystemTrace")).PerformClick();
                            ((BarItem)Field(form, "barButtonItemCheckForUpdates")).PerformClick();
                            user.Dispose();

                            var view = (GridView)Field(form, "gridViewSystemTrace");
                            string entry = string.Format(Siemens.Automation.PMC.Properties.Resource.PcfgUpdate_Success_NewUpdateAvailable_Trace_CAT_MESSAGE, "V99.1",
                                System.Globalization.CultureInfo.CurrentUICulture.Parent.Name);
                            string rows = string.Join(";", Enumerable.Range(0, view.RowCount).Select(x => view.GetRowCellDisplayText(x, "Message")));
                            string shown = answer + " | " + string.Join(",", view.VisibleColumns.Select(x => x.FieldName)) + " | " + (rows == entry ? "the update's entry" : rows);
                            ((BarItem)Field(form, "barButtonItemClearSystemTrace")).PerformClick();
                            result = shown + " | " + view.RowCount;
                        }
                    });
                    return result;
                }
            }

            private static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
            {
                return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
            }

            private static object Field(FormMain form, string name)
            {
                return typeof(FormMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            }
        }
    }
}
