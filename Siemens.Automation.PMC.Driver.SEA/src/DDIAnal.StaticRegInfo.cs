/*
 * Builds the static register table for the DDIAnal driver: one descriptive entry per device
 * register, held in the shared static RegInfos list. InitStaticRegInfo creates the list if none
 * exists. It then registers every entry in ascending index order through InitStaticReg, passing a
 * display name, a short name, a slot index, two numeric attributes and a RegCategories value. The
 * two communication-status entries at the end also get string, value and bit-mask tables written
 * straight into their RegInfos slots. An exception stops registration and is written to the
 * Windows Application event log, and a final pass then scans every slot and logs the first one
 * left null.
 */
namespace Siemens.Automation.PMC.Driver.SEA
{
	using System;
	using Siemens.Automation.PMC.Base.Driver;

	/// <summary>
	/// Device driver interface for circuit monitor
	/// </summary>
	///
	[Serializable]
	public partial class DDIAnal :	DDI
	{

		#region StaticRegInfoTable

		/// <summary>
		/// Creates the static reg info
		/// </summary>
		///
		public static void InitStaticRegInfo()
		{
		   
			// Must be one more than the highest index passed to InitStaticReg: indices run from 0
			// to 753, so 754 slots. The same value bounds the completeness scan after the try
			// block. An entry registered at 754 without raising this value falls outside that
			// scan, and raising it without adding an entry makes the scan report the new empty
			// slot.
			int regInfoArraySize = 754;
			
			// All table filling runs inside this try, so a failure is logged instead of reaching
			// the caller. The registrations after the failing one are skipped, and any of their
			// slots still null are reported by the scan that follows.
			try
			{
			///create static reg info
				if(RegInfos == null)
				{
					// The list is built only when RegInfos is null; on a repeated call the
					// existing list is kept and every call below runs against it again. It is
					// constructed with regInfoArraySize so its size agrees with the bound of the
					// completeness scan.
					RegInfos = new RegInfoList(regInfoArraySize);
				}

				#region registers
				
				// Each call passes display name, short name, slot index, two numeric attributes
				// and category. Slot indices are positional: they go from 0 to 753 in steps of
				// one, with no gaps or repeats, which is what the scan at the end expects.
				// Inserting an entry in the middle means renumbering every later call, including
				// the two communication entries that are addressed by literal index at the end.
				// The realtime block starts with the per-phase, ground, neutral and average
				// currents at 0 to 5.
				InitStaticReg( "Amps Phase A","APhA",     0, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Amps Phase B","APhB",     1, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Amps Phase C","APhC",     2, 6, 15, RegCategories.REG_REALTIME );
				// Ground and neutral currents come before the average so that the average lands at
				// 5. Any channel added here shifts the voltages that start at 6.
				InitStaticReg( "Amps Ground","AGnd",      3, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Amps Neutral","ANeu",     4, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Amps Average","AAvg",     5, 6, 15, RegCategories.REG_REALTIME );
				// Voltages follow the same attribute pair as the currents. The AB, BC and CA
				// entries come first, with their average at 9. The single-phase A, B and C entries
				// come next at 10 to 12, then their average at 13 and neutral-to-ground at 14.
				InitStaticReg( "Volts Phase AB","VPhAB",  6, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Volts Phase BC","VPhBC",  7, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Volts Phase CA","VPhCA",  8, 6, 15, RegCategories.REG_REALTIME );
				// The LL average closes the three-channel group, so it sits at 6 + 3 = 9.
				InitStaticReg( "Volts LL Average","VLLAvg",   9, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Volts Phase A","VPhA",   10, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Volts Phase B","VPhB",   11, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Volts Phase C","VPhC",   12, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Volts LN Average","VLNAvg",  13, 6, 15, RegCategories.REG_REALTIME );
				// Neutral-to-ground is the last voltage entry and the last of this block on the
				// shared 6, 15 pair; the power entries at 15 change the second attribute.
				InitStaticReg( "Volts Neu-Gnd","VNG",    14, 6, 15, RegCategories.REG_REALTIME );
				// Total kW, kvar and kVA switch the second attribute to 68. Most power entries
				// further down use the same value: per-phase power, demand, min/max power and the
				// Std Mode kW and kvar. The relay event power entries are the exception and use
				// another value.
				InitStaticReg( "kW","W",      15, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "kvar","var",    16, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "kVA","VA",     17, 6, 68, RegCategories.REG_REALTIME );
				// Power factor entries use their own second attribute, 16. The per-phase PF slots
				// at 32 to 37 and the PF min/max values use it too, and frequency on the next
				// lines has a separate value again.
				InitStaticReg( "PF Displacement","PFDisp",  18, 6, 16, RegCategories.REG_REALTIME );
				InitStaticReg( "PF Apparent","PFApp",   19, 6, 16, RegCategories.REG_REALTIME );
				// Frequency takes the second attribute that is also passed by the frequency
				// min/max values and by Std Mode Freq.
				InitStaticReg( "Frequency","Freq",    20, 6, 17, RegCategories.REG_REALTIME );
				// K Factor and THD Factor reuse the current and voltage pair rather than a pair of
				// their own.
				InitStaticReg( "K Factor","KFact",   21, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "THD Factor","THDFact", 22, 6, 15, RegCategories.REG_REALTIME );
				// Per-phase power occupies 23 to 31, ordered by quantity and then by phase A, B,
				// C. The slot is the quantity's base plus the phase offset: kvar Phase B is 26 + 1
				// = 27, and kVA Phase C is 29 + 2 = 31.
				InitStaticReg( "kW Phase A","WA",     23, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "kW Phase B","WB",     24, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "kW Phase C","WC",     25, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "kvar Phase A","varA",   26, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "kvar Phase B","varB",   27, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "kvar Phase C","varC",   28, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "kVA Phase A","VAA",    29, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "kVA Phase B","VAB",    30, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "kVA Phase C","VAC",    31, 6, 68, RegCategories.REG_REALTIME );
				// Per-phase power factors keep the quantity-then-phase layout: displacement for A,
				// B and C at 32 to 34, then apparent at 35 to 37.
				InitStaticReg( "PF Phase A Displacement","PFADisp",  32, 6, 16, RegCategories.REG_REALTIME );
				InitStaticReg( "PF Phase B Displacement","PFBDisp",  33, 6, 16, RegCategories.REG_REALTIME );
				InitStaticReg( "PF Phase C Displacement","PFCDisp",  34, 6, 16, RegCategories.REG_REALTIME );
				InitStaticReg( "PF Phase A Apparent","PFAApp",   35, 6, 16, RegCategories.REG_REALTIME );
				InitStaticReg( "PF Phase B Apparent","PFBApp",   36, 6, 16, RegCategories.REG_REALTIME );
				InitStaticReg( "PF Phase C Apparent","PFCApp",   37, 6, 16, RegCategories.REG_REALTIME );
				// Units stands alone with its own second attribute, yet it stays in the realtime
				// category like its neighbours.
				InitStaticReg( "Units","Units",    38, 6, 19, RegCategories.REG_REALTIME );
				// Energy totals use a larger first attribute than the instantaneous readings. The
				// forward, reverse, leading and lagging entries share second attribute 69. The net
				// totals and kVAh share 70, so the two kinds must not be mixed up when a line is
				// copied.
				InitStaticReg( "kWh Forward","WhFwd", 39, 8, 69, RegCategories.REG_REALTIME );
				InitStaticReg( "kWh Reverse","WhRev",   40, 8, 69, RegCategories.REG_REALTIME );
				InitStaticReg( "kWh Net","WhNet",   41, 8, 70, RegCategories.REG_REALTIME );
				InitStaticReg( "kvarh Leading","varhFwd", 42, 8, 69, RegCategories.REG_REALTIME );
				InitStaticReg( "kvarh Lagging","varhRev",  43, 8, 69, RegCategories.REG_REALTIME );
				InitStaticReg( "kvarh Net","varhNet",  44, 8, 70, RegCategories.REG_REALTIME );
				InitStaticReg( "kVAh","VAh",    45, 8, 70, RegCategories.REG_REALTIME );
				// The pair 12, 28 marks many timestamp entries in this table. These include this
				// energy reset time, the demand reset and peak times, every Min Time and Max Time
				// slot of the min/max groups, and the two configuration change dates.
				InitStaticReg( "Energy Last Reset","hLastReset", 46, 12, 28, RegCategories.REG_REALTIME );
				// Distortion entries per channel follow. Four current channels (A, B, C, neutral)
				// sit at 47 to 50. Six voltage channels sit at 51 to 56, with the AB, BC and CA
				// entries before the single phases, as in the live voltages at 6 to 12.
				InitStaticReg( "Amp Phase A THD","AmpATHD",   47, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Amp Phase B THD","AmpBTHD",   48, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Amp Phase C THD","AmpCTHD",   49, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Amp Neutral THD","AmpNTHD",   50, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Volt Phase AB THD","VoltABTHD", 51, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Volt Phase BC THD","VoltBCTHD", 52, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Volt Phase CA THD","VoltCATHD", 53, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Volt Phase A THD","VoltATHD",  54, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Volt Phase B THD","VoltBTHD",  55, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Volt Phase C THD","VoltCTHD",  56, 6, 15, RegCategories.REG_REALTIME );
				// Slots 57 to 69 are filled with entries of the same name and attributes so that
				// the index run stays continuous. Dropping them would leave null slots that the
				// final scan logs. Deleting the lines and renumbering would shift every later
				// index, including the literal 752 and 753 used at the end.
				InitStaticReg( "Not available","na",      57, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Not available","na",      58, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Not available","na",      59, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Not available","na",      60, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Not available","na",      61, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Not available","na",      62, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Not available","na",      63, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Not available","na",      64, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Not available","na",      65, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Not available","na",      66, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Not available","na",      67, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Not available","na",      68, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Not available","na",      69, 6, 15, RegCategories.REG_REALTIME );
				// The demand block runs from 70 to 100, still realtime. Current demand peaks come
				// first, then the period length, the average demand, interval end, peak and reset
				// time. The instantaneous per-phase demands and the second set of peaks follow.
				InitStaticReg( "Peak Amp A Demand","PkAmpADmd",  70, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Peak Amp B Demand","PkAmpBDmd",  71, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Peak Amp C Demand","PkAmpCDmd",  72, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Peak Amp X Demand","PkAmpXDmd",  73, 6, 15, RegCategories.REG_REALTIME );
				// This entry passes the 2, 24 pair, which is also used by Wave Summary Counter,
				// Relay Output Modes and Pulse Initiator Scale Factor further down.
				InitStaticReg( "Demand Period Length","DmdPerLen",74, 2, 24, RegCategories.REG_REALTIME );
				InitStaticReg( "Amp Avg Demand","AmpAvgDmd", 75, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Last Interval End","LastIntvlEnd",76, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Peak Amp Avg Demand","PkAmpAvgDmd",77, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Peak Time","PeakTime",   78, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Reset Time","ResetTime",  79, 12, 28, RegCategories.REG_REALTIME );
				InitStaticReg( "Amp A Demand","AmpADmd",   80, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Amp B Demand","AmpBDmd",   81, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Amp C Demand","AmpCDmd",   82, 6, 15, RegCategories.REG_REALTIME );
				// Each second peak is followed at once by its timestamp, so phases A, B and C take
				// the pairs 83/84, 85/86 and 87/88. Putting any line between a value and its time
				// would break that adjacency.
				InitStaticReg( "Peak Amp A Demand 2","PkAmpADmd2",83, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Peak Amp A Demand 2 Time","PkAmpADmd2T",84, 12, 28, RegCategories.REG_REALTIME );
				InitStaticReg( "Peak Amp B Demand 2","PkAmpBDmd2",85, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Peak Amp B Demand 2 Time","PkAmpBDmd2T",86, 12, 28, RegCategories.REG_REALTIME );
				InitStaticReg( "Peak Amp C Demand 2","PkAmpCDmd2",87, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Peak Amp C Demand 2 Time","PkAmpCDmd2T",88, 12, 28, RegCategories.REG_REALTIME );
				// Power demand follows the layout of the current demand block. The period length
				// comes first, then kW, kvar and kVA demand at 90 to 92 and the interval end at
				// 93. Three peak value and time pairs follow from 94 to 99, and the demand reset
				// time closes the block at 100.
				InitStaticReg( "Power Demand Period Length","DmdPerLenP",89, 6, 15, RegCategories.REG_REALTIME );
				// Demand power values keep the power attribute 68, matching the live kW, kvar and
				// kVA entries at 15 to 17.
				InitStaticReg( "kW Demand","WD",     90, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "kvar Demand","varD",   91, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "kVA Demand","VAD",    92, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "Last Power Interval End","LastIntvlEndP",93, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Peak kW Demand","PkWD",   94, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "Peak kW Demand Time","PkWDT",95, 12, 28, RegCategories.REG_REALTIME );
				InitStaticReg( "Peak kvar Demand","PkvarD", 96, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "Peak kvar Demand Time","PkvarDT",97, 12, 28, RegCategories.REG_REALTIME );
				InitStaticReg( "Peak kVA Demand","PkVAD",  98, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "Peak kVA Demand Time","PkVADT",99, 12, 28, RegCategories.REG_REALTIME );
				// The demand reset time ends the realtime demand block at 100; slot 101 starts the
				// min/max history.
				InitStaticReg( "Reset Time Demand","ResetTimeDmd",100, 12, 28, RegCategories.REG_REALTIME );
				// From here to 294 the category is REG_MINMAX, apart from the realtime crest
				// factors at 245 to 255. Each channel takes four slots in the fixed order Min, Min
				// Time, Max, Max Time, and each group ends with one Reset Time slot. For currents,
				// five channels (A, B, C, G, N) take 5 × 4 = 20 slots, 101 to 120.
				InitStaticReg( "Min Amp A","MinAmpA", 101, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Amp A Time","MinAmpAT",102, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Amp A","MaxAmpA", 103, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Amp A Time","MaxAmpAT", 104, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Amp B","MinAmpB", 105, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Amp B Time","MinAmpBT",  106, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Amp B","MaxAmpB", 107, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Amp B Time","MaxAmpBT", 108, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Amp C","MinAmpC", 109, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Amp C Time","MinAmpCT", 110, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Amp C","MaxAmpC", 111, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Amp C Time","MaxAmpCT", 112, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Amp G","MinAmpG", 113, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Amp G Time","MinAmpGT", 114, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Amp G","MaxAmpG", 115, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Amp G Time","MaxAmpGT", 116, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Amp N","MinAmpN", 117, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Amp N Time","MinAmpNT", 118, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Amp N","MaxAmpN", 119, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Amp N Time","MaxAmpNT", 120, 12, 28, RegCategories.REG_MINMAX );
				// The group reset slot comes right after the last Max Time, at group start plus 4
				// × channels: 101 + 4 × 5 = 121.
				InitStaticReg( "Reset Time Amps","ResetTimeA",121, 12, 28, RegCategories.REG_MINMAX );
				// Line-to-line voltage min/max has three channels, so 3 × 4 = 12 slots from 122 to
				// 133, with the reset at 134. Value slots keep the live voltage pair and time
				// slots keep 12, 28.
				InitStaticReg( "Min Volt AB","MinVoltAB",122, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Volt AB Time","MinVoltABT", 123, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Volt AB","MaxVoltAB",124, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Volt AB Time","MaxVoltABT", 125, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Volt BC","MinVoltBC",126, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Volt BC Time","MinVoltBCT", 127, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Volt BC","MaxVoltBC",128, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Volt BC Time","MaxVoltBCT", 129, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Volt CA","MinVoltCA",130, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Volt CA Time","MinVoltCAT", 131, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Volt CA","MaxVoltCA",132, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Volt CA Time","MaxVoltCAT", 133, 12, 28, RegCategories.REG_MINMAX );
				// The reset for the AB, BC and CA group lands at 122 + 12 = 134, and the next
				// group starts at 135.
				InitStaticReg( "Reset Time LL Volts","ResetTimeLL",134, 12, 28, RegCategories.REG_MINMAX );
				// This group also holds the neutral-to-ground channel, giving four channels: 4 × 4
				// = 16 slots from 135 to 150, with the reset at 151.
				InitStaticReg( "Min Volt A","MinVoltA",135, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Volt A Time","MinVoltAT", 136, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Volt A","MaxVoltA",137, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Volt A Time","MaxVoltAT", 138, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Volt B","MinVoltB",139, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Volt B Time","MinVoltBT", 140, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Volt B","MaxVoltB",141, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Volt B Time","MaxVoltBT", 142, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Volt C","MinVoltC",143, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Volt C Time","MinVoltCT", 144, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Volt C","MaxVoltC",145, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Volt C Time","MaxVoltCT", 146, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Volt N-G","MinVoltNG",147, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Volt N-G Time","MinVoltNGT", 148, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Volt N-G","MaxVoltNG",149, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Volt N-G Time","MaxVoltNGT", 150, 12, 28, RegCategories.REG_MINMAX );
				// The reset is at 135 + 16 = 151, directly before the displacement power factor
				// group.
				InitStaticReg( "Reset Time LN Volts","ResetTimeLN",151, 12, 28, RegCategories.REG_MINMAX );
				// Displacement power factor covers phases A, B and C plus a combined value, 16
				// slots from 152 to 167, with the reset at 168. Value slots use the PF attribute
				// 16 and time slots use 12, 28.
				InitStaticReg( "Min PF Disp A","MinPFDispA",152, 6, 16, RegCategories.REG_MINMAX );
				InitStaticReg( "Min PF Disp A Time","MinPFDispAT",153, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max PF Disp A","MaxPFDispA",154, 6, 16, RegCategories.REG_MINMAX );
				InitStaticReg( "Max PF Disp A Time","MaxPFDispAT",155, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min PF Disp B","MinPFDispB",156, 6, 16, RegCategories.REG_MINMAX );
				InitStaticReg( "Min PF Disp B Time","MinPFDispBT",157, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max PF Disp B","MaxPFDispB",158, 6, 16, RegCategories.REG_MINMAX );
				InitStaticReg( "Max PF Disp B Time","MaxPFDispBT",159, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min PF Disp C","MinPFDispC",160, 6, 16, RegCategories.REG_MINMAX );
				InitStaticReg( "Min PF Disp C Time","MinPFDispCT",161, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max PF Disp C","MaxPFDispC",162, 6, 16, RegCategories.REG_MINMAX );
				InitStaticReg( "Max PF Disp C Time","MaxPFDispCT",163, 12, 28, RegCategories.REG_MINMAX );
				// The combined displacement entries come after the three phases inside the same
				// group, before its single reset slot, so they add four slots to the group and no
				// reset of their own.
				InitStaticReg( "Min PF Disp","MinPFDisp",164, 6, 16, RegCategories.REG_MINMAX );
				InitStaticReg( "Min PF Disp Time","MinPFDispT",165, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max PF Disp","MaxPFDisp",166, 6, 16, RegCategories.REG_MINMAX );
				InitStaticReg( "Max PF Disp Time","MaxPFDispT",167, 12, 28, RegCategories.REG_MINMAX );
				// The reset closes this group at 152 + 16 = 168. The apparent group starts at 169,
				// 17 slots after this group's start.
				InitStaticReg( "Reset Time PF Disp","ResetTimePFD",168, 12, 28, RegCategories.REG_MINMAX );
				// Apparent power factor copies the displacement layout exactly 17 slots later:
				// four channels at 169 to 184 and the reset at 185. Only names and indices differ
				// from the matching displacement lines.
				InitStaticReg( "Min PF App A","MinPFAppA",169, 6, 16, RegCategories.REG_MINMAX );
				InitStaticReg( "Min PF App A Time","MinPFAppAT",170, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max PF App A","MaxPFAppA",171, 6, 16, RegCategories.REG_MINMAX );
				InitStaticReg( "Max PF App A Time","MaxPFAppAT",172, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min PF App B","MinPFAppB",173, 6, 16, RegCategories.REG_MINMAX );
				InitStaticReg( "Min PF App B Time","MinPFAppBT",174, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max PF App B","MaxPFAppB",175, 6, 16, RegCategories.REG_MINMAX );
				InitStaticReg( "Max PF App B Time","MaxPFAppBT",176, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min PF App C","MinPFAppC",177, 6, 16, RegCategories.REG_MINMAX );
				InitStaticReg( "Min PF App C Time","MinPFAppCT",178, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max PF App C","MaxPFAppC",179, 6, 16, RegCategories.REG_MINMAX );
				InitStaticReg( "Max PF App C Time","MaxPFAppCT",180, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min PF App","MinPFApp",181, 6, 16, RegCategories.REG_MINMAX );
				InitStaticReg( "Min PF App Time","MinPFAppT",182, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max PF App","MaxPFApp",183, 6, 16, RegCategories.REG_MINMAX );
				InitStaticReg( "Max PF App Time","MaxPFAppT",184, 12, 28, RegCategories.REG_MINMAX );
				// The reset lands at 169 + 16 = 185. Both PF groups are the same size, so they
				// stay 17 apart throughout.
				InitStaticReg( "Reset Time PF App","ResetTimePFA",185, 12, 28, RegCategories.REG_MINMAX );
				// Total power and frequency form one group of four channels: kW, kvar, kVA and
				// frequency, 4 × 4 = 16 slots from 186 to 201. A single reset time at 202 follows
				// them. Power value slots keep attribute 68.
				InitStaticReg( "Min kW","MinW",186, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kW Time","MinWT", 187, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kW","MaxW",188, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kW Time","MaxWT", 189, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kvar","Minvar",190, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kvar Time","MinvarT", 191, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kvar","Maxvar",192, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kvar Time","MaxvarT", 193, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kVA","MinVA", 194, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kVA Time","MinVAT", 195, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kVA","MaxVA", 196, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kVA Time","MaxVAT", 197, 12, 28, RegCategories.REG_MINMAX );
				// Frequency min/max values pass the same second attribute as the live Frequency
				// entry at 20. Their time slots stay on the common 12, 28 pair.
				InitStaticReg( "Min Freq","MinFreq",198, 6, 17, RegCategories.REG_MINMAX );
				InitStaticReg( "Min Freq Time","MinFreqT", 199, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Freq","MaxFreq",200, 6, 17, RegCategories.REG_MINMAX );
				InitStaticReg( "Max Freq Time","MaxFreqT", 201, 12, 28, RegCategories.REG_MINMAX );
				// The single reset at 186 + 16 = 202 closes the group that mixes power and
				// frequency.
				InitStaticReg( "Reset Time Power","ResetTimePwr",202, 12, 28, RegCategories.REG_MINMAX );
				// Current THD min/max covers A, B, C and N and has no ground channel, unlike the
				// current min/max group. That gives 16 slots from 203 to 218, with the reset at
				// 219.
				InitStaticReg( "Min THD Amp A","MinTHDAmpA",203, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min THD Amp A Time","MinTHDAmpAT",204, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Amp A","MaxTHDAmpA",205, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Amp A Time","MaxTHDAmpAT",206, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min THD Amp B","MinTHDAmpB",207, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min THD Amp B Time","MinTHDAmpBT",208, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Amp B","MaxTHDAmpB",209, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Amp B Time","MaxTHDAmpBT",210, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min THD Amp C","MinTHDAmpC",211, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min THD Amp C Time","MinTHDAmpCT",212, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Amp C","MaxTHDAmpC",213, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Amp C Time","MaxTHDAmpCT",214, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min THD Amp N","MinTHDAmpN",215, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min THD Amp N Time","MinTHDAmpNT",216, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Amp N","MaxTHDAmpN",217, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Amp N Time","MaxTHDAmpNT",218, 12, 28, RegCategories.REG_MINMAX );
				// Reset for current THD at 203 + 16 = 219; the voltage THD group starts at 220.
				InitStaticReg( "Reset Time Amp THD","ResetTimeATHD",219, 12, 28, RegCategories.REG_MINMAX );
				// Voltage THD min/max has six channels, the AB, BC and CA entries and then A, B
				// and C. That gives 6 × 4 = 24 slots from 220 to 243, with the reset at 220 + 24 =
				// 244.
				InitStaticReg( "Min THD Volt AB","MinTHDVoltAB",220, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min THD Volt AB Time","MinTHDVoltABT",221, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Volt AB","MaxTHDVoltAB",222, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Volt AB Time","MaxTHDVoltABT",223, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min THD Volt BC","MinTHDVoltBC",224, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min THD Volt BC Time","MinTHDVoltBCT",225, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Volt BC","MaxTHDVoltBC",226, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Volt BC Time","MaxTHDVoltBCT",227, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min THD Volt CA","MinTHDVoltCA",228, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min THD Volt CA Time","MinTHDVoltCAT",229, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Volt CA","MaxTHDVoltCA",230, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Volt CA Time","MaxTHDVoltCAT",231, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min THD Volt A","MinTHDVoltA",232, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min THD Volt A Time","MinTHDVoltAT",233, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Volt A","MaxTHDVoltA",234, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Volt A Time","MaxTHDVoltAT",235, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min THD Volt B","MinTHDVoltB",236, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min THD Volt B Time","MinTHDVoltBT",237, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Volt B","MaxTHDVoltB",238, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Volt B Time","MaxTHDVoltBT",239, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min THD Volt C","MinTHDVoltC",240, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Min THD Volt C Time","MinTHDVoltCT",241, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Volt C","MaxTHDVoltC",242, 6, 15, RegCategories.REG_MINMAX );
				InitStaticReg( "Max THD Volt C Time","MaxTHDVoltCT",243, 12, 28, RegCategories.REG_MINMAX );
				// This reset, at 244, closes the last min/max group before the crest factor
				// entries.
				InitStaticReg( "Reset Time Volt THD","ResetTimeVTHD",244, 12, 28, RegCategories.REG_MINMAX );
				// Crest factors sit inside the min/max index range but are REG_REALTIME. Five
				// current channels come first, then six voltage channels, 245 to 255, with no time
				// or reset slots between them.
				InitStaticReg( "Amp A Crest Factor","AmpACF",245, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Amp B Crest Factor","AmpBCF",246, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Amp C Crest Factor","AmpCCF",247, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Amp G Crest Factor","AmpGCF",248, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Amp N Crest Factor","AmpNCF",249, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Volt A Crest Factor","VoltACF",250, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Volt B Crest Factor","VoltBCF",251, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Volt C Crest Factor","VoltCCF",252, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Volt AB Crest Factor","VoltABCF",253, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Volt BC Crest Factor","VoltBCCF",254, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Volt CA Crest Factor","VoltCACF",255, 6, 15, RegCategories.REG_REALTIME );
				// Per-phase power min/max comes as three groups for phases A, B and C. Each group
				// holds 3 × 4 value and time slots plus one reset, so 13 slots: kW runs 256 to 268
				// with the reset at 268.
				InitStaticReg( "Min kW Ph A","MinkWA",256, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kW Ph A Time","MinkWAT",257, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kW Ph A","MaxkWA",258, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kW Ph A Time","MaxkWAT",259, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kW Ph B","MinkWB",260, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kW Ph B Time","MinkWBT",261, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kW Ph B","MaxkWB",262, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kW Ph B Time","MaxkWBT",263, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kW Ph C","MinkWC",264, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kW Ph C Time","MinkWCT",265, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kW Ph C","MaxkWC",266, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kW Ph C Time","MaxkWCT",267, 12, 28, RegCategories.REG_MINMAX );
				// The kW reset at 256 + 12 = 268 is followed directly by the kvar group at 269.
				InitStaticReg( "Reset Time kW","ResetTimekW",268, 12, 28, RegCategories.REG_MINMAX );
				// The kvar group starts 13 slots after the kW group and ends with its reset at
				// 281.
				InitStaticReg( "Min kvar Ph A","MinvarA", 269, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kvar Ph A Time","MinvarAT", 270, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kvar Ph A","MaxvarA",271, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kvar Ph A Time","MaxvarAT",272, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kvar Ph B","MinvarB",273, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kvar Ph B Time","MinvarBT",274, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kvar Ph B","MaxvarB",275, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kvar Ph B Time","MaxvarBT",276, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kvar Ph C","MinvarC",277, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kvar Ph C Time","MinvarCT",278, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kvar Ph C","MaxvarC",279, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kvar Ph C Time","MaxvarCT",280, 12, 28, RegCategories.REG_MINMAX );
				// The kvar reset at 269 + 12 = 281 precedes the kVA group at 282.
				InitStaticReg( "Reset Time kvar","ResetTimevar",281, 12, 28, RegCategories.REG_MINMAX );
				// The kVA group is the last per-phase group. Its reset at 294 is the final
				// REG_MINMAX slot, and the configuration entries start at 295.
				InitStaticReg( "Min kVA Ph A","MinVAA",282, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kVA Ph A Time","MinVAAT",283, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kVA Ph A","MaxVAA",284, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kVA Ph A Time","MaxVAAT",285, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kVA Ph B","MinVAB",286, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kVA Ph B Time","MinVABT",287, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kVA Ph B","MaxVAB",288, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kVA Ph B Time","MaxVABT",289, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kVA Ph C","MinVAC",290, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Min kVA Ph C Time","MinVACT",291, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kVA Ph C","MaxVAC",292, 6, 68, RegCategories.REG_MINMAX );
				InitStaticReg( "Max kVA Ph C Time","MaxVACT",293, 12, 28, RegCategories.REG_MINMAX );
				InitStaticReg( "Reset Time kVA","ResetTimeVA",294, 12, 28, RegCategories.REG_MINMAX );
				// Ten identification and status entries, 295 to 304, start the configuration area.
				// Their first attributes are 6, 2 or 1, and each has its own second attribute from
				// 58 to 67, so a line cannot simply be copied from a neighbour.
				InitStaticReg( "Status","Status",  295, 6, 58, RegCategories.REG_CONFIG );
				InitStaticReg( "Division Code","DivCode", 296, 2, 59, RegCategories.REG_CONFIG );
				InitStaticReg( "Comm Version","CommVer", 297, 2, 60, RegCategories.REG_CONFIG );
				InitStaticReg( "Product ID","ProdID", 298, 2, 61, RegCategories.REG_CONFIG );
				InitStaticReg( "Product Status","ProdStat", 299, 1, 62, RegCategories.REG_CONFIG );
				InitStaticReg( "New Event","NewEvent", 300, 1, 63, RegCategories.REG_CONFIG );
				InitStaticReg( "Standard Status","StdStat", 301, 1, 64, RegCategories.REG_CONFIG );
				InitStaticReg( "Open Remote","OpenRem", 302, 1, 65, RegCategories.REG_CONFIG );
				InitStaticReg( "Power On","PwrOn",  303, 1, 66, RegCategories.REG_CONFIG );
				InitStaticReg( "Product Spec","ProdSpec", 304, 1, 67, RegCategories.REG_CONFIG );
				// Digital inputs and relays use REG_BINARY_STAT, the same category as the two
				// communication status entries at the end of the table.
				InitStaticReg( "Digital Input 1","DigitalIn1", 305, 2, 53, RegCategories.REG_BINARY_STAT );
				InitStaticReg( "Digital Input 2","DigitalIn2", 306, 2, 54, RegCategories.REG_BINARY_STAT );
				InitStaticReg( "Digital Input 3","DigitalIn3", 307, 2, 55, RegCategories.REG_BINARY_STAT );
				InitStaticReg( "Relay 1","Relay1", 308, 2, 52, RegCategories.REG_BINARY_STAT );
				InitStaticReg( "Relay 2","Relay2", 309, 2, 53, RegCategories.REG_BINARY_STAT );
				InitStaticReg( "Relay 3","Relay3", 310, 2, 54, RegCategories.REG_BINARY_STAT );
				InitStaticReg( "Relay 4","Relay4", 311, 2, 55, RegCategories.REG_BINARY_STAT );
				// The Std Mode block at 312 to 328 holds a second set of slots for a subset of the
				// realtime measurements. Each entry passes the same pair as its live counterpart
				// for currents, voltages, power, PF and frequency. The last Wh entry has second
				// attribute 18 of its own.
				InitStaticReg( "Std Mode Amps Phase A","StdAPhA", 312, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Std Mode Amps Phase B","StdAPhB", 313, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Std Mode Amps Phase C","StdAPhC", 314, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Std Mode Amps Ground","StdAGnd", 315, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Std Mode Volts Phase AB","StdVPhAB", 316, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Std Mode Volts Phase BC","StdVPhBC", 317, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Std Mode Volts Phase CA","StdVPhCA", 318, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Std Mode Volts Phase A","StdVPhA", 319, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Std Mode Volts Phase B","StdVPhB", 320, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Std Mode Volts Phase C","StdVPhC", 321, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Std Mode kW","StdW",  322, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "Std Mode Peak kW Demand","StdkWD", 323, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "Std Mode kWh","StdWh",  324, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "Std Mode kvar","Stdvar",  325, 6, 68, RegCategories.REG_REALTIME );
				InitStaticReg( "Std Mode PF","StdPF",  326, 6, 16, RegCategories.REG_REALTIME );
				InitStaticReg( "Std Mode Freq","StdFreq", 327, 6, 17, RegCategories.REG_REALTIME );
				// The second Wh entry's short name contains a space, unlike the other short names,
				// and is used as written.
				InitStaticReg( "Std Mode Wh 2","StdWh 2",  328, 6, 18, RegCategories.REG_REALTIME );
				// Ten flag entries at 329 to 338 share the 2, 26 pair. The status words down to
				// 350 mix that pair with 4, 22, and the wave summary counter at 347 uses 2, 24.
				InitStaticReg( "Flag 1","Flag1",   329, 2, 26, RegCategories.REG_CONFIG );
				InitStaticReg( "Flag 2","Flag2",   330, 2, 26, RegCategories.REG_CONFIG );
				InitStaticReg( "Flag 3","Flag3",   331, 2, 26, RegCategories.REG_CONFIG );
				InitStaticReg( "Flag 4","Flag4",   332, 2, 26, RegCategories.REG_CONFIG );
				InitStaticReg( "Flag 5","Flag5",   333, 2, 26, RegCategories.REG_CONFIG );
				InitStaticReg( "Flag 6","Flag6",   334, 2, 26, RegCategories.REG_CONFIG );
				InitStaticReg( "Flag 7","Flag7",   335, 2, 26, RegCategories.REG_CONFIG );
				InitStaticReg( "Flag 8","Flag8",   336, 2, 26, RegCategories.REG_CONFIG );
				InitStaticReg( "Flag 9","Flag9",   337, 2, 26, RegCategories.REG_CONFIG );
				InitStaticReg( "Flag 10","Flag10",  338, 2, 26, RegCategories.REG_CONFIG );
				// Wave Capture Index and Error Flags use the 4, 22 pair, which also appears on the
				// relay event count, analog input, trigger counter and the scale factor block.
				InitStaticReg( "Wave Capture Index","WaveCapIdx", 339, 4, 22, RegCategories.REG_CONFIG );
				InitStaticReg( "Error Flags","ErrorFlags", 340, 4, 22, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger Locks","TrigLocks", 341, 2, 26, RegCategories.REG_CONFIG );
				InitStaticReg( "Warnings","Warnings", 342, 2, 26, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger In Progress","TrigProg", 343, 2, 26, RegCategories.REG_CONFIG );
				InitStaticReg( "Triggers Active","TrigActv", 344, 2, 26, RegCategories.REG_CONFIG );
				InitStaticReg( "Wave In Progress","WaveProg", 345, 2, 26, RegCategories.REG_CONFIG );
				InitStaticReg( "Reverse Sequence Alarm","RevSeq", 346, 2, 26, RegCategories.REG_CONFIG );
				InitStaticReg( "Wave Summary Counter","WaveSumCntr", 347, 2, 24, RegCategories.REG_CONFIG );
				InitStaticReg( "Relay Event Cnt","RelayEvtCnt", 348, 4, 22, RegCategories.REG_CONFIG );
				InitStaticReg( "Analog In","AnalogIn", 349, 4, 22, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger Counter","TrigCtr", 350, 4, 22, RegCategories.REG_CONFIG );
				// Device setup entries follow. Address, baud rate and firmware come first, then
				// nominal frequency, phase rotation, voltage mode, the two voltage ratings and the
				// transformer primaries.
				InitStaticReg( "Address","Addr",  351, 2, 14, RegCategories.REG_CONFIG );
				InitStaticReg( "Baud rate","Baud",  352, 4, 22, RegCategories.REG_CONFIG );
				InitStaticReg( "Firmware","Firmware",353, 4, 27, RegCategories.REG_CONFIG );
				InitStaticReg( "Nominal Freq","NomFreq", 354, 2, 25, RegCategories.REG_CONFIG );
				InitStaticReg( "Phase Rotation","PRot", 355, 2, 56, RegCategories.REG_CONFIG );
				InitStaticReg( "Volt Mode","VoltMode", 356, 2, 33, RegCategories.REG_CONFIG );
				InitStaticReg( "LN Volt Rating","LNVoltRating",357, 4, 23, RegCategories.REG_CONFIG );
				InitStaticReg( "LL Volt Rating","LLVoltRating",358, 4, 23, RegCategories.REG_CONFIG );
				// PT Primary passes 8, 21, the same as Wave PT Pri at 565. CT Primary passes 4,
				// 23, the same as Wave CT Pri at 566. The CT and PT secondaries at 424 and 425
				// likewise match Wave CT Sec and Wave PT Sec at 569 and 570.
				InitStaticReg( "PT Primary","PTPri", 359, 8, 21, RegCategories.REG_CONFIG );
				InitStaticReg( "CT Primary","CTPri", 360, 4, 23, RegCategories.REG_CONFIG );
				InitStaticReg( "Pwr Dmd Type","PDmdType", 361, 2, 57, RegCategories.REG_CONFIG );
				InitStaticReg( "Pwr Dmd Sub Intvl Len","PSubDmdInt",362, 2, 34, RegCategories.REG_CONFIG );
				InitStaticReg( "Amp Demand Interval","ADmdWind",363, 2, 25, RegCategories.REG_CONFIG );
				InitStaticReg( "Permissives","Permiss",  364, 2, 35, RegCategories.REG_CONFIG );
				InitStaticReg( "Pwr Dmd Sub Intervals","PDmdWind", 365, 2, 25, RegCategories.REG_CONFIG );
				// Three analog outputs, each a Key and Scale pair in consecutive slots: 366/367,
				// 368/369 and 370/371. Output n's Key is at 366 + 2 × (n − 1).
				InitStaticReg( "Analog Out 1 Key","AnalogOut1Key",366, 2, 36, RegCategories.REG_CONFIG );
				InitStaticReg( "Analog Out 1 Scale","AnalogOut1Scale",367, 2, 37, RegCategories.REG_CONFIG );
				InitStaticReg( "Analog Out 2 Key","AnalogOut2Key",368, 2, 36, RegCategories.REG_CONFIG );
				InitStaticReg( "Analog Out 2 Scale","AnalogOut2Scale",369, 2, 37, RegCategories.REG_CONFIG );
				InitStaticReg( "Analog Out 3 Key","AnalogOut3Key",370, 2, 36, RegCategories.REG_CONFIG );
				InitStaticReg( "Analog Out 3 Scale","AnalogOut3Scale",371, 2, 37, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger Wave Pre Trig","WavePreTrig",372, 4, 23, RegCategories.REG_CONFIG );
				// Seven trigger setpoints follow, each five consecutive slots in the order
				// Parameter, Option, Activate, Reset at, Delay. That gives 7 × 5 = 35 slots from
				// 373 to 407. Trigger n starts at 373 + 5 × (n − 1), so Trigger 4 Parameter is at
				// 373 + 15 = 388.
				InitStaticReg( "Trigger 1 Parameter","Event1Trig",373, 4, 38, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 1 Option","Event1TrigFn",374, 2, 39, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 1 Activate","Event1Act",375, 4, 23, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 1 Reset at","Event1Res",376, 4, 23, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 1 Delay","Event1Del",377, 4, 40, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 2 Parameter","Event2Trig",378, 4, 38, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 2 Option","Event2TrigFn",379, 2, 39, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 2 Activate","Event2Act",380, 4, 23, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 2 Reset at","Event2Res",381, 4, 23, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 2 Delay","Event2Del",382, 4, 40, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 3 Parameter","Event3Trig",383, 4, 38, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 3 Option","Event3TrigFn",384, 2, 39, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 3 Activate","Event3Act",385, 4, 23, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 3 Reset at","Event3Res",386, 4, 23, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 3 Delay","Event3Del",387, 4, 40, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 4 Parameter","Event4Trig",388, 4, 38, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 4 Option","Event4TrigFn",389, 2, 39, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 4 Activate","Event4Act",390, 4, 23, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 4 Reset at","Event4Res",391, 4, 23, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 4 Delay","Event4Del",392, 4, 40, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 5 Parameter","Event5Trig",393, 4, 38, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 5 Option","Event5TrigFn",394, 2, 39, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 5 Activate","Event5Act",395, 4, 23, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 5 Reset at","Event5Res",396, 4, 23, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 5 Delay","Event5Del",397, 4, 40, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 6 Parameter","Event6Trig",398, 4, 38, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 6 Option","Event6TrigFn",399, 2, 39, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 6 Activate","Event6Act",400, 4, 23, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 6 Reset at","Event6Res",401, 4, 23, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 6 Delay","Event6Del",402, 4, 40, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 7 Parameter","Event7Trig",403, 4, 38, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 7 Option","Event7TrigFn",404, 2, 39, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 7 Activate","Event7Act",405, 4, 23, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 7 Reset at","Event7Res",406, 4, 23, RegCategories.REG_CONFIG );
				InitStaticReg( "Trigger 7 Delay","Event7Del",407, 4, 40, RegCategories.REG_CONFIG );
				// Digital input 1's definition passes 2, 41. Inputs 2 and 3 share 1, 42.
				InitStaticReg( "Digital Input 1 Defn","DigIn1",408, 2, 41, RegCategories.REG_CONFIG );
				InitStaticReg( "Digital Input 2 Defn","DigIn2",409, 1, 42, RegCategories.REG_CONFIG );
				InitStaticReg( "Digital Input 3 Defn","DigIn3",410, 1, 42, RegCategories.REG_CONFIG );
				// Relay outputs come as a Defn and Parm pair each, with relay n's Defn at 411 + 2
				// × (n − 1): relay 4 lands at 417 and its Parm at 418.
				InitStaticReg( "Relay 1 Out Defn","Relay1OutDef",411, 4, 44, RegCategories.REG_CONFIG );
				InitStaticReg( "Relay 1 Out Parm","Relay1OutPar",412, 4, 45, RegCategories.REG_CONFIG );
				InitStaticReg( "Relay 2 Out Defn","Relay2OutDef",413, 4, 44, RegCategories.REG_CONFIG );
				InitStaticReg( "Relay 2 Out Parm","Relay2OutPar",414, 4, 45, RegCategories.REG_CONFIG );
				InitStaticReg( "Relay 3 Out Defn","Relay3OutDef",415, 4, 44, RegCategories.REG_CONFIG );
				InitStaticReg( "Relay 3 Out Parm","Relay3OutPar",416, 4, 45, RegCategories.REG_CONFIG );
				InitStaticReg( "Relay 4 Out Defn","Relay4OutDef",  417, 4, 44, RegCategories.REG_CONFIG );
				InitStaticReg( "Relay 4 Out Parm","Relay4OutPar",418, 4, 45, RegCategories.REG_CONFIG );
				// The analog input offset here passes 2, 46. The second offset at 440 sits in the
				// scale factor block with 4, 22.
				InitStaticReg( "Analog Input Offset","AnalogInOff",419, 2, 46, RegCategories.REG_CONFIG );
				InitStaticReg( "Display Mode","DMode",420, 2, 25, RegCategories.REG_CONFIG );
				InitStaticReg( "Gnd CT Ratio","GndCTRatio",421, 4, 23, RegCategories.REG_CONFIG );
				InitStaticReg( "Relay Output Modes","RelOM",422, 2, 24, RegCategories.REG_CONFIG );
				InitStaticReg( "Pulse Initiator Scale Factor","PISF",423, 2, 24, RegCategories.REG_CONFIG );
				InitStaticReg( "CT Secondary","CTSec",424, 2, 25, RegCategories.REG_CONFIG );
				InitStaticReg( "PT Secondary","PTSec",425, 2, 47, RegCategories.REG_CONFIG );
				// The change date is a configuration entry but uses the common timestamp pair 12,
				// 28.
				InitStaticReg( "Cng Date","CngDate",426, 12, 28, RegCategories.REG_CONFIG );
				// The scale factor block covers five current channels, four voltage channels,
				// three analog outputs and the analog input, 427 to 439. All use 4, 22, and the
				// second analog input offset at 440 uses the same pair.
				InitStaticReg( "Amp A Scale Factor","AmpASF", 427, 4, 22, RegCategories.REG_CONFIG );
				InitStaticReg( "Amp B Scale Factor","AmpBSF", 428, 4, 22, RegCategories.REG_CONFIG );
				InitStaticReg( "Amp C Scale Factor","AmpCSF", 429, 4, 22, RegCategories.REG_CONFIG );
				InitStaticReg( "Amp N Scale Factor","AmpNSF", 430, 4, 22, RegCategories.REG_CONFIG );
				InitStaticReg( "Amp G Scale Factor","AmpGSF", 431, 4, 22, RegCategories.REG_CONFIG );
				InitStaticReg( "Volt A Scale Factor","VoltASF",432, 4, 22, RegCategories.REG_CONFIG );
				InitStaticReg( "Volt B Scale Factor","VoltBSF",433, 4, 22, RegCategories.REG_CONFIG );
				InitStaticReg( "Volt C Scale Factor","VoltCSF",434, 4, 22, RegCategories.REG_CONFIG );
				InitStaticReg( "Volt G Scale Factor","VoltGSF",435, 4, 22, RegCategories.REG_CONFIG );
				InitStaticReg( "Analog Out 1 Scale Factor","AnalogOut1SF",436, 4, 22, RegCategories.REG_CONFIG );
				InitStaticReg( "Analog Out 2 Scale Factor","AnalogOut2SF",437, 4, 22, RegCategories.REG_CONFIG );
				InitStaticReg( "Analog Out 3 Scale Factor","AnalogOut3SF",438, 4, 22, RegCategories.REG_CONFIG );
				InitStaticReg( "Analog In Scale Factor","AnalogInSF",439, 4, 22, RegCategories.REG_CONFIG );
				InitStaticReg( "Analog In Offset 2","AnalogInOff2",440, 4, 22, RegCategories.REG_CONFIG );
				// The last configuration entry of this run sits at 441. The relay event log starts
				// at 442.
				InitStaticReg( "Factory Settings Last Cng","FactLastCng",441, 12, 28, RegCategories.REG_CONFIG );
				// Relay Event Log Registers
				InitStaticReg( "Relay Event","Event",  442, 144, 14, RegCategories.REG_REALTIME );
				// The relay event header at 442 passes a larger first attribute than any entry
				// outside the waveform blocks. The record slots at 443 to 464 follow it: a time on
				// the 14, 29 pair, twelve current and voltage channels, powers, PF, frequency,
				// cause, index and number.
				InitStaticReg( "Relay Event Time","EventTime", 443, 14, 29, RegCategories.REG_REALTIME );
				InitStaticReg( "Relay Event Amp A","EventAmpA", 444, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Relay Event Amp B","EventAmpB", 445, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Relay Event Amp C","EventAmpC", 446, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Relay Event Amp G","EventAmpG", 447, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Relay Event Amp N","EventAmpN", 448, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Relay Event Volt A","EventVoltA", 449, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Relay Event Volt B","EventVoltB", 450, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Relay Event Volt C","EventVoltC", 451, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Relay Event Volt AB","EventVoltAB", 452, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Relay Event Volt BC","EventVoltBC", 453, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Relay Event Volt CA","EventVoltCA", 454, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Relay Event Volt GN","EventVoltGN", 455, 6, 15, RegCategories.REG_REALTIME );
				// Event power entries pass second attribute 71, not the 68 of the live power
				// entries, so a live kW line copied here would carry the wrong value.
				InitStaticReg( "Relay Event kW","EventW", 456, 6, 71, RegCategories.REG_REALTIME );
				InitStaticReg( "Relay Event kvar","Eventvar", 457, 6, 71, RegCategories.REG_REALTIME );
				InitStaticReg( "Relay Event kVA","EventVA", 458, 6, 71, RegCategories.REG_REALTIME );
				InitStaticReg( "Relay Event PF Diff","EventPFD", 459, 6, 15, RegCategories.REG_REALTIME );
				InitStaticReg( "Relay Event PF App","EventPFA", 460, 6, 16, RegCategories.REG_REALTIME );
				InitStaticReg( "Relay Event Freq","EventFreq", 461, 6, 17, RegCategories.REG_REALTIME );
				// Cause, index and number end the event block. Relay Event Num at 464 uses 2, 25,
				// the same as Wave Buf Num at 465 just after it.
				InitStaticReg( "Relay Event Cause","EventCause", 462, 4, 48, RegCategories.REG_REALTIME );
				InitStaticReg( "Relay Event Index","EventIndex", 463, 4, 23, RegCategories.REG_REALTIME );
				InitStaticReg( "Relay Event Num","EventNum", 464, 2, 25, RegCategories.REG_REALTIME );
				// Waveform Buffer Capture Registers
				InitStaticReg( "Wave Buf Num", "WaveBufNum", 465, 2, 25, RegCategories.REG_REALTIME );
				// Ten capture summaries follow the buffer number, each four slots in the order
				// Stat, Cause, Index, Time. That gives 10 × 4 = 40 slots from 466 to 505. Capture
				// n starts at 466 + 4 × (n − 1), so Wave 7 Stat is at 466 + 24 = 490.
				InitStaticReg( "Wave 1 Stat","Wave1Stat", 466, 4, 49, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 1 Cause","Wave1Cause", 467, 4, 50, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 1 Index","Wave1Index", 468, 4, 23, RegCategories.REG_REALTIME );
				// Capture times pass 12 with second attribute 31, which differs from the common
				// 12, 28 timestamp pair and from the 14, 29 pair of the event and trigger times.
				InitStaticReg( "Wave 1 Time","Wave1Time", 469, 12, 31, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 2 Stat","Wave2Stat", 470, 4, 49, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 2 Cause","Wave2Cause", 471, 4, 50, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 2 Index","Wave2Index", 472, 4, 23, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 2 Time","Wave2Time", 473, 12, 31, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 3 Stat","Wave3Stat", 474, 4, 49, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 3 Cause","Wave3Cause", 475, 4, 50, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 3 Index","Wave3Index", 476, 4, 23, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 3 Time","Wave3Time", 477, 12, 31, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 4 Stat","Wave4Stat", 478, 4, 49, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 4 Cause","Wave4Cause", 479, 4, 50, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 4 Index","Wave4Index", 480, 4, 23, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 4 Time","Wave4Time", 481, 12, 31, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 5 Stat","Wave5Stat", 482, 4, 49, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 5 Cause","Wave5Cause", 483, 4, 50, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 5 Index","Wave5Index", 484, 4, 23, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 5 Time","Wave5Time", 485, 12, 31, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 6 Stat","Wave6Stat", 486, 4, 49, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 6 Cause","Wave6Cause", 487, 4, 50, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 6 Index","Wave6Index", 488, 4, 23, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 6 Time","Wave6Time", 489, 12, 31, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 7 Stat","Wave7Stat", 490, 4, 49, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 7 Cause","Wave7Cause", 491, 4, 50, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 7 Index","Wave7Index", 492, 4, 23, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 7 Time","Wave7Time", 493, 12, 31, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 8 Stat","Wave8Stat", 494, 4, 49, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 8 Cause","Wave8Cause", 495, 4, 50, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 8 Index","Wave8Index", 496, 4, 23, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 8 Time","Wave8Time", 497, 12, 31, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 9 Stat","Wave9Stat", 498, 4, 49, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 9 Cause","Wave9Cause", 499, 4, 50, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 9 Index","Wave9Index", 500, 4, 23, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 9 Time","Wave9Time", 501, 12, 31, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 10 Stat","Wave10Stat", 502, 4, 49, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 10 Cause","Wave10Cause",503, 4, 50, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 10 Index","Wave10Index",504, 4, 23, RegCategories.REG_REALTIME );
				InitStaticReg( "Wave 10 Time","Wave10Time",505, 12, 31, RegCategories.REG_REALTIME );
				// Misc. Registers
				InitStaticReg( "Min/Max Amp Cng Cnt","MinMaxAmpCngCnt",506, 4, 23, RegCategories.REG_REALTIME );
				// The change counters at 506 to 516 all use 4, 23. There is one for each min/max
				// group, with phase power listed before the two THD groups, and then one each for
				// setpoints and factory settings.
				InitStaticReg( "Min/Max LL Volt Cng Cnt","MinMaxLLVoltCngCnt",507, 4, 23, RegCategories.REG_REALTIME );
				InitStaticReg( "Min/Max LN Volt Cng Cnt","MinMaxLNVoltCngCnt",508, 4, 23, RegCategories.REG_REALTIME );
				InitStaticReg( "Min/Max PF Disp Cng Cnt","MinMaxPFDispCngCnt",509, 4, 23, RegCategories.REG_REALTIME );
				InitStaticReg( "Min/Max PF App Cng Cnt","MinMaxPFAppCngCnt",510, 4, 23, RegCategories.REG_REALTIME );
				InitStaticReg( "Min/Max Power Cng Cnt","MinMaxPowerCngCnt",511, 4, 23, RegCategories.REG_REALTIME );
				InitStaticReg( "Min/Max Ph Pwr Cng Cnt","MinMaxPhPwrCngCnt",512, 4, 23, RegCategories.REG_REALTIME );
				InitStaticReg( "Min/Max Amp THD Cng Cnt","MinMaxAmpTHDCngCnt",513, 4, 23, RegCategories.REG_REALTIME );
				InitStaticReg( "Min/Max Volt THD Cng Cnt","MinMaxVoltTHDCngCnt",514, 4, 23, RegCategories.REG_REALTIME );
				InitStaticReg( "Setpoint Cng Cnt","SetpointCngCnt",515, 4, 23, RegCategories.REG_REALTIME );
				// The factory settings counter at 516 is the last miscellaneous entry. The trigger
				// status area starts at 517.
				InitStaticReg( "Factory Settings Cng Cnt","FactSetCngCnt",516, 4, 23, RegCategories.REG_REALTIME );
				// Trigger Block Registers
				InitStaticReg( "Trigger 1","Trigger1",517, 36, 73, RegCategories.REG_REALTIME );
				// The trigger status area began with Trigger 1 at 517 on the 36, 73 pair. Each
				// trigger takes five slots in the order block, Cause, Num, Time, Reset, so 7 × 5 =
				// 35 slots from 517 to 551. Trigger n starts at 517 + 5 × (n − 1), so Trigger 6 is
				// at 542.
				InitStaticReg( "Trigger 1 Cause","Trigger1Cause",518, 4, 72, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 1 Num","Trigger1Num",519, 4, 22, RegCategories.REG_REALTIME );
				// Trigger Time and Reset use the 14, 29 pair, the same as the relay event time at
				// 443.
				InitStaticReg( "Trigger 1 Time","Trigger1Time",520, 14, 29, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 1 Reset","Trigger1Reset",521, 14, 29, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 2","Trigger2",522, 36, 73, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 2 Cause","Trigger2Cause",523, 4, 72, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 2 Num","Trigger2Num",524, 4, 22, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 2 Time","Trigger2Time",525, 14, 29, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 2 Reset","Trigger2Reset",526, 14, 29, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 3","Trigger3",527, 36, 73, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 3 Cause","Trigger3Cause",528, 4, 72, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 3 Num","Trigger3Num",529, 4, 22, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 3 Time","Trigger3Time",530, 14, 29, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 3 Reset","Trigger3Reset",531, 14, 29, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 4","Trigger4",532, 36, 73, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 4 Cause","Trigger4Cause",533, 4, 72, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 4 Num","Trigger4Num",534, 4, 22, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 4 Time","Trigger4Time",535, 14, 29, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 4 Reset","Trigger4Reset",536, 14, 29, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 5","Trigger5",537, 36, 73, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 5 Cause","Trigger5Cause",538, 4, 72, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 5 Num","Trigger5Num",539, 4, 22, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 5 Time","Trigger5Time",540, 14, 29, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 5 Reset","Trigger5Reset",541, 14, 29, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 6","Trigger6",542, 36, 73, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 6 Cause","Trigger6Cause",543, 4, 72, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 6 Num","Trigger6Num",544, 4, 22, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 6 Time","Trigger6Time",545, 14, 29, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 6 Reset","Trigger6Reset",546, 14, 29, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 7","Trigger7",547, 36, 73, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 7 Cause","Trigger7Cause",548, 4, 72, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 7 Num","Trigger7Num",549, 4, 22, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 7 Time","Trigger7Time",550, 14, 29, RegCategories.REG_REALTIME );
				InitStaticReg( "Trigger 7 Reset","Trigger7Reset",551, 14, 29, RegCategories.REG_REALTIME );
				// Waveform Registers
				InitStaticReg( "Wave Slow Ptr","WaveSlowPtr",552, 4, 22, RegCategories.REG_WAVEFORM );
				// Waveform entries use REG_WAVEFORM from 552 to 674. Slots 552 to 574 hold single
				// settings and status, several on the same pairs as their configuration
				// counterparts: PT and CT primaries and secondaries, cause and status.
				InitStaticReg( "Wave Start Time","WaveStartTime",553, 14, 29, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Cap Index","WaveCapIndex",554, 4, 22, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Amp G Pri","WaveAmpGPri",555, 4, 22, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Trig Cnt","WaveTrigCnt",556, 4, 22, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Trig Act","WaveTrigAct",557, 14, 29, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Trig InA","WaveTrigInA",558, 14, 29, RegCategories.REG_WAVEFORM );
				// Wave Freq uses 2, 25 and Wave Config uses 2, 33, the same pairs as Nominal Freq
				// and Volt Mode in the configuration area.
				InitStaticReg( "Wave Freq","WaveFreq",559, 2, 25, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Config","WaveConfig",560, 2, 33, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VD Scale","WaveVDScale",561, 8, 21, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave ID Scale","WaveIDScale",562, 8, 21, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Pre Cyc","WavePreCyc",563, 4, 23, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Lock","WaveLock",564, 4, 23, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave PT Pri","WavePTPri",565, 8, 21, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave CT Pri","WaveCTPri",566, 4, 23, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Cause","WaveCause",567, 4, 50, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Stat","WaveStat",568, 4, 49, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave CT Sec","WaveCTSec",569, 2, 25, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave PT Sec","WavePTSec",570, 2, 47, RegCategories.REG_WAVEFORM );
				// Cycle counts and samples-per-cycle come in Hi and Lo halves, interleaved as
				// Cycles then Samp Cyc for Hi, then the same for Lo, at 571 to 574.
				InitStaticReg( "Wave Cycles Hi","WaveCyclesHi",571, 4, 23, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Samp Cyc Hi","WaveSampCycHi",572, 4, 23, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Cycles Lo","WaveCyclesLo",573, 4, 23, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Samp Cyc Lo","WaveSampCycLo",574, 4, 23, RegCategories.REG_WAVEFORM );
				// From here to 674 every waveform data entry passes 258, 14. Two header entries
				// come first. Then come two Fourier sets of eleven channels each, five currents
				// then six voltages: 2 × 11 = 22 slots from 577 to 598.
				InitStaticReg( "Wave Hdr 1","WaveHdr1", 575, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Hdr 2","WaveHdr2", 576, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpA Fourier 1","WaveAmpAFourier1",577, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpB Fourier 1","WaveAmpBFourier1",578, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpC Fourier 1","WaveAmpCFourier1",579, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpN Fourier 1","WaveAmpNFourier1",580, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpG Fourier 1","WaveAmpGFourier1",581, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltA Fourier 1","WaveVoltAFourier1",582, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltB Fourier 1","WaveVoltBFourier1",583, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltC Fourier 1","WaveVoltCFourier1",584, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltAB Fourier 1","WaveVoltABFourier1",585, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltBC Fourier 1","WaveVoltBCFourier1",586, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltCA Fourier 1","WaveVoltCAFourier1",587, 258, 14, RegCategories.REG_WAVEFORM );
				// The second Fourier set repeats the channel order of the first 11 slots later, so
				// Wave VoltAB Fourier 1 at 585 becomes 585 + 11 = 596 in set 2.
				InitStaticReg( "Wave AmpA Fourier 2","WaveAmpAFourier2",588, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpB Fourier 2","WaveAmpBFourier2",589, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpC Fourier 2","WaveAmpCFourier2",590, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpN Fourier 2","WaveAmpNFourier2",591, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpG Fourier 2","WaveAmpGFourier2",592, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltA Fourier 2","WaveVoltAFourier2",593, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltB Fourier 2","WaveVoltBFourier2",594, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltC Fourier 2","WaveVoltCFourier2",595, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltAB Fourier 2","WaveVoltABFourier2",596, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltBC Fourier 2","WaveVoltBCFourier2",597, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltCA Fourier 2","WaveVoltCAFourier2",598, 258, 14, RegCategories.REG_WAVEFORM );
				// High-speed captures have eight channels, the A, B, C, N and G currents and then
				// the A, B and C voltages, in four sets: 4 × 8 = 32 slots from 599 to 630. Set k,
				// channel c (counted from 0) is at 599 + 8 × (k − 1) + c, so VoltB in set 3 is 599
				// + 16 + 6 = 621.
				InitStaticReg( "Wave AmpA High Speed 1","WaveAmpAHighSpeed1",599, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpB High Speed 1","WaveAmpBHighSpeed1",600, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpC High Speed 1","WaveAmpCHighSpeed1",601, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpN High Speed 1","WaveAmpNHighSpeed1",602, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpG High Speed 1","WaveAmpGHighSpeed1",603, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltA High Speed 1","WaveVoltAHighSpeed1",604, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltB High Speed 1","WaveVoltBHighSpeed1",605, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltC High Speed 1","WaveVoltCHighSpeed1",606, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpA High Speed 2","WaveAmpAHighSpeed2",607, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpB High Speed 2","WaveAmpBHighSpeed2",608, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpC High Speed 2","WaveAmpCHighSpeed2",609, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpN High Speed 2","WaveAmpNHighSpeed2",610, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpG High Speed 2","WaveAmpGHighSpeed2",611, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltA High Speed 2","WaveVoltAHighSpeed2",612, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltB High Speed 2","WaveVoltBHighSpeed2",613, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltC High Speed 2","WaveVoltCHighSpeed2",614, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpA High Speed 3","WaveAmpAHighSpeed3",615, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpB High Speed 3","WaveAmpBHighSpeed3",616, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpC High Speed 3","WaveAmpCHighSpeed3",617, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpN High Speed 3","WaveAmpNHighSpeed3",618, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpG High Speed 3","WaveAmpGHighSpeed3",619, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltA High Speed 3","WaveVoltAHighSpeed3",620, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltB High Speed 3","WaveVoltBHighSpeed3",621, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltC High Speed 3","WaveVoltCHighSpeed3",622, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpA High Speed 4","WaveAmpAHighSpeed4",623, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpB High Speed 4","WaveAmpBHighSpeed4",624, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpC High Speed 4","WaveAmpCHighSpeed4",625, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpN High Speed 4","WaveAmpNHighSpeed4",626, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpG High Speed 4","WaveAmpGHighSpeed4",627, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltA High Speed 4","WaveVoltAHighSpeed4",628, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltB High Speed 4","WaveVoltBHighSpeed4",629, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltC High Speed 4","WaveVoltCHighSpeed4",630, 258, 14, RegCategories.REG_WAVEFORM );
				// Low-speed captures have eleven channels in four sets: five currents, four
				// voltages including GN, and two status channels. That gives 4 × 11 = 44 slots
				// from 631 to 674. Wave Stat2 Low Speed 4 is 631 + 33 + 10 = 674, the last
				// waveform slot.
				InitStaticReg( "Wave AmpA Low Speed 1","WaveAmpALowSpeed1",631, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpB Low Speed 1","WaveAmpBLowSpeed1",632, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpC Low Speed 1","WaveAmpCLowSpeed1",633, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpN Low Speed 1","WaveAmpNLowSpeed1",634, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpG Low Speed 1","WaveAmpGLowSpeed1",635, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltA Low Speed 1","WaveVoltALowSpeed1",636, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltB Low Speed 1","WaveVoltBLowSpeed1",637, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltC Low Speed 1","WaveVoltCLowSpeed1",638, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltGN Low Speed 1","WaveVoltGNLowSpeed1",639, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Stat1 Low Speed 1","WaveStat1LowSpeed1",640, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Stat2 Low Speed 1","WaveStat2LowSpeed1",641, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpA Low Speed 2","WaveAmpALowSpeed2",642, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpB Low Speed 2","WaveAmpBLowSpeed2",643, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpC Low Speed 2","WaveAmpCLowSpeed2",644, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpN Low Speed 2","WaveAmpNLowSpeed2",645, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpG Low Speed 2","WaveAmpGLowSpeed2",646, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltA Low Speed 2","WaveVoltALowSpeed2",647, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltB Low Speed 2","WaveVoltBLowSpeed2",648, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltC Low Speed 2","WaveVoltCLowSpeed2",649, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltGN Low Speed 2","WaveVoltGNLowSpeed2",650, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Stat1 Low Speed 2","WaveStat1LowSpeed2",651, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Stat2 Low Speed 2","WaveStat2LowSpeed2",652, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpA Low Speed 3","WaveAmpALowSpeed3",653, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpB Low Speed 3","WaveAmpBLowSpeed3",654, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpC Low Speed 3","WaveAmpCLowSpeed3",655, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpN Low Speed 3","WaveAmpNLowSpeed3",656, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpG Low Speed 3","WaveAmpGLowSpeed3",657, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltA Low Speed 3","WaveVoltALowSpeed3",658, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltB Low Speed 3","WaveVoltBLowSpeed3",659, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltC Low Speed 3","WaveVoltCLowSpeed3",660, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltGN Low Speed 3","WaveVoltGNLowSpeed3",661, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Stat1 Low Speed 3","WaveStat1LowSpeed3",662, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Stat2 Low Speed 3","WaveStat2LowSpeed3",663, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpA Low Speed 4","WaveAmpALowSpeed4",664, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpB Low Speed 4","WaveAmpBLowSpeed4",665, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpC Low Speed 4","WaveAmpCLowSpeed4",666, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpN Low Speed 4","WaveAmpNLowSpeed4",667, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave AmpG Low Speed 4","WaveAmpGLowSpeed4",668, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltA Low Speed 4","WaveVoltALowSpeed4",669, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltB Low Speed 4","WaveVoltBLowSpeed4",670, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltC Low Speed 4","WaveVoltCLowSpeed4",671, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave VoltGN Low Speed 4","WaveVoltGNLowSpeed4",672, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Stat1 Low Speed 4","WaveStat1LowSpeed4",673, 258, 14, RegCategories.REG_WAVEFORM );
				InitStaticReg( "Wave Stat2 Low Speed 4","WaveStat2LowSpeed4",674, 258, 14, RegCategories.REG_WAVEFORM );
				// Command Registers
				InitStaticReg( "Reset Alarm","ResetAlarm",675, 0, 14, RegCategories.REG_COMMAND );
				// The command entries start with Reset Alarm at 675 and run to 742. Every one
				// passes 0 and 14 with REG_COMMAND, and only the names, short names and indices
				// differ. A command added in the middle still forces every later index to be
				// renumbered.
				InitStaticReg( "Reset Trip","ResetTrip",676, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Peak Dmd W","ResetPeakDmdkW",677, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Energy","ResetEnergy",678, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Software","ResetSoftware",679, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset TS Event","ResetTSEvent",680, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Dmd kW Window","ResetDmdkWWind",681, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Snapshot Cmd","SnapshotCmd",682, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Peak Amp","ResetPeakAmp",683, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Trig Cntr","ResetTrigCntr",684, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Run Time","ResetRunTime",685, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset All MinMax","ResetAllMinMax",686, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Unlock Wave","UnlockWave",687, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Discrete Input Counters","ResetDICtr",688, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Min/Max Amp","ResetMinMaxAmp",689, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Min/Max LLVolt","ResetMinMaxLLVolt",690, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Min/Max LNVolt","ResetMinMaxLNVolt",691, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Min/Max PF App","ResetMinMaxPFA",692, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Min/Max PF Diff","ResetMinMaxPFD",693, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Min/Max Pwr","ResetMinMaxPwr",694, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Min/Max A THD","ResetMinMaxATHD",695, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Min/Max V THD","ResetMinMaxVTHD",696, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Min/Max Phase Pwr","ResetMinMaxPhPwr",697, 0, 14, RegCategories.REG_COMMAND );
				// The per-trigger resets follow trigger order: trigger n is reset at 697 + n, from
				// 698 to 704.
				InitStaticReg( "Reset Trigger 1","RstTrig1",698, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Trigger 2","RstTrig2",699, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Trigger 3","RstTrig3",700, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Trigger 4","RstTrig4",701, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Trigger 5","RstTrig5",702, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Trigger 6","RstTrig6",703, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Trigger 7","RstTrig7",704, 0, 14, RegCategories.REG_COMMAND );
				// Two sources with three reset commands each, in the order Av, Con, Run: source 1
				// at 705 to 707 and source 2 at 708 to 710.
				InitStaticReg( "Reset Src 1 Av","ResetSrc1Av",705, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Src 1 Con","ResetSrc1Con",706, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Src 1 Run","ResetSrc1Run",707, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Src 2 Av","ResetSrc2Av",708, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Src 2 Con","ResetSrc2Con",709, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Src 2 Run","ResetSrc2Run",710, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Sensor 1 Tamper Flag","ResetTamp1",711, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Sensor 2 Tamper Flag","ResetTamp1",712, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Sensor 3 Tamper Flag","ResetTamp1",713, 0, 14, RegCategories.REG_COMMAND );
				// Breaker commands at 714 to 716 are followed by eight motor commands at 717 to
				// 724.
				InitStaticReg( "Brkr Open","BrkrOpen",714, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Brkr Close","BrkrClose",715, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Brkr Trip","BrkrTrip",716, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Motor Fast Fwd","MotorFastFwd",717, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Motor Fast Rev","MotorFastRev",718, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Motor Stop","MotorStop",719, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Motor Start","MotorStart",720, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Motor Slow Fwd","MotorSlowFwd",721, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Motor Slow Rev","MotorSlowRev",722, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Motor Fwd","MotorFwd",723, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Motor Rev","MotorRev",724, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Next Event","NextEvent",725, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Capture Wave","CaptureWave",726, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset SI Stat","ResetSIStat",727, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset PS Stat","ResetPSStat",728, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Ack Trig","AckTrig",729, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Reset Sub Stat","ResetSubStat",730, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Ack Energy","AckEnergy",731, 0, 14, RegCategories.REG_COMMAND );
				// Relay commands form two runs of four. Relay n is activated at 731 + n and
				// deactivated at 735 + n, so relay 3 uses 734 and 738.
				InitStaticReg( "Activate Relay 1","ActivateRelay1",732, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Activate Relay 2","ActivateRelay2",733, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Activate Relay 3","ActivateRelay3",734, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Activate Relay 4","ActivateRelay4",735, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Deactivate Relay 1","DeactivateRelay1",736, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Deactivate Relay 2","DeactivateRelay2",737, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Deactivate Relay 3","DeactivateRelay3",738, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "Deactivate Relay 4","DeactivateRelay4",739, 0, 14, RegCategories.REG_COMMAND );
				// Three commands at 740 to 742 close the command range. The next entry, Time at
				// 743, is REG_CONFIG with its own 16, 30 pair.
				InitStaticReg( "ATS Test","ATSTest", 740, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "ATS Now","ATSNow",  741, 0, 14, RegCategories.REG_COMMAND );
				InitStaticReg( "ATS Manual","ATSManual", 742, 0, 14, RegCategories.REG_COMMAND );
				// Configuration Registers
				InitStaticReg( "Time","Time",   743, 16, 30, RegCategories.REG_CONFIG );
				// Real Time Registers
				InitStaticReg( "PONI Mode","PONIMode", 744, 2, 51, RegCategories.REG_REALTIME );
				// The closing realtime entries cover a mode at 744 and a version at 745, then six
				// communication counters at 746 to 751 that share the 6, 32 pair.
				InitStaticReg( "PONI Version","PONIVer", 745, 4, 27, RegCategories.REG_REALTIME );
				InitStaticReg( "BCH Err Cnt","BCHErrCnt", 746, 6, 32, RegCategories.REG_REALTIME );
				InitStaticReg( "Overrun Cnt","OverrunCnt", 747, 6, 32, RegCategories.REG_REALTIME );
				InitStaticReg( "Rx Total","RxTotal",  748, 6, 32, RegCategories.REG_REALTIME );
				InitStaticReg( "Bcast Total","BcastTotal", 749, 6, 32, RegCategories.REG_REALTIME );
				InitStaticReg( "Fail Slave Act","FailSlaveAct",750, 6, 32, RegCategories.REG_REALTIME );
				InitStaticReg( "Fail Cmd","FailCmd",751, 6, 32, RegCategories.REG_REALTIME );
				// The unfiltered status entry sits at 752. The statements that follow index
				// RegInfos[752] directly, so this call must come first and its index must stay 752
				// unless those literals change with it.
				InitStaticReg( "Communications Status","Comm",752, 1, 8, RegCategories.REG_BINARY_STAT ); //Actual device communication, Unfiltered.
				// The count is set before the arrays because all three are sized from NumStrings.
				// Entry i of Strings, StrValues and BitMasks together describes one state, so the
				// three arrays must keep the same length.
				RegInfos[752].NumStrings = 2;
				// Fresh arrays are assigned here, replacing any that the entry already held, which
				// also happens again on a repeated call.
				RegInfos[752].Strings = new string[RegInfos[752].NumStrings];
				RegInfos[752].StrValues = new int[RegInfos[752].NumStrings];
				RegInfos[752].BitMasks = new UInt16[RegInfos[752].NumStrings];
				// State 0 pairs the text Ok with VAL_TRUE, cast to int to fit StrValues.
				RegInfos[752].Strings[0] = "Ok";
				RegInfos[752].StrValues[0] = (int)BoolDataValues.VAL_TRUE;
				// Both states use the mask 0xFF, which covers the low eight bits of the 16-bit
				// mask field.
				RegInfos[752].BitMasks[0] = 0xFF;
				// State 1 pairs the text FAIL with VAL_FALSE, the reverse of state 0.
				RegInfos[752].Strings[1] = "FAIL";
				RegInfos[752].StrValues[1] = (int)BoolDataValues.VAL_FALSE;
				RegInfos[752].BitMasks[1] = 0xFF;
				// The filtered status entry takes the last slot, 753, which is regInfoArraySize −
				// 1.
				InitStaticReg( "Communications Status Filtered","CommF", 753, 1, 9, RegCategories.REG_BINARY_STAT ); //Driver->Device comm, Filtered.
				// This repeats the two-state table of slot 752 with the same texts, values and
				// masks. A change to one table needs the same change here if both statuses are to
				// read alike.
				RegInfos[753].NumStrings = 2;
				RegInfos[753].Strings = new string[RegInfos[753].NumStrings];
				RegInfos[753].StrValues = new int[RegInfos[753].NumStrings];
				RegInfos[753].BitMasks = new UInt16[RegInfos[753].NumStrings];
				RegInfos[753].Strings[0] = "Ok";
				RegInfos[753].StrValues[0] = (int)BoolDataValues.VAL_TRUE;
				RegInfos[753].BitMasks[0] = 0xFF;
				RegInfos[753].Strings[1] = "FAIL";
				RegInfos[753].StrValues[1] = (int)BoolDataValues.VAL_FALSE;
				RegInfos[753].BitMasks[1] = 0xFF;
				#endregion

			}
			catch (Exception e)
			{
				//log error entry
				System.Diagnostics.EventLog log = new System.Diagnostics.EventLog("Application");
				// EventLog needs Source set before WriteEntry, so the source name is assigned
				// first. The entry then goes to the Application log under that name.
				log.Source = "Access Energy Manager DDI";
				// Only the exception message is logged, with no stack and no register index. On a
				// newly created list, the scan below then reports the first null slot, which shows
				// where registration stopped.
				log.WriteEntry("Error in InitStaticRegInfo. " + e.Message, System.Diagnostics.EventLogEntryType.Error);
				// A new EventLog is created for each error and disposed straight away, so no log
				// handle outlives this block.
				log.Dispose();
			}


			//check that all reg info entries filled correctly
			for (int x = 0; x < regInfoArraySize; x++)
			{
				// The scan covers every slot from 0 to regInfoArraySize − 1. For example, if a
				// failure stopped registration before index 500 was filled on a new list, the
				// catch logs the exception, and this check then logs 500 and leaves the method.
				if (RegInfos[x] == null)
				{
					//log error
					System.Diagnostics.EventLog log = new System.Diagnostics.EventLog("Application");
					// The same source name as in the catch block, so both kinds of error show up
					// under one source in the Application log.
					log.Source = "Access Energy Manager DDI";
					// The message ends with x, the index of the first null slot found.
					log.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: " + x, System.Diagnostics.EventLogEntryType.Error);
					log.Dispose();
					// Returning at the first null slot means one gap is reported per call even
					// when many are missing. The method returns void either way, so the event log
					// is the only sign of a failure.
					return;
				}
			}

			// Reached only when every slot from 0 to 753 is non-null. The caller gets the same
			// void return as on the early exit.
			return;
		}

		#endregion

	}
}
