// Stands in for the WiX 3 BootstrapperCore Engine, Command and IBootstrapperEngine: the application's handle on the Burn
// engine. The engine itself (here: a host such as ExampleHost) implements IBootstrapperEngine.
using System;

namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    public interface IBootstrapperEngine
    {
        string GetVariableString(string name);
        void SetVariableString(string name, string value);
        void Log(LogLevel level, string message);
        void CloseSplashScreen();
        void Detect();
        void Plan(LaunchAction action);
        void Apply(IntPtr hwndParent);
        void Quit(int exitCode);
    }

    public sealed class Engine
    {
        private readonly IBootstrapperEngine m_Engine;

        public Engine(IBootstrapperEngine engine)
        {
            m_Engine = engine;
            StringVariables = new Variables<string>(engine.GetVariableString, engine.SetVariableString);
        }

        public Variables<string> StringVariables { get; }

        public void Log(LogLevel level, string message) => m_Engine.Log(level, message);
        public void CloseSplashScreen() => m_Engine.CloseSplashScreen();
        public void Detect() => m_Engine.Detect();
        public void Plan(LaunchAction action) => m_Engine.Plan(action);
        public void Apply(IntPtr hwndParent) => m_Engine.Apply(hwndParent);
        public void Quit(int exitCode) => m_Engine.Quit(exitCode);

        public sealed class Variables<T>
        {
            private readonly Func<string, T> m_Get;
            private readonly Action<string, T> m_Set;

            internal Variables(Func<string, T> get, Action<string, T> set) { m_Get = get; m_Set = set; }

            public T this[string name] { get => m_Get(name); set => m_Set(name, value); }
        }
    }

    public sealed class Command
    {
        private readonly string[] m_Args;

        public Command(LaunchAction action, Display display, string[] args)
        {
            Action = action;
            Display = display;
            m_Args = args;
        }

        public LaunchAction Action { get; }
        public Display Display { get; }
        public RelationType Relation { get; set; }
        public ResumeType Resume { get; set; }

        public string[] GetCommandLineArgs() => m_Args;
    }
}
