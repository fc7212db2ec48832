/*
 * Application root contract: a dirty flag, the notification handler, the current project and its
 * handler, and culture from IApplicationCulture. The phase identifier and temperature unit setters
 * take an isLoading flag.
 */
using ProfiBusMaster;
using Siemens.Automation.PMC.Business.Notification;

namespace Siemens.Automation.PMC.Business
{
    public interface IApplication : IApplicationCulture
    {
        bool IsDirty { get; set; }
        bool IsShowVersions { get; }
        INotificationHandler NotificationHandler { get; }
        IProject Project { get; }
        ProjectHandler ProjectHandler { get; }

        void SetPhaseIdentifier(PhaseIdentifierType phaseIdentifierType, bool isLoading);

        void SetTemeratureUnit(TemperatureUnitType temperatureUnitType, bool isLoading);
    }
}
