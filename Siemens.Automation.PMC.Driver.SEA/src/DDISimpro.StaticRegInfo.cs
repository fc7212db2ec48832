/*
 * Fills the shared static RegInfos table with one entry for each index from 0 to 895, through a
 * fixed sequence of InitStaticReg calls. The calls are grouped as realtime analog values, demands,
 * status words, single-bit entries, min/max values with date and time stamps, motor statistics,
 * start and event records, waveform channels, command rows and two communication status rows.
 * Single-bit and communication status entries then get parallel string, value and mask arrays
 * written straight into the slot that InitStaticReg has just filled. Any exception ends the fill
 * and is written to the Windows Application event log. A pass over all indices then logs the first
 * slot that is still null.
 */
using System;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDISimpro:DDI
	{
		/// <summary>
		/// Initializes the static register information table.
		/// </summary>
		public static void InitStaticRegInfo()
		{
			// numRegs does two jobs. It is passed to the RegInfoList constructor when the list is
			// created just below, and it bounds the verification loop at the end. The highest
			// index handed to InitStaticReg in this method is 895, and the indices run from 0
			// without gaps, so 896 matches the table exactly. A register appended at index 896
			// needs this value raised to 897; otherwise the final loop never looks at the new
			// slot.
			int numRegs = 896;
			// The list creation and every call down to the last communication status entry sit in
			// one try block. The first exception therefore abandons every remaining call and array
			// assignment in the list. Nothing after the failing line is touched by this method,
			// and the check after the catch reports the first slot that is still null.
			try
			{
				// The list is built only while the static field is still null. A repeat call keeps
				// the existing RegInfoList and runs every InitStaticReg call and array assignment
				// below against it again. numRegs reaches the constructor only on that first
				// creation; a list that already exists is used as it stands, whatever it was
				// created with.
				if (RegInfos == null)	RegInfos=new	RegInfoList(numRegs);	// List of type RegInfo

				//  Analogs
				InitStaticReg(  "Amps Phase A", "apha", 0, 2,       29, RegCategories.REG_REALTIME);
				// The table starts at index 0 with the rows labelled Amps Phase A through Amps
				// Neutral, indices 0 to 4. Each call passes, in order, a descriptive text, a short
				// tag, the table index, two numeric codes and a RegCategories value. The third
				// argument is the same number that later lines use as the RegInfos subscript, as
				// the single-bit entries from 90 on show.
				InitStaticReg(  "Amps Phase B", "aphb", 1, 2,       29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Amps Phase C", "aphc", 2, 2,       29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Amps Average", "aphavg", 3, 2,     29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Amps Neutral", "aphn", 4, 2,       29, RegCategories.REG_REALTIME);

				// The line-to-line voltage rows take indices 5 to 8 and pass the same 2 and 29 as
				// the current rows above. Within the analog block the fourth argument stays at 2
				// on every row except Date, Time and the energy reset pair, while the fifth
				// argument is what changes from group to group.
				InitStaticReg(  "Volts Phase AB", "vab", 5, 2,      29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Volts Phase BC", "vbc", 6, 2,      29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Volts Phase CA", "vca", 7, 2,      29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Volts LL Avg", "vllavg", 8, 2,     29, RegCategories.REG_REALTIME);

				// The RMS current rows continue at 9 to 12 in strict sequence. Each index is a
				// literal rather than a counter. Inserting a row here would shift every later
				// position, so all later literals would need renumbering, including the RegInfos
				// subscripts at 90 to 117 and at 894 and 895, and numRegs would need raising.
				InitStaticReg(  "Ia RMS", "iarms", 9, 2,        29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Ib RMS", "ibrms", 10, 2,       29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Ic RMS", "icrms", 11, 2,       29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Avg RMS Current", "iavgrms", 12, 2, 29, RegCategories.REG_REALTIME);

				// From HP at 13 the fifth argument changes to 28. The twelve RTD temperature rows
				// that follow take indices 14 to 25 and pass 20. RTD n lands at index 13 + n, so
				// RTD 1 is at 14 and RTD 12 at 25.
				InitStaticReg(  "HP", "hp", 13, 2,          28, RegCategories.REG_REALTIME);
				InitStaticReg(  "RTD 1 Temp", "rtd1temp", 14, 2,    20, RegCategories.REG_REALTIME);
				InitStaticReg(  "RTD 2 Temp", "rtd2temp", 15, 2,    20, RegCategories.REG_REALTIME);
				InitStaticReg(  "RTD 3 Temp", "rtd3temp", 16, 2,    20, RegCategories.REG_REALTIME);
				InitStaticReg(  "RTD 4 Temp", "rtd4temp", 17, 2,    20, RegCategories.REG_REALTIME);
				InitStaticReg(  "RTD 5 Temp", "rtd5temp", 18, 2,    20, RegCategories.REG_REALTIME);
				InitStaticReg(  "RTD 6 Temp", "rtd6temp", 19, 2,    20, RegCategories.REG_REALTIME);
				InitStaticReg(  "RTD 7 Temp", "rtd7temp", 20, 2,    20, RegCategories.REG_REALTIME);
				InitStaticReg(  "RTD 8 Temp", "rtd8temp", 21, 2,    20, RegCategories.REG_REALTIME);
				InitStaticReg(  "RTD 9 Temp", "rtd9temp", 22, 2,    20, RegCategories.REG_REALTIME);
				InitStaticReg(  "RTD 10 Temp", "rtd10temp", 23, 2,  20, RegCategories.REG_REALTIME);
				InitStaticReg(  "RTD 11 Temp", "rtd11temp", 24, 2,  20, RegCategories.REG_REALTIME);
				InitStaticReg(  "RTD 12 Temp", "rtd12temp", 25, 2,  20, RegCategories.REG_REALTIME);

				// The two percentage rows at 26 and 27 pass 15. The same value is passed by %
				// Unbalance at 45, % Time Running at 274, the starting and running thermal
				// capacity rows in the motor statistics, and the two percentage rows of each event
				// record.
				InitStaticReg(  "% thermal capacity", "thcap", 26, 2, 15, RegCategories.REG_REALTIME);
				InitStaticReg(  "% of FLA", "fla", 27, 2,           15, RegCategories.REG_REALTIME);
				// Date and Time at 28 and 29 are the only rows in the table that pair the fourth
				// argument 4 with the fifth arguments 31 and 32. Every other row labelled as a
				// date passes 4 and 19, and every other row labelled as a time passes 4 and 18,
				// starting with the energy reset pair at 59 and 60.
				InitStaticReg(  "Date", "date", 28, 4,              31, RegCategories.REG_REALTIME);
				InitStaticReg(  "Time", "time", 29, 4,              32, RegCategories.REG_REALTIME);
				// In RMS Current sits at 30, after Date and Time, rather than beside the other RMS
				// currents at 9 to 12. A row's index follows its position in this call list, not
				// how the labels group, so moving it would renumber everything from 9 on.
				InitStaticReg(  "In RMS Current", "inrms", 30, 2,   29, RegCategories.REG_REALTIME);

				// The RMS voltage rows take indices 31 to 34 and pass 2 and 29. They match the
				// line-to-line voltage rows at 5 to 8 in argument values, and only the text, tag
				// and index differ.
				InitStaticReg(  "Vab RMS Voltage", "vabrms", 31, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Vbc RMS Voltage", "vbcrms", 32, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Vca RMS Voltage", "vcarms", 33, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Avg RMS Voltage", "avgrmsv", 34, 2, 29, RegCategories.REG_REALTIME);

				// The power total rows at 35 to 38 pass 28. The same value is used by HP at 13, by
				// every kW, kvar and kVA row in the min/max block and by the same rows in each
				// event record. The demand block and the motor statistics averages and peaks give
				// their power rows 29 instead.
				InitStaticReg(  "kW Total", "kw3p", 35, 2,          28, RegCategories.REG_REALTIME);
				InitStaticReg(  "kW Average", "kw3pavg", 36, 2,     28, RegCategories.REG_REALTIME);
				InitStaticReg(  "kvar Total", "kvar3p", 37, 2,      28, RegCategories.REG_REALTIME);
				InitStaticReg(  "kVA Total", "kva3p", 38, 2,        28, RegCategories.REG_REALTIME);
				// Power Factor at 39 is the only realtime row that passes 17. The value appears
				// again only on the power factor row of each event record, at offset 19 inside the
				// record.
				InitStaticReg(  "Power Factor", "pf", 39, 2,        17, RegCategories.REG_REALTIME);

				// Indices 40 to 43 hold the rows labelled Ig, 3I2, Vg and 3V2, all with 29. Tags
				// are plain strings, and several begin with a digit: 3i2 and 3v2 here, and the
				// start-record tags from 2acceltime on later. Nothing in this table keeps tags to
				// identifier form.
				InitStaticReg(  "Ig Current", "ig", 40, 2,          29, RegCategories.REG_REALTIME);
				InitStaticReg(  "3I2 Current", "3i2", 41, 2,        29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Vg Voltage", "vg", 42, 2,          29, RegCategories.REG_REALTIME);
				InitStaticReg(  "3V2 Voltage", "3v2", 43, 2,        29, RegCategories.REG_REALTIME);
				// Frequency at 44 passes 16. The same value is used by the starting and accel time
				// rows whose labels end in (s), at 277, 292 and the first row of each start
				// record, and by the frequency row of each event record.
				InitStaticReg(  "Frequency", "freq", 44, 2,         16, RegCategories.REG_REALTIME);

				// % Unbalance at 45 passes 15 like the percentage rows at 26 and 27. Temperature
				// Preference at 46 is the only row in the whole table that passes 26.
				InitStaticReg(  "% Unbalance", "unbal", 45, 2,      15, RegCategories.REG_REALTIME);
				InitStaticReg(  "Temperature Preference", "temppref", 46, 2, 26, RegCategories.REG_REALTIME);

				// The four RTD summary rows, hottest winding, hottest bearing, ambient and hottest
				// other, take indices 47 to 50. They pass 20 like the individual RTD rows at 14 to
				// 25. The same four labels return in the motor statistics averages and peaks and
				// in every event record.
				InitStaticReg(  "Hottest Winding RTD", "hotwindrtd", 47, 2, 20, RegCategories.REG_REALTIME);
				InitStaticReg(  "Hottest Bearing RTD", "hotbearrtd", 48, 2, 20, RegCategories.REG_REALTIME);
				InitStaticReg(  "Ambient RTD", "ambientrtd", 49, 2, 20, RegCategories.REG_REALTIME);
				InitStaticReg(  "Hottest Other RTD", "hotothrtd", 50, 2, 20, RegCategories.REG_REALTIME);

				// Indices 51 to 54 all pass 2 and 29. Their texts are thermal capacity, time to
				// trip, minutes since last start and starts this hour.
				InitStaticReg(  "RTD % Thermal Capacity", "rtdthermcap", 51, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Time to Trip", "tttrip", 52, 2,    29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Minutes Since Last Start", "minslstart", 53, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Starts This Hour", "startshr", 54, 2, 29, RegCategories.REG_REALTIME);
		
				// The energy rows take indices 55 to 58, all with 2 and 29. The tag at 58 mixes
				// letter case. Tags are passed exactly as written, so any lookup by tag has to use
				// that spelling.
				InitStaticReg(  "MWh", "mwh", 55, 2,                29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Mvarh In", "mvarhin", 56, 2,       29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Mvarh Out", "mvarhout", 57, 2,     29, RegCategories.REG_REALTIME);
				InitStaticReg(  "MVAh", "mVAh", 58, 2,              29, RegCategories.REG_REALTIME);
				// The reset date and time for energy metering, at 59 and 60, close the realtime
				// analog block. Index 61 is the first REG_DEMAND row.
				InitStaticReg(  "Last Reset Date for Energy Metering", "rstemdate", 59, 4, 19, RegCategories.REG_REALTIME);
				InitStaticReg(  "Last Reset Time for Energy Metering", "rstemtime", 60, 4, 18, RegCategories.REG_REALTIME);

				//  Demands
				InitStaticReg(  "Ia Demand", "iadmd", 61, 2,        29, RegCategories.REG_DEMAND);
				// The demand rows run from 61 to 84 under REG_DEMAND. The first six, 61 to 66,
				// follow the order Ia, Ib, Ic, In, Ig and 3I2, all with 2 and 29.
				InitStaticReg(  "Ib Demand", "ibdmd", 62, 2,        29, RegCategories.REG_DEMAND);
				InitStaticReg(  "Ic Demand", "icdmd", 63, 2,        29, RegCategories.REG_DEMAND);
				InitStaticReg(  "In Demand", "indmd", 64, 2,        29, RegCategories.REG_DEMAND);
				InitStaticReg(  "Ig Demand", "igdmd", 65, 2,        29, RegCategories.REG_DEMAND);
				InitStaticReg(  "3I2 Demand", "3i2dmd", 66, 2,      29, RegCategories.REG_DEMAND);

				// The power demand rows at 67 to 70 split kvar into In and Out rows, so the group
				// has four rows rather than three. They pass 29, while the realtime power rows at
				// 35 to 38 pass 28.
				InitStaticReg(  "kW Total Demand", "kwdmd", 67, 2,  29, RegCategories.REG_DEMAND);
				InitStaticReg(  "kvar Total Demand In", "kvardmdin", 68, 2, 29, RegCategories.REG_DEMAND);
				InitStaticReg(  "kvar Total Demand Out", "kvardmdout", 69, 2, 29, RegCategories.REG_DEMAND);
				InitStaticReg(  "kVA Total Demand", "kvadmd", 70, 2,29, RegCategories.REG_DEMAND);
				// Each demand sub-block ends with its own reset date and time pair. The pair at 71
				// and 72 closes demand metering and the pair at 83 and 84 closes peak demand. Both
				// keep category REG_DEMAND with 4 and 19 for the date and 4 and 18 for the time.
				InitStaticReg(  "Last Reset Date for Demand Metering", "rstdmdate", 71, 4, 19, RegCategories.REG_DEMAND);
				InitStaticReg(  "Last Reset Time for Demand Metering", "rstdmdtime", 72, 4, 18, RegCategories.REG_DEMAND);

				// The peak demand rows at 73 to 82 repeat the ten quantities of 61 to 70 in the
				// same order. Each peak row therefore sits exactly 12 indices after its matching
				// demand row: Ia Demand at 61 pairs with Ia Peak Demand at 73, and kVA Total
				// Demand at 70 with kVA Total Peak Demand at 82.
				InitStaticReg(  "Ia Peak Demand", "iapkdmd", 73, 2, 29, RegCategories.REG_DEMAND);
				InitStaticReg(  "Ib Peak Demand", "ibpkdmd", 74, 2, 29, RegCategories.REG_DEMAND);
				InitStaticReg(  "Ic Peak Demand", "icpkdmd", 75, 2, 29, RegCategories.REG_DEMAND);
				InitStaticReg(  "In Peak Demand", "inpkdmd", 76, 2, 29, RegCategories.REG_DEMAND);
				InitStaticReg(  "Ig Peak Demand", "igpkdmd", 77, 2, 29, RegCategories.REG_DEMAND);
				InitStaticReg(  "3I2 Peak Demand", "3i2pkdmd", 78, 2, 29, RegCategories.REG_DEMAND);

				InitStaticReg(  "kW Total Peak Demand", "kwpkdmd", 79, 2, 29, RegCategories.REG_DEMAND);
				InitStaticReg(  "kvar Total Peak Demand In", "kvarpkdmdin", 80, 2, 29, RegCategories.REG_DEMAND);
				InitStaticReg(  "kvar Total Peak Demand Out", "kvarpkdmdout", 81, 2, 29, RegCategories.REG_DEMAND);
				InitStaticReg(  "kVA Total Peak Demand", "kvapkdmd", 82, 2, 29, RegCategories.REG_DEMAND);
				// The peak demand reset date at 83 and the time below at 84 are the last
				// REG_DEMAND rows. The status word rows begin at 85.
				InitStaticReg(  "Last Reset Date for Peak Demand Metering", "rstpdmdate", 83, 4, 19, RegCategories.REG_DEMAND);
				InitStaticReg(  "Last Reset Time for Peak Demand Metering", "rstpdmtime", 84, 4, 18, RegCategories.REG_DEMAND);

				//   Binary Status
				InitStaticReg(  "Relay Word Bits", "rwb", 85, 12,   27, RegCategories.REG_REALTIME);
				// Indices 85 to 89 are the only rows passing 12 as the fourth argument. Each has
				// its own fifth argument: 27 for relay word bits, 22 for motor status, 23 for trip
				// targets, 24 for alarm targets and 25 for lockouts. They stay under REG_REALTIME;
				// only the two communication rows at 894 and 895 use REG_BINARY_STAT.
				InitStaticReg(  "Motor Status", "mstat", 86, 12,    22, RegCategories.REG_REALTIME);
				InitStaticReg(  "Trip Targets", "triptar", 87, 12,  23, RegCategories.REG_REALTIME);
				InitStaticReg(  "Alarm Targets", "alarmtar", 88, 12,24, RegCategories.REG_REALTIME);
				InitStaticReg(  "Lockouts", "lo", 89, 12,           25, RegCategories.REG_REALTIME);

				//  Relay Word Bits
                   InitStaticReg(  "LT1", "LT1", 90, 2,                12, RegCategories.REG_REALTIME);
				// Each single-bit entry from 90 to 117 follows the same pattern: InitStaticReg is
				// called, then four members of that same slot are assigned. These lines index
				// RegInfos[90] directly, so they depend on the call just above having stored an
				// object there. A null slot would make the member access throw a
				// NullReferenceException, which the catch below logs, and every later entry would
				// be skipped.
				RegInfos[90].BitMasks = new UInt16[2] ;
				// NumStrings is set to 2, matching the length of the three arrays created next.
				// Strings, StrValues and BitMasks are filled at the same positions, so element 0
				// of each belongs to the first state and element 1 of each to the second.
				RegInfos[90].NumStrings=2 ;
				// Every entry gets newly created arrays, so no two entries share an array.
				// Changing entry 90's Strings later leaves entry 91's untouched.
				RegInfos[90].Strings=new string[2];
				RegInfos[90].StrValues=new int[2];
				// Entry 0 is On. Its value equals its mask, 0x8000, the top bit of a 16-bit word.
				// Masking any 16-bit word with 0x8000 yields either 0x8000 or 0, so the On and Off
				// entries between them match every input. For example, 0x9000 masked gives 0x8000,
				// matching On, and 0x7FFF masked gives 0, matching Off.
				RegInfos[90].Strings[0]="On";
				RegInfos[90].StrValues[0]=0x8000;
				// BitMasks is UInt16 and StrValues is int. The constant 0x8000 is 32768, which
				// fits both types, so the assignment to the UInt16 element compiles without a
				// cast.
				RegInfos[90].BitMasks[0]=0x8000;
				// Entry 1 is Off with value 0. The mask on the next line repeats the On mask, so
				// both entries test the same bit and differ only in StrValues.
				RegInfos[90].Strings[1]="Off";
				RegInfos[90].StrValues[1]=0;
				RegInfos[90].BitMasks[1]=0x8000;
				// LT2 at 91 uses the next lower bit, 0x4000. From 90 to 105 the mask halves with
				// each index, so the bit for index i is 0x8000 >> (i - 90). LT4 at 93 gets 0x8000
				// >> 3 = 0x1000, and SV4T at 105 gets 0x8000 >> 15 = 0x0001.
				InitStaticReg(  "LT2", "LT2", 91, 2,                12, RegCategories.REG_REALTIME);
				RegInfos[91].BitMasks = new UInt16[2] ;
				RegInfos[91].NumStrings=2 ;
				RegInfos[91].Strings=new string[2];
				RegInfos[91].StrValues=new int[2];
				RegInfos[91].Strings[0]="On";
				RegInfos[91].StrValues[0]=0x4000;
				RegInfos[91].BitMasks[0]=0x4000;
				RegInfos[91].Strings[1]="Off";
				RegInfos[91].StrValues[1]=0;
				RegInfos[91].BitMasks[1]=0x4000;
				// LT3 at 92 uses 0x2000. A word of 0xA000 has bits 0x8000 and 0x2000 set. Masked
				// with 0x8000 it gives 0x8000, so LT1 matches On. Masked with 0x4000 it gives 0,
				// so LT2 matches Off. Masked with 0x2000 it gives 0x2000, so LT3 matches On.
				InitStaticReg(  "LT3", "LT3", 92, 2,                12, RegCategories.REG_REALTIME);
				RegInfos[92].BitMasks = new UInt16[2] ;
				RegInfos[92].NumStrings=2 ;
				RegInfos[92].Strings=new string[2];
				RegInfos[92].StrValues=new int[2];
				RegInfos[92].Strings[0]="On";
				RegInfos[92].StrValues[0]=0x2000;
				RegInfos[92].BitMasks[0]=0x2000;
				RegInfos[92].Strings[1]="Off";
				RegInfos[92].StrValues[1]=0;
				RegInfos[92].BitMasks[1]=0x2000;
				// LT4 at 93 takes 0x1000. The four LT entries together use 0x8000, 0x4000, 0x2000
				// and 0x1000, whose OR is 0xF000, the top four bits.
				InitStaticReg(  "LT4", "LT4", 93, 2,                12, RegCategories.REG_REALTIME);
				RegInfos[93].BitMasks = new UInt16[2] ;
				RegInfos[93].NumStrings=2 ;
				RegInfos[93].Strings=new string[2];
				RegInfos[93].StrValues=new int[2];
				RegInfos[93].Strings[0]="On";
				RegInfos[93].StrValues[0]=0x1000;
				RegInfos[93].BitMasks[0]=0x1000;
				RegInfos[93].Strings[1]="Off";
				RegInfos[93].StrValues[1]=0;
				RegInfos[93].BitMasks[1]=0x1000;
				// RB1 to RB4 at 94 to 97 take the next four bits, 0x0800 down to 0x0100, whose OR
				// is 0x0F00. RB1 is at 94 = 90 + 4, so its mask is 0x8000 >> 4 = 0x0800.
				InitStaticReg(  "RB1", "RB1", 94, 2,                12, RegCategories.REG_REALTIME);
				RegInfos[94].BitMasks = new UInt16[2] ;
				RegInfos[94].NumStrings=2 ;
				RegInfos[94].Strings=new string[2];
				RegInfos[94].StrValues=new int[2];
				RegInfos[94].Strings[0]="On";
				RegInfos[94].StrValues[0]=0x0800;
				RegInfos[94].BitMasks[0]=0x0800;
				RegInfos[94].Strings[1]="Off";
				RegInfos[94].StrValues[1]=0;
				RegInfos[94].BitMasks[1]=0x0800;
				InitStaticReg(  "RB2", "RB2", 95, 2,                12, RegCategories.REG_REALTIME);
				RegInfos[95].BitMasks = new UInt16[2] ;
				RegInfos[95].NumStrings=2 ;
				RegInfos[95].Strings=new string[2];
				RegInfos[95].StrValues=new int[2];
				RegInfos[95].Strings[0]="On";
				RegInfos[95].StrValues[0]=0x0400;
				RegInfos[95].BitMasks[0]=0x0400;
				RegInfos[95].Strings[1]="Off";
				RegInfos[95].StrValues[1]=0;
				RegInfos[95].BitMasks[1]=0x0400;
				InitStaticReg(  "RB3", "RB3", 96, 2,                12, RegCategories.REG_REALTIME);
				RegInfos[96].BitMasks = new UInt16[2] ;
				RegInfos[96].NumStrings=2 ;
				RegInfos[96].Strings=new string[2];
				RegInfos[96].StrValues=new int[2];
				RegInfos[96].Strings[0]="On";
				RegInfos[96].StrValues[0]=0x0200;
				RegInfos[96].BitMasks[0]=0x0200;
				RegInfos[96].Strings[1]="Off";
				RegInfos[96].StrValues[1]=0;
				RegInfos[96].BitMasks[1]=0x0200;
				InitStaticReg(  "RB4", "RB4", 97, 2,                12, RegCategories.REG_REALTIME);
				RegInfos[97].BitMasks = new UInt16[2] ;
				RegInfos[97].NumStrings=2 ;
				RegInfos[97].Strings=new string[2];
				RegInfos[97].StrValues=new int[2];
				RegInfos[97].Strings[0]="On";
				RegInfos[97].StrValues[0]=0x0100;
				RegInfos[97].BitMasks[0]=0x0100;
				RegInfos[97].Strings[1]="Off";
				RegInfos[97].StrValues[1]=0;
				RegInfos[97].BitMasks[1]=0x0100;
				// SV1 to SV4 at 98 to 101 take 0x0080 down to 0x0010, the upper half of the low
				// byte. SV1 at 98 gets 0x8000 >> 8 = 0x0080.
				InitStaticReg(  "SV1", "SV1", 98, 2,                12, RegCategories.REG_REALTIME);
				RegInfos[98].BitMasks = new UInt16[2] ;
				RegInfos[98].NumStrings=2 ;
				RegInfos[98].Strings=new string[2];
				RegInfos[98].StrValues=new int[2];
				RegInfos[98].Strings[0]="On";
				RegInfos[98].StrValues[0]=0x0080;
				RegInfos[98].BitMasks[0]=0x0080;
				RegInfos[98].Strings[1]="Off";
				RegInfos[98].StrValues[1]=0;
				RegInfos[98].BitMasks[1]=0x0080;
				InitStaticReg(  "SV2", "SV2", 99, 2,                12, RegCategories.REG_REALTIME);
				RegInfos[99].BitMasks = new UInt16[2] ;
				RegInfos[99].NumStrings=2 ;
				RegInfos[99].Strings=new string[2];
				RegInfos[99].StrValues=new int[2];
				RegInfos[99].Strings[0]="On";
				RegInfos[99].StrValues[0]=0x0040;
				RegInfos[99].BitMasks[0]=0x0040;
				RegInfos[99].Strings[1]="Off";
				RegInfos[99].StrValues[1]=0;
				RegInfos[99].BitMasks[1]=0x0040;
				InitStaticReg(  "SV3", "SV3", 100, 2,               12, RegCategories.REG_REALTIME);
				RegInfos[100].BitMasks = new UInt16[2] ;
				RegInfos[100].NumStrings=2 ;
				RegInfos[100].Strings=new string[2];
				RegInfos[100].StrValues=new int[2];
				RegInfos[100].Strings[0]="On";
				RegInfos[100].StrValues[0]=0x0020;
				RegInfos[100].BitMasks[0]=0x0020;
				RegInfos[100].Strings[1]="Off";
				RegInfos[100].StrValues[1]=0;
				RegInfos[100].BitMasks[1]=0x0020;
				InitStaticReg(  "SV4", "SV4", 101, 2,               12, RegCategories.REG_REALTIME);
				RegInfos[101].BitMasks = new UInt16[2] ;
				RegInfos[101].NumStrings=2 ;
				RegInfos[101].Strings=new string[2];
				RegInfos[101].StrValues=new int[2];
				RegInfos[101].Strings[0]="On";
				RegInfos[101].StrValues[0]=0x0010;
				RegInfos[101].BitMasks[0]=0x0010;
				RegInfos[101].Strings[1]="Off";
				RegInfos[101].StrValues[1]=0;
				RegInfos[101].BitMasks[1]=0x0010;
				// SV1T to SV4T at 102 to 105 take 0x0008 down to 0x0001. The sixteen entries from
				// 90 to 105 use sixteen distinct masks whose OR is 0xFFFF, so each bit position
				// from 0x0001 to 0x8000 has exactly one entry in this run.
				InitStaticReg(  "SV1T", "SV1T", 102, 2,             12, RegCategories.REG_REALTIME);
				RegInfos[102].BitMasks = new UInt16[2] ;
				RegInfos[102].NumStrings=2 ;
				RegInfos[102].Strings=new string[2];
				RegInfos[102].StrValues=new int[2];
				RegInfos[102].Strings[0]="On";
				RegInfos[102].StrValues[0]=0x0008;
				RegInfos[102].BitMasks[0]=0x0008;
				RegInfos[102].Strings[1]="Off";
				RegInfos[102].StrValues[1]=0;
				RegInfos[102].BitMasks[1]=0x0008;
				InitStaticReg(  "SV2T", "SV2T", 103, 2,             12, RegCategories.REG_REALTIME);
				RegInfos[103].BitMasks = new UInt16[2] ;
				RegInfos[103].NumStrings=2 ;
				RegInfos[103].Strings=new string[2];
				RegInfos[103].StrValues=new int[2];
				RegInfos[103].Strings[0]="On";
				RegInfos[103].StrValues[0]=0x0004;
				RegInfos[103].BitMasks[0]=0x0004;
				RegInfos[103].Strings[1]="Off";
				RegInfos[103].StrValues[1]=0;
				RegInfos[103].BitMasks[1]=0x0004;
				InitStaticReg(  "SV3T", "SV3T", 104, 2,             12, RegCategories.REG_REALTIME);
				RegInfos[104].BitMasks = new UInt16[2] ;
				RegInfos[104].NumStrings=2 ;
				RegInfos[104].Strings=new string[2];
				RegInfos[104].StrValues=new int[2];
				RegInfos[104].Strings[0]="On";
				RegInfos[104].StrValues[0]=0x0002;
				RegInfos[104].BitMasks[0]=0x0002;
				RegInfos[104].Strings[1]="Off";
				RegInfos[104].StrValues[1]=0;
				RegInfos[104].BitMasks[1]=0x0002;
				InitStaticReg(  "SV4T", "SV4T", 105, 2,             12, RegCategories.REG_REALTIME);
				RegInfos[105].BitMasks = new UInt16[2] ;
				RegInfos[105].NumStrings=2 ;
				RegInfos[105].Strings=new string[2];
				RegInfos[105].StrValues=new int[2];
				RegInfos[105].Strings[0]="On";
				RegInfos[105].StrValues[0]=0x0001;
				RegInfos[105].BitMasks[0]=0x0001;
				RegInfos[105].Strings[1]="Off";
				RegInfos[105].StrValues[1]=0;
				RegInfos[105].BitMasks[1]=0x0001;
				// IN1 at 106 starts again at 0x8000, so a mask alone does not single out an entry:
				// 106 shares its mask with 90, 107 with 91, and so on. Indices 106 to 117 follow
				// 0x8000 >> (i - 106); IN5 at 110 gets 0x8000 >> 4 = 0x0800. In this table the
				// index, not the mask, tells LT1 and IN1 apart.
				InitStaticReg(  "IN1", "IN1", 106, 2,               12, RegCategories.REG_REALTIME);
				RegInfos[106].BitMasks = new UInt16[2] ;
				RegInfos[106].NumStrings=2 ;
				RegInfos[106].Strings=new string[2];
				RegInfos[106].StrValues=new int[2];
				RegInfos[106].Strings[0]="On";
				RegInfos[106].StrValues[0]=0x8000;
				RegInfos[106].BitMasks[0]=0x8000;
				RegInfos[106].Strings[1]="Off";
				RegInfos[106].StrValues[1]=0;
				RegInfos[106].BitMasks[1]=0x8000;
				InitStaticReg(  "IN2", "IN2", 107, 2,               12, RegCategories.REG_REALTIME);
				RegInfos[107].BitMasks = new UInt16[2] ;
				RegInfos[107].NumStrings=2 ;
				RegInfos[107].Strings=new string[2];
				RegInfos[107].StrValues=new int[2];
				RegInfos[107].Strings[0]="On";
				RegInfos[107].StrValues[0]=0x4000;
				RegInfos[107].BitMasks[0]=0x4000;
				RegInfos[107].Strings[1]="Off";
				RegInfos[107].StrValues[1]=0;
				RegInfos[107].BitMasks[1]=0x4000;
				InitStaticReg(  "IN3", "IN3", 108, 2,               12, RegCategories.REG_REALTIME);
				RegInfos[108].BitMasks = new UInt16[2] ;
				RegInfos[108].NumStrings=2 ;
				RegInfos[108].Strings=new string[2];
				RegInfos[108].StrValues=new int[2];
				RegInfos[108].Strings[0]="On";
				RegInfos[108].StrValues[0]=0x2000;
				RegInfos[108].BitMasks[0]=0x2000;
				RegInfos[108].Strings[1]="Off";
				RegInfos[108].StrValues[1]=0;
				RegInfos[108].BitMasks[1]=0x2000;
				InitStaticReg(  "IN4", "IN4", 109, 2,               12, RegCategories.REG_REALTIME);
				RegInfos[109].BitMasks = new UInt16[2] ;
				RegInfos[109].NumStrings=2 ;
				RegInfos[109].Strings=new string[2];
				RegInfos[109].StrValues=new int[2];
				RegInfos[109].Strings[0]="On";
				RegInfos[109].StrValues[0]=0x1000;
				RegInfos[109].BitMasks[0]=0x1000;
				RegInfos[109].Strings[1]="Off";
				RegInfos[109].StrValues[1]=0;
				RegInfos[109].BitMasks[1]=0x1000;
				// IN5 at 110 takes 0x0800, the same mask as RB1 at 94. Both runs use the same
				// shift rule, offset by 16 indices.
				InitStaticReg(  "IN5", "IN5", 110, 2,               12, RegCategories.REG_REALTIME);
				RegInfos[110].BitMasks = new UInt16[2] ;
				RegInfos[110].NumStrings=2 ;
				RegInfos[110].Strings=new string[2];
				RegInfos[110].StrValues=new int[2];
				RegInfos[110].Strings[0]="On";
				RegInfos[110].StrValues[0]=0x0800;
				RegInfos[110].BitMasks[0]=0x0800;
				RegInfos[110].Strings[1]="Off";
				RegInfos[110].StrValues[1]=0;
				RegInfos[110].BitMasks[1]=0x0800;
				InitStaticReg(  "IN6", "IN6", 111, 2,               12, RegCategories.REG_REALTIME);
				RegInfos[111].BitMasks = new UInt16[2] ;
				RegInfos[111].NumStrings=2 ;
				RegInfos[111].Strings=new string[2];
				RegInfos[111].StrValues=new int[2];
				RegInfos[111].Strings[0]="On";
				RegInfos[111].StrValues[0]=0x0400;
				RegInfos[111].BitMasks[0]=0x0400;
				RegInfos[111].Strings[1]="Off";
				RegInfos[111].StrValues[1]=0;
				RegInfos[111].BitMasks[1]=0x0400;
				InitStaticReg(  "IN7", "IN7", 112, 2,               12, RegCategories.REG_REALTIME);
				RegInfos[112].BitMasks = new UInt16[2] ;
				RegInfos[112].NumStrings=2 ;
				RegInfos[112].Strings=new string[2];
				RegInfos[112].StrValues=new int[2];
				RegInfos[112].Strings[0]="On";
				RegInfos[112].StrValues[0]=0x0200;
				RegInfos[112].BitMasks[0]=0x0200;
				RegInfos[112].Strings[1]="Off";
				RegInfos[112].StrValues[1]=0;
				RegInfos[112].BitMasks[1]=0x0200;
				// TRIP at 113 is the eighth entry of the second run and gets 0x8000 >> 7 = 0x0080.
				// It has the same two strings and the same value layout as every other bit entry.
				InitStaticReg(  "TRIP", "TRIP", 113, 2,             12, RegCategories.REG_REALTIME);
				RegInfos[113].BitMasks = new UInt16[2] ;
				RegInfos[113].NumStrings=2 ;
				RegInfos[113].Strings=new string[2];
				RegInfos[113].StrValues=new int[2];
				RegInfos[113].Strings[0]="On";
				RegInfos[113].StrValues[0]=0x0080;
				RegInfos[113].BitMasks[0]=0x0080;
				RegInfos[113].Strings[1]="Off";
				RegInfos[113].StrValues[1]=0;
				RegInfos[113].BitMasks[1]=0x0080;
				// OUT1 to OUT3 at 114 to 116 take 0x0040, 0x0020 and 0x0010, continuing the
				// halving from TRIP.
				InitStaticReg(  "OUT1", "OUT1", 114, 2,             12, RegCategories.REG_REALTIME);
				RegInfos[114].BitMasks = new UInt16[2] ;
				RegInfos[114].NumStrings=2 ;
				RegInfos[114].Strings=new string[2];
				RegInfos[114].StrValues=new int[2];
				RegInfos[114].Strings[0]="On";
				RegInfos[114].StrValues[0]=0x0040;
				RegInfos[114].BitMasks[0]=0x0040;
				RegInfos[114].Strings[1]="Off";
				RegInfos[114].StrValues[1]=0;
				RegInfos[114].BitMasks[1]=0x0040;
				InitStaticReg(  "OUT2", "OUT2", 115, 2,             12, RegCategories.REG_REALTIME);
				RegInfos[115].BitMasks = new UInt16[2] ;
				RegInfos[115].NumStrings=2 ;
				RegInfos[115].Strings=new string[2];
				RegInfos[115].StrValues=new int[2];
				RegInfos[115].Strings[0]="On";
				RegInfos[115].StrValues[0]=0x0020;
				RegInfos[115].BitMasks[0]=0x0020;
				RegInfos[115].Strings[1]="Off";
				RegInfos[115].StrValues[1]=0;
				RegInfos[115].BitMasks[1]=0x0020;
				InitStaticReg(  "OUT3", "OUT3", 116, 2,             12, RegCategories.REG_REALTIME);
				RegInfos[116].BitMasks = new UInt16[2] ;
				RegInfos[116].NumStrings=2 ;
				RegInfos[116].Strings=new string[2];
				RegInfos[116].StrValues=new int[2];
				RegInfos[116].Strings[0]="On";
				RegInfos[116].StrValues[0]=0x0010;
				RegInfos[116].BitMasks[0]=0x0010;
				RegInfos[116].Strings[1]="Off";
				RegInfos[116].StrValues[1]=0;
				RegInfos[116].BitMasks[1]=0x0010;
				// ALARM at 117 is the last single-bit entry and takes 0x0008. The second run
				// covers only twelve bits, 106 to 117, so 0x0004, 0x0002 and 0x0001 have no entry
				// in it; the OR of its masks is 0xFFF8.
				InitStaticReg(  "ALARM", "ALARM", 117, 2,           12, RegCategories.REG_REALTIME);
				RegInfos[117].BitMasks = new UInt16[2] ;
				RegInfos[117].NumStrings=2 ;
				RegInfos[117].Strings=new string[2];
				RegInfos[117].StrValues=new int[2];
				RegInfos[117].Strings[0]="On";
				RegInfos[117].StrValues[0]=0x0008;
				RegInfos[117].BitMasks[0]=0x0008;
				RegInfos[117].Strings[1]="Off";
				RegInfos[117].StrValues[1]=0;
				RegInfos[117].BitMasks[1]=0x0008;
				//  Min/Max
				InitStaticReg(  "Ia Max Current", "iamx", 118, 2,   21, RegCategories.REG_MINMAX);
				// The min/max rows from 118 to 267 come in triples of value, date and time, all
				// under REG_MINMAX. Ia Max has its value at 118, date at 119 and time at 120, and
				// Ia Min follows at 121 to 123. Counting the currents Ia, Ib, Ic, In and Ig as q =
				// 0 to 4, the max value sits at 118 + 6q and the min value at 121 + 6q, so Ig Max
				// is at 142 and Ig Min at 145.
				InitStaticReg(  "Ia Max Current Date", "iamxdate", 119, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Ia Max Current Time", "iamxtime", 120, 4, 18, RegCategories.REG_MINMAX);

				// The current and voltage value rows in this block pass 21, a value no other rows
				// use. Their date rows pass 4 and 19 and their time rows 4 and 18, as dates and
				// times do everywhere except at 28 and 29.
				InitStaticReg(  "Ia Min Current", "iamn", 121, 2, 21, RegCategories.REG_MINMAX);
				InitStaticReg(  "Ia Min Current Date", "iamndate", 122, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Ia Min Current Time", "iamntime", 123, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "Ib Max Current", "ibmx", 124, 2,   21, RegCategories.REG_MINMAX);
				InitStaticReg(  "Ib Max Current Date", "ibmxdate", 125, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Ib Max Current Time", "ibmxtime", 126, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "Ib Min Current", "ibmn", 127, 2, 21, RegCategories.REG_MINMAX);
				InitStaticReg(  "Ib Min Current Date", "ibmndate", 128, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Ib Min Current Time", "ibmntime", 129, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "Ic Max Current", "icmx", 130, 2,   21, RegCategories.REG_MINMAX);
				InitStaticReg(  "Ic Max Current Date", "icmxdate", 131, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Ic Max Current Time", "icmxtime", 132, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "Ic Min Current", "icmn", 133, 2, 21, RegCategories.REG_MINMAX);
				InitStaticReg(  "Ic Min Current Date", "icmndate", 134, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Ic Min Current Time", "icmntime", 135, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "In Max Current", "inmx", 136, 2,   21, RegCategories.REG_MINMAX);
				InitStaticReg(  "In Max Current Date", "inmxdate", 137, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "In Max Current Time", "inmxtime", 138, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "In Min Current", "inmn", 139, 2, 21, RegCategories.REG_MINMAX);
				InitStaticReg(  "In Min Current Date", "inmndate", 140, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "In Min Current Time", "inmntime", 141, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "Ig Max Current", "igmx", 142, 2,   21, RegCategories.REG_MINMAX);
				InitStaticReg(  "Ig Max Current Date", "igmxdate", 143, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Ig Max Current Time", "igmxtime", 144, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "Ig Min Current", "igmn", 145, 2, 21, RegCategories.REG_MINMAX);
				InitStaticReg(  "Ig Min Current Date", "igmndate", 146, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Ig Min Current Time", "igmntime", 147, 4, 18, RegCategories.REG_MINMAX);
				// One reset date and time pair, at 148 and 149, closes the current sub-block after
				// Ig Min's time at 147. There is one reset pair for each sub-block, not one for
				// each quantity.
				InitStaticReg(  "Last Reset Date for Current Max/Min Metering", "rstdatemm", 148, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Last Reset Time for Current Max/Min Metering", "rsttimemm", 149, 4, 18, RegCategories.REG_MINMAX);

				// The RTD min/max rows run from 150 to 221 and pass 20, like the realtime RTD
				// rows. RTD n has its max triple at 150 + 6(n - 1) and its min triple three
				// indices later. RTD 7 Max is at 150 + 36 = 186, with its date at 187 and time at
				// 188, and RTD 7 Min starts at 189.
				InitStaticReg(  "RTD 1 Max Temperature", "rtd1max", 150, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 1 Max Temperature Date", "rtd1maxdate", 151, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 1 Max Temperature Time", "rtd1maxtime", 152, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 1 Min Temperature", "rtd1min", 153, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 1 Min Temperature Date", "rtd1mindate", 154, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 1 Min Temperature Time", "rtd1mintime", 155, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 2 Max Temperature", "rtd2max", 156, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 2 Max Temperature Date", "rtd2maxdate", 157, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 2 Max Temperature Time", "rtd2maxtime", 158, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 2 Min Temperature", "rtd2min", 159, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 2 Min Temperature Date", "rtd2mindate", 160, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 2 Min Temperature Time", "rtd2mintime", 161, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 3 Max Temperature", "rtd3max", 162, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 3 Max Temperature Date", "rtd3maxdate", 163, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 3 Max Temperature Time", "rtd3maxtime", 164, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 3 Min Temperature", "rtd3min", 165, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 3 Min Temperature Date", "rtd3mindate", 166, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 3 Min Temperature Time", "rtd3mintime", 167, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 4 Max Temperature", "rtd4max", 168, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 4 Max Temperature Date", "rtd4maxdate", 169, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 4 Max Temperature Time", "rtd4maxtime", 170, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 4 Min Temperature", "rtd4min", 171, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 4 Min Temperature Date", "rtd4mindate", 172, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 4 Min Temperature Time", "rtd4mintime", 173, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 5 Max Temperature", "rtd5max", 174, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 5 Max Temperature Date", "rtd5maxdate", 175, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 5 Max Temperature Time", "rtd5maxtime", 176, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 5 Min Temperature", "rtd5min", 177, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 5 Min Temperature Date", "rtd5mindate", 178, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 5 Min Temperature Time", "rtd5mintime", 179, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 6 Max Temperature", "rtd6max", 180, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 6 Max Temperature Date", "rtd6maxdate", 181, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 6 Max Temperature Time", "rtd6maxtime", 182, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 6 Min Temperature", "rtd6min", 183, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 6 Min Temperature Date", "rtd6mindate", 184, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 6 Min Temperature Time", "rtd6mintime", 185, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 7 Max Temperature", "rtd7max", 186, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 7 Max Temperature Date", "rtd7maxdate", 187, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 7 Max Temperature Time", "rtd7maxtime", 188, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 7 Min Temperature", "rtd7min", 189, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 7 Min Temperature Date", "rtd7mindate", 190, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 7 Min Temperature Time", "rtd7mintime", 191, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 8 Max Temperature", "rtd8max", 192, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 8 Max Temperature Date", "rtd8maxdate", 193, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 8 Max Temperature Time", "rtd8maxtime", 194, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 8 Min Temperature", "rtd8min", 195, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 8 Min Temperature Date", "rtd8mindate", 196, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 8 Min Temperature Time", "rtd8mintime", 197, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 9 Max Temperature", "rtd9max", 198, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 9 Max Temperature Date", "rtd9maxdate", 199, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 9 Max Temperature Time", "rtd9maxtime", 200, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 9 Min Temperature", "rtd9min", 201, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 9 Min Temperature Date", "rtd9mindate", 202, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 9 Min Temperature Time", "rtd9mintime", 203, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 10 Max Temperature", "rtd10max", 204, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 10 Max Temperature Date", "rtd10maxdate", 205, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 10 Max Temperature Time", "rtd10maxtime", 206, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 10 Min Temperature", "rtd10min", 207, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 10 Min Temperature Date", "rtd10mindate", 208, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 10 Min Temperature Time", "rtd10mintime", 209, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 11 Max Temperature", "rtd11max", 210, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 11 Max Temperature Date", "rtd11maxdate", 211, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 11 Max Temperature Time", "rtd11maxtime", 212, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 11 Min Temperature", "rtd11min", 213, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 11 Min Temperature Date", "rtd11mindate", 214, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 11 Min Temperature Time", "rtd11mintime", 215, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 12 Max Temperature", "rtd12max", 216, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 12 Max Temperature Date", "rtd12maxdate", 217, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 12 Max Temperature Time", "rtd12maxtime", 218, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "RTD 12 Min Temperature", "rtd12min", 219, 2, 20, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 12 Min Temperature Date", "rtd12mindate", 220, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "RTD 12 Min Temperature Time", "rtd12mintime", 221, 4, 18, RegCategories.REG_MINMAX);
				// The RTD reset pair at 222 and 223 follows RTD 12 Min Temperature Time at 221,
				// which is 150 + 66 + 5.
				InitStaticReg(  "Last Reset Date for RTD Max/Min Metering", "rstdatertdmm", 222, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Last Reset Time for RTD Max/Min Metering", "rsttimertdmm", 223, 4, 18, RegCategories.REG_MINMAX);

				// The voltage min/max triples for Vab, Vbc, Vca and Vg occupy 224 to 247 with the
				// same spacing of six per quantity. Vca Max is at 224 + 12 = 236 and Vg Min at 224
				// + 21 = 245.
				InitStaticReg(  "Vab Max Voltage", "vabmax", 224, 2,21, RegCategories.REG_MINMAX);
				InitStaticReg(  "Vab Max Voltage Date", "vabmaxdate", 225, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Vab Max Voltage Time", "vabmaxtime", 226, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "Vab Min Voltage", "vabmin", 227, 2,21, RegCategories.REG_MINMAX);
				InitStaticReg(  "Vab Min Voltage Date", "vabmindate", 228, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Vab Min Voltage Time", "vabmintime", 229, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "Vbc Max Voltage", "vbcmax", 230, 2,21, RegCategories.REG_MINMAX);
				InitStaticReg(  "Vbc Max Voltage Date", "vbcmaxdate", 231, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Vbc Max Voltage Time", "vbcmaxtime", 232, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "Vbc Min Voltage", "vbcmin", 233, 2,21, RegCategories.REG_MINMAX);
				InitStaticReg(  "Vbc Min Voltage Date", "vbcmindate", 234, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Vbc Min Voltage Time", "vbcmintime", 235, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "Vca Max Voltage", "vcamax", 236, 2, 21, RegCategories.REG_MINMAX);
				InitStaticReg(  "Vca Max Voltage Date", "vcamaxdate", 237, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Vca Max Voltage Time", "vcamaxtime", 238, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "Vca Min Voltage", "vcamin", 239, 2, 21, RegCategories.REG_MINMAX);
				InitStaticReg(  "Vca Min Voltage Date", "vcamindate", 240, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Vca Min Voltage Time", "vcamintime", 241, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "Vg Max Voltage", "vgmax", 242, 2,  21, RegCategories.REG_MINMAX);
				InitStaticReg(  "Vg Max Voltage Date", "vgmaxdate", 243, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Vg Max Voltage Time", "vgmaxtime", 244, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "Vg Min Voltage", "vgmin", 245, 2,  21, RegCategories.REG_MINMAX);
				InitStaticReg(  "Vg Min Voltage Date", "vgmindate", 246, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Vg Min Voltage Time", "vgmintime", 247, 4, 18, RegCategories.REG_MINMAX);

				// The power min/max triples at 248 to 265 pass 28, the value of the realtime power
				// rows, instead of 21. Max kW Total is at 248, Min kW Total at 251 and Max kvar
				// Total at 254, following the same six-per-quantity step.
				InitStaticReg(  "Max kW Total", "maxkw", 248, 2,    28, RegCategories.REG_MINMAX);
				InitStaticReg(  "Max kW Total Date", "maxkwdate", 249, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Max kW Total Time", "maxkwtime", 250, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "Min kW Total", "minkw", 251, 2,    28, RegCategories.REG_MINMAX);
				InitStaticReg(  "Min kW Total Date", "minkwdate", 252, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Min kW Total Time", "minkwtime", 253, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "Max kvar Total", "maxkvar", 254, 2,28, RegCategories.REG_MINMAX);
				InitStaticReg(  "Max kvar Total Date", "maxkvardate", 255, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Max kvar Total Time", "maxkvartime", 256, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "Min kvar Total", "minkvar", 257, 2,28, RegCategories.REG_MINMAX);
				InitStaticReg(  "Min kvar Total Date", "minkvardate", 258, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Min kvar Total Time", "minkvartime", 259, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "Max kVA Total", "maxkva", 260, 2,  28, RegCategories.REG_MINMAX);
				InitStaticReg(  "Max kVA Total Date", "maxkvadate", 261, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Max kVA Total Time", "maxkvatime", 262, 4, 18, RegCategories.REG_MINMAX);

				InitStaticReg(  "Min kVA Total", "minkva", 263, 2,  28, RegCategories.REG_MINMAX);
				InitStaticReg(  "Min kVA Total Date", "minkvadate", 264, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Min kVA Total Time", "minkvatime", 265, 4, 18, RegCategories.REG_MINMAX);
				// A single reset pair at 266 and 267 closes both the voltage and the power
				// sub-blocks. These are the last REG_MINMAX rows.
				InitStaticReg(  "Last Reset Date for Voltage/Power Max/Min Metering", "rstdatevpmm", 266, 4, 19, RegCategories.REG_MINMAX);
				InitStaticReg(  "Last Reset Time for Voltage/Power Max/Min Metering", "rsttimevpmm", 267, 4, 18, RegCategories.REG_MINMAX);

				//  Motor Statistics
				InitStaticReg(  "Elapsed Days", "elpsdays", 268, 2, 29, RegCategories.REG_REALTIME);
				// The motor statistics rows from 268 to 337 go back to REG_REALTIME. The time rows
				// at 269, 271 and 273 pass 3022, a value no other row uses, while their day rows
				// at 268, 270 and 272 pass 29. The value is passed as written.
				InitStaticReg(  "Elapsed Time", "elpstime", 269, 2, 3022, RegCategories.REG_REALTIME);
				InitStaticReg(  "Running Days", "rundays", 270, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Running Time", "runtime", 271, 2, 3022, RegCategories.REG_REALTIME);
				InitStaticReg(  "Stopped Days", "stopdays", 272, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Stopped Time", "Stoptime", 273, 2, 3022, RegCategories.REG_REALTIME);
				// % Time Running at 274 passes 15, like the percentage rows at 26, 27 and 45.
				InitStaticReg(  "% Time Running", "pcttimerun", 274, 2, 15, RegCategories.REG_REALTIME);
				InitStaticReg(  "MegaWhr", "mgh", 275, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "# of Starts", "starts", 276, 2, 29, RegCategories.REG_REALTIME);
				// Avg Starting Time(s) at 277 passes 16, the value of Frequency at 44. It opens
				// the fifteen average rows, 277 to 291.
				InitStaticReg(  "Avg Starting Time(s)", "avgstime", 277, 2, 16, RegCategories.REG_REALTIME);
				InitStaticReg(  "Avg Starting Current", "avgscur", 278, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Avg Minimum Starting Voltage", "avgminsvolt", 279, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Avg Starting % Therm Cap", "avgshermcap", 280, 2, 15, RegCategories.REG_REALTIME);
				InitStaticReg(  "Avg Running % Therm Cap", "avgruntc", 281, 2, 15, RegCategories.REG_REALTIME);
				InitStaticReg(  "Avg RTD % Therm Cap", "avgrtdtc", 282, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Avg Running Current", "avgruncur", 283, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Avg Running kW", "avgrunkw", 284, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Avg Running kVAR In", "avgrunkvarin", 285, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Avg Running kVAR Out", "avgrunkvarout", 286, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Avg Running kVA", "avgrunkva", 287, 2, 29, RegCategories.REG_REALTIME);
				// The four RTD averages at 288 to 291 pass 20 and use the same four summary labels
				// as indices 47 to 50.
				InitStaticReg(  "Avg Hottest Winding RTD Temp", "avghotwindrtd", 288, 2, 20, RegCategories.REG_REALTIME);
				InitStaticReg(  "Avg Hottest Bearing RTD Temp", "avghotbearrtd", 289, 2, 20, RegCategories.REG_REALTIME);
				InitStaticReg(  "Avg Ambient RTD Temp", "avgambrtd", 290, 2, 20, RegCategories.REG_REALTIME);
				InitStaticReg(  "Avg Hottest Other RTD Temp", "avghotothrtd", 291, 2, 20, RegCategories.REG_REALTIME);
				// The peak rows from 292 to 306 list the same fifteen quantities as the average
				// rows 277 to 291, in the same order. Each peak sits 15 indices after its average:
				// Avg Starting Current at 278 pairs with Peak Starting Current at 293, and Avg
				// Running kVA at 287 with Peak Running kVA at 302.
				InitStaticReg(  "Peak Starting Time(s)", "pkstime", 292, 2, 16, RegCategories.REG_REALTIME);
				InitStaticReg(  "Peak Starting Current", "pkscur", 293, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Peak Minimum Starting Voltage", "pkminsvolt", 294, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Peak Starting % Therm Cap", "pksthermcap", 295, 2, 15, RegCategories.REG_REALTIME);
				InitStaticReg(  "Peak Running % Therm Cap", "pksrunthermcap", 296, 2, 15, RegCategories.REG_REALTIME);
				InitStaticReg(  "Peak RTD % Therm Cap", "pkrtdthermcap", 297, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Peak Running Current", "pkruncur", 298, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Peak Running kW", "pkrunkw", 299, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Peak Running kvar In", "pkrunkvarin", 300, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Peak Running kvar Out", "pkrunkvarout", 301, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Peak Running kVA", "pkrunkvain", 302, 2, 29, RegCategories.REG_REALTIME);
				InitStaticReg(  "Peak Hottest Winding RTD Temp", "pkhotwindrtd", 303, 2, 20, RegCategories.REG_REALTIME);
				InitStaticReg(  "Peak Hottest Bearing RTD Temp", "pkhotbearrtd", 304, 2, 20, RegCategories.REG_REALTIME);
				InitStaticReg(  "Peak Ambient RTD Temp", "pkambrtdtemp", 305, 2, 20, RegCategories.REG_REALTIME);
				InitStaticReg(  "Peak Hottest Other RTD Temp", "pkhotothrtd", 306, 2, 20, RegCategories.REG_REALTIME);
				// Stopped Cooling Time(m) at 307 and Starting Thermal Capacity at 308 both pass
				// 15. The time row here differs from the rows ending in (s), which pass 16.
				InitStaticReg(  "Stopped Cooling Time(m)", "stopct", 307, 2, 15, RegCategories.REG_REALTIME);
				InitStaticReg(  "Starting Thermal Capacity", "starttc", 308, 2, 15, RegCategories.REG_REALTIME);
				// The alarm and trip counter rows from 309 to 335 pass 03. C# has no octal
				// literals, so 03 is the decimal int 3, the same value that the event, waveform
				// and command rows later pass as 3.
				InitStaticReg(  "Thermal Alarm Count", "thermacnt", 309, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Locked Rotor Alarm Count", "lockrotacnt", 310, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Load Loss Alarm Count", "loadlossacnt", 311, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Unbalanced Current Alarm", "unbcuracnt", 312, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Under Power Alarm Count", "undpoweracnt", 313, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Power Factor Alarm Count", "pfacnt", 314, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Reactive Power Alarm Count", "rpoweracnt", 315, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "RTD Alarm Count", "rtdacnt", 316, 2, 03, RegCategories.REG_REALTIME);
				// Total Alarm Count at 317 ends the nine alarm counters, 309 to 317. The eighteen
				// trip counters follow at 318 to 335 and end with Total Trip.
				InitStaticReg(  "Total Alarm Count", "totacnt", 317, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Thermal Trip Count", "thermtcnt", 318, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Locked Rotor Trip Count", "lockrottcnt", 319, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Load Loss Trip Count", "loadlosstcnt", 320, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Load Jam Trip Count", "loadjamtcnt", 321, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Unbalanced Current Trip Count", "unbcurtcnt", 322, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Phase Fault Trip Count", "phfaulttcnt", 323, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Ground Fault Trip Count", "gfaulttcnt", 324, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Speed Switch Trip Count", "spdswitchtcnt", 325, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Undervoltage Trip Count", "undervolttcnt", 326, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Overvoltage Trip Count", "overvolttcnt", 327, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Under Power Trip Count", "underptcnt", 328, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Power Factor Trip Count", "pftcnt", 329, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Reactive Power Trip Count", "reactptcnt", 330, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Phase Reversal Trip Count", "phreversetcnt", 331, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Under-frequency Trip Count", "underftcnt", 332, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Over-frequency Trip Count", "overftcnt", 333, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "RTD Trip", "rtdtrip", 334, 2, 03, RegCategories.REG_REALTIME);
				InitStaticReg(  "Total Trip", "tottrip", 335, 2, 03, RegCategories.REG_REALTIME);
				// The reset date and time for motor statistics, at 336 and 337, pass 4 and 19 and
				// 4 and 18 like the other reset pairs. They keep REG_REALTIME, the category of the
				// block they close.
				InitStaticReg(  "Reset Date for Motor Statistics", "rstdatems", 336, 4, 19, RegCategories.REG_REALTIME);
				InitStaticReg(  "Reset Time for Motor Statistics", "rsttimems", 337, 4, 18, RegCategories.REG_REALTIME);

				//  Event Logs
				InitStaticReg(  "Latest Accel Time(s)", "latime", 338, 2, 16, RegCategories.REG_EVENT_LOG);
				// The start records from 338 to 367 use REG_EVENT_LOG and come in groups of six
				// rows: accel time, starting thermal capacity, max start current, min start
				// voltage, date and time. The k-th latest start begins at 338 + 6(k - 1), so the
				// 4th latest starts at 356 and its time is at 361.
				InitStaticReg(  "Latest Starting % Therm Cap", "lsthermcap", 339, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Latest Max Start Current", "lmxstarti", 340, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Latest Min Start Voltage", "lmnstartv", 341, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Latest Start Date", "lsdate", 342, 4, 19, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Latest Start Time", "lstime", 343, 4, 18, RegCategories.REG_EVENT_LOG);
				// The 2nd latest start record begins at 344, six after the latest. Its rows repeat
				// the latest record's numeric arguments in the same order.
				InitStaticReg(  "2nd Latest Accel Time(s)", "2acceltime", 344, 2, 16, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "2nd Latest Starting % Therm Cap", "2shermcap", 345, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "2nd Latest Max Start Current", "2mxstarti", 346, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "2nd Latest Min Start Voltage", "2mnstartv", 347, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "2nd Latest Start Date", "2startdate", 348, 4, 19, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "2nd Latest Start Time", "2starttime", 349, 4, 18, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "3rd Latest Accel Time(s)", "3acceltime", 350, 2, 16, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "3rd Latest Starting % Therm Cap", "3sthermcap", 351, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "3rd Latest Max Start Current", "3mxstarti", 352, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "3rd Latest Min Start Voltage", "3mnstartv", 353, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "3rd Latest Start Date", "3startdate", 354, 4, 19, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "3rd Latest Start Time", "3starttime", 355, 4, 18, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "4th Latest Accel Time(s)", "4acceltime", 356, 2, 16, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "4th Latest Starting % Therm Cap", "4sthermcap", 357, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "4th Latest Max Start Current", "4mxstarti", 358, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "4th Latest Min Start Voltage", "4mnstartv", 359, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "4th Latest Start Date", "4startdate", 360, 4, 19, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "4th Latest Start Time", "4starttime", 361, 4, 18, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "5th Latest Accel Time(s)", "5acceltime", 362, 2, 16, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "5th Latest Starting % Therm Cap", "5sthermcap", 363, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "5th Latest Max Start Current", "5mxstarti", 364, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "5th Latest Min Start Voltage", "5mnstartv", 365, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "5th Latest Start Date", "5startdate", 366, 4, 19, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "5th Latest Start Time", "5starttime", 367, 4, 18, RegCategories.REG_EVENT_LOG);
				// Number of Event Records at 368 and Event Selection at 369 pass 2 and 3. They sit
				// between the last start record, which ends at 367, and the first event record at
				// 370.
				InitStaticReg(  "Number of Event Records", "numevt", 368, 2, 3, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event Selection", "evtsel", 369, 2, 3, RegCategories.REG_EVENT_LOG);
				// The event records run from 370 to 691: fourteen records of 23 rows each. Each
				// holds date, time, type, six currents, four RTD summaries, three voltages, three
				// power values, power factor, frequency and two percentages. Event n starts at 370
				// + 23(n - 1), so event 14 starts at 370 + 299 = 669 and ends at 669 + 22 = 691.
				InitStaticReg(  "Event 1 Date", "evt1date", 370, 4, 19, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 1 Time", "evt1time", 371, 4, 18, RegCategories.REG_EVENT_LOG);
				// The event type rows are the only ones passing 24 as the fourth argument and 30
				// as the fifth. Each record's type sits at its start plus 2, for example 372 for
				// event 1 and 395 for event 2.
				InitStaticReg(  "Event 1 Type", "evt1type", 372, 24, 30, RegCategories.REG_EVENT_LOG);
				// The row at offset f inside event n is at 370 + 23(n - 1) + f. Ia is offset 3, so
				// event 5's Ia is at 370 + 92 + 3 = 465, and event 1's Ia is at 373.
				InitStaticReg(  "Event 1 Ia", "e1ia", 373, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 1 Ib", "e1ib", 374, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 1 Ic", "e1ic", 375, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 1 In", "e1in", 376, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 1 Ig", "e1ig", 377, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 1 3 I2", "e13i2", 378, 2, 29, RegCategories.REG_EVENT_LOG);
				// The four RTD summary rows sit at offsets 9 to 12 of each record and pass 20,
				// like their realtime counterparts at 47 to 50.
				InitStaticReg(  "Event 1 Hottest Winding RTD", "e1hotwrtd", 379, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 1 Hottest Bearing RTD", "e1hotbrtd", 380, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 1 Ambient RTD", "e1ambrtd", 381, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 1 Hottest Other RTD", "e1hotortd", 382, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 1 Vab", "e1vab", 383, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 1 Vbc", "e1vbc", 384, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 1 Vca", "e1vca", 385, 2, 29, RegCategories.REG_EVENT_LOG);
				// The kW, kvar and kVA rows at offsets 16 to 18 pass 28, like the realtime power
				// totals at 35 to 38.
				InitStaticReg(  "Event 1 kW", "e1kw", 386, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 1 kvar", "e1kvar", 387, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 1 kVA", "e1kva", 388, 2, 28, RegCategories.REG_EVENT_LOG);
				// The power factor, frequency and percentage rows at offsets 19 to 22 repeat the
				// fifth arguments of their realtime counterparts: 17 for power factor, 16 for
				// frequency and 15 for the percentages.
				InitStaticReg(  "Event 1 Power Factor", "e1pf", 389, 2, 17, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 1 Frequency", "e1freq", 390, 2, 16, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 1 % Thermal Cap", "e1thermcap", 391, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 1 % Unbalance Current", "e1thermcap", 392, 2, 15, RegCategories.REG_EVENT_LOG);
				// Event 2 begins exactly 23 after event 1, at 393. Its rows repeat event 1's
				// numeric arguments, and only the text, tag and index change. The same holds for
				// every record through event 14.
				InitStaticReg(  "Event 2 Date", "evt2date", 393, 4, 19, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 Time", "evt2time", 394, 4, 18, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 Type", "evt2type", 395, 24, 30, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 Ia", "e2ia", 396, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 Ib", "e2ib", 397, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 Ic", "e2ic", 398, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 In", "e2in", 399, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 Ig", "e2ig", 400, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 3 I2", "e23i2", 401, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 Hottest Winding RTD", "e2hotwrtd", 402, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 Hottest Bearing RTD", "e2hotbrtd", 403, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 Ambient RTD", "e2ambrtd", 404, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 Hottest Other RTD", "e2hotortd", 405, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 Vab", "e2vab", 406, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 Vbc", "e2vbc", 407, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 Vca", "e2vca", 408, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 kW", "e2kw", 409, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 kvar", "e2kvar", 410, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 kVA", "e2kva", 411, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 Power Factor", "e2pf", 412, 2, 17, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 Frequency", "e2freq", 413, 2, 16, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 % Thermal Cap", "e2thermcap", 414, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 2 % Unbalance Current", "e2thermcap", 415, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 Date", "evt3date", 416, 4, 19, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 Time", "evt3time", 417, 4, 18, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 Type", "evt3type", 418, 24, 30, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 Ia", "e3ia", 419, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 Ib", "e3ib", 420, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 Ic", "e3ic", 421, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 In", "e3in", 422, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 Ig", "e3ig", 423, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 3 I2", "e33i2", 424, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 Hottest Winding RTD", "e3hotwrtd", 425, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 Hottest Bearing RTD", "e3hotbrtd", 426, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 Ambient RTD", "e3ambrtd", 427, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 Hottest Other RTD", "e3hotortd", 428, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 Vab", "e3vab", 429, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 Vbc", "e3vbc", 430, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 Vca", "e3vca", 431, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 kW", "e3kw", 432, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 kvar", "e3kvar", 433, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 kVA", "e3kva", 434, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 Power Factor", "e3pf", 435, 2, 17, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 Frequency", "e3freq", 436, 2, 16, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 % Thermal Cap", "e3thermcap", 437, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 3 % Unbalance Current", "e3thermcap", 438, 2, 15, RegCategories.REG_EVENT_LOG);
				// Event 4 starts at 370 + 69 = 439, with its type at 441 and its Ia at 442.
				InitStaticReg(  "Event 4 Date", "evt4date", 439, 4, 19, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 Time", "evt4time", 440, 4, 18, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 Type", "evt4type", 441, 24, 30, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 Ia", "e4ia", 442, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 Ib", "e4ib", 443, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 Ic", "e4ic", 444, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 In", "e4in", 445, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 Ig", "e4ig", 446, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 3 I2", "e43i2", 447, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 Hottest Winding RTD", "e4hotwrtd", 448, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 Hottest Bearing RTD", "e4hotbrtd", 449, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 Ambient RTD", "e4ambrtd", 450, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 Hottest Other RTD", "e4hotortd", 451, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 Vab", "e4vab", 452, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 Vbc", "e4vbc", 453, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 Vca", "e4vca", 454, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 kW", "e4kw", 455, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 kvar", "e4kvar", 456, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 kVA", "e4kva", 457, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 Power Factor", "e4pf", 458, 2, 17, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 Frequency", "e4freq", 459, 2, 16, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 % Thermal Cap", "e4thermcap", 460, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 4 % Unbalance Current", "e4thermcap", 461, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 Date", "evt5date", 462, 4, 19, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 Time", "evt5time", 463, 4, 18, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 Type", "evt5type", 464, 24, 30, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 Ia", "e5ia", 465, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 Ib", "e5ib", 466, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 Ic", "e5ic", 467, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 In", "e5in", 468, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 Ig", "e5ig", 469, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 3 I2", "e53i2", 470, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 Hottest Winding RTD", "e5hotwrtd", 471, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 Hottest Bearing RTD", "e5hotbrtd", 472, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 Ambient RTD", "e5ambrtd", 473, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 Hottest Other RTD", "e5hotortd", 474, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 Vab", "e5vab", 475, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 Vbc", "e5vbc", 476, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 Vca", "e5vca", 477, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 kW", "e5kw", 478, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 kvar", "e5kvar", 479, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 kVA", "e5kva", 480, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 Power Factor", "e5pf", 481, 2, 17, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 Frequency", "e5freq", 482, 2, 16, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 % Thermal Cap", "e5thermcap", 483, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 5 % Unbalance Current", "e5thermcap", 484, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 Date", "evt6date", 485, 4, 19, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 Time", "evt6time", 486, 4, 18, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 Type", "evt6type", 487, 24, 30, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 Ia", "e6ia", 488, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 Ib", "e6ib", 489, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 Ic", "e6ic", 490, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 In", "e6in", 491, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 Ig", "e6ig", 492, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 3 I2", "e63i2", 493, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 Hottest Winding RTD", "e6hotwrtd", 494, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 Hottest Bearing RTD", "e6hotbrtd", 495, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 Ambient RTD", "e6ambrtd", 496, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 Hottest Other RTD", "e6hotortd", 497, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 Vab", "e6vab", 498, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 Vbc", "e6vbc", 499, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 Vca", "e6vca", 500, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 kW", "e6kw", 501, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 kvar", "e6kvar", 502, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 kVA", "e6kva", 503, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 Power Factor", "e6pf", 504, 2, 17, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 Frequency", "e6freq", 505, 2, 16, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 % Thermal Cap", "e6thermcap", 506, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 6 % Unbalance Current", "e6thermcap", 507, 2, 15, RegCategories.REG_EVENT_LOG);
				// Event 7 starts at 370 + 138 = 508. Its last row, the second percentage, is at
				// 508 + 22 = 530.
				InitStaticReg(  "Event 7 Date", "evt7date", 508, 4, 19, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 Time", "evt7time", 509, 4, 18, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 Type", "evt7type", 510, 24, 30, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 Ia", "e7ia", 511, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 Ib", "e7ib", 512, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 Ic", "e7ic", 513, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 In", "e7in", 514, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 Ig", "e7ig", 515, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 3 I2", "e73i2", 516, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 Hottest Winding RTD", "e7hotwrtd", 517, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 Hottest Bearing RTD", "e7hotbrtd", 518, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 Ambient RTD", "e7ambrtd", 519, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 Hottest Other RTD", "e7hotortd", 520, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 Vab", "e7vab", 521, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 Vbc", "e7vbc", 522, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 Vca", "e7vca", 523, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 kW", "e7kw", 524, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 kvar", "e7kvar", 525, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 kVA", "e7kva", 526, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 Power Factor", "e7pf", 527, 2, 17, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 Frequency", "e7freq", 528, 2, 16, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 % Thermal Cap", "e7thermcap", 529, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 7 % Unbalance Current", "e7thermcap", 530, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 Date", "evt8date", 531, 4, 19, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 Time", "evt8time", 532, 4, 18, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 Type", "evt8type", 533, 24, 30, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 Ia", "e8ia", 534, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 Ib", "e8ib", 535, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 Ic", "e8ic", 536, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 In", "e8in", 537, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 Ig", "e8ig", 538, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 3 I2", "e83i2", 539, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 Hottest Winding RTD", "e8hotwrtd", 540, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 Hottest Bearing RTD", "e8hotbrtd", 541, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 Ambient RTD", "e8ambrtd", 542, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 Hottest Other RTD", "e8hotortd", 543, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 Vab", "e8vab", 544, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 Vbc", "e8vbc", 545, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 Vca", "e8vca", 546, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 kW", "e8kw", 547, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 kvar", "e8kvar", 548, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 kVA", "e8kva", 549, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 Power Factor", "e8pf", 550, 2, 17, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 Frequency", "e8freq", 551, 2, 16, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 % Thermal Cap", "e8thermcap", 552, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 8 % Unbalance Current", "e8thermcap", 553, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 Date", "evt9date", 554, 4, 19, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 Time", "evt9time", 555, 4, 18, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 Type", "evt9type", 556, 24, 30, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 Ia", "e9ia", 557, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 Ib", "e9ib", 558, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 Ic", "e9ic", 559, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 In", "e9in", 560, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 Ig", "e9ig", 561, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 3 I2", "e93i2", 562, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 Hottest Winding RTD", "e9hotwrtd", 563, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 Hottest Bearing RTD", "e9hotbrtd", 564, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 Ambient RTD", "e9ambrtd", 565, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 Hottest Other RTD", "e9hotortd", 566, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 Vab", "e9vab", 567, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 Vbc", "e9vbc", 568, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 Vca", "e9vca", 569, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 kW", "e9kw", 570, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 kvar", "e9kvar", 571, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 kVA", "e9kva", 572, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 Power Factor", "e9pf", 573, 2, 17, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 Frequency", "e9freq", 574, 2, 16, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 % Thermal Cap", "e9thermcap", 575, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 9 % Unbalance Current", "e9thermcap", 576, 2, 15, RegCategories.REG_EVENT_LOG);
				// Event 10 starts at 370 + 207 = 577. Its type is at 579 and its frequency at 577
				// + 20 = 597.
				InitStaticReg(  "Event 10 Date", "evt10date", 577, 4, 19, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 Time", "evt10time", 578, 4, 18, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 Type", "evt10type", 579, 24, 30, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 Ia", "e10ia", 580, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 Ib", "e10ib", 581, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 Ic", "e10ic", 582, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 In", "e10in", 583, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 Ig", "e10ig", 584, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 3 I2", "eUShorti2", 585, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 Hottest Winding RTD", "e10hotwrtd", 586, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 Hottest Bearing RTD", "e10hotbrtd", 587, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 Ambient RTD", "e10ambrtd", 588, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 Hottest Other RTD", "e10hotortd", 589, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 Vab", "e10vab", 590, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 Vbc", "e10vbc", 591, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 Vca", "e10vca", 592, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 kW", "e10kw", 593, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 kvar", "e10kvar", 594, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 kVA", "e10kva", 595, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 Power Factor", "e10pf", 596, 2, 17, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 Frequency", "e10freq", 597, 2, 16, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 % Thermal Cap", "e10thermcap", 598, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 10 % Unbalance Current", "e10thermcap", 599, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 Date", "evt11date", 600, 4, 19, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 Time", "evt11time", 601, 4, 18, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 Type", "evt11type", 602, 24, 30, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 Ia", "e11ia", 603, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 Ib", "e11ib", 604, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 Ic", "e11ic", 605, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 In", "e11in", 606, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 Ig", "e11ig", 607, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 3 I2", "e113i2", 608, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 Hottest Winding RTD", "e11hotwrtd", 609, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 Hottest Bearing RTD", "e11hotbrtd", 610, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 Ambient RTD", "e11ambrtd", 611, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 Hottest Other RTD", "e11hotortd", 612, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 Vab", "e11vab", 613, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 Vbc", "e11vbc", 614, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 Vca", "e11vca", 615, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 kW", "e11kw", 616, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 kvar", "e11kvar", 617, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 kVA", "e11kva", 618, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 Power Factor", "e11pf", 619, 2, 17, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 Frequency", "e11freq", 620, 2, 16, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 % Thermal Cap", "e11thermcap", 621, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 11 % Unbalance Current", "e11thermcap", 622, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 Date", "evt12date", 623, 4, 19, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 Time", "evt12time", 624, 4, 18, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 Type", "evt12type", 625, 24, 30, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 Ia", "e12ia", 626, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 Ib", "e12ib", 627, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 Ic", "e12ic", 628, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 In", "e12in", 629, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 Ig", "e12ig", 630, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 3 I2", "e123i2", 631, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 Hottest Winding RTD", "e12hotwrtd", 632, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 Hottest Bearing RTD", "e12hotbrtd", 633, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 Ambient RTD", "e12ambrtd", 634, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 Hottest Other RTD", "e12hotortd", 635, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 Vab", "e12vab", 636, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 Vbc", "e12vbc", 637, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 Vca", "e12vca", 638, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 kW", "e12kw", 639, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 kvar", "e12kvar", 640, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 kVA", "e12kva", 641, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 Power Factor", "e12pf", 642, 2, 17, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 Frequency", "e12freq", 643, 2, 16, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 % Thermal Cap", "e12thermcap", 644, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 12 % Unbalance Current", "e12thermcap", 645, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 Date", "evt13date", 646, 4, 19, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 Time", "evt13time", 647, 4, 18, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 Type", "evt13type", 648, 24, 30, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 Ia", "e13ia", 649, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 Ib", "e13ib", 650, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 Ic", "e13ic", 651, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 In", "e13in", 652, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 Ig", "e13ig", 653, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 3 I2", "e133i2", 654, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 Hottest Winding RTD", "e13hotwrtd", 655, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 Hottest Bearing RTD", "e13hotbrtd", 656, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 Ambient RTD", "e13ambrtd", 657, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 Hottest Other RTD", "e13hotortd", 658, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 Vab", "e13vab", 659, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 Vbc", "e13vbc", 660, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 Vca", "e13vca", 661, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 kW", "e13kw", 662, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 kvar", "e13kvar", 663, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 kVA", "e13kva", 664, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 Power Factor", "e13pf", 665, 2, 17, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 Frequency", "e13freq", 666, 2, 16, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 % Thermal Cap", "e13thermcap", 667, 2, 15, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 13 % Unbalance Current", "e13thermcap", 668, 2, 15, RegCategories.REG_EVENT_LOG);
				// Event 14 starts at 669, the last step of the 23-row spacing.
				InitStaticReg(  "Event 14 Date", "evt14date", 669, 4, 19, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 Time", "evt14time", 670, 4, 18, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 Type", "evt14type", 671, 24, 30, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 Ia", "e14ia", 672, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 Ib", "e14ib", 673, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 Ic", "e14ic", 674, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 In", "e14in", 675, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 Ig", "e14ig", 676, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 3 I2", "e143i2", 677, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 Hottest Winding RTD", "e14hotwrtd", 678, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 Hottest Bearing RTD", "e14hotbrtd", 679, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 Ambient RTD", "e14ambrtd", 680, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 Hottest Other RTD", "e14hotortd", 681, 2, 20, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 Vab", "e14vab", 682, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 Vbc", "e14vbc", 683, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 Vca", "e14vca", 684, 2, 29, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 kW", "e14kw", 685, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 kvar", "e14kvar", 686, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 kVA", "e14kva", 687, 2, 28, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 Power Factor", "e14pf", 688, 2, 17, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 Frequency", "e14freq", 689, 2, 16, RegCategories.REG_EVENT_LOG);
				InitStaticReg(  "Event 14 % Thermal Cap", "e14thermcap", 690, 2, 15, RegCategories.REG_EVENT_LOG);
				// The second percentage row of event 14, at 691, ends the event block. Index 692
				// begins the waveform rows.
				InitStaticReg(  "Event 14 % Unbalance Current", "e14thermcap", 691, 2, 15, RegCategories.REG_EVENT_LOG);

				//  Waveform Records
				InitStaticReg(  "Number of Waveform Records", "wavnum", 692, 2, 3, RegCategories.REG_WAVEFORM);
				// The waveform rows use REG_WAVEFORM. Number of Waveform Records at 692, Waveform
				// Selection at 693 and Channel Selection at 694 pass 2 and 3, like the event
				// counters, and come before the channel rows.
				InitStaticReg(  "Waveform Selection", "wavsel", 693, 2, 3, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Channel Selection", "chsel", 694, 2, 3, RegCategories.REG_WAVEFORM);

				// The channel rows run from 695 to 890: fourteen waveforms of fourteen channels
				// each, 196 rows. Each passes 120 as the fourth argument and 14 as the fifth,
				// values no other row uses. Waveform w, channel c sits at 695 + 14(w - 1) + (c -
				// 1), so W3C5 is at 695 + 28 + 4 = 727.
				InitStaticReg(  "Waveform 1 Channel 1", "W1C1", 695, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 1 Channel 2", "W1C2", 696, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 1 Channel 3", "W1C3", 697, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 1 Channel 4", "W1C4", 698, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 1 Channel 5", "W1C5", 699, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 1 Channel 6", "W1C6", 700, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 1 Channel 7", "W1C7", 701, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 1 Channel 8", "W1C8", 702, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 1 Channel 9", "W1C9", 703, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 1 Channel 10", "W1C10", 704, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 1 Channel 11", "W1C11", 705, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 1 Channel 12", "W1C12", 706, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 1 Channel 13", "W1C13", 707, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 1 Channel 14", "W1C14", 708, 120, 14, RegCategories.REG_WAVEFORM);
				// Waveform 2 begins 14 after waveform 1, at 709. Its channels 1 to 14 fill 709 to
				// 722.
				InitStaticReg(  "Waveform 2 Channel 1", "W2C1", 709, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 2 Channel 2", "W2C2", 710, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 2 Channel 3", "W2C3", 711, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 2 Channel 4", "W2C4", 712, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 2 Channel 5", "W2C5", 713, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 2 Channel 6", "W2C6", 714, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 2 Channel 7", "W2C7", 715, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 2 Channel 8", "W2C8", 716, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 2 Channel 9", "W2C9", 717, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 2 Channel 10", "W2C10", 718, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 2 Channel 11", "W2C11", 719, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 2 Channel 12", "W2C12", 720, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 2 Channel 13", "W2C13", 721, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 2 Channel 14", "W2C14", 722, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 3 Channel 1", "W3C1", 723, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 3 Channel 2", "W3C2", 724, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 3 Channel 3", "W3C3", 725, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 3 Channel 4", "W3C4", 726, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 3 Channel 5", "W3C5", 727, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 3 Channel 6", "W3C6", 728, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 3 Channel 7", "W3C7", 729, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 3 Channel 8", "W3C8", 730, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 3 Channel 9", "W3C9", 731, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 3 Channel 10", "W3C10", 732, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 3 Channel 11", "W3C11", 733, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 3 Channel 12", "W3C12", 734, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 3 Channel 13", "W3C13", 735, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 3 Channel 14", "W3C14", 736, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 4 Channel 1", "W4C1", 737, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 4 Channel 2", "W4C2", 738, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 4 Channel 3", "W4C3", 739, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 4 Channel 4", "W4C4", 740, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 4 Channel 5", "W4C5", 741, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 4 Channel 6", "W4C6", 742, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 4 Channel 7", "W4C7", 743, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 4 Channel 8", "W4C8", 744, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 4 Channel 9", "W4C9", 745, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 4 Channel 10", "W4C10", 746, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 4 Channel 11", "W4C11", 747, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 4 Channel 12", "W4C12", 748, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 4 Channel 13", "W4C13", 749, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 4 Channel 14", "W4C14", 750, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 5 Channel 1", "W5C1", 751, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 5 Channel 2", "W5C2", 752, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 5 Channel 3", "W5C3", 753, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 5 Channel 4", "W5C4", 754, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 5 Channel 5", "W5C5", 755, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 5 Channel 6", "W5C6", 756, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 5 Channel 7", "W5C7", 757, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 5 Channel 8", "W5C8", 758, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 5 Channel 9", "W5C9", 759, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 5 Channel 10", "W5C10", 760, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 5 Channel 11", "W5C11", 761, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 5 Channel 12", "W5C12", 762, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 5 Channel 13", "W5C13", 763, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 5 Channel 14", "W5C14", 764, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 6 Channel 1", "W6C1", 765, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 6 Channel 2", "W6C2", 766, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 6 Channel 3", "W6C3", 767, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 6 Channel 4", "W6C4", 768, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 6 Channel 5", "W6C5", 769, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 6 Channel 6", "W6C6", 770, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 6 Channel 7", "W6C7", 771, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 6 Channel 8", "W6C8", 772, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 6 Channel 9", "W6C9", 773, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 6 Channel 10", "W6C10", 774, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 6 Channel 11", "W6C11", 775, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 6 Channel 12", "W6C12", 776, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 6 Channel 13", "W6C13", 777, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 6 Channel 14", "W6C14", 778, 120, 14, RegCategories.REG_WAVEFORM);
				// Waveform 7 begins at 695 + 84 = 779, and its channel 14 is at 792.
				InitStaticReg(  "Waveform 7 Channel 1", "W7C1", 779, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 7 Channel 2", "W7C2", 780, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 7 Channel 3", "W7C3", 781, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 7 Channel 4", "W7C4", 782, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 7 Channel 5", "W7C5", 783, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 7 Channel 6", "W7C6", 784, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 7 Channel 7", "W7C7", 785, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 7 Channel 8", "W7C8", 786, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 7 Channel 9", "W7C9", 787, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 7 Channel 10", "W7C10", 788, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 7 Channel 11", "W7C11", 789, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 7 Channel 12", "W7C12", 790, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 7 Channel 13", "W7C13", 791, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 7 Channel 14", "W7C14", 792, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 8 Channel 1", "W8C1", 793, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 8 Channel 2", "W8C2", 794, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 8 Channel 3", "W8C3", 795, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 8 Channel 4", "W8C4", 796, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 8 Channel 5", "W8C5", 797, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 8 Channel 6", "W8C6", 798, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 8 Channel 7", "W8C7", 799, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 8 Channel 8", "W8C8", 800, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 8 Channel 9", "W8C9", 801, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 8 Channel 10", "W8C10", 802, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 8 Channel 11", "W8C11", 803, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 8 Channel 12", "W8C12", 804, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 8 Channel 13", "W8C13", 805, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 8 Channel 14", "W8C14", 806, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 9 Channel 1", "W9C1", 807, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 9 Channel 2", "W9C2", 808, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 9 Channel 3", "W9C3", 809, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 9 Channel 4", "W9C4", 810, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 9 Channel 5", "W9C5", 811, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 9 Channel 6", "W9C6", 812, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 9 Channel 7", "W9C7", 813, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 9 Channel 8", "W9C8", 814, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 9 Channel 9", "W9C9", 815, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 9 Channel 10", "W9C10", 816, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 9 Channel 11", "W9C11", 817, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 9 Channel 12", "W9C12", 818, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 9 Channel 13", "W9C13", 819, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 9 Channel 14", "W9C14", 820, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 10 Channel 1", "W10C1", 821, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 10 Channel 2", "W10C2", 822, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 10 Channel 3", "W10C3", 823, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 10 Channel 4", "W10C4", 824, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 10 Channel 5", "W10C5", 825, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 10 Channel 6", "W10C6", 826, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 10 Channel 7", "W10C7", 827, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 10 Channel 8", "W10C8", 828, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 10 Channel 9", "W10C9", 829, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 10 Channel 10", "W10C10", 830, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 10 Channel 11", "W10C11", 831, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 10 Channel 12", "W10C12", 832, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 10 Channel 13", "W10C13", 833, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 10 Channel 14", "W10C14", 834, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 11 Channel 1", "W11C1", 835, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 11 Channel 2", "W11C2", 836, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 11 Channel 3", "W11C3", 837, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 11 Channel 4", "W11C4", 838, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 11 Channel 5", "W11C5", 839, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 11 Channel 6", "W11C6", 840, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 11 Channel 7", "W11C7", 841, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 11 Channel 8", "W11C8", 842, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 11 Channel 9", "W11C9", 843, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 11 Channel 10", "W11C10", 844, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 11 Channel 11", "W11C11", 845, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 11 Channel 12", "W11C12", 846, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 11 Channel 13", "W11C13", 847, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 11 Channel 14", "W11C14", 848, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 12 Channel 1", "W12C1", 849, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 12 Channel 2", "W12C2", 850, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 12 Channel 3", "W12C3", 851, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 12 Channel 4", "W12C4", 852, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 12 Channel 5", "W12C5", 853, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 12 Channel 6", "W12C6", 854, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 12 Channel 7", "W12C7", 855, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 12 Channel 8", "W12C8", 856, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 12 Channel 9", "W12C9", 857, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 12 Channel 10", "W12C10", 858, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 12 Channel 11", "W12C11", 859, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 12 Channel 12", "W12C12", 860, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 12 Channel 13", "W12C13", 861, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 12 Channel 14", "W12C14", 862, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 13 Channel 1", "W13C1", 863, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 13 Channel 2", "W13C2", 864, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 13 Channel 3", "W13C3", 865, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 13 Channel 4", "W13C4", 866, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 13 Channel 5", "W13C5", 867, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 13 Channel 6", "W13C6", 868, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 13 Channel 7", "W13C7", 869, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 13 Channel 8", "W13C8", 870, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 13 Channel 9", "W13C9", 871, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 13 Channel 10", "W13C10", 872, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 13 Channel 11", "W13C11", 873, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 13 Channel 12", "W13C12", 874, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 13 Channel 13", "W13C13", 875, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 13 Channel 14", "W13C14", 876, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 14 Channel 1", "W14C1", 877, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 14 Channel 2", "W14C2", 878, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 14 Channel 3", "W14C3", 879, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 14 Channel 4", "W14C4", 880, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 14 Channel 5", "W14C5", 881, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 14 Channel 6", "W14C6", 882, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 14 Channel 7", "W14C7", 883, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 14 Channel 8", "W14C8", 884, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 14 Channel 9", "W14C9", 885, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 14 Channel 10", "W14C10", 886, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 14 Channel 11", "W14C11", 887, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 14 Channel 12", "W14C12", 888, 120, 14, RegCategories.REG_WAVEFORM);
				InitStaticReg(  "Waveform 14 Channel 13", "W14C13", 889, 120, 14, RegCategories.REG_WAVEFORM);
				// W14C14 is at 695 + 182 + 13 = 890, the last waveform row.
				InitStaticReg(  "Waveform 14 Channel 14", "W14C14", 890, 120, 14, RegCategories.REG_WAVEFORM);

				//  Command Related Registers
				InitStaticReg(  "Command Parameter 1", "CmdParm1", 891, 2, 3, RegCategories.REG_COMMAND);
				// The command rows at 891 to 893 use REG_COMMAND and pass 2 and 3. The two
				// parameter rows come before the Cmd row at 893.
				InitStaticReg(  "Command Parameter 2", "CmdParm2", 892, 2, 3, RegCategories.REG_COMMAND);
				InitStaticReg(  "Command", "Cmd", 893, 2, 3, RegCategories.REG_COMMAND);

				//   Binary Status
				InitStaticReg(  "Communications Status", "Comm", 894, 1, 8, RegCategories.REG_BINARY_STAT);
				// The communications status rows at 894 and 895 are the only REG_BINARY_STAT rows
				// and the only ones passing 1 as the fourth argument, with 8 and 9 as the fifth.
				// Like the bit entries, they get two strings, values and masks right after
				// InitStaticReg, written here in the order count, strings, values, masks.
				RegInfos[894].NumStrings=2 ;
				RegInfos[894].Strings=new string[2];
				RegInfos[894].StrValues=new int[2];
				// BitMasks is created here after StrValues, not first as for the entries at 90 to
				// 117. The order makes no difference within this method, because nothing reads
				// these arrays before all four members are assigned.
				RegInfos[894].BitMasks=new UInt16[2] ;

				// Ok pairs value 1 with the mask 0x00FF. The mask keeps the whole low byte, so a
				// masked value can be anything from 0 to 255, and only 1 and 0 are listed. For
				// example, 0x0101 masked gives 1, matching Ok; 0x0100 gives 0, matching FAIL;
				// 0x0002 gives 2 and matches neither entry.
				RegInfos[894].Strings[0]="Ok";
				RegInfos[894].StrValues[0]= 1;
				// The literal 0x000FF has an extra leading zero but is the same value as 0xFF,
				// 255, and fits UInt16.
				RegInfos[894].BitMasks[0]= 0x000FF;

				// FAIL is listed second, with value 0. Unlike the bit entries, the nonzero state
				// here is entry 0, and its value, 1, is not equal to its mask.
				RegInfos[894].Strings[1]="FAIL";
				RegInfos[894].StrValues[1]= 0;
				RegInfos[894].BitMasks[1]= 0x000FF;

				// The filtered status row at 895 is the last table index, numRegs - 1. It repeats
				// the layout of 894 with 9 as its fifth argument.
				InitStaticReg(  "Communications Status Filtered", "CommF", 895, 1, 9, RegCategories.REG_BINARY_STAT);
				RegInfos[895].NumStrings=2 ;
				RegInfos[895].Strings=new string[2];
				RegInfos[895].StrValues=new int[2];
				RegInfos[895].BitMasks=new UInt16[2] ;

				RegInfos[895].Strings[0]="Ok";
				RegInfos[895].StrValues[0]= 1;
				// This row uses the same 0x00FF mask and the same values, 1 and 0, as row 894. For
				// any byte, the entries of both rows therefore match in the same way; only the
				// index and the fifth argument differ.
				RegInfos[895].BitMasks[0]= 0x000FF;

				RegInfos[895].Strings[1]="FAIL";
				RegInfos[895].StrValues[1]= 0;
				RegInfos[895].BitMasks[1]= 0x000FF;
			}
			catch(Exception e) {
				// The catch writes the failure to the Windows Application event log under a fixed
				// source name and then lets the method go on to the verification loop. The
				// exception is not rethrown, so a caller sees no failure apart from the log
				// entries.
				System.Diagnostics.EventLog log = new System.Diagnostics.EventLog("Application");
				// Source must be set before WriteEntry. If that source is not yet registered on
				// the machine, WriteEntry tries to register it. Any exception from these calls is
				// not caught inside this catch block and leaves the method.
				log.Source = "Access Energy Manager DDI";
				// Only e.Message is written, without the stack trace or the index reached. The
				// verification loop's own entry is what shows where the fill stopped.
				log.WriteEntry("Error in InitStaticRegInfo. " + e.Message, System.Diagnostics.EventLogEntryType.Error );
				// Dispose releases the EventLog object straight after the single write. A new
				// EventLog is created for each entry, here and in the loop below.
				log.Dispose();
			}

  			// The check runs after the try/catch whether or not an exception occurred. It walks
  			// indices 0 to numRegs - 1 in order and stops at the first null slot, so it logs at
  			// most one entry. If a failure left indices 500 onward null, only 500 is reported.
  			for(int i=0; i<numRegs; ++i)
			{
				// A slot is null when nothing was stored at that index, for example because the
				// try block stopped before reaching that index's call.
				if(RegInfos[i]==null)
				{
					// This uses the same log and source name as the catch block, so both entries
					// appear under one source.
					System.Diagnostics.EventLog log = new System.Diagnostics.EventLog("Application");
					log.Source="Access Energy Manager DDI";
					// The message ends with the index i, so the log names the first unfilled
					// position directly, for example "Not all RegInfo classes initialized: 500".
					log.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: "+ i , System.Diagnostics.EventLogEntryType.Error );
					log.Dispose();
					// break ends the loop after the first report. Later null slots are not logged
					// separately.
					break;	// No sense in processing entire table.
				}
			}
		}
	}
}
