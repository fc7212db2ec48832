using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Controls.Cockpits.PasswordManager;
using Xunit;
using Old = Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace PowerConfig.Tests
{
    /// <summary>009's password safe as its password manager reads and writes it, and the conversion of a 1.x project through the converter programs beside the program.</summary>
    public class Part009PasswordConversionTests
    {
        // one per test run: a test that loads these tests into an AppDomain of its own sets it again
        private static readonly string s_AppData = Path.Combine(Path.GetTempPath(), "h7_" + System.Diagnostics.Process.GetCurrentProcess().Id);

        /// <summary>The safe's file lies in the per-user local app-data folder, which Mono takes from XDG_DATA_HOME: pointed at a temp folder when the tests load, before any test's code fixes the safe's path.</summary>
        [ModuleInitializer]
        internal static void PointAppDataAtTemp()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", s_AppData);
            // 009's commands run on the context cached at their first use; the tests' threads come and go, so it is a plain one
            Siemens.Automation.PMC.Business.Commands.CommandProcessor.Instance.MainContext = new System.Threading.SynchronizationContext();
        }

        private static string SafeFile()
        {
            string file = PasswordSafe.DefaultPSafeFile;
            Assert.StartsWith(s_AppData, file);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            return file;
        }

        private static void WriteSafe(string file, string devicePassword, string generalPassword)
        {
            new XDocument(new XElement("PasswordSafe", new XAttribute("version", "1.2"),
                new XElement("DevicePasswords", new XElement("Entry", new XAttribute("orderNumber", "7KM4212-0BA00-3AA0"), new XAttribute("serialNumber", "SN1"),
                    new XAttribute("lastUsed", "2020-01-02T03:04:05"), new XAttribute("lastChanged", "2020-01-02T03:04:05"), new XAttribute("password", devicePassword))),
                new XElement("GeneralPasswords", new XAttribute("orderBySuccessfulUseDesc", "True"),
                    new XElement("Entry", new XAttribute("password", generalPassword), new XAttribute("lastUsed", "2020-01-02T03:04:05"))))).Save(file);
        }

        /// <summary>The password manager lists the device and the general password of the safe; deleting the device entry writes the safe again, and a new manager lists the general password alone.</summary>
        [Fact]
        public void PasswordSafeIsExportedAndImportedByThePasswordManager()
        {
            string file = SafeFile();
            WriteSafe(file, PasswordCryptography.Encrypt("device1"), PasswordCryptography.Encrypt("general1"));

            using (var manager = new PasswordManager(null))
            {
                manager.Show();
                var list = manager.Controls.OfType<ListView>().Single();
                Assert.Equal("7KM4212-0BA00-3AA0:SN1", list.Items[0].Text);
                Assert.Equal("general1", ((PasswordSafeValue)list.Items[1].Tag).Password);
                list.Items[0].Selected = true;
                manager.Controls.OfType<Button>().Single().PerformClick();
            }

            Assert.Equal("1.2", XDocument.Load(file).Root.Attribute("version").Value);
            using (var manager = new PasswordManager(null))
            {
                var list = manager.Controls.OfType<ListView>().Single();
                Assert.Equal(new[] { "general1" }, list.Items.Cast<ListViewItem>().Select(x => ((PasswordSafeValue)x.Tag).Password));
            }
        }

        /// <summary>A device password that does not decrypt (a safe of another user) fails the whole import: the safe loads as null.</summary>
        [Fact]
        public void UndecryptableDevicePasswordFailsTheImport()
        {
            string file = SafeFile();
            WriteSafe(file, Convert.ToBase64String(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }), PasswordCryptography.Encrypt("general1"));

            Assert.Null(typeof(PasswordSafe).GetMethod("Load", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
        }

        /// <summary>A 1.x project made by 013 is opened by the program (030's exe, given the file as a user does) and, once its old-version question is answered, converted through the programs 001, 022 and 036 beside it into a current project with the same tree.</summary>
        [Fact]
        public void OldVersion1ProjectIsConvertedThroughTheConverterPrograms()
        {
            string dir = Path.Combine(Path.GetTempPath(), "h7_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Old.ProjectFactory factory = Old.ProjectFactory.Instance(new CultureInfo("en"));
            Old.Project old = factory.CreateProject(ProductTypeEnum.SPConfig, "Old", "", dir);
            factory.SaveProjectBase(old);
            factory.CloseProject(old);
            // the program opens .spl, the extension 013's settings give a powerconfig project
            string file = Path.Combine(dir, "Old.spl");
            File.Move(Path.Combine(dir, "Old." + factory.ProjectExtension), file);

            var exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ProjectHandler).Assembly.CodeBase).LocalPath), "Siemens.Automation.PMC.PowerConfig.exe");
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + file + "\"") { UseShellExecute = false };
            info.EnvironmentVariables["TMPDIR"] = dir;
            var log = Path.Combine(dir, "Siemens.Automation.PMC.PowerConfig.Log.log");
            using (var program = Process.Start(info))
            {
                try
                {
                    var until = DateTime.Now.AddSeconds(90);
                    while (!program.HasExited && DateTime.Now < until && !XDoTool("search --onlyvisible --name ^OK$"))
                        Thread.Sleep(500);
                    // the question whether to convert the old project is answered with OK
                    Assert.True(XDoTool("key Return"));
                    while (!program.HasExited && DateTime.Now < until && !(File.Exists(log) && ReadShared(log).Contains("SetCurrentItem to: Old")))
                        Thread.Sleep(500);
                    Assert.Contains("SetCurrentItem to: Old", ReadShared(log));
                }
                finally
                {
                    if (!program.HasExited) program.Kill();
                }
            }

            Assert.True(File.Exists(file + ".backup_V11"));
            using (var handler = new ProjectHandler(null))
            {
                Assert.True(handler.OpenProject(Path.Combine(dir, "Old.splx"), Project.OpenType.Import));
                Assert.Equal(new[] { "Old Project " }, handler.Project.Index.Items.Select(x => x.Name + " " + x.TypeId + " " + x.Parent));
            }
        }

        private static bool XDoTool(string arguments)
        {
            using (var tool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                tool.StandardOutput.ReadToEnd();
                tool.WaitForExit();
                return tool.ExitCode == 0;
            }
        }

        private static string ReadShared(string file)
        {
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>Stands in for the attribute .NET 5 brings, so that the compiler emits a module initializer for net48.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
