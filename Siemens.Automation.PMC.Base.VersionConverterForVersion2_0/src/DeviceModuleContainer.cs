/*
 * Holds four strings for one device module, filled by the constructor and open to later change
 * through public setters.
 */
namespace Base.VersionConverterForNewVersion
{
    public class DeviceModuleContainer
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Configuration { get; set; }
        public string ModuleType { get; set; }
        /// <summary>
        /// Stores each argument as given, with no null or empty checks.
        /// </summary>
        public DeviceModuleContainer(string deviceName, string deviceDescription,
            string deviceConfiguration, string deviceModuleType)
        {
            this.Name = deviceName;
            this.Description = deviceDescription;
            this.Configuration = deviceConfiguration;
            this.ModuleType = deviceModuleType;
        }
    }
}
