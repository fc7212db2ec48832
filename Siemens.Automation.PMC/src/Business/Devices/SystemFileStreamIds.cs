/*
 * Gives each stream on a device a fixed number, held as one SystemFileStreamId object per name.
 * The numbers are unique only within a device: many devices reuse 8 and 9, and RCD_HKI_LOG and
 * SEO_HKI_LOG are both 2. A stream id alone therefore does not pick out a file, so it is paired
 * with a device id in SystemFileFileIds. Every field calls new, so fields with equal numbers are
 * still separate objects.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
	/// <summary>
	/// The class and its fields are internal, readonly and static. The set is fixed at type
	/// initialization and shared by every caller in the assembly.
	/// </summary>
	internal static class SystemFileStreamIds
	{
		/// <summary>
		/// The MCCB numbers 3, 23 and 12 do not form a run, and each is used exactly as written.
		/// Changing one changes which stream every MCCB file id built from it refers to.
		/// </summary>
		internal static readonly SystemFileStreamId MCCB_TRIP_LOG = new SystemFileStreamId(3);
		internal static readonly SystemFileStreamId MCCB_MF_HKI_LOG = new SystemFileStreamId(23);
		internal static readonly SystemFileStreamId MCCB_PF_HKI_LOG = new SystemFileStreamId(12);
		internal static readonly SystemFileStreamId RCD_HKI_LOG = new SystemFileStreamId(2);
		internal static readonly SystemFileStreamId SEO_HKI_LOG = new SystemFileStreamId(2);
		/// <summary>
		/// TD500 uses 1 for test results and 2 for the HKI log, then 8, 9 and 10 for bootloader,
		/// application and DPS. TD400 below repeats the same five numbers.
		/// </summary>
		internal static readonly SystemFileStreamId TD500_TEST_RESULTS = new SystemFileStreamId(1);
		internal static readonly SystemFileStreamId TD500_HKI_LOG = new SystemFileStreamId(2);
		internal static readonly SystemFileStreamId TD500_BOOTLOADER = new SystemFileStreamId(8);
		internal static readonly SystemFileStreamId TD500_APPLICATION = new SystemFileStreamId(9);
		internal static readonly SystemFileStreamId TD500_DPS = new SystemFileStreamId(10);
		internal static readonly SystemFileStreamId TD400_TEST_RESULTS = new SystemFileStreamId(1);
		internal static readonly SystemFileStreamId TD400_HKI_LOG = new SystemFileStreamId(2);
		internal static readonly SystemFileStreamId TD400_BOOTLOADER = new SystemFileStreamId(8);
		internal static readonly SystemFileStreamId TD400_APPLICATION = new SystemFileStreamId(9);
		internal static readonly SystemFileStreamId TD400_DPS = new SystemFileStreamId(10);
		/// <summary>
		/// COM800 adds 11 and 12 for the signed bootloader and application, alongside the unsigned
		/// 8 and 9. DSP800 further down uses the same four numbers but has no DPS stream.
		/// </summary>
		internal static readonly SystemFileStreamId COM800_SWITCHING_LOG = new SystemFileStreamId(1);
		internal static readonly SystemFileStreamId COM800_BOOTLOADER = new SystemFileStreamId(8);
		internal static readonly SystemFileStreamId COM800_APPLICATION = new SystemFileStreamId(9);
		internal static readonly SystemFileStreamId COM800_DPS = new SystemFileStreamId(10);
		internal static readonly SystemFileStreamId COM800_HKI_LOG = new SystemFileStreamId(2);
		internal static readonly SystemFileStreamId COM800_BOOTLOADER_SIGNED = new SystemFileStreamId(11);
		internal static readonly SystemFileStreamId COM800_APPLICATION_SIGNED = new SystemFileStreamId(12);
		internal static readonly SystemFileStreamId COM060_BOOTLOADER = new SystemFileStreamId(8);
		internal static readonly SystemFileStreamId COM060_APPLICATION = new SystemFileStreamId(9);
		internal static readonly SystemFileStreamId COM060_DPS = new SystemFileStreamId(10);
		internal static readonly SystemFileStreamId DSP800_BOOTLOADER = new SystemFileStreamId(8);
		internal static readonly SystemFileStreamId DSP800_APPLICATION = new SystemFileStreamId(9);
		internal static readonly SystemFileStreamId DSP800_BOOTLOADER_SIGNED = new SystemFileStreamId(11);
		internal static readonly SystemFileStreamId DSP800_APPLICATION_SIGNED = new SystemFileStreamId(12);
		internal static readonly SystemFileStreamId PAC3200T_APPLICATION = new SystemFileStreamId(8);
		internal static readonly SystemFileStreamId PAC3200T_WEBSERVER = new SystemFileStreamId(9);
		/// <summary>
		/// On both PAC3200T and PAC2200, the energy streams are 90 and 91, set apart from the 8 and
		/// 9 used for application and web server.
		/// </summary>
		internal static readonly SystemFileStreamId PAC3200T_DAILY_ENERGIES = new SystemFileStreamId(90);
		internal static readonly SystemFileStreamId PAC3200T_MONTHLY_ENERGIES = new SystemFileStreamId(91);
		internal static readonly SystemFileStreamId PAC2200_APPLICATION = new SystemFileStreamId(8);
		internal static readonly SystemFileStreamId PAC2200_WEBSERVER = new SystemFileStreamId(9);
		internal static readonly SystemFileStreamId PAC2200_DAILY_ENERGIES = new SystemFileStreamId(90);
		internal static readonly SystemFileStreamId PAC2200_MONTHLY_ENERGIES = new SystemFileStreamId(91);
		internal static readonly SystemFileStreamId NCONDUCTOR_BOOTLOADER = new SystemFileStreamId(8);
		/// <summary>
		/// AUXCOM, MCBEM, AFDDEM and SMARTFUSE all use 9 for their application stream.
		/// </summary>
		internal static readonly SystemFileStreamId AUXCOM_APPLICATION = new SystemFileStreamId(9);
		internal static readonly SystemFileStreamId MCBEM_APPLICATION = new SystemFileStreamId(9);
		internal static readonly SystemFileStreamId AFDDEM_APPLICATION = new SystemFileStreamId(9);
		internal static readonly SystemFileStreamId SMARTFUSE_APPLICATION = new SystemFileStreamId(9);
		/// <summary>
		/// PAC4200 runs from 8 to 11 across bootloader, application, language and web server. Its
		/// web server is therefore 11, where PAC3200T, PAC2200 and PAC3220 use 9.
		/// </summary>
		internal static readonly SystemFileStreamId PAC4200_BOOTLOADER = new SystemFileStreamId(8);
		internal static readonly SystemFileStreamId PAC4200_APPLICATION = new SystemFileStreamId(9);
		internal static readonly SystemFileStreamId PAC4200_LANGUAGE = new SystemFileStreamId(10);
		internal static readonly SystemFileStreamId PAC4200_WEBSERVER = new SystemFileStreamId(11);
		internal static readonly SystemFileStreamId COM35_APPLICATION = new SystemFileStreamId(9);
		internal static readonly SystemFileStreamId PAC3220_APPLICATION = new SystemFileStreamId(8);
		internal static readonly SystemFileStreamId PAC3220_WEBSERVER = new SystemFileStreamId(9);
		internal static readonly SystemFileStreamId PAC3120_APPLICATION = new SystemFileStreamId(8);
		internal static readonly SystemFileStreamId PAC1020_APPLICATION = new SystemFileStreamId(8);
		internal static readonly SystemFileStreamId CDC_APPLICATION = new SystemFileStreamId(8);
		internal static readonly SystemFileStreamId PROFINET_APPLICATION = new SystemFileStreamId(9);
		/// <summary>
		/// Each 3WA module has a different number (12, 10, 11, 8, 14), while every other
		/// application stream above is 8 or 9.
		/// </summary>
		internal static readonly SystemFileStreamId Sentron3WABlueModule_APPLICATION = new SystemFileStreamId(12);
		internal static readonly SystemFileStreamId Sentron3WAETUModule_APPLICATION = new SystemFileStreamId(10);
		internal static readonly SystemFileStreamId Sentron3WABSSModule_APPLICATION = new SystemFileStreamId(11);
		internal static readonly SystemFileStreamId Sentron3WACOM190Module_APPLICATION = new SystemFileStreamId(8);
		internal static readonly SystemFileStreamId Sentron3WAIOMModule_APPLICATION = new SystemFileStreamId(14);
	}
}
