// Example host doing the WiX Burn engine's part for a bootstrapper application: it creates the application named by
// the [assembly: BootstrapperApplication] attribute of the given assembly, starts it, and answers its Detect, Plan,
// Apply and Quit with the engine events. The packages are those of BootstrapperApplicationData.xml beside the assembly;
// which of them are installed is kept in a state file, one package id a line. Nothing is really installed.
//   ExampleHost.exe <application.dll> [/install|/uninstall] [/passive|/quiet] /log <file> /state <file> [/related <version>]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace ExampleHost
{
    internal class Program : IBootstrapperEngine
    {
        private readonly Dictionary<string, string> m_Variables = new Dictionary<string, string>();
        private readonly Dictionary<string, RequestState> m_Plan = new Dictionary<string, RequestState>();
        private string[] m_Packages;
        private HashSet<string> m_Installed;
        private string m_StateFile;
        private Version m_RelatedVersion;
        private IBootstrapperApplication m_Application;

        private static int Main(string[] args)
        {
            string Option(string name) => args.SkipWhile(a => a != name).Skip(1).FirstOrDefault();
            var host = new Program { m_StateFile = Option("/state") };
            host.m_Variables["WixBundleLog"] = Path.GetFullPath(Option("/log"));
            if (Option("/related") != null) host.m_RelatedVersion = new Version(Option("/related"));
            host.m_Packages = XDocument.Load(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(args[0])), "BootstrapperApplicationData.xml"))
                .Descendants().Where(x => x.Name.LocalName == "WixPackageProperties").Select(x => (string)x.Attribute("Package")).ToArray();
            host.m_Installed = new HashSet<string>(File.Exists(host.m_StateFile) ? File.ReadAllLines(host.m_StateFile) : new string[0]);
            var command = new Command(
                args.Contains("/uninstall") ? LaunchAction.Uninstall : LaunchAction.Install,
                args.Contains("/quiet") ? Display.None : args.Contains("/passive") ? Display.Passive : Display.Full,
                args.Skip(1).ToArray());
            host.m_Application = BootstrapperApplicationFactory.Create(Path.GetFullPath(args[0]), host, command);
            var thread = new Thread(host.m_Application.OnStartup);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            host.Log(LogLevel.Error, "The application ended without Quit");
            return 1;
        }

        public string GetVariableString(string name) => m_Variables.TryGetValue(name, out string value) ? value : "";

        public void SetVariableString(string name, string value) => m_Variables[name] = value;

        public void Log(LogLevel level, string message) => File.AppendAllText(m_Variables["WixBundleLog"], $"[{level}] {message}{Environment.NewLine}");

        public void CloseSplashScreen() => Log(LogLevel.Standard, "CloseSplashScreen");

        public void Detect()
        {
            Log(LogLevel.Standard, "Detect");
            m_Application.OnEvent(new DetectBeginEventArgs { Installed = m_Installed.Count > 0, PackageCount = m_Packages.Length });
            if (m_RelatedVersion != null)
            {
                m_Application.OnEvent(new DetectRelatedBundleEventArgs { BundleTag = "", ProductCode = "related", RelationType = RelationType.Upgrade, PerMachine = true, Version = m_RelatedVersion });
            }
            foreach (string package in m_Packages)
            {
                m_Application.OnEvent(new DetectPackageBeginEventArgs { PackageId = package });
                m_Application.OnEvent(new DetectPackageCompleteEventArgs { PackageId = package, State = State(package) });
            }
            m_Application.OnEvent(new DetectCompleteEventArgs());
        }

        public void Plan(LaunchAction action)
        {
            Log(LogLevel.Standard, "Plan " + action);
            m_Plan.Clear();
            m_Application.OnEvent(new PlanBeginEventArgs { PackageCount = m_Packages.Length });
            if (m_RelatedVersion != null)
            {
                m_Application.OnEvent(new PlanRelatedBundleEventArgs { BundleId = "related", State = action == LaunchAction.Uninstall ? RequestState.None : RequestState.Absent });
            }
            foreach (string package in m_Packages)
            {
                var args = new PlanPackageBeginEventArgs { PackageId = package, State = action == LaunchAction.Uninstall ? RequestState.Absent : RequestState.Present };
                m_Application.OnEvent(args);
                m_Plan[package] = args.State;
                m_Application.OnEvent(new PlanPackageCompleteEventArgs { PackageId = package, Requested = args.State, State = State(package) });
            }
            m_Application.OnEvent(new PlanCompleteEventArgs());
        }

        public void Apply(IntPtr hwndParent)
        {
            Log(LogLevel.Standard, "Apply");
            string[] changes = m_Packages.Where(p => m_Plan.TryGetValue(p, out RequestState s) && (s == RequestState.Present) != m_Installed.Contains(p)
                                                   && s != RequestState.None).ToArray();
            for (int i = 0; i < changes.Length; i++)
            {
                m_Application.OnEvent(new ExecuteProgressEventArgs { PackageId = changes[i], ProgressPercentage = 100, OverallPercentage = (i + 1) * 100 / changes.Length });
                bool install = m_Plan[changes[i]] == RequestState.Present;
                Log(LogLevel.Standard, (install ? "Installed " : "Removed ") + changes[i]);
                if (install) m_Installed.Add(changes[i]); else m_Installed.Remove(changes[i]);
                m_Application.OnEvent(new ExecutePackageCompleteEventArgs { PackageId = changes[i] });
            }
            File.WriteAllLines(m_StateFile, m_Installed);
            m_Application.OnEvent(new ApplyCompleteEventArgs { Restart = ApplyRestart.None });
        }

        /// <summary>
        /// As Burn does, tells the application it shuts down and ends the process with the exit code given.
        /// </summary>
        public void Quit(int exitCode)
        {
            var args = new ShutdownEventArgs();
            m_Application.OnEvent(args);
            Log(LogLevel.Standard, $"Quit {exitCode}, shutdown result {args.Result}");
            Environment.Exit(exitCode);
        }

        private PackageState State(string package) => m_Installed.Contains(package) ? PackageState.Present : PackageState.Absent;
    }
}
