using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Notification;

namespace PowerConfig.Tests
{
    /// <summary>The main window's part for 009's project handler: the application it tells, a new project left as made.</summary>
    internal class TestApplication : IApplication, INewProject
    {
        public bool IsDirty { get; set; }
        public bool IsShowVersions => false;
        public INotificationHandler NotificationHandler => Siemens.Automation.PMC.Business.Notification.NotificationHandler.Instance;
        public IProject Project => ProjectHandler.Project;
        public ProjectHandler ProjectHandler { get; set; }
        public void SetPhaseIdentifier(PhaseIdentifierType phaseIdentifierType, bool isLoading) { }
        public void SetTemeratureUnit(TemperatureUnitType temperatureUnitType, bool isLoading) { }
        public void SetCulture(Language language, bool isInitializing) { }
        public void WriteToProject(Project project) { }
    }
}
