/*
 * Declares an internal class with no members, holding no state or behaviour.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.MassParameterization.Data;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.MassParameterization
{
	internal class ParameterDistributor
	{
		
	}
}
