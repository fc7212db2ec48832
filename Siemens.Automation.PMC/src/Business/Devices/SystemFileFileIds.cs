/*
 * Names each device file as a pair of a device id and a stream id. The pairs are built once, when
 * the class is first used. Every field goes through CreateFileId, so all entries are made the same
 * way. Stream numbers repeat across devices, so only the pair tells files apart:
 * TD500_TEST_RESULTS and TD400_TEST_RESULTS both use stream 1 and differ only by device. Reading
 * any field here first runs the static initialization of SystemFileDeviceIds and
 * SystemFileStreamIds, because every initializer reads their fields.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
	/// <summary>
	/// The class is internal, so its public fields reach only code in this assembly. Being static
	/// readonly, each entry is set once during type initialization, cannot be reassigned, and is
	/// one instance shared by all callers.
	/// </summary>
	internal static class SystemFileFileIds
	{
		/// <summary>
		/// Wraps the SystemFileFileId constructor so each field below is a single call. It adds no
		/// checks and no caching, so every call makes a new object from whatever device and stream
		/// it is given.
		/// </summary>
		private static SystemFileFileId CreateFileId(SystemFileDeviceId deviceId, SystemFileStreamId streamId)
		{
			return new SystemFileFileId(deviceId, streamId);
		}

		/// <summary>
		/// Field initializers run top to bottom in the order written, so an entry may only rely on
		/// entries above it, though none here reads another.
		/// </summary>
		public static readonly SystemFileFileId MCCB_TRIP_LOG = CreateFileId(SystemFileDeviceIds.MCCB, SystemFileStreamIds.MCCB_TRIP_LOG);
		public static readonly SystemFileFileId TD500_TEST_RESULTS = CreateFileId(SystemFileDeviceIds.TD500, SystemFileStreamIds.TD500_TEST_RESULTS);
		public static readonly SystemFileFileId TD400_TEST_RESULTS = CreateFileId(SystemFileDeviceIds.TD400, SystemFileStreamIds.TD400_TEST_RESULTS);
		/// <summary>
		/// COM800 has two files on one device: the switching log on stream 1 and the HKI log on
		/// stream 2. One device id can therefore appear in several entries, each with a different
		/// stream.
		/// </summary>
		public static readonly SystemFileFileId COM800_SWITCHING_LOG = CreateFileId(SystemFileDeviceIds.COM800, SystemFileStreamIds.COM800_SWITCHING_LOG);
		public static readonly SystemFileFileId COM800_HKI_LOG = CreateFileId(SystemFileDeviceIds.COM800, SystemFileStreamIds.COM800_HKI_LOG);
		public static readonly SystemFileFileId MCCB_MF_HKI_LOG = CreateFileId(SystemFileDeviceIds.MCCB, SystemFileStreamIds.MCCB_MF_HKI_LOG);
		public static readonly SystemFileFileId MCCB_PF_HKI_LOG = CreateFileId(SystemFileDeviceIds.MCCB, SystemFileStreamIds.MCCB_PF_HKI_LOG);
		public static readonly SystemFileFileId RCD_HKI_LOG = CreateFileId(SystemFileDeviceIds.RCD, SystemFileStreamIds.RCD_HKI_LOG);
		public static readonly SystemFileFileId SEO_HKI_LOG = CreateFileId(SystemFileDeviceIds.SEO, SystemFileStreamIds.SEO_HKI_LOG);
		/// <summary>
		/// The COM060 bootloader and application use streams 8 and 9 on the same device. These are
		/// the numbers TD500, TD400 and COM800 also use for their bootloader and application
		/// streams.
		/// </summary>
		public static readonly SystemFileFileId COM060_BOOTLOADER = CreateFileId(SystemFileDeviceIds.COM060, SystemFileStreamIds.COM060_BOOTLOADER);
		public static readonly SystemFileFileId COM060_APPLICATION = CreateFileId(SystemFileDeviceIds.COM060, SystemFileStreamIds.COM060_APPLICATION);
		public static readonly SystemFileFileId PAC3200T_APPLICATION = CreateFileId(SystemFileDeviceIds.PAC3200T, SystemFileStreamIds.PAC3200T_APPLICATION);
		public static readonly SystemFileFileId PAC3200T_WEBSERVER = CreateFileId(SystemFileDeviceIds.PAC3200T, SystemFileStreamIds.PAC3200T_WEBSERVER);
		/// <summary>
		/// The PAC3200T and PAC2200 energy files both sit on streams 90 and 91. Only the device id
		/// tells a PAC3200T daily-energy file from a PAC2200 one.
		/// </summary>
		public static readonly SystemFileFileId PAC3200T_DAILY_ENERGIES = CreateFileId(SystemFileDeviceIds.PAC3200T, SystemFileStreamIds.PAC3200T_DAILY_ENERGIES);
		public static readonly SystemFileFileId PAC3200T_MONTHLY_ENERGIES = CreateFileId(SystemFileDeviceIds.PAC3200T, SystemFileStreamIds.PAC3200T_MONTHLY_ENERGIES);
		public static readonly SystemFileFileId PAC2200_APPLICATION = CreateFileId(SystemFileDeviceIds.PAC2200, SystemFileStreamIds.PAC2200_APPLICATION);
		public static readonly SystemFileFileId PAC2200_WEBSERVER = CreateFileId(SystemFileDeviceIds.PAC2200, SystemFileStreamIds.PAC2200_WEBSERVER);
		public static readonly SystemFileFileId PAC2200_DAILY_ENERGIES = CreateFileId(SystemFileDeviceIds.PAC2200, SystemFileStreamIds.PAC2200_DAILY_ENERGIES);
		public static readonly SystemFileFileId PAC2200_MONTHLY_ENERGIES = CreateFileId(SystemFileDeviceIds.PAC2200, SystemFileStreamIds.PAC2200_MONTHLY_ENERGIES);
		public static readonly SystemFileFileId NCONDUCTOR_APPLICATION = CreateFileId(SystemFileDeviceIds.NCONDUCTOR, SystemFileStreamIds.NCONDUCTOR_BOOTLOADER);
		public static readonly SystemFileFileId PAC4200_BOOTLOADER = CreateFileId(SystemFileDeviceIds.PAC4200, SystemFileStreamIds.PAC4200_BOOTLOADER);
		public static readonly SystemFileFileId PAC4200_APPLICATION = CreateFileId(SystemFileDeviceIds.PAC4200, SystemFileStreamIds.PAC4200_APPLICATION);
		public static readonly SystemFileFileId PAC4200_LANGUAGE = CreateFileId(SystemFileDeviceIds.PAC4200, SystemFileStreamIds.PAC4200_LANGUAGE);
		public static readonly SystemFileFileId PAC4200_WEBSERVER = CreateFileId(SystemFileDeviceIds.PAC4200, SystemFileStreamIds.PAC4200_WEBSERVER);
		public static readonly SystemFileFileId COM35_APPLICATION = CreateFileId(SystemFileDeviceIds.COM35, SystemFileStreamIds.COM35_APPLICATION);
		public static readonly SystemFileFileId PAC3220_APPLICATION = CreateFileId(SystemFileDeviceIds.PAC3220, SystemFileStreamIds.PAC3220_APPLICATION);
		public static readonly SystemFileFileId CDC_APPLICATION = CreateFileId(SystemFileDeviceIds.CDC, SystemFileStreamIds.CDC_APPLICATION);
		public static readonly SystemFileFileId PAC3220_WEBSERVER = CreateFileId(SystemFileDeviceIds.PAC3220, SystemFileStreamIds.PAC3220_WEBSERVER);
		public static readonly SystemFileFileId PAC3120_APPLICATION = CreateFileId(SystemFileDeviceIds.PAC3120, SystemFileStreamIds.PAC3120_APPLICATION);
		public static readonly SystemFileFileId PAC1020_APPLICATION = CreateFileId(SystemFileDeviceIds.PAC1020, SystemFileStreamIds.PAC1020_APPLICATION);
		public static readonly SystemFileFileId PROFINET_APPLICATION = CreateFileId(SystemFileDeviceIds.PROFINET, SystemFileStreamIds.PROFINET_APPLICATION);
		/// <summary>
		/// Each 3WA module is its own device with its own stream number (12, 10, 11, 8 and 14
		/// below). These five entries do not share a device the way the PAC entries do.
		/// </summary>
		public static readonly SystemFileFileId Sentron3WABlueModule_APPLICATION = CreateFileId(SystemFileDeviceIds.Sentron3WABlueModule, SystemFileStreamIds.Sentron3WABlueModule_APPLICATION);
		public static readonly SystemFileFileId Sentron3WAETUModule_APPLICATION = CreateFileId(SystemFileDeviceIds.Sentron3WAETUModule, SystemFileStreamIds.Sentron3WAETUModule_APPLICATION);
		public static readonly SystemFileFileId Sentron3WABSSModule_APPLICATION = CreateFileId(SystemFileDeviceIds.Sentron3WABSSModule, SystemFileStreamIds.Sentron3WABSSModule_APPLICATION);
		public static readonly SystemFileFileId Sentron3WACOM190Module_APPLICATION = CreateFileId(SystemFileDeviceIds.Sentron3WACOM190Module, SystemFileStreamIds.Sentron3WACOM190Module_APPLICATION);
		public static readonly SystemFileFileId Sentron3WAIOMModule_APPLICATION = CreateFileId(SystemFileDeviceIds.Sentron3WAIOMModule, SystemFileStreamIds.Sentron3WAIOMModule_APPLICATION);
	}
}
