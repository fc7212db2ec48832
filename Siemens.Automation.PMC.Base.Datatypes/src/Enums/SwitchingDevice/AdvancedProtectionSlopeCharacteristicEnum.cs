/*
 * Advanced protection slope characteristic: Unknown at 0, then I2t at 1 and I4t at 2.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums.SwitchingDevice
{
	public enum AdvancedProtectionSlopeCharacteristicEnum
	{
		Unknown = 0,
		I2t = 1,
		I4t = 2
	}
}
