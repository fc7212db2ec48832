using System;
using System.IO;
using System.Reflection;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using System.Windows.Forms;
using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Powerconfig.Base;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part023WorkbenchTests
    {
        // what Start/Program.cs does before Application.Run
        private static MainForm Start()
        {
            WorkbenchSingleton.ClientMode = WorkbenchSingleton.ClientModeEnum.Powerconfig;
            if (WorkbenchSingleton.PconfController == null)
            {
                WorkbenchSingleton.PconfController = new PconfController();
            }
            return WorkbenchSingleton.Instance.WorkbenchView;
        }

        [Fact]
        public void WorkbenchOpensInPowerconfigMode()
        {
            // on the window thread, where the workbench an earlier test made lives
            WindowThread.Run(() =>
            {
                MainForm view = Start();
                view.Show();
                Application.DoEvents();
                try
                {
                    Assert.True(view.Visible);
                    // the Powerconfig mode names the window after its own product caption
                    Assert.Contains("pconfig", view.Text);
                }
                finally
                {
                    // hidden again: a window left showing on this thread repaints while other tests' text boxes
                    // on their threads own Mono's one caret, and the two threads' caret drawing can crash
                    view.Hide();
                }
            });
        }

        [Fact]
        public void NewProjectIsSavedAsSplAndOpensAgain()
        {
            // on the window thread, where the workbench an earlier test made lives
            WindowThread.Run(() =>
            {
                // the project factory fixes its product once per process; other tests' projects may have fixed it
                // first, so this test starts it afresh as the workbench's own process does and puts it back after
                FieldInfo instance = typeof(ProjectFactory).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
                FieldInfo product = typeof(ProjectFactory).GetField("_product", BindingFlags.NonPublic | BindingFlags.Static);
                object oldInstance = instance.GetValue(null), oldProduct = product.GetValue(null);
                instance.SetValue(null, null);
                ProjectFactory.ConfigureForProduct(ProductTypeEnum.SPConfig);
                try
                {
                    SaveAndOpen();
                }
                finally
                {
                    instance.SetValue(null, oldInstance);
                    product.SetValue(null, oldProduct);
                }
            });
        }

        private static void SaveAndOpen()
        {
            Start();
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            ProjectContainer container = WorkbenchSingleton.Instance.ActiveProjectContainer;

            container.CreateProject("Plant", dir);
            container.SaveProject();
            Assert.True(File.Exists(Path.Combine(dir, "Plant." + WorkbenchSingleton.GetExtensionByProductType())));

            container.CloseProject();
            container.OpenProject("Plant", dir);
            Assert.Equal("Plant", container.Project.Name);
        }

        [Fact]
        public void DeviceCommandsGetTheirStrategies()
        {
            // on the window thread, where the workbench an earlier test made lives
            WindowThread.Run(() =>
            {
                Start();
                Assert.Equal("ConnectStrategy", PconfStrategyProvider.getStrategy("pconfToolbarConnect", null, null).GetType().Name);
                Assert.Equal("UploadConfigurationStrategy", PconfStrategyProvider.getStrategy("pconfToolbarUploadConfiguration", null, null).GetType().Name);
                Assert.Equal("DownloadConfigurationStrategy", PconfStrategyProvider.getStrategy("pconfDMDownloadConfiguration", null, null).GetType().Name);
                Assert.Equal("ResetCountersStrategy", PconfStrategyProvider.getStrategy("pconfDMResetCounters", null, null).GetType().Name);
                Assert.Equal("ResetPasswordStrategy", PconfStrategyProvider.getStrategy("pconfDMResetPassword", null, null).GetType().Name);
                Assert.Equal("DisconnectStrategy", PconfStrategyProvider.getStrategy("ClosingDisconnect", null, null).GetType().Name);
            });
        }
    }
}
