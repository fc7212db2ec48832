/*
 * Protection slope characteristic; I2t is 2 here but 1 in
 * AdvancedProtectionSlopeCharacteristicEnum.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums.SwitchingDevice
{
	public enum ProtectionSlopeCharacteristicEnum
	{
		Unknown = 0,
		Standard = 1,
		I2t = 2
	}
}
