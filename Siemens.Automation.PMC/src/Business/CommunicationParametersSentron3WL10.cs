/*
 * Reuses the generic breaker parameters and adds plant and location identifier mappings to TagName
 * and UserData; the static constructor runs once for the type, so they are appended a single time.
 */
using Siemens.Automation.PMC.Business.Devices;

// Communication parameters for Sentron3 WL10 and WT10 projects

namespace Siemens.Automation.PMC.Business
{
    internal class CommunicationParametersSentron3WL10 : CommunicationParametersBreaker
    {
        static CommunicationParametersSentron3WL10()
        {
            AddMapping(new PropertyMapping("PlantIdentifier","TagName"));
            AddMapping(new PropertyMapping("LocationIdentifier", "UserData"));
        }
    }
}
