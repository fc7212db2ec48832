/*
 * Builds the driver's fixed table of register descriptions: one static method fills the shared
 * RegInfos list with 495 entries, numbered 0 to 494. Each InitStaticReg call passes a long display
 * name, a short name, a slot index, two numeric arguments and a category. The last two slots also
 * get hand-built string tables after their calls. Any exception stops the rest of the filling and
 * is written to the Windows Application event log. A check loop then logs the first slot still
 * left null, so a gap in the numbering shows up as an error entry instead of passing silently.
 */
using System;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDISBEC : DDI
	{
		#region Public Methods

		/// <summary>
		/// Registers every known entry by index and category. It has no parameters and returns
		/// nothing, so its only effects are on the static RegInfos list and the event log. Calling
		/// it again reuses the existing list and runs every InitStaticReg call a second time over
		/// the same slots. Run it before any code indexes RegInfos. Until then, slots that were
		/// never filled are null, and code that dereferences them fails the way the check loop at
		/// the end anticipates.
		/// </summary>
		public static void InitStaticRegInfo()
		{
			// Sets both the capacity passed to RegInfoList and the bound of the check loop at the
			// end. The explicit indices below run from 0 to 494 with no gaps, which is exactly 495
			// slots. A new register takes index 495 and needs this raised to 496. Otherwise the
			// list may be too small and the check loop will not look at the new slot.
			int maxinfos = 495;

			// Covers every registration. The first call that throws skips all later calls,
			// including the string tables for slots 493 and 494. The catch then logs the message
			// and execution continues into the check loop, which reports the first slot left
			// empty.
			try
			{

				// The list is only created when none exists yet. A second call keeps the earlier
				// instance with its earlier capacity and writes into the same slots again, and
				// maxinfos has no effect on it.
				if (RegInfos == null)
					RegInfos = new RegInfoList(maxinfos);
				// Indices 0 to 36 are live readings in REG_REALTIME. Each call's third argument is
				// its slot number and goes up by one per call. Slots 493 and 494 are read back by
				// that number right after their calls, so the number picks the slot. Reordering
				// calls is harmless, but every number from 0 to 494 must appear exactly once.
				InitStaticReg("Amps Phase A", "APhA", 0, 2, 3, RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase B", "APhB", 1, 2, 3, RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase C", "APhC", 2, 2, 3, RegCategories.REG_REALTIME);
				InitStaticReg("Amps Average", "AAvg", 3, 2, 3, RegCategories.REG_REALTIME);
				InitStaticReg("Amps Ground", "AGnd", 4, 2, 3, RegCategories.REG_REALTIME);
				InitStaticReg("Amps Neutral", "ANeu", 5, 2, 3, RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase A", "VPhA", 6, 2, 3, RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase B", "VPhB", 7, 2, 3, RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase C", "VPhC", 8, 2, 3, RegCategories.REG_REALTIME);
				InitStaticReg("Volts Average", "VAvg", 9, 2, 3, RegCategories.REG_REALTIME);
				// The line-to-line voltages and their average, indices 10 to 13, use the same 2
				// and 3 arguments as the phase currents and voltages above. Only the names and the
				// index set them apart.
				InitStaticReg("Volts L-L AB", "VPhAB", 10, 2, 3, RegCategories.REG_REALTIME);
				InitStaticReg("Volts L-L BC", "VPhBC", 11, 2, 3, RegCategories.REG_REALTIME);
				InitStaticReg("Volts L-L CA", "VPhCA", 12, 2, 3, RegCategories.REG_REALTIME);
				InitStaticReg("Volts L-L Average", "VLLAvg", 13, 2, 3, RegCategories.REG_REALTIME);
				// Crest factor (fifth argument 15), power factor (16) and frequency (17) use a
				// different fifth argument from the amps and volts. The same three values come
				// back in the min/max block for the matching quantities: 15 for crest factor, 16
				// for power factor and 17 for frequency.
				InitStaticReg("Crest Factor Phase A", "CFPhA", 14, 2, 15, RegCategories.REG_REALTIME);
				InitStaticReg("Crest Factor Phase B", "CFPhB", 15, 2, 15, RegCategories.REG_REALTIME);
				InitStaticReg("Crest Factor Phase C", "CFPhC", 16, 2, 15, RegCategories.REG_REALTIME);
				InitStaticReg("Power Factor Phase A", "PFA", 17, 2, 16, RegCategories.REG_REALTIME);
				InitStaticReg("Power Factor Phase B", "PFB", 18, 2, 16, RegCategories.REG_REALTIME);
				InitStaticReg("Power Factor Phase C", "PFC", 19, 2, 16, RegCategories.REG_REALTIME);
				InitStaticReg("Frequency", "Freq", 20, 2, 17, RegCategories.REG_REALTIME);
				InitStaticReg("Amp Demand", "ADmd", 21, 2, 3, RegCategories.REG_REALTIME);
				// kW demand, kW and kvar take 6 and 18, while kVA and the energy totals below take
				// 5 and 19. The second and third arguments are therefore not the same across the
				// power group. Copy them from a sibling of the same kind, not from the nearest
				// line.
				InitStaticReg("kW Demand", "kWD", 22, 6, 18, RegCategories.REG_REALTIME);
				InitStaticReg("kW Demand Time", "kWDT", 23, 2, 39, RegCategories.REG_REALTIME);
				InitStaticReg("kW", "kW", 24, 6, 18, RegCategories.REG_REALTIME);
				InitStaticReg("kvar", "kVAR", 25, 6, 18, RegCategories.REG_REALTIME);
				InitStaticReg("kVA", "kVA", 26, 5, 19, RegCategories.REG_REALTIME);
				InitStaticReg("kW Hours", "kWh", 27, 5, 19, RegCategories.REG_REALTIME);
				InitStaticReg("Reverse kW Hours", "RevkWh", 28, 5, 19, RegCategories.REG_REALTIME);
				InitStaticReg("kvar Hours", "kVAR Hours", 29, 5, 19, RegCategories.REG_REALTIME);
				InitStaticReg("Reverse kVAR Hours", "RevkVARh", 30, 5, 19, RegCategories.REG_REALTIME);
				// Amp and volt unbalance per phase, indices 31 to 36, close the REG_REALTIME run.
				// The next index, 37, starts the harmonic category.
				InitStaticReg("Amp Unbalance Phase A", "AmpUnbalA", 31, 2, 3, RegCategories.REG_REALTIME);
				InitStaticReg("Amp Unbalance Phase B", "AmpUnbalB", 32, 2, 3, RegCategories.REG_REALTIME);
				InitStaticReg("Amp Unbalance Phase C", "AmpUnbalC", 33, 2, 3, RegCategories.REG_REALTIME);
				InitStaticReg("Volt Unbalance Phase A", "VoltUnbalA", 34, 2, 3, RegCategories.REG_REALTIME);
				InitStaticReg("Volt Unbalance Phase B", "VoltUnbalB", 35, 2, 3, RegCategories.REG_REALTIME);
				InitStaticReg("Volt Unbalance Phase C", "VoltUnbalC", 36, 2, 3, RegCategories.REG_REALTIME);
				// Indices 37 to 40 hold total harmonic distortion for phases A, B, C and neutral
				// with fifth argument 40. The per-harmonic entries after them use 1 and 1 and
				// share the REG_HARMONIC category.
				InitStaticReg("THD Phase A", "THDA", 37, 1, 40, RegCategories.REG_HARMONIC);
				InitStaticReg("THD Phase B", "THDB", 38, 1, 40, RegCategories.REG_HARMONIC);
				InitStaticReg("THD Phase C", "THDC", 39, 1, 40, RegCategories.REG_HARMONIC);
				InitStaticReg("THD Phase N", "THDN", 40, 1, 40, RegCategories.REG_HARMONIC);
				// Odd harmonics 3 to 19 each take four consecutive slots in the order A, B, C,
				// neutral. The index is 41 + 4 × ((h − 3) / 2) + offset, where the offset runs
				// from 0 for A to 3 for neutral. For the 11th harmonic on phase C: 41 + 4 × 4 + 2
				// = 59. The 19th harmonic neutral ends the block at 41 + 4 × 8 + 3 = 76.
				InitStaticReg("3rd Harmonic Phase A", "HD3A", 41, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("3rd Harmonic Phase B", "HD3B", 42, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("3rd Harmonic Phase C", "HD3C", 43, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("3rd Harmonic Neutral", "HD3N", 44, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("5th Harmonic Phase A", "HD5A", 45, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("5th Harmonic Phase B", "HD5B", 46, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("5th Harmonic Phase C", "HD5C", 47, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("5th Harmonic Neutral", "HD5N", 48, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("7th Harmonic Phase A", "HD7A", 49, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("7th Harmonic Phase B", "HD7B", 50, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("7th Harmonic Phase C", "HD7C", 51, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("7th Harmonic Neutral", "HD7N", 52, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("9th Harmonic Phase A", "HD9A", 53, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("9th Harmonic Phase B", "HD9B", 54, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("9th Harmonic Phase C", "HD9C", 55, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("9th Harmonic Neutral", "HD9N", 56, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("11th Harmonic Phase A", "HD11A", 57, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("11th Harmonic Phase B", "HD11B", 58, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("11th Harmonic Phase C", "HD11C", 59, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("11th Harmonic Neutral", "HD11N", 60, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("13th Harmonic Phase A", "HD13A", 61, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("13th Harmonic Phase B", "HD13B", 62, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("13th Harmonic Phase C", "HD13C", 63, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("13th Harmonic Neutral", "HD13N", 64, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("15th Harmonic Phase A", "HD15A", 65, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("15th Harmonic Phase B", "HD15B", 66, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("15th Harmonic Phase C", "HD15C", 67, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("15th Harmonic Neutral", "HD15N", 68, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("17th Harmonic Phase A", "HD17A", 69, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("17th Harmonic Phase B", "HD17B", 70, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("17th Harmonic Phase C", "HD17C", 71, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("17th Harmonic Neutral", "HD17N", 72, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("19th Harmonic Phase A", "HD19A", 73, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("19th Harmonic Phase B", "HD19B", 74, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("19th Harmonic Phase C", "HD19C", 75, 1, 1, RegCategories.REG_HARMONIC);
				InitStaticReg("19th Harmonic Neutral", "HD19N", 76, 1, 1, RegCategories.REG_HARMONIC);
				// Indices 77 to 94 are device settings and identity values in REG_CONFIG. The baud
				// rates, sensor rating, rating plug and PT rating reuse the 2 and 3 pair from the
				// live readings. The version fields share fifth argument 29, and option-like
				// entries such as ground fault option take 28.
				InitStaticReg("RS-232 Baud Rate", "Baud232", 77, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("RS-485 Baud Rate", "Baud485", 78, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Address", "Addr", 79, 1, 1, RegCategories.REG_CONFIG);
				InitStaticReg("Communication Version", "CommVersion", 80, 2, 29, RegCategories.REG_CONFIG);
				InitStaticReg("Model", "Model", 81, 1, 30, RegCategories.REG_CONFIG);
				InitStaticReg("Sensor Rating", "SensorRating", 82, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Rating Plug", "RatingPlug", 83, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Ground Fault Option", "GFOption", 84, 1, 28, RegCategories.REG_CONFIG);
				InitStaticReg("Protection Version", "ProtVersion", 85, 2, 29, RegCategories.REG_CONFIG);
				InitStaticReg("Metering Version", "MetVersion", 86, 2, 29, RegCategories.REG_CONFIG);
				// The catalog number is the only entry with 15 and 6. Its arguments set it apart
				// from every other configuration value in the table.
				InitStaticReg("Catalog Number", "CatNum", 87, 15, 6, RegCategories.REG_CONFIG);
				InitStaticReg("System Frequency", "SysFreq", 88, 1, 1, RegCategories.REG_CONFIG);
				InitStaticReg("Volt Mode", "VoltMode", 89, 1, 31, RegCategories.REG_CONFIG);
				InitStaticReg("PT Rating", "PT", 90, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Neutral CT", "NeutralCT", 91, 1, 32, RegCategories.REG_CONFIG);
				InitStaticReg("Number of Demand Periods", "NumDemPer", 92, 1, 1, RegCategories.REG_CONFIG);
				InitStaticReg("Demand Period Length", "DemPerLen", 93, 1, 1, RegCategories.REG_CONFIG);
				InitStaticReg("Zone Interlocking", "ZI", 94, 1, 33, RegCategories.REG_CONFIG);
				// Time/Date sits at index 95 inside the configuration run but is filed under
				// REG_REALTIME. Its category comes from this call alone, not from its position
				// among the REG_CONFIG entries.
				InitStaticReg("Time/Date", "Time", 95, 6, 41, RegCategories.REG_REALTIME);
				// The two password entries share fifth argument 34 but take different second
				// arguments, 4 and 2. The remaining settings from index 98 to 108 mix enables (1,
				// 28), pickups (2, 3), delays and the two type selectors (1, 35).
				InitStaticReg("Password", "PW", 96, 4, 34, RegCategories.REG_CONFIG);
				InitStaticReg("Test Password", "TestPW", 97, 2, 34, RegCategories.REG_CONFIG);
				InitStaticReg("Int Time Pickup", "IntTimePU", 98, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Int Time Delay", "IntTimeDel", 99, 2, 17, RegCategories.REG_CONFIG);
				InitStaticReg("Instantaneous Enable", "InstEnable", 100, 1, 28, RegCategories.REG_CONFIG);
				InitStaticReg("Instantaneous Pickup", "InstPU", 101, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Short Time Enable", "STEnable", 102, 1, 28, RegCategories.REG_CONFIG);
				InitStaticReg("Short Time Pickup", "STPU", 103, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Short Time Delay", "STDelay", 104, 2, 15, RegCategories.REG_CONFIG);
				InitStaticReg("Short Time Type", "STType", 105, 1, 35, RegCategories.REG_CONFIG);
				InitStaticReg("Ground Fault Pickup", "GFPU", 106, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Ground Fault Delay", "GFDelay", 107, 2, 15, RegCategories.REG_CONFIG);
				InitStaticReg("Ground Fault Type", "GFType", 108, 1, 35, RegCategories.REG_CONFIG);
				// Indices 109 to 138 form ten alarm groups, each ordered enable, pickup, delay.
				// Enables take 1 and 28, and pickups and delays both take 2 and 3. A group's
				// enable sits at 109 + 3k. For example, the kVA alarm is the sixth group (k = 5),
				// so its enable is at 124 and its pickup and delay at 125 and 126.
				InitStaticReg("Over Current Alarm Enable", "OverCurAlarmEn", 109, 1, 28, RegCategories.REG_CONFIG);
				InitStaticReg("Over Current Alarm Pickup", "OverCurAlarmPU", 110, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Current Alarm Delay", "OverCurAlarmDel", 111, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Ground Alarm Enable", "OverGndAlarmEn", 112, 1, 28, RegCategories.REG_CONFIG);
				InitStaticReg("Over Ground Alarm Pickup", "OverGndAlarmPU", 113, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Ground Alarm Delay", "OverGndAlarmDel", 114, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Amp Dmd Alarm Enable", "OverADmdAlarmEn", 115, 1, 28, RegCategories.REG_CONFIG);
				InitStaticReg("Over Amp Dmd Alarm Pickup", "OverADmdAlarmPU", 116, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Amp Dmd Alarm Delay", "OverADmdAlarmDel", 117, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over kW Alarm Enable", "OverkWAlarmEn", 118, 1, 28, RegCategories.REG_CONFIG);
				InitStaticReg("Over kW Alarm Pickup", "OverkWAlarmPU", 119, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over kW Alarm Delay", "OverkWAlarmDel", 120, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over kWD Alarm Enable", "OverkWDAlarmEn", 121, 1, 28, RegCategories.REG_CONFIG);
				InitStaticReg("Over kWD Alarm Pickup", "OverkWDAlarmPU", 122, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over kWD Alarm Delay", "OverkWDAlarmDel", 123, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over kVA Alarm Enable", "OverkVAAlarmEn", 124, 1, 28, RegCategories.REG_CONFIG);
				InitStaticReg("Over kVA Alarm Pickup", "OverkVAAlarmPU", 125, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over kVA Alarm Delay", "OverkVAAlarmDel", 126, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over kVAR Alarm Enable", "OverkVARAlarmEn", 127, 1, 28, RegCategories.REG_CONFIG);
				InitStaticReg("Over kVAR Alarm Pickup", "OverkVARAlarmPU", 128, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over kVAR Alarm Delay", "OverkVARAlarmDel", 129, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over PF Lead Alarm Enable", "OverPFLdAlarmEn", 130, 1, 28, RegCategories.REG_CONFIG);
				InitStaticReg("Over PF Lead Alarm Pickup", "OverPFLdAlarmPU", 131, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over PF Lead Alarm Delay", "OverPFLdAlarmDel", 132, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over PF Lag Alarm Enable", "OverPFLgAlarmEn", 133, 1, 28, RegCategories.REG_CONFIG);
				InitStaticReg("Over PF Lag Alarm Pickup", "OverPFLgAlarmPU", 134, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over PF Lag Alarm Delay", "OverPFLgAlarmDel", 135, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over THD Alarm Enable", "OverTHDAlarmEn", 136, 1, 28, RegCategories.REG_CONFIG);
				InitStaticReg("Over THD Alarm Pickup", "OverTHDAlarmPU", 137, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over THD Alarm Delay", "OverTHDAlarmDel", 138, 2, 3, RegCategories.REG_CONFIG);
				// Indices 139 to 186 form eight protection functions of six slots each: alarm
				// enable, pickup and delay, then trip enable, pickup and delay. Both enables use
				// 36 instead of 28. Function k starts at 139 + 6k. For example, over-voltage is k
				// = 4: alarm enable at 163, trip enable at 166, trip delay at 168.
				InitStaticReg("Over Neutral Prot Alarm Enable", "OverNeuAlarmEn", 139, 1, 36, RegCategories.REG_CONFIG);
				InitStaticReg("Over Neutral Prot Alarm Pickup", "OverNeuAlarmPU", 140, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Neutral Prot Alarm Delay", "OverNeuAlarmDel", 141, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Neutral Trip Enable", "OverNeuTripEn", 142, 1, 36, RegCategories.REG_CONFIG);
				InitStaticReg("Over Neutral Trip Pickup", "OverNeuTripPU", 143, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Neutral Trip Delay", "OverNeuTripDel", 144, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Cur Unbal Prot Alarm Enable", "CurUnbalAlarmEn", 145, 1, 36, RegCategories.REG_CONFIG);
				InitStaticReg("Cur Unbal Prot Alarm Pickup", "CurUnbalAlarmPU", 146, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Cur Unbal Prot Alarm Delay", "CurUnbalAlarmDel", 147, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Cur Unbal Trip Enable", "CurUnbalTripEn", 148, 1, 36, RegCategories.REG_CONFIG);
				InitStaticReg("Cur Unbal Trip Pickup", "CurUnbalTripPU", 149, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Cur Unbal Trip Delay", "CurUnbalTripDel", 150, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Under Volt Prot Alarm Enable", "UnderVoltAlarmEn", 151, 1, 36, RegCategories.REG_CONFIG);
				InitStaticReg("Under Volt Prot Alarm Pickup", "UnderVoltAlarmPU", 152, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Under Volt Prot Alarm Delay", "UnderVoltAlarmDel", 153, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Under Volt Trip Enable", "UnderVoltTripEn", 154, 1, 36, RegCategories.REG_CONFIG);
				InitStaticReg("Under Volt Trip Pickup", "UnderVoltTripPU", 155, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Under Volt Trip Delay", "UnderVoltTripDel", 156, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Volt Unbal Prot Alarm Enable", "VoltUnbalAlarmEn", 157, 1, 36, RegCategories.REG_CONFIG);
				InitStaticReg("Volt Unbal Prot Alarm Pickup", "VoltUnbalAlarmPU", 158, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Volt Unbal Prot Alarm Delay", "VoltUnbalAlarmDel", 159, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Volt Unbal Trip Enable", "VoltUnbalTripEn", 160, 1, 36, RegCategories.REG_CONFIG);
				InitStaticReg("Volt Unbal Trip Pickup", "VoltUnbalTripPU", 161, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Volt Unbal Trip Delay", "VoltUnbalTripDel", 162, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Volt Prot Alarm Enable", "OverVoltAlarmEn", 163, 1, 36, RegCategories.REG_CONFIG);
				InitStaticReg("Over Volt Prot Alarm Pickup", "OverVoltAlarmPU", 164, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Volt Prot Alarm Delay", "OverVoltAlarmDel", 165, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Volt Trip Enable", "OverVoltTripEn", 166, 1, 36, RegCategories.REG_CONFIG);
				InitStaticReg("Over Volt Trip Pickup", "OverVoltTripPU", 167, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Volt Trip Delay", "OverVoltTripDel", 168, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Rev kW Prot Alarm Enable", "OverRevkWAlarmEn", 169, 1, 36, RegCategories.REG_CONFIG);
				InitStaticReg("Over Rev kW Prot Alarm Pickup", "OverRevkWAlarmPU", 170, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Rev kW Prot Alarm Delay", "OverRevkWAlarmDel", 171, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Rev kW Trip Enable", "OverRevkWTripEn", 172, 1, 36, RegCategories.REG_CONFIG);
				InitStaticReg("Over Rev kW Trip Pickup", "OverRevkWTripPU", 173, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Rev kW Trip Delay", "OverRevkWTripDel", 174, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Freq Prot Alarm Enable", "OverFreqAlarmEn", 175, 1, 36, RegCategories.REG_CONFIG);
				InitStaticReg("Over Freq Prot Alarm Pickup", "OverFreqAlarmPU", 176, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Freq Prot Alarm Delay", "OverFreqAlarmDel", 177, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Freq Trip Enable", "OverFreqTripEn", 178, 1, 36, RegCategories.REG_CONFIG);
				InitStaticReg("Over Freq Trip Pickup", "OverFreqTripPU", 179, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Over Freq Trip Delay", "OverFreqTripDel", 180, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Under Freq Prot Alarm Enable", "UnderFreqAlarmEn", 181, 1, 36, RegCategories.REG_CONFIG);
				InitStaticReg("Under Freq Prot Alarm Pickup", "UnderFreqAlarmPU", 182, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Under Freq Prot Alarm Delay", "UnderFreqAlarmDel", 183, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Under Freq Trip Enable", "UnderFreqTripEn", 184, 1, 36, RegCategories.REG_CONFIG);
				InitStaticReg("Under Freq Trip Pickup", "UnderFreqTripPU", 185, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Under Freq Trip Delay", "UnderFreqTripDel", 186, 2, 3, RegCategories.REG_CONFIG);
				// The maximum block, indices 187 to 246, is 30 pairs. Each value sits at an odd
				// index and its timestamp at the following even index, with every timestamp using
				// 6, 20 and REG_MINMAX. Inserting a single entry here breaks that odd/even pairing
				// for everything after it.
				InitStaticReg("Maximum Crest Factor A", "MaxCFA", 187, 2, 15, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Crest Factor A Time", "MaxCFATime", 188, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Crest Factor B", "MaxCFB", 189, 2, 15, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Crest Factor B Time", "MaxCFBTime", 190, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Crest Factor C", "MaxCFC", 191, 2, 15, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Crest Factor C Time", "MaxCFCTime", 192, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volt A", "MaxVoltA", 193, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volt A Time", "MaxVoltATime", 194, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volt B", "MaxVoltB", 195, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volt B Time", "MaxVoltBTime", 196, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volt C", "MaxVoltC", 197, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volt C Time", "MaxVoltCTime", 198, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volt Avg", "MaxVoltAvg", 199, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volt Avg Time", "MaxVoltAvgTime", 200, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volt AB", "MaxVoltAB", 201, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volt AB Time", "MaxVoltABTime", 202, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volt BC", "MaxVoltBC", 203, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volt BC Time", "MaxVoltBCTime", 204, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volt CA", "MaxVoltCA", 205, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volt CA Time", "MaxVoltCATime", 206, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volt LL Avg", "MaxVoltLLAvg", 207, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volt LL AvgTime", "MaxVoltLLAvgTime", 208, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Frequency", "MaxFreq", 209, 2, 17, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Frequency Time", "MaxFreqTime", 210, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp A", "MaxAmpA", 211, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp A Time", "MaxAmpATime", 212, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp B", "MaxAmpB", 213, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp B Time", "MaxAmpBTime", 214, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp C", "MaxAmpC", 215, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp C Time", "MaxAmpCTime", 216, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp Avg", "MaxAmpAvg", 217, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp Avg Time", "MaxAmpAvgTime", 218, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp Neu", "MaxAmpNeu", 219, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp Neu Time", "MaxAmpNeuTime", 220, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp Gnd", "MaxAmpGnd", 221, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp Gnd Time", "MaxAmpGndTime", 222, 6, 20, RegCategories.REG_MINMAX);
				// The power and demand maxima, indices 223 to 236, take 4 and 5 rather than the 6
				// and 18 or 5 and 19 used for the live kW, kvar and kVA readings. The three THD
				// maxima and the neutral one further on take 1 and 1.
				InitStaticReg("Maximum kW", "MaxkW", 223, 4, 5, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum kW Time", "MaxkWTime", 224, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Reverse kW", "MaxRevkW", 225, 4, 5, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Reverse kW Time", "MaxRevkWTime", 226, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum kVAR Lag", "MaxkVARLg", 227, 4, 5, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum kVAR Lag Time", "MaxkVARLgTime", 228, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum kVAR Lead", "MaxkVARLd", 229, 4, 5, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum kVAR Lead Time", "MaxkVARLdTime", 230, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum kVA", "MaxkVA", 231, 4, 5, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum kVA Time", "MaxkVATime", 232, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum kWD", "MaxkWD", 233, 4, 5, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum kWD Time", "MaxkWDTime", 234, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Reverse kW Dmd", "MaxRevkWD", 235, 4, 5, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Reverse kW Dmd Time", "MaxRevkWDTime", 236, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp Dmd", "MaxAmpD", 237, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amp Dmd Time", "MaxAmpDTime", 238, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum THD Phase A", "MaxTHDA", 239, 1, 1, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum THD Phase A Time", "MaxTHDATime", 240, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum THD Phase B", "MaxTHDB", 241, 1, 1, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum THD Phase B Time", "MaxTHDBTime", 242, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum THD Phase C", "MaxTHDC", 243, 1, 1, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum THD Phase C Time", "MaxTHDCTime", 244, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum THD Neu", "MaxTHDN", 245, 1, 1, RegCategories.REG_MINMAX);
				InitStaticReg("Maximum THD Neu Time", "MaxTHDNTime", 246, 6, 20, RegCategories.REG_MINMAX);
				// The minimum block, indices 247 to 286, keeps the same pairing: 20 values at odd
				// indices, each followed by its timestamp. Minima exist for crest factor,
				// voltages, frequency and power factor only, not for currents or power.
				InitStaticReg("Minimum Crest Factor A", "MinCFA", 247, 2, 15, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Crest Factor ATime", "MinCFATime", 248, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Crest Factor B", "MinCFB", 249, 2, 15, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Crest Factor BTime", "MinCFBTime", 250, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Crest Factor C", "MinCFC", 251, 2, 15, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Crest Factor CTime", "MinCFCTime", 252, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volt A", "MinVoltA", 253, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volt A Time", "MinVoltATime", 254, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volt B", "MinVoltB", 255, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volt B Time", "MinVoltBTime", 256, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volt C", "MinVoltC", 257, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volt C Time", "MinVoltCTime", 258, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volt Avg", "MinVoltAvg", 259, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volt Avg Time", "MinVoltAvgTime", 260, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volt AB", "MinVoltAB", 261, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volt AB Time", "MinVoltABTime", 262, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volt BC", "MinVoltBC", 263, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volt BC Time", "MinVoltBCTime", 264, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volt CA", "MinVoltCA", 265, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volt CA Time", "MinVoltCATime", 266, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volt LL Avg", "MinVoltLLAvg", 267, 2, 3, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volt LL Avg Time", "MinVoltLLAvgTime", 268, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Frequency", "MinFreq", 269, 2, 17, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Frequency Time", "MinFreqTime", 270, 6, 20, RegCategories.REG_MINMAX);
				// Power factor minima are split into lead (271 to 278) and lag (279 to 286). Each
				// side covers phases A, B, C and the average, and each value uses 2 and 16 like
				// the live power factor readings at 17 to 19.
				InitStaticReg("Minimum Power Factor A Lead", "MinPFALd", 271, 2, 16, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Power Factor A Lead Time", "MinPFALdTime", 272, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Power Factor B Lead", "MinPFBLd", 273, 2, 16, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Power Factor B Lead Time", "MinPFBLdTime", 274, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Power Factor C Lead", "MinPFCLd", 275, 2, 16, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Power Factor C Lead Time", "MinPFCLdTime", 276, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Power Factor Avg Lead", "MinPFAvgLd", 277, 2, 16, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Power Factor Avg Lead Time", "MinPFAvgLdTime", 278, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Power Factor A Lag", "MinPFALg", 279, 2, 16, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Power Factor A Lag Time", "MinPFALgTime", 280, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Power Factor B Lag", "MinPFBLg", 281, 2, 16, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Power Factor B Lag Time", "MinPFBLgTime", 282, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Power Factor C Lag", "MinPFCLg", 283, 2, 16, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Power Factor C Lag Time", "MinPFCLgTime", 284, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Power Factor Avg Lag", "MinPFAvgLg", 285, 2, 16, RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Power Factor Avg Lag Time", "MinPFAvgLgTime", 286, 6, 20, RegCategories.REG_MINMAX);
				// The event number is filed as REG_EVENT_LOG, while the Last Event summary at 288
				// is REG_REALTIME even though its ID, times and registers in 289 to 296 are
				// REG_EVENT_LOG. A summary entry uses 23 and 37, an ID 1 and 21, a time 6 and 20,
				// and each of the five registers 2 and 2.
				InitStaticReg("Event Number", "EventNum", 287, 2, 3, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Last Event", "Event", 288, 23, 37, RegCategories.REG_REALTIME);
				InitStaticReg("Last Event ID", "EventID", 289, 1, 21, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Last Event Start Time", "EventStart", 290, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Last Event Stop Time", "EventStop", 291, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Last Event Register 1", "EventReg1", 292, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Last Event Register 2", "EventReg2", 293, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Last Event Register 3", "EventReg3", 294, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Last Event Register 4", "EventReg4", 295, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Last Event Register 5", "EventReg5", 296, 2, 2, RegCategories.REG_EVENT_LOG);
				// Event records 0 to 9 are nine slots each, in the same layout as Last Event.
				// Record n starts at 297 + 9n, so Event 9 starts at 297 + 81 = 378 and ends the
				// block at 386.
				InitStaticReg("Event 0", "Event0", 297, 23, 37, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 0 ID", "Event0ID", 298, 1, 21, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 0 Start Time", "Event0Start", 299, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 0 Stop Time", "Event0Stop", 300, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 0 Register 1", "Event0Reg1", 301, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 0 Register 2", "Event0Reg2", 302, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 0 Register 3", "Event0Reg3", 303, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 0 Register 4", "Event0Reg4", 304, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 0 Register 5", "Event0Reg5", 305, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 1", "Event1", 306, 23, 37, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 1 ID", "Event1ID", 307, 1, 21, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 1 Start Time", "Event1Start", 308, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 1 Stop Time", "Event1Stop", 309, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 1 Register 1", "Event1Reg1", 310, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 1 Register 2", "Event1Reg2", 311, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 1 Register 3", "Event1Reg3", 312, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 1 Register 4", "Event1Reg4", 313, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 1 Register 5", "Event1Reg5", 314, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 2", "Event2", 315, 23, 37, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 2 ID", "Event2ID", 316, 1, 21, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 2 Start Time", "Event2Start", 317, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 2 Stop Time", "Event2Stop", 318, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 2 Register 1", "Event2Reg1", 319, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 2 Register 2", "Event2Reg2", 320, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 2 Register 3", "Event2Reg3", 321, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 2 Register 4", "Event2Reg4", 322, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 2 Register 5", "Event2Reg5", 323, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 3", "Event3", 324, 23, 37, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 3 ID", "Event3ID", 325, 1, 21, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 3 Start Time", "Event3Start", 326, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 3 Stop Time", "Event3Stop", 327, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 3 Register 1", "Event3Reg1", 328, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 3 Register 2", "Event3Reg2", 329, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 3 Register 3", "Event3Reg3", 330, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 3 Register 4", "Event3Reg4", 331, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 3 Register 5", "Event3Reg5", 332, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 4", "Event4", 333, 23, 37, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 4 ID", "Event4ID", 334, 1, 21, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 4 Start Time", "Event4Start", 335, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 4 Stop Time", "Event4Stop", 336, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 4 Register 1", "Event4Reg1", 337, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 4 Register 2", "Event4Reg2", 338, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 4 Register 3", "Event4Reg3", 339, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 4 Register 4", "Event4Reg4", 340, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 4 Register 5", "Event4Reg5", 341, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 5", "Event5", 342, 23, 37, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 5 ID", "Event5ID", 343, 1, 21, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 5 Start Time", "Event5Start", 344, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 5 Stop Time", "Event5Stop", 345, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 5 Register 1", "Event5Reg1", 346, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 5 Register 2", "Event5Reg2", 347, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 5 Register 3", "Event5Reg3", 348, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 5 Register 4", "Event5Reg4", 349, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 5 Register 5", "Event5Reg5", 350, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 6", "Event6", 351, 23, 37, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 6 ID", "Event6ID", 352, 1, 21, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 6 Start Time", "Event6Start", 353, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 6 Stop Time", "Event6Stop", 354, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 6 Register 1", "Event6Reg1", 355, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 6 Register 2", "Event6Reg2", 356, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 6 Register 3", "Event6Reg3", 357, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 6 Register 4", "Event6Reg4", 358, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 6 Register 5", "Event6Reg5", 359, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 7", "Event7", 360, 23, 37, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 7 ID", "Event7ID", 361, 1, 21, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 7 Start Time", "Event7Start", 362, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 7 Stop Time", "Event7Stop", 363, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 7 Register 1", "Event7Reg1", 364, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 7 Register 2", "Event7Reg2", 365, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 7 Register 3", "Event7Reg3", 366, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 7 Register 4", "Event7Reg4", 367, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 7 Register 5", "Event7Reg5", 368, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 8", "Event8", 369, 23, 37, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 8 ID", "Event8ID", 370, 1, 21, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 8 Start Time", "Event8Start", 371, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 8 Stop Time", "Event8Stop", 372, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 8 Register 1", "Event8Reg1", 373, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 8 Register 2", "Event8Reg2", 374, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 8 Register 3", "Event8Reg3", 375, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 8 Register 4", "Event8Reg4", 376, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 8 Register 5", "Event8Reg5", 377, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 9", "Event9", 378, 23, 37, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 9 ID", "Event9ID", 379, 1, 21, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 9 Start Time", "Event9Start", 380, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 9 Stop Time", "Event9Stop", 381, 6, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 9 Register 1", "Event9Reg1", 382, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 9 Register 2", "Event9Reg2", 383, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 9 Register 3", "Event9Reg3", 384, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 9 Register 4", "Event9Reg4", 385, 2, 2, RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event 9 Register 5", "Event9Reg5", 386, 2, 2, RegCategories.REG_EVENT_LOG);
				// Last Trip has eight slots (387 to 394) in REG_LOG: summary (17, 38), ID (1, 22),
				// time (6, 20) and five registers at 2 and 2. It has no label entries, unlike the
				// numbered trip records below.
				InitStaticReg("Last Trip", "Trip", 387, 17, 38, RegCategories.REG_LOG);
				InitStaticReg("Last Trip ID", "TripID", 388, 1, 22, RegCategories.REG_LOG);
				InitStaticReg("Last Trip Time", "TripTime", 389, 6, 20, RegCategories.REG_LOG);
				InitStaticReg("Last Trip Register 1", "TripReg1", 390, 2, 2, RegCategories.REG_LOG);
				InitStaticReg("Last Trip Register 2", "TripReg2", 391, 2, 2, RegCategories.REG_LOG);
				InitStaticReg("Last Trip Register 3", "TripReg3", 392, 2, 2, RegCategories.REG_LOG);
				InitStaticReg("Last Trip Register 4", "TripReg4", 393, 2, 2, RegCategories.REG_LOG);
				InitStaticReg("Last Trip Register 5", "TripReg5", 394, 2, 2, RegCategories.REG_LOG);
				// Trip records 0 to 4 are thirteen slots each: summary, ID, time, five registers
				// and five labels. Record n starts at 395 + 13n, so Trip 4 starts at 395 + 52 =
				// 447 and its last label lands on 459.
				InitStaticReg("Trip 0", "Trip0", 395, 17, 38, RegCategories.REG_LOG);
				InitStaticReg("Trip 0 ID", "Trip0ID", 396, 1, 22, RegCategories.REG_LOG);
				InitStaticReg("Trip 0 Time", "Trip0Time", 397, 6, 20, RegCategories.REG_LOG);
				// In the trip records, unlike every other group, the fifth argument differs per
				// slot. Registers 1 to 5 of record n take 47 + 10n to 51 + 10n, and labels 1 to 5
				// take 42 + 10n to 46 + 10n. For example, Trip 2 register 3 is 47 + 20 + 2 = 69,
				// and Trip 2 label 1 is 42 + 20 = 62.
				InitStaticReg("Trip 0 Register 1", "Trip0Reg1", 398, 2, 47, RegCategories.REG_LOG);
				InitStaticReg("Trip 0 Register 2", "Trip0Reg2", 399, 2, 48, RegCategories.REG_LOG);
				InitStaticReg("Trip 0 Register 3", "Trip0Reg3", 400, 2, 49, RegCategories.REG_LOG);
				InitStaticReg("Trip 0 Register 4", "Trip0Reg4", 401, 2, 50, RegCategories.REG_LOG);
				InitStaticReg("Trip 0 Register 5", "Trip0Reg5", 402, 2, 51, RegCategories.REG_LOG);
				InitStaticReg("Trip 0 Label 1", "Trip0Lbl1", 403, 2, 42, RegCategories.REG_LOG);
				InitStaticReg("Trip 0 Label 2", "Trip0Lbl2", 404, 2, 43, RegCategories.REG_LOG);
				InitStaticReg("Trip 0 Label 3", "Trip0Lbl3", 405, 2, 44, RegCategories.REG_LOG);
				InitStaticReg("Trip 0 Label 4", "Trip0Lbl4", 406, 2, 45, RegCategories.REG_LOG);
				InitStaticReg("Trip 0 Label 5", "Trip0Lbl5", 407, 2, 46, RegCategories.REG_LOG);
				InitStaticReg("Trip 1", "Trip1", 408, 17, 38, RegCategories.REG_LOG);
				InitStaticReg("Trip 1 ID", "Trip1ID", 409, 1, 22, RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Time", "Trip1Time", 410, 6, 20, RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Register 1", "Trip1Reg1", 411, 2, 57, RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Register 2", "Trip1Reg2", 412, 2, 58, RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Register 3", "Trip1Reg3", 413, 2, 59, RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Register 4", "Trip1Reg4", 414, 2, 60, RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Register 5", "Trip1Reg5", 415, 2, 61, RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Label 1", "Trip1Lbl1", 416, 2, 52, RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Label 2", "Trip1Lbl2", 417, 2, 53, RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Label 3", "Trip1Lbl3", 418, 2, 54, RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Label 4", "Trip1Lbl4", 419, 2, 55, RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Label 5", "Trip1Lbl5", 420, 2, 56, RegCategories.REG_LOG);
				InitStaticReg("Trip 2", "Trip2", 421, 17, 38, RegCategories.REG_LOG);
				InitStaticReg("Trip 2 ID", "Trip2ID", 422, 1, 22, RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Time", "Trip2Time", 423, 6, 20, RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Register 1", "Trip2Reg1", 424, 2, 67, RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Register 2", "Trip2Reg2", 425, 2, 68, RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Register 3", "Trip2Reg3", 426, 2, 69, RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Register 4", "Trip2Reg4", 427, 2, 70, RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Register 5", "Trip2Reg5", 428, 2, 71, RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Label 1", "Trip2Lbl1", 429, 2, 62, RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Label 2", "Trip2Lbl2", 430, 2, 63, RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Label 3", "Trip2Lbl3", 431, 2, 64, RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Label 4", "Trip2Lbl4", 432, 2, 65, RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Label 5", "Trip2Lbl5", 433, 2, 66, RegCategories.REG_LOG);
				InitStaticReg("Trip 3", "Trip3", 434, 17, 38, RegCategories.REG_LOG);
				InitStaticReg("Trip 3 ID", "Trip3ID", 435, 1, 22, RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Time", "Trip3Time", 436, 6, 20, RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Register 1", "Trip3Reg1", 437, 2, 77, RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Register 2", "Trip3Reg2", 438, 2, 78, RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Register 3", "Trip3Reg3", 439, 2, 79, RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Register 4", "Trip3Reg4", 440, 2, 80, RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Register 5", "Trip3Reg5", 441, 2, 81, RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Label 1", "Trip3Lbl1", 442, 2, 72, RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Label 2", "Trip3Lbl2", 443, 2, 73, RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Label 3", "Trip3Lbl3", 444, 2, 74, RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Label 4", "Trip3Lbl4", 445, 2, 75, RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Label 5", "Trip3Lbl5", 446, 2, 76, RegCategories.REG_LOG);
				InitStaticReg("Trip 4", "Trip4", 447, 17, 38, RegCategories.REG_LOG);
				InitStaticReg("Trip 4 ID", "Trip4ID", 448, 1, 22, RegCategories.REG_LOG);
				InitStaticReg("Trip 4 Time", "Trip4Time", 449, 6, 20, RegCategories.REG_LOG);
				InitStaticReg("Trip 4 Register 1", "Trip4Reg1", 450, 2, 87, RegCategories.REG_LOG);
				InitStaticReg("Trip 4 Register 2", "Trip4Reg2", 451, 2, 88, RegCategories.REG_LOG);
				InitStaticReg("Trip 4 Register 3", "Trip4Reg3", 452, 2, 89, RegCategories.REG_LOG);
				InitStaticReg("Trip 4 Register 4", "Trip4Reg4", 453, 2, 90, RegCategories.REG_LOG);
				InitStaticReg("Trip 4 Register 5", "Trip4Reg5", 454, 2, 91, RegCategories.REG_LOG);
				InitStaticReg("Trip 4 Label 1", "Trip4Lbl1", 455, 2, 82, RegCategories.REG_LOG);
				InitStaticReg("Trip 4 Label 2", "Trip4Lbl2", 456, 2, 83, RegCategories.REG_LOG);
				InitStaticReg("Trip 4 Label 3", "Trip4Lbl3", 457, 2, 84, RegCategories.REG_LOG);
				InitStaticReg("Trip 4 Label 4", "Trip4Lbl4", 458, 2, 85, RegCategories.REG_LOG);
				InitStaticReg("Trip 4 Label 5", "Trip4Lbl5", 459, 2, 86, RegCategories.REG_LOG);
				// Breaker position is REG_REALTIME, while the two alarm status words and the
				// system error are REG_STATUS. Each of these four uses a fifth argument (23 to 26)
				// that no other entry shares.
				InitStaticReg("Breaker Position", "Brkr", 460, 1, 23, RegCategories.REG_REALTIME);
				InitStaticReg("Alarm Status", "AlarmStat", 461, 2, 24, RegCategories.REG_STATUS);
				InitStaticReg("Protective Alarm Status", "ProtAlarmStat", 462, 2, 25, RegCategories.REG_STATUS);
				// Index 465 reuses the display name Last Trip Time already given to index 389.
				// Only the short names, TripTime and LastTripTime, and the indices tell the two
				// entries apart.
				InitStaticReg("Last Min Time", "LastMinTime", 463, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Last Max Time", "LastMaxTime", 464, 6, 20, RegCategories.REG_MINMAX);
				InitStaticReg("Last Trip Time", "LastTripTime", 465, 6, 20, RegCategories.REG_LOG);
				InitStaticReg("System Error", "SysError", 466, 1, 26, RegCategories.REG_STATUS);
				// The seven waveform entries, indices 467 to 473, are the only ones with 129 as
				// the second argument. They share fifth argument 27 and category REG_WAVEFORM.
				InitStaticReg("Wave Volt A", "WaveVoltA", 467, 129, 27, RegCategories.REG_WAVEFORM);
				InitStaticReg("Wave Volt B", "WaveVoltB", 468, 129, 27, RegCategories.REG_WAVEFORM);
				InitStaticReg("Wave Volt C", "WaveVoltC", 469, 129, 27, RegCategories.REG_WAVEFORM);
				InitStaticReg("Wave Amp A", "WaveAmpA", 470, 129, 27, RegCategories.REG_WAVEFORM);
				InitStaticReg("Wave Amp B", "WaveAmpB", 471, 129, 27, RegCategories.REG_WAVEFORM);
				InitStaticReg("Wave Amp C", "WaveAmpC", 472, 129, 27, RegCategories.REG_WAVEFORM);
				InitStaticReg("Wave Amp N", "WaveAmpN", 473, 129, 27, RegCategories.REG_WAVEFORM);
				// The remote-enabled flag, serial number and counters at 474 to 485 return to
				// REG_CONFIG. The serial number uses 4 and 5, the same pair as the power maxima.
				// Each counter uses 2 and 3.
				InitStaticReg("Remote Enabled", "RemoteEnabled", 474, 1, 28, RegCategories.REG_CONFIG);
				InitStaticReg("Serial Number", "Serial", 475, 4, 5, RegCategories.REG_CONFIG);
				InitStaticReg("Mechanical Counter", "MechCtr", 476, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Maintenance Counter 0", "MaintCtr0", 477, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Maintenance Counter 1", "MaintCtr1", 478, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Maintenance Counter 2", "MaintCtr2", 479, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Maintenance Counter 3", "MaintCtr3", 480, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Maintenance Counter 4", "MaintCtr4", 481, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Fault Counter 0", "FaultCtr0", 482, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Fault Counter 1", "FaultCtr1", 483, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Fault Counter 2", "FaultCtr2", 484, 2, 3, RegCategories.REG_CONFIG);
				InitStaticReg("Fault Counter 3", "FaultCtr3", 485, 2, 3, RegCategories.REG_CONFIG);
				// The seven commands, indices 486 to 492, are the only entries with 0 as the
				// second argument. All of them share fifth argument 14 and category REG_COMMAND.
				InitStaticReg("Open breaker", "OpBrkr", 486, 0, 14, RegCategories.REG_COMMAND);
				InitStaticReg("Close breaker", "ClBrkr", 487, 0, 14, RegCategories.REG_COMMAND);
				InitStaticReg("Clear Event Log", "ClrEventLog", 488, 0, 14, RegCategories.REG_COMMAND);
				InitStaticReg("Clear Min/Max", "ClrMinMaxLog", 489, 0, 14, RegCategories.REG_COMMAND);
				InitStaticReg("Clear Trip Log", "ClrTripLog", 490, 0, 14, RegCategories.REG_COMMAND);
				InitStaticReg("Clear Energy", "ClrEnergy", 491, 0, 14, RegCategories.REG_COMMAND);
				InitStaticReg("Clear Demand", "ClrDmd", 492, 0, 14, RegCategories.REG_COMMAND);

				// The communications status entries are the only ones that get a string table. It
				// is written straight into the slot right after the call, so the call must leave
				// an object at index 493. If the slot is null, the dereference below throws, the
				// catch logs it, and slot 494 is never registered.
				InitStaticReg("Communications Status", "Comm", 493, 1, 8, RegCategories.REG_BINARY_STAT);
				// NumStrings and the three arrays are sized to match. Entry k of Strings,
				// StrValues and BitMasks together describe one choice, so changing the count means
				// resizing all three and filling every element.
				RegInfos[493].NumStrings = 2;
				RegInfos[493].Strings = new string[2];
				RegInfos[493].StrValues = new int[2];
				RegInfos[493].BitMasks = new ushort[2];
				// Choice 0 maps value 1 to "Ok" and choice 1 maps value 0 to "FAIL". Both use mask
				// 0xff, which covers the low eight bits of the ushort.
				RegInfos[493].Strings[0] = "Ok"; 
				RegInfos[493].StrValues[0] = 1;
				RegInfos[493].BitMasks[0] = 0xff;
				RegInfos[493].Strings[1] = "FAIL"; 
				RegInfos[493].StrValues[1] = 0;
				RegInfos[493].BitMasks[1] = 0xff;
				// The filtered status at 494 copies the table at 493 exactly and differs only in
				// its name, its fifth argument (9 instead of 8) and its slot. An edit to one table
				// that should apply to both must be repeated here.
				InitStaticReg("Communications Status Filtered", "CommF", 494, 1, 9, RegCategories.REG_BINARY_STAT);
				RegInfos[494].NumStrings = 2;
				RegInfos[494].Strings = new string[2];
				RegInfos[494].StrValues = new int[2];
				RegInfos[494].BitMasks = new ushort[2];
				RegInfos[494].Strings[0] = "Ok"; 
				RegInfos[494].StrValues[0] = 1;
				RegInfos[494].BitMasks[0] = 0xff;
				RegInfos[494].Strings[1] = "FAIL"; 
				RegInfos[494].StrValues[1] = 0;
				RegInfos[494].BitMasks[1] = 0xff;
			}

			catch (Exception ex) 
			{
				// The Application log is opened, written and disposed by the using block. Only the
				// exception message is recorded, without a stack trace. The method then returns
				// normally to the check below, so callers never see the exception.
				using (System.Diagnostics.EventLog eLog = 
					new System.Diagnostics.EventLog("Application"))
				{
					// The source string is shared with the entry written by the check loop. Both
					// kinds of failure therefore appear under the same source when the Application
					// log is read or filtered.
					eLog.Source = "Access Energy Manager DDI";
					eLog.WriteEntry("Error in InitStaticRegInfo. " + ex.Message
						, System.Diagnostics.EventLogEntryType.Error);
				}
			}

			// Walks every slot from 0 to maxinfos − 1 and stops at the first null one. This
			// catches a skipped or duplicated index as well as calls never reached after an
			// exception. For example, if the call for index 300 threw, slots 300 onward stay empty
			// on a fresh list and 300 is logged.
			for (int i = 0; i < maxinfos; i++)
				if (RegInfos[i] == null) 
				{
					// This log object is created and disposed by hand instead of in a using block.
					// The entry names the first empty index, so gaps further on need the table
					// fixed and the method run again before they show up.
					System.Diagnostics.EventLog eLog2 = 
						new System.Diagnostics.EventLog("Application");
					eLog2.Source = "Access Energy Manager DDI";
					eLog2.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: " 
						+ i, System.Diagnostics.EventLogEntryType.Error);
					eLog2.Dispose();
					// Only one gap is reported per run. Leaving the loop here avoids writing up to
					// several hundred log entries when a failure early in the try block leaves
					// most slots empty.
					break;
				}
		}

		#endregion Public Methods
	}
}
