using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.PowerConfig;
using Siemens.Automation.PMC.PowerConfig.Properties;
using Siemens.Automation.PMC.Runtime;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>
    /// The options menu of the main window. The window is built in an application domain of its own,
    /// so the singletons it sets up (command processor, notification and feedback handlers) and its
    /// settings stay out of the other tests.
    /// </summary>
    public class Part030OptionsTests
    {
        [Fact]
        public void FahrenheitChosenInTheOptionsShowsTemperaturesInFahrenheitAndIsKept()
        {
            Assert.Equal("°F True False Fahrenheit", InOwnDomain(r => r.ChooseFahrenheit()));
        }

        [Fact]
        public void GermanChosenInTheOptionsIsTheLanguageOfTheNextStart()
        {
            Assert.Equal("de-DE True False de-DE de-DE", InOwnDomain(r => r.ChooseGermanAndStartAgain()));
        }

        [Fact]
        public void SettingLeftAtItsDefaultIsItsDefaultAtTheNextStart()
        {
            // the provider keeps the settings per application domain name: two domains of one name are two starts of the program
            var name = "Part030Options" + Guid.NewGuid().ToString("N");
            try
            {
                Assert.Equal("Siemens TD500 Siemens TD500", InOwnDomain(r => r.ReadTestDevicePortAndSave(), name) + " " + InOwnDomain(r => r.ReadTestDevicePortAndSave(), name));
            }
            finally
            {
                foreach (var folder in Directory.GetDirectories(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)).SelectMany(x => Directory.GetDirectories(x, name + "_*")))
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void FileSavedMessageAfterAnExportIsConfirmedWithEnter()
        {
            // shown without a modal loop; Enter answers OK instead of opening the file
            using (var dialog = new OpenExportDialog(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".splx")))
            {
                dialog.Show();
                Application.DoEvents();
                var focused = dialog.ActiveControl ?? dialog;
                var enter = Message.Create(focused.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero);
                focused.PreProcessMessage(ref enter);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
        }

        /// <summary>The message after an export (Edit > Export device): its OK lies inside the box, and a click on it answers OK.</summary>
        [Fact]
        public void FileSavedMessageAfterAnExportShowsItsOkInside()
        {
            using (var dialog = new OpenExportDialog(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".splx")))
            {
                dialog.Show();
                Application.DoEvents();
                var ok = (Button)dialog.AcceptButton;
                var bounds = dialog.RectangleToClient(ok.RectangleToScreen(ok.ClientRectangle));
                Assert.True(dialog.ClientRectangle.Contains(bounds), bounds + " " + dialog.ClientRectangle);
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
        }

        [Fact]
        public void ItemsBoundToTheProjectTreeStayReadableForOtherThreads()
        {
            // the window binds the project's items to its tree when a project opens; the consistency
            // checks read them on a worker, and closing the window (which saves the options) waits for them
            var items = new ProjectItemHandles(new[] { new ProjectItemHandle(null, null, ObjectId.New(), "PAC3200", TypeId.Project) });
            using (new BindingSource { DataSource = items })
            {
                var read = Task.Run(() => items.Select(x => x.Name).ToArray());
                Assert.True(read.Wait(TimeSpan.FromSeconds(10)));
                Assert.Equal(new[] { "PAC3200" }, read.Result);
            }
        }

        private static string InOwnDomain(Func<Runner, string> job, string name = null)
        {
            var domain = AppDomain.CreateDomain(name ?? "Part030Options" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            return job(runner);
        }

        public class Runner : MarshalByRefObject
        {
            public string ChooseFahrenheit()
            {
                return OnWindowThread(() =>
                {
                    using (var form = new FormMain())
                    {
                        Item(form, "barCheckItemFahrenheit").PerformClick();
                        var shown = new RuntimeInfo(null).ToOnlineValue(new ChannelValueEventArgs { Value = 300, DataTransfer = DataTransfer.ValidData }, "K",
                            DisplayFormatType.Temperature, default(MeasurementFormatType), RuntimeDisplayValue.Default);
                        return shown.Substring(shown.Length - 2) + " " + Item(form, "barCheckItemFahrenheit").Checked + " " + Item(form, "barCheckItemCelsius").Checked + " " + Settings.Default.TemperatureUnit;
                    }
                });
            }

            public string ChooseGermanAndStartAgain()
            {
                var chosen = OnWindowThread(() =>
                {
                    using (var form = new FormMain())
                    {
                        Item(form, "barCheckItemGerman").PerformClick();
                        return Settings.Default.Culture + " " + Item(form, "barCheckItemGerman").Checked + " " + Item(form, "barCheckItemEnglish").Checked;
                    }
                });
                // a new window thread starts in the language the settings hold
                return chosen + " " + OnWindowThread(() =>
                {
                    using (new FormMain())
                    {
                        return Thread.CurrentThread.CurrentUICulture.Name + " " + Languages.GetCurrentLanguage().CultureInfoUi.Name;
                    }
                });
            }

            /// <summary>What the main window does with the setting: reads it at its start (into the kernel's settings) and saves the settings at Exit.</summary>
            public string ReadTestDevicePortAndSave()
            {
                var port = Settings.Default.TestDeviceComPortName;
                Settings.Default.Save();
                return port;
            }

            private static BarCheckItem Item(FormMain form, string name)
            {
                return (BarCheckItem)typeof(FormMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            }

            private static string OnWindowThread(Func<string> job)
            {
                string result = "timeout";
                var thread = new Thread(() =>
                {
                    try
                    {
                        result = job();
                    }
                    catch (Exception e)
                    {
                        result = e.ToString();
                    }
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
                thread.Join(TimeSpan.FromSeconds(120));
                return result;
            }
        }
    }
}
