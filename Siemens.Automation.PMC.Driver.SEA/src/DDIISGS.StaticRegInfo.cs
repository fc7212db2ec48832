/*
 * Builds the static table of register descriptions for the DDIISGS driver. InitStaticRegInfo
 * creates the shared RegInfos list if none exists, then registers 758 entries in strict index
 * order through InitStaticReg. Each entry gets a display name, a short name, its index, two
 * numeric codes and a RegCategories value. A few entries then get label tables attached directly
 * through RegInfos[index]. Any exception stops the sequence and is written to the Windows
 * Application event log, and a final pass reports the first index whose slot is still null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDIISGS : DDI
	{


		#region RegInfo Classes

		/// <summary>
		/// Static, so the table it fills is shared by every DDIISGS instance rather than held per
		/// object. A second call keeps the list it finds and runs every registration again against
		/// that same object. Failures inside the try block never reach the caller; they only
		/// produce event log entries. The void return therefore gives no sign of whether the table
		/// came out complete, and only the log shows it.
		/// </summary>
		public static void InitStaticRegInfo()
		{
			// Must equal one more than the highest index passed to InitStaticReg: 757 + 1 = 758.
			// It sizes a newly created list and bounds the completeness loop at the end. To add a
			// register, append index 758 and raise this to 759. Inserting in the middle instead
			// would shift every later index, including the hard-coded RegInfos[242..246] and
			// RegInfos[756..757] lookups below, which would then decorate the wrong entries.
			const int NumRegisters = 758;

			// The allocation and every registration sit in one try block, so the first exception
			// abandons all remaining calls. Entries registered before the failure stay in place.
			// Entries after it are never reached, and the check after the catch is what reports
			// the gap.
			try
			{
				// Allocation happens only when no list exists yet. A later call reuses the
				// existing object, so any reference taken to RegInfos before the call still points
				// at the list being refilled.
				if(RegInfos == null)
				{
					// The constructor gets the register count up front. The statements below only
					// address slots 0 through 757, which is exactly that count.
					RegInfos = new RegInfoList(NumRegisters);
				}
			
				// Argument order for every call is display name, short name, index, two numeric
				// codes, then category. The index runs 0, 1, 2 … 757 with no gaps or repeats,
				// which the null check at the end depends on. Indices 0 to 20 form the first run,
				// and every entry in it is REG_REALTIME.
				InitStaticReg("Amps Phase A","APhA",0,2,3,RegCategories.REG_REALTIME);

				InitStaticReg("Amps Phase B","APhB",1,2,3,RegCategories.REG_REALTIME);

				InitStaticReg("Amps Phase C","APhC",2,2,3,RegCategories.REG_REALTIME);

				InitStaticReg("Amps Average","AAvg",3,2,3,RegCategories.REG_REALTIME);

				InitStaticReg("Amps Neutral","ANeu",4,2,3,RegCategories.REG_REALTIME);

				// The current entries above pair the codes 2,3, while the voltage entries from
				// here to 12 use 4,5. Further on, kW and kvar use 4,4 and kVA uses 4,5. The
				// minimum and maximum entries later repeat these same pairs for the same
				// quantities, so a new entry for an existing kind of value should copy its
				// siblings' pair.
				InitStaticReg("Volts Phase A","VPhA",5,4,5,RegCategories.REG_REALTIME);

				InitStaticReg("Volts Phase B","VPhB",6,4,5,RegCategories.REG_REALTIME);

				InitStaticReg("Volts Phase C","VPhC",7,4,5,RegCategories.REG_REALTIME);

				InitStaticReg("Volts LN Average","VAvgLN",8,4,5,RegCategories.REG_REALTIME);

				InitStaticReg("Volts Phase AB","VPhAB",9,4,5,RegCategories.REG_REALTIME);

				InitStaticReg("Volts Phase BC","VPhBC",10,4,5,RegCategories.REG_REALTIME);

				InitStaticReg("Volts Phase CA","VPhCA",11,4,5,RegCategories.REG_REALTIME);

				InitStaticReg("Volts LL Average","VAvgLL",12,4,5,RegCategories.REG_REALTIME);

				// kW, kvar, kW Demand, kWh and kvarh all take 4,4, while kVA Total takes 4,5 like
				// the voltages. Only the numeric pair tells these apart from the voltage entries,
				// since all of them share REG_REALTIME.
				InitStaticReg("kW Total","Kw",13,4,4,RegCategories.REG_REALTIME);

				InitStaticReg("kVA Total","KVa",14,4,5,RegCategories.REG_REALTIME);

				InitStaticReg("kvar Total","KVar",15,4,4,RegCategories.REG_REALTIME);

				InitStaticReg("kW Demand","KwD",16,4,4,RegCategories.REG_REALTIME);

				// Power Factor and Frequency carry second codes of their own, 26 and 27, instead
				// of the 3 used by the plain current entries. Minimum Frequency (339) and Maximum
				// Frequency (389) reuse the 2,27 pair.
				InitStaticReg("Power Factor","PF",17,2,26,RegCategories.REG_REALTIME);

				InitStaticReg("Frequency","Freq",18,2,27,RegCategories.REG_REALTIME);

				InitStaticReg("kWh","KwHr",19,4,4,RegCategories.REG_REALTIME);

				InitStaticReg("kvarh","KVarHr",20,4,4,RegCategories.REG_REALTIME);

				// Indices 21 to 24 are the only REG_DEMAND entries in the table, and 25 to 26 the
				// only REG_HARMONIC ones. Their numeric pair 2,3 matches the current entries, so
				// the category argument is what separates them.
				InitStaticReg("Amp Demand A","ADemA",21,2,3,RegCategories.REG_DEMAND);

				InitStaticReg("Amp Demand B","ADemB",22,2,3,RegCategories.REG_DEMAND);

				InitStaticReg("Amp Demand C","ADemC",23,2,3,RegCategories.REG_DEMAND);

				InitStaticReg("Amp Demand","ADem",24,2,3,RegCategories.REG_DEMAND);

				InitStaticReg("THD Voltage","THDV",25,2,3,RegCategories.REG_HARMONIC);

				InitStaticReg("THD Amperage","THDA",26,2,3,RegCategories.REG_HARMONIC);

				// The 19 entries from 27 to 45 each take a distinct second code between 34 and 52,
				// and those codes do not follow index order. For example, Relay Fail at 35 takes
				// 38, and Binary Input 1 at 31 takes 43. Breaker Position is the only one with a
				// first code of 2 rather than 1.
				InitStaticReg("Breaker Position","BrkrPos",27,2,34,RegCategories.REG_REALTIME);

				InitStaticReg("Trip Solenoid Status","TripSol",28,1,35,RegCategories.REG_STATUS);

				InitStaticReg("Trip Source Impedence","TripSrc",29,1,36,RegCategories.REG_STATUS);

				InitStaticReg("Breaker Fail","BrkrFail",30,1,37,RegCategories.REG_STATUS);

				InitStaticReg("Binary Input 1 Status","BI1Stat",31,1,43,RegCategories.REG_STATUS);

				InitStaticReg("Binary Input 2 Status","BI2Stat",32,1,44,RegCategories.REG_STATUS);

				InitStaticReg("Binary Input 3 Status","BI3Stat",33,1,45,RegCategories.REG_STATUS);

				InitStaticReg("Binary Input 4 Status","BI4Stat",34,1,46,RegCategories.REG_STATUS);

				InitStaticReg("Relay Fail","RelFail",35,1,38,RegCategories.REG_STATUS);

				// Pickup at 36 is filed under REG_REALTIME, whereas the entries around it in 28 to
				// 45 are REG_STATUS. The category travels with the entry, not with its position.
				InitStaticReg("Pickup","Pickup",36,1,39,RegCategories.REG_REALTIME);

				InitStaticReg("Trip LED","TripLED",37,1,47,RegCategories.REG_STATUS);

				InitStaticReg("TRIP 1 Status","TRIP1Stat",38,1,48,RegCategories.REG_STATUS);

				InitStaticReg("TRIP 2 Status","TRIP2Stat",39,1,49,RegCategories.REG_STATUS);

				InitStaticReg("TRIP 3 Status","TRIP3Stat",40,1,50,RegCategories.REG_STATUS);

				InitStaticReg("Binary Output 1 Status","BO1Stat",41,1,51,RegCategories.REG_STATUS);

				InitStaticReg("Binary Output 2 Status","BO2Stat",42,1,52,RegCategories.REG_STATUS);

				// New Max, New Min and New Event (43 to 45) take second codes 40, 41 and 42. Those
				// numbers fall in the same range as the other status entries but sit out of index
				// order, like the rest of this run.
				InitStaticReg("New Max","NewMax",43,1,40,RegCategories.REG_STATUS);

				InitStaticReg("New Min","NewMin",44,1,41,RegCategories.REG_STATUS);

				InitStaticReg("New Event","NewEvent",45,1,42,RegCategories.REG_STATUS);

				// From 46 to 79 every entry is REG_CONFIG except Date at 58, which is
				// REG_REALTIME. The CT entries pair a primary (2,3) with a secondary (1,29), for
				// phase at 46–47 and for neutral at 48–49.
				InitStaticReg("Phase CT Primary","PhaCTPri",46,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Phase CT Secondary","PhaCTSec",47,1,29,RegCategories.REG_CONFIG);

				InitStaticReg("Neutral CT Primary","NeuCTPri",48,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Neutral CT Secondary","NeuCTSec",49,1,29,RegCategories.REG_CONFIG);

				InitStaticReg("VT Primary","VTPri",50,4,5,RegCategories.REG_CONFIG);

				// Two entries describe the VT secondary with different codes: 51 uses 1,30 and 52
				// uses 1,1. Only the index and the short names VTSec and VTSec3 set them apart.
				InitStaticReg("VT Secondary (step 2)","VTSec",51,1,30,RegCategories.REG_CONFIG);

				InitStaticReg("VT Secondary (step 3)","VTSec3",52,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Phase Rotation","Rot",53,1,15,RegCategories.REG_CONFIG);

				InitStaticReg("Volt Mode","VMode",54,1,16,RegCategories.REG_CONFIG);

				InitStaticReg("Power Flow","Inv",55,1,17,RegCategories.REG_CONFIG);

				InitStaticReg("Nominal Frequency","NomFreq",56,1,28,RegCategories.REG_CONFIG);

				// These entries pass larger first codes than the 1, 2 and 4 of plain numeric
				// registers: 18 for MLFB, 8 for Date, and 16 for the serial and id entries that
				// follow. Each value is passed through as written and is not checked here.
				InitStaticReg("MLFB","MLFB",57,18,19,RegCategories.REG_CONFIG);

				InitStaticReg("Date","Date",58,8,20,RegCategories.REG_REALTIME);

				InitStaticReg("Breaker Connection","BrkrConn",59,1,21,RegCategories.REG_CONFIG);

				InitStaticReg("SEAbus Version","SEAbusVersion",60,2,31,RegCategories.REG_CONFIG);

				// The six entries from 61 to 66 alternate serial and id for the main unit and two
				// options, all with the same 16,22 pair. Each serial is at an odd index and its id
				// directly follows it.
				InitStaticReg("Main Serial #","SerialMain",61,16,22,RegCategories.REG_CONFIG);

				InitStaticReg("Main Id","IdMain",62,16,22,RegCategories.REG_CONFIG);

				InitStaticReg("Option1 Serial #","SerialOption1",63,16,22,RegCategories.REG_CONFIG);

				InitStaticReg("Option1 Id","IdOption1",64,16,22,RegCategories.REG_CONFIG);

				InitStaticReg("Option2 Serial #","SerialOption2",65,16,22,RegCategories.REG_CONFIG);

				InitStaticReg("Option2 Id","IdOption2",66,16,22,RegCategories.REG_CONFIG);

				// Address and the trip-circuit enables at 69–73 share the pair 1,1 with many
				// switch-like settings further down. Nothing in this method distinguishes them
				// beyond their names and index.
				InitStaticReg("Address","Addr",67,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Baud rate","Baud",68,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Trip Source Mon Enable","TripSMEnable",69,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Trip Source Fail Enable","TripSFEnable",70,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Trip Coil Cont. Enable","TripCCEnable",71,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Trip Coil Fail Enable","TripCFEnable",72,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Breaker Mech. Error Enable","BrkrMErrEnable",73,1,1,RegCategories.REG_CONFIG);

				// The matrix entries here (74 to 76, and 78) use 2,3, as does nearly every entry
				// whose name ends in Matrix, Mat or MatrixE further down. A new matrix entry
				// should follow that pair.
				InitStaticReg("Trip SM Matrix","TripSMMatrix",74,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Trip CC Matrix","TripCCMatrix",75,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Breaker Mech. Error Matrix","BrkrMEMatrix",76,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Comm. Event Enable","ComEvtEnable",77,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Comm. Event Input Matrix","ComEvtInMat",78,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Remote Parm Enable","RemParmEnable",79,1,1,RegCategories.REG_CONFIG);

				// Protection settings follow as contiguous runs, one per function: 51 at 80–89,
				// 51N at 90–100, 50 at 101–108, 50N at 109–116, 47 at 117–121, 27 at 122–131, 59
				// at 132–141, 67 at 142–152, 67N at 153–163, 50BF at 164–169, 47N at 170–180, 81O
				// at 181–188, 81U at 189–196, 50HS at 197–202 and 50HSG at 203–208. The 51 run
				// starts with its curve entry, where each other run starts with an enable entry.
				InitStaticReg("Curve 51","Curve51",80,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Time Dial 51","TD51",81,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Value 51","Pickup51",82,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Sensing Method 51","Sense51",83,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 1 51","Wave151",84,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 2 51","Wave251",85,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Reset 51","Reset51",86,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Block 51","Block51",87,1,1,RegCategories.REG_CONFIG);

				// Each protection run ends with a pickup matrix and then a trip matrix, both 2,3.
				// For 51 these are 88 and 89, the last two indices of the run.
				InitStaticReg("Pickup Matrix 51","PUMatrix51",88,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Trip Matrix 51","TripMatrix51",89,2,3,RegCategories.REG_CONFIG);

				// 51N repeats the 51 layout with an enable entry in front, so each 51N setting
				// sits 11 indices after its 51 counterpart. For example, Curve51 is at 80 and
				// Curve51N at 91, and TripMatrix51 is at 89 and TripMatrix51N at 100.
				InitStaticReg("Enable 51N","Enable51N",90,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Curve 51N","Curve51N",91,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Time Dial 51N","TD51N",92,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Value 51N","Pickup51N",93,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Sensing Method 51N","Sense51N",94,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 1 51N","Wave151N",95,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 2 51N","Wave251N",96,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Reset 51N","Reset51N",97,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Block 51N","Block51N",98,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Matrix 51N","PUMatrix51N",99,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Trip Matrix 51N","TripMatrix51N",100,2,3,RegCategories.REG_CONFIG);

				// 50 and 50N share an eight-entry layout offset by 8, so matching settings are
				// exactly eight apart. For example, Pickup50 is at 102 and Pickup50N at 110, and
				// Delay50 is at 103 and Delay50N at 111.
				InitStaticReg("Enable 50","Enable50",101,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Value 50","Pickup50",102,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Delay 50","Delay50",103,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 1 50","Wave150",104,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 2 50","Wave250",105,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Block 50","Block50",106,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Matrix 50","PUMatrix50",107,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Trip Matrix 50","TripMatrix50",108,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Enable 50N","Enable50N",109,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Value 50N","Pickup50N",110,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Delay 50N","Delay50N",111,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 1 50N","Wave150N",112,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 2 50N","Wave250N",113,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Block 50N","Block50N",114,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Matrix 50N","PUMatrix50N",115,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Trip Matrix 50N","TripMatrix50N",116,2,3,RegCategories.REG_CONFIG);

				// 47 is the shortest run, at five entries: enable, two wave entries and the two
				// matrices, with no pickup or delay value of its own.
				InitStaticReg("Enable 47","Enable47",117,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 1 47","Wave147",118,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 2 47","Wave247",119,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Matrix 47","PUMatrix47",120,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Trip Matrix 47","TripMatrix47",121,2,3,RegCategories.REG_CONFIG);

				// 27 and 59 share a ten-entry layout offset by 10. Pickup27 is at 124 and Pickup59
				// at 134, and TD27 is at 127 and TD59 at 137. Both runs carry a source entry and a
				// time characteristic entry that the current-based runs lack.
				InitStaticReg("Enable 27","Enable27",122,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Source 27","Source27",123,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Value 27","Pickup27",124,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Time Char 27","TChar27",125,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Time Delay 27","Delay27",126,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Time Dial 27","TD27",127,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 1 27","Wave127",128,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 2 27","Wave227",129,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Matrix 27","PUMatrix27",130,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Trip Matrix 27","TripMatrix27",131,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Enable 59","Enable59",132,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Source 59","Source59",133,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Value 59","Pickup59",134,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Time Char 59","TChar59",135,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Time Delay 59","Delay59",136,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Time Dial 59","TD59",137,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 1 59","Wave159",138,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 2 59","Wave259",139,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Matrix 59","PUMatrix59",140,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Trip Matrix 59","TripMatrix59",141,2,3,RegCategories.REG_CONFIG);

				// 67 and 67N share an eleven-entry layout offset by 11. ImpAngle67 is at 147 and
				// ImpAngle67N at 158, and Direct67 is at 148 and Direct67N at 159.
				InitStaticReg("Enable 67","Enable67",142,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Curve 67","Curve67",143,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Time Dial 67","TD67",144,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Value 67","Pickup67",145,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Sensing Method 67","Sense67",146,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Imp. Angle 67","ImpAngle67",147,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Direction 67","Direct67",148,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 1 67","Wave167",149,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 2 67","Wave267",150,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Matrix 67","PUMatrix67",151,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Trip Matrix 67","TripMatrix67",152,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Enable 67N","Enable67N",153,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Curve 67N","Curve67N",154,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Time Dial 67N","TD67N",155,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Value 67N","Pickup67N",156,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Sensing Method 67N","Sense67N",157,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Imp. Angle 67N","ImpAngle67N",158,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Direction 67N","Direct67N",159,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 1 67N","Wave167N",160,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 2 67N","Wave267N",161,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Matrix 67N","PUMatrix67N",162,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Trip Matrix 67N","TripMatrix67N",163,2,3,RegCategories.REG_CONFIG);

				// 50BF has six entries. Its delay at 166 uses 1,1, whereas the delay entries in
				// the 50 and 50N runs use 2,3. It also has a monitor entry at 167 in place of wave
				// entries.
				InitStaticReg("Enable 50BF","Enable50BF",164,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Value 50BF","Pickup50BF",165,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Delay 50BF","Delay50BF",166,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Monitor 50BF","Mon50BF",167,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Matrix 50BF","PUMatrix50BF",168,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Trip Matrix 50BF","TripMatrix50BF",169,2,3,RegCategories.REG_CONFIG);

				// 47N runs eleven entries from 170 to 180. Its pickup at 171 is 1,1 rather than
				// the 2,3 of most pickup values, and it has the only max time entry, at 175.
				InitStaticReg("Enable 47N","Enable47N",170,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup 47N","Pickup47N",171,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Time Char 47N","TChar47N",172,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Delay 47N","Delay47N",173,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Time Dial 47N","TD47N",174,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Max Time 47N","MaxTime47N",175,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Block 47N","Block47N",176,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 1 47N","Wave147N",177,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 2 47N","Wave247N",178,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Matrix 47N","PUMatrix47N",179,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Trip Matrix 47N","TripMatrix47N",180,2,3,RegCategories.REG_CONFIG);

				// 81O and 81U share an eight-entry layout offset by 8. Delay81O is at 184 and
				// Delay81U at 192. Both pickups are 1,1 while both delays are 2,3.
				InitStaticReg("Enable 81O","Enable81O",181,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup 81O","Pickup81O",182,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Block 81O","Block81O",183,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Delay 81O","Delay81O",184,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 1 81O","Wave181O",185,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 2 81O","Wave281O",186,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Matrix 81O","PUMatrix81O",187,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Trip Matrix 81O","TripMatrix81O",188,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Enable 81U","Enable81U",189,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup 81U","Pickup81U",190,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Block 81U","Block81U",191,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Delay 81U","Delay81U",192,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 1 81U","Wave181U",193,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 2 81U","Wave281U",194,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Matrix 81U","PUMatrix81U",195,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Trip Matrix 81U","TripMatrix81U",196,2,3,RegCategories.REG_CONFIG);

				// 50HS and 50HSG share a six-entry layout offset by 6. Pickup50HS is at 198 and
				// Pickup50HSG at 204, which closes the protection block at 208.
				InitStaticReg("Enable 50HS","Enable50HS",197,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup 50HS","Pickup50HS",198,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 1 50HS","Wave150HS",199,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 2 50HS","Wave250HS",200,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Matrix 50HS","PUMatrix50HS",201,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Trip Matrix 50HS","TripMatrix50HS",202,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Enable 50HSG","Enable50HSG",203,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup 50HSG","Pickup50HSG",204,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 1 50HSG","Wave150HSG",205,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Wave 2 50HSG","Wave250HSG",206,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Pickup Matrix 50HSG","PUMatrix50HSG",207,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Trip Matrix 50HSG","TripMatrix50HSG",208,2,3,RegCategories.REG_CONFIG);

				// A single entry with the pair 240,23, the only use of either value in the table.
				InitStaticReg("Custom Curve","CustCurve",209,240,23,RegCategories.REG_CONFIG);

				// Demand settings are at 210 to 212 and the energy limit at 213, all 1,1 and all
				// REG_CONFIG.
				InitStaticReg("Demand Interval","DmdInterval",210,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Demand Periods","DmdPeriods",211,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Demand Start Time","DmdStart",212,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Energy Limit Setpoint","Limit",213,1,1,RegCategories.REG_CONFIG);

				// The first setpoint set runs from 214 to 237 in six groups. kW demand (214–216)
				// and I Avg demand (217–219) have enable, set and matrix. kvar (220–223) and kVA
				// (224–227) add a delay. PF lead (228–232) and PF lag (233–237) add both a sign
				// and a delay.
				InitStaticReg("kW Demand Setpoint Enable","kWDmdEnable",214,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("kW Demand Setpoint Set","kWDmdSet",215,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("kW Demand Setpoint Matrix","kWDmdMatrix",216,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("I Avg Demand Setpoint Enable","IADmdEnable",217,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("I Avg Demand Setpoint Set","IADmdSet",218,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("I Avg Demand Setpoint Matrix","IADmdMatrix",219,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("kvar Setpoint Enable","KVarEnable",220,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("kvar Setpoint Set","KVarSet",221,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("kvar Setpoint Delay","KVarDelay",222,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("kvar Setpoint Matrix","KVarMatrix",223,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("kVA Setpoint Enable","KVaEnable",224,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("kVA Setpoint Set","KVaSet",225,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("kVA Setpoint Delay","KVaDelay",226,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("kVA Setpoint Matrix","KVaMatrix",227,2,3,RegCategories.REG_CONFIG);

				// Both PF set values, at 229 and 234, use 1,1. The PF entries in the second
				// setpoint set at 683 and 688 use 4,4 instead.
				InitStaticReg("PF Lead Setpoint Enable","PFLeadEnable",228,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("PF Lead Setpoint Set","PFLeadSet",229,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("PF Lead Setpoint Sign","PFLeadSign",230,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("PF Lead Setpoint Delay","PFLeadDelay",231,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("PF Lead Setpoint Matrix","PFLeadMatrix",232,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("PF Lag Setpoint Enable","PFLagEnable",233,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("PF Lag Setpoint Set","PFLagSet",234,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("PF Lag Setpoint Sign","PFLagSign",235,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("PF Lag Setpoint Delay","PFLagDelay",236,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("PF Lag Setpoint Matrix","PFLagMatrix",237,2,3,RegCategories.REG_CONFIG);

				// These four Cmd entries are REG_CONFIG, not REG_COMMAND. The RAM variants at 238
				// and 240 use 1,1, and the Active variants at 239 and 241 use 3,14.
				InitStaticReg("Get RAM Parameter Set","CmdGetRAMParm",238,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Get Active Parameter Set","CmdGetActiveParm",239,3,14,RegCategories.REG_CONFIG);

				InitStaticReg("Select RAM Parameter Set","CmdSelRAMParm",240,1,1,RegCategories.REG_CONFIG);

				InitStaticReg("Select Active Parameter Set","CmdSelActiveParm",241,3,14,RegCategories.REG_CONFIG);

				// Events 1 to 5 take three parallel runs of five: event k is at 241+k, its matrix
				// at 246+k and its pulse entry at 251+k. For event 3 that gives 244, 249 and 254.
				// This first one is REG_REALTIME, while events 2 to 5 are REG_COMMAND.
				InitStaticReg("Trip Breaker","Event1",242,1,1,RegCategories.REG_REALTIME);
				// The label table is attached after InitStaticReg returns, so these statements
				// depend on slot 242 already holding an object. If it does not, the dereference
				// throws and control jumps to the catch, skipping every later registration.
				// NumStrings is set to 2 to match the two arrays created next.
				RegInfos[242].NumStrings = 2;
				// Strings and StrValues are parallel arrays: position k of one belongs with
				// position k of the other. Here that maps "Release" to 0 and "Assert" to 1.
				// Reordering one array without the other would swap the two meanings.
				RegInfos[242].Strings = new string[2];
				RegInfos[242].StrValues = new int[2];
				RegInfos[242].Strings[0] = "Release";
				RegInfos[242].StrValues[0] = 0;
				RegInfos[242].Strings[1] = "Assert";
				RegInfos[242].StrValues[1] = 1;

				// Same two-label table as at 242, but built from new arrays rather than shared
				// ones. Changing the labels or values of one event entry therefore leaves the
				// others untouched.
				InitStaticReg("Close Breaker","Event2",243,1,1,RegCategories.REG_COMMAND);
				RegInfos[243].NumStrings = 2;
				RegInfos[243].Strings = new string[2];
				RegInfos[243].StrValues = new int[2];
				RegInfos[243].Strings[0] = "Release";
				RegInfos[243].StrValues[0] = 0;
				RegInfos[243].Strings[1] = "Assert";
				RegInfos[243].StrValues[1] = 1;

				// Events 3, 4 and 5 repeat the identical Release/Assert table. Only the slot index
				// changes, and it must match the index in the InitStaticReg call just above.
				InitStaticReg("Event 3","Event3",244,1,1,RegCategories.REG_COMMAND);
				RegInfos[244].NumStrings = 2;
				RegInfos[244].Strings = new string[2];
				RegInfos[244].StrValues = new int[2];
				RegInfos[244].Strings[0] = "Release";
				RegInfos[244].StrValues[0] = 0;
				RegInfos[244].Strings[1] = "Assert";
				RegInfos[244].StrValues[1] = 1;

				InitStaticReg("Event 4","Event4",245,1,1,RegCategories.REG_COMMAND);
				RegInfos[245].NumStrings = 2;
				RegInfos[245].Strings = new string[2];
				RegInfos[245].StrValues = new int[2];
				RegInfos[245].Strings[0] = "Release";
				RegInfos[245].StrValues[0] = 0;
				RegInfos[245].Strings[1] = "Assert";
				RegInfos[245].StrValues[1] = 1;

				// The last of the five event entries that get a label table. The pulse entries at
				// 252–256 get none, even though their display names refer to the same TRIP and
				// event numbers.
				InitStaticReg("Event 5","Event5",246,1,1,RegCategories.REG_COMMAND);
				RegInfos[246].NumStrings = 2;
				RegInfos[246].Strings = new string[2];
				RegInfos[246].StrValues = new int[2];
				RegInfos[246].Strings[0] = "Release";
				RegInfos[246].StrValues[0] = 0;
				RegInfos[246].Strings[1] = "Assert";
				RegInfos[246].StrValues[1] = 1;

				// Matrix entries for events 1 to 5 follow as one contiguous run from 247 to 251.
				// Each sits exactly five indices after its event entry.
				InitStaticReg("Matrix Event 1","MatrixE1",247,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Matrix Event 2","MatrixE2",248,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Matrix Event 3","MatrixE3",249,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Matrix Event 4","MatrixE4",250,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Matrix Event 5","MatrixE5",251,2,3,RegCategories.REG_CONFIG);

				// Pulse entries 252 to 256 are REG_COMMAND with 1,1 and no label arrays.
				InitStaticReg("Pulse TRIP1","PEvent1",252,1,1,RegCategories.REG_COMMAND);

				InitStaticReg("Pulse TRIP2","PEvent2",253,1,1,RegCategories.REG_COMMAND);

				InitStaticReg("Pulse Event 3","PEvent3",254,1,1,RegCategories.REG_COMMAND);

				InitStaticReg("Pulse Event 4","PEvent4",255,1,1,RegCategories.REG_COMMAND);

				InitStaticReg("Pulse Event 5","PEvent5",256,1,1,RegCategories.REG_COMMAND);

				// The reset commands fill 257 to 262, all REG_COMMAND with 1,1. They sit between
				// the pulse entries and the waveform capture commands.
				InitStaticReg("Reset MinMax","CmdResetMinMax",257,1,1,RegCategories.REG_COMMAND);

				InitStaticReg("Reset Trip","CmdResetTrip",258,1,1,RegCategories.REG_COMMAND);

				InitStaticReg("Reset Target","CmdResetTarget",259,1,1,RegCategories.REG_COMMAND);

				InitStaticReg("Reset Hours","CmdResetHours",260,1,1,RegCategories.REG_COMMAND);

				InitStaticReg("Reset Breaker Operations","CmdResetBrkrOp",261,1,1,RegCategories.REG_COMMAND);

				InitStaticReg("Reset Interrupted Amps","CmdResetInter",262,1,1,RegCategories.REG_COMMAND);

				// Capture commands pass 0 as the first code. Indices 263, 264, 716 and 717 are the
				// only entries with 0 there, and each of them pairs it with 14.
				InitStaticReg("Capture Waveform Buffer 1","CmdCapture1",263,0,14,RegCategories.REG_COMMAND);

				InitStaticReg("Capture Waveform Buffer 2","CmdCapture2",264,0,14,RegCategories.REG_COMMAND);

				InitStaticReg("Wave Snap 1 Pre-trip Length","WaveSnap1",265,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Wave Snap 2 Pre-trip Length","WaveSnap2",266,2,3,RegCategories.REG_CONFIG);

				// Each waveform buffer takes 16 consecutive indices: eight header entries, then
				// eight arrays. Buffer 0 runs 267 to 282 and buffer 1 runs 283 to 298. The freeze
				// time header, at offset 5 within each buffer, is the only header entry with 4,25.
				InitStaticReg("Wave Buffer 0 Current","WaveB0Cur",267,2,3,RegCategories.REG_WAVEFORM);

				InitStaticReg("Wave Buffer 0 Voltage","WaveB0Volt",268,2,3,RegCategories.REG_WAVEFORM);

				InitStaticReg("Wave Buffer 0 Point Cnt","WaveB0PtCnt",269,2,3,RegCategories.REG_WAVEFORM);

				InitStaticReg("Wave Buffer 0 Points Per 2","WaveB0PtPer2",270,2,3,RegCategories.REG_WAVEFORM);

				InitStaticReg("Wave Buffer 0 Freeze Event","WaveB0FrEvent",271,2,3,RegCategories.REG_WAVEFORM);

				InitStaticReg("Wave Buffer 0 Freeze Time","WaveB0FrTime",272,4,25,RegCategories.REG_WAVEFORM);

				InitStaticReg("Wave Buffer 0 Freeze Time ms","WaveB0FrTms",273,2,3,RegCategories.REG_WAVEFORM);

				InitStaticReg("Wave Buffer 0 Freeze Index","WaveB0FrIndex",274,2,3,RegCategories.REG_WAVEFORM);

				// The eight arrays per buffer all use 1756,24: four current channels, three
				// voltage channels and a times array. The first code here is far larger than for
				// any scalar entry; no other entry uses 1756.
				InitStaticReg("Amp A Wave Buffer 0","AmpAWaveBuf0",275,1756,24,RegCategories.REG_WAVEFORM);

				InitStaticReg("Amp B Wave Buffer 0","AmpBWaveBuf0",276,1756,24,RegCategories.REG_WAVEFORM);

				InitStaticReg("Amp C Wave Buffer 0","AmpCWaveBuf0",277,1756,24,RegCategories.REG_WAVEFORM);

				InitStaticReg("Amp 4 Wave Buffer 0","Amp4WaveBuf0",278,1756,24,RegCategories.REG_WAVEFORM);

				InitStaticReg("Volt A Wave Buffer 0","VoltAWaveBuf0",279,1756,24,RegCategories.REG_WAVEFORM);

				InitStaticReg("Volt B Wave Buffer 0","VoltBWaveBuf0",280,1756,24,RegCategories.REG_WAVEFORM);

				InitStaticReg("Volt C Wave Buffer 0","VoltCWaveBuf0",281,1756,24,RegCategories.REG_WAVEFORM);

				InitStaticReg("Wave Times Buffer 0","WaveTimesBuf0",282,1756,24,RegCategories.REG_WAVEFORM);

				// Buffer 1 mirrors buffer 0 at an offset of 16, so WaveBuf1Cur at 283 matches
				// WaveB0Cur at 267 and VoltCWaveBuf1 at 297 matches VoltCWaveBuf0 at 281. Most
				// buffer 1 short names use the WaveBuf1 prefix, but the ms entry at 289 is
				// WaveB1FrTms.
				InitStaticReg("Wave Buffer 1 Current","WaveBuf1Cur",283,2,3,RegCategories.REG_WAVEFORM);

				InitStaticReg("Wave Buffer 1 Voltage","WaveBuf1Volt",284,2,3,RegCategories.REG_WAVEFORM);

				InitStaticReg("Wave Buffer 1 Point Cnt","WaveBuf1PtCnt",285,2,3,RegCategories.REG_WAVEFORM);

				InitStaticReg("Wave Buffer 1 Points Per 2","WaveBuf1PtPer2",286,2,3,RegCategories.REG_WAVEFORM);

				InitStaticReg("Wave Buffer 1 Freeze Event","WaveBuf1FrEvent",287,2,3,RegCategories.REG_WAVEFORM);

				InitStaticReg("Wave Buffer 1 Freeze Time","WaveBuf1FrTime",288,4,25,RegCategories.REG_WAVEFORM);

				InitStaticReg("Wave Buffer 1 Freeze Time ms","WaveB1FrTms",289,2,3,RegCategories.REG_WAVEFORM);

				InitStaticReg("Wave Buffer 1 Freeze Index","WaveBuf1FrIndex",290,2,3,RegCategories.REG_WAVEFORM);

				InitStaticReg("Amp A Wave Buffer 1","AmpAWaveBuf1",291,1756,24,RegCategories.REG_WAVEFORM);

				InitStaticReg("Amp B Wave Buffer 1","AmpBWaveBuf1",292,1756,24,RegCategories.REG_WAVEFORM);

				InitStaticReg("Amp C Wave Buffer 1","AmpCWaveBuf1",293,1756,24,RegCategories.REG_WAVEFORM);

				InitStaticReg("Amp 4 Wave Buffer 1","Amp4WaveBuf1",294,1756,24,RegCategories.REG_WAVEFORM);

				InitStaticReg("Volt A Wave Buffer 1","VoltAWaveBuf1",295,1756,24,RegCategories.REG_WAVEFORM);

				InitStaticReg("Volt B Wave Buffer 1","VoltBWaveBuf1",296,1756,24,RegCategories.REG_WAVEFORM);

				InitStaticReg("Volt C Wave Buffer 1","VoltCWaveBuf1",297,1756,24,RegCategories.REG_WAVEFORM);

				InitStaticReg("Wave Times Buffer 1","WaveTimesBuf1",298,1756,24,RegCategories.REG_WAVEFORM);

				// The breaker operation counter and three summed interrupt values (299–302) are
				// REG_REALTIME. The three sums use the voltage-style pair 4,5.
				InitStaticReg("Breaker Operations","BrkrOps",299,2,3,RegCategories.REG_REALTIME);

				InitStaticReg("Sum Interrupt 1","SumInt1",300,4,5,RegCategories.REG_REALTIME);

				InitStaticReg("Sum Interrupt 2","SumInt2",301,4,5,RegCategories.REG_REALTIME);

				InitStaticReg("Sum Interrupt 3","SumInt3",302,4,5,RegCategories.REG_REALTIME);

				// Minimum entries run from 303 to 352 as value/time pairs: each value at an odd
				// index is followed by its time at the next index, always 4,25. The 25 tracked
				// quantities follow the realtime order, from phase A amps to amp THD. For example,
				// MinKw is at 329 and MinTKw at 330.
				InitStaticReg("Minimum Amp Phase A","MinAPhA",303,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Amp Phase A Time","MinTAPhA",304,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Amp Phase B","MinAPhB",305,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Amp Phase B Time","MinTAPhB",306,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Amp Phase C","MinAPhC",307,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Amp Phase C Time","MinTAPhC",308,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Amp Avg","MinAAvg",309,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Amp Avg Time","MinTAAvg",310,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Amp Neutral","MinANeu",311,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Amp Neutral Time","MinTANeu",312,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Volt Phase A","MinVPhA",313,4,5,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Volt Phase A Time","MinTVPhA",314,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Volt Phase B","MinVPhB",315,4,5,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Volt Phase B Time","MinTVPhB",316,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Volt Phase C","MinVPhC",317,4,5,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Volt Phase C Time","MinTVPhC",318,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Volt LN Avg","MinVAvgLN",319,4,5,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Volt LN Avg Time","MinTVAvgLN",320,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Volt Phase AB","MinVPhAB",321,4,5,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Volt Phase AB Time","MinTVPhAB",322,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Volt Phase BC","MinVPhBC",323,4,5,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Volt Phase BC Time","MinTVPhBC",324,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Volt Phase CA","MinVPhCA",325,4,5,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Volt Phase CA Time","MinTVPhCA",326,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Volt LL Avg","MinVAvgLL",327,4,5,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Volt LL Avg Time","MinTVAvgLL",328,4,25,RegCategories.REG_MINMAX);

				// Each minimum value repeats the numeric pair of its realtime counterpart. kW
				// minimum is 4,4 like Kw at 13, and kVA minimum is 4,5 like KVa at 14.
				InitStaticReg("Minimum kW","MinKw",329,4,4,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum kW Time","MinTKw",330,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum kVA","MinKVa",331,4,5,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum kVA Time","MinTKVa",332,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum kvar","MinKVar",333,4,4,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum kvar Time","MinTKVar",334,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum kW Demand","MinKwD",335,4,4,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum kW Demand Time","MinTKwD",336,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Power Factor","MinPF",337,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Power Factor Time","MinTPF",338,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Frequency","MinFreq",339,2,27,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Frequency Time","MinTFreq",340,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Amp Demand A","MinADemA",341,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Amp Demand A Time","MinTADemA",342,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Amp Demand B","MinADemB",343,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Amp Demand B Time","MinTADemB",344,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Amp Demand C","MinADemC",345,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Amp Demand C Time","MinTADemC",346,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Amp Demand","MinADem",347,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Amp Demand Time","MinTADem",348,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Volt THD","MinTHDV",349,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Volt THD Time","MinTTHDV",350,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Amp THD","MinTHDA",351,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Minimum Amp THD Time","MinTTHDA",352,4,25,RegCategories.REG_MINMAX);

				// The maximum block mirrors the minimum block exactly, 50 indices later. MaxAPhA
				// at 353 pairs with MinAPhA at 303, and MaxFreq at 389 pairs with MinFreq at 339.
				// The block ends with MaxTTHDA at 402, and all of it is REG_MINMAX.
				InitStaticReg("Maximum Amp Phase A","MaxAPhA",353,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Amp Phase A Time","MaxTAPhA",354,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Amp Phase B","MaxAPhB",355,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Amp Phase B Time","MaxTAPhB",356,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Amp Phase C","MaxAPhC",357,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Amp Phase C Time","MaxTAPhC",358,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Amp Avg","MaxAAvg",359,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Amp Avg Time","MaxTAAvg",360,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Amp Neutral","MaxANeu",361,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Amp Neutral Time","MaxTANeu",362,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Volt Phase A","MaxVPhA",363,4,5,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Volt Phase A Time","MaxTVPhA",364,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Volt Phase B","MaxVPhB",365,4,5,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Volt Phase B Time","MaxTVPhB",366,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Volt Phase C","MaxVPhC",367,4,5,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Volt Phase C Time","MaxTVPhC",368,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Volt LN Avg","MaxVAvgLN",369,4,5,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Volt LN Avg Time","MaxTVAvgLN",370,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Volt Phase AB","MaxVPhAB",371,4,5,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Volt Phase AB Time","MaxTVPhAB",372,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Volt Phase BC","MaxVPhBC",373,4,5,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Volt Phase BC Time","MaxTVPhBC",374,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Volt Phase CA","MaxVPhCA",375,4,5,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Volt Phase CA Time","MaxTVPhCA",376,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Volt LL Avg","MaxVAvgLL",377,4,5,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Volt LL Avg Time","MaxTVAvgLL",378,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum kW","MaxKw",379,4,4,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum kW Time","MaxTKw",380,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum kVA","MaxKVa",381,4,5,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum kVA Time","MaxTKVa",382,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum kvar","MaxKVar",383,4,4,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum kvar Time","MaxTKVar",384,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum kW Demand","MaxKwD",385,4,4,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum kW Demand Time","MaxTKwD",386,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Power Factor","MaxPF",387,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Power Factor Time","MaxTPF",388,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Frequency","MaxFreq",389,2,27,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Frequency Time","MaxTFreq",390,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Amp Demand A","MaxADemA",391,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Amp Demand A Time","MaxTADemA",392,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Amp Demand B","MaxADemB",393,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Amp Demand B Time","MaxTADemB",394,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Amp Demand C","MaxADemC",395,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Amp Demand C Time","MaxTADemC",396,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Amp Demand","MaxADem",397,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Amp Demand Time","MaxTADem",398,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Volt THD","MaxTHDV",399,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Volt THD Time","MaxTTHDV",400,4,25,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Amp THD","MaxTHDA",401,2,3,RegCategories.REG_MINMAX);

				InitStaticReg("Maximum Amp THD Time","MaxTTHDA",402,4,25,RegCategories.REG_MINMAX);

				// Eight trip log records follow, each 23 consecutive entries, so record n starts
				// at 403 + 23·(n−1). Trip 5 starts at 403 + 92 = 495, and after Trip 8 the next
				// free index is 587. Offsets inside a record are fixed: +0 whole record (56,32),
				// +1 number, +2 function, +3 and +4 time and ms, +5 phase, +6 to +12 amps and
				// volts, +13 time to pickup, and +14 to +22 the pickup snapshot.
				InitStaticReg("Trip 1","T1",403,56,32,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Number","T1Num",404,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Function","T1Fn",405,1,62,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Time","T1Time",406,4,25,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Time ms","T1Timems",407,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Phase","T1Phase",408,1,63,RegCategories.REG_LOG);

				// Logged amps use 2,59, neutral amps 2,60 and volts 4,61, whereas the realtime
				// currents and voltages use 3 and 5 as their second code. The same pairs repeat at
				// the same offsets in all eight records.
				InitStaticReg("Trip 1 Amp A","T1AmpA",409,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Amp B","T1AmpB",410,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Amp C","T1AmpC",411,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Amp Neutral","T1AmpNeu",412,2,60,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Volt A","T1VoltA",413,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Volt B","T1VoltB",414,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Volt C","T1VoltC",415,4,61,RegCategories.REG_LOG);

				// After Pickup is the only entry in each record with 4,5. The pickup snapshot that
				// follows, at offsets +14 to +22, repeats the time, ms, amp and volt layout of
				// offsets +3 to +12 but without a phase entry.
				InitStaticReg("Trip 1 After Pickup","T1ToPUTime",416,4,5,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Pickup Time","T1PUTime",417,4,25,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Pickup Time ms","T1PUTimems",418,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Pickup Amp A","T1PUAmpA",419,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Pickup Amp B","T1PUAmpB",420,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Pickup Amp C","T1PUAmpC",421,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Pickup Amp N","T1PUAmpNeu",422,2,60,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Pickup Volt A","T1PUVoltA",423,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Pickup Volt B","T1PUVoltB",424,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 1 Pickup Volt C","T1PUVoltC",425,4,61,RegCategories.REG_LOG);

				// Trip 2 starts at 426 = 403 + 23. Its entries match Trip 1 offset by offset, with
				// the record number in every short name changed.
				InitStaticReg("Trip 2","T2",426,56,32,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Number","T2Num",427,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Function","T2Fn",428,1,62,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Time","T2Time",429,4,25,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Time ms","T2Timems",430,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Phase","T2Phase",431,1,63,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Amp A","T2AmpA",432,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Amp B","T2AmpB",433,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Amp C","T2AmpC",434,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Amp Neutral","T2AmpNeu",435,2,60,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Volt A","T2VoltA",436,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Volt B","T2VoltB",437,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Volt C","T2VoltC",438,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 After Pickup","T2ToPUTime",439,4,5,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Pickup Time","T2PUTime",440,4,25,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Pickup Time ms","T2PUTimems",441,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Pickup Amp A","T2PUAmpA",442,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Pickup Amp B","T2PUAmpB",443,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Pickup Amp C","T2PUAmpC",444,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Pickup Amp N","T2PUAmpNeu",445,2,60,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Pickup Volt A","T2PUVoltA",446,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Pickup Volt B","T2PUVoltB",447,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 2 Pickup Volt C","T2PUVoltC",448,4,61,RegCategories.REG_LOG);

				// Trip 3 starts at 449. For example, its pickup volt C is at 449 + 22 = 471.
				InitStaticReg("Trip 3","T3",449,56,32,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Number","T3Num",450,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Function","T3Fn",451,1,62,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Time","T3Time",452,4,25,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Time ms","T3Timems",453,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Phase","T3Phase",454,1,63,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Amp A","T3AmpA",455,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Amp B","T3AmpB",456,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Amp C","T3AmpC",457,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Amp Neutral","T3AmpNeu",458,2,60,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Volt A","T3VoltA",459,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Volt B","T3VoltB",460,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Volt C","T3VoltC",461,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 After Pickup","T3ToPUTime",462,4,5,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Pickup Time","T3PUTime",463,4,25,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Pickup Time ms","T3PUTimems",464,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Pickup Amp A","T3PUAmpA",465,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Pickup Amp B","T3PUAmpB",466,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Pickup Amp C","T3PUAmpC",467,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Pickup Amp N","T3PUAmpNeu",468,2,60,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Pickup Volt A","T3PUVoltA",469,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Pickup Volt B","T3PUVoltB",470,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 3 Pickup Volt C","T3PUVoltC",471,4,61,RegCategories.REG_LOG);

				// Trip 4 starts at 472, and record 5 follows 23 indices later at 495.
				InitStaticReg("Trip 4","T4",472,56,32,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Number","T4Num",473,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Function","T4Fn",474,1,62,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Time","T4Time",475,4,25,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Time ms","T4Timems",476,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Phase","T4Phase",477,1,63,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Amp A","T4AmpA",478,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Amp B","T4AmpB",479,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Amp C","T4AmpC",480,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Amp Neutral","T4AmpNeu",481,2,60,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Volt A","T4VoltA",482,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Volt B","T4VoltB",483,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Volt C","T4VoltC",484,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 After Pickup","T4ToPUTime",485,4,5,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Pickup Time","T4PUTime",486,4,25,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Pickup Time ms","T4PUTimems",487,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Pickup Amp A","T4PUAmpA",488,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Pickup Amp B","T4PUAmpB",489,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Pickup Amp C","T4PUAmpC",490,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Pickup Amp N","T4PUAmpNeu",491,2,60,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Pickup Volt A","T4PUVoltA",492,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Pickup Volt B","T4PUVoltB",493,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 4 Pickup Volt C","T4PUVoltC",494,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 5","T5",495,56,32,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Number","T5Num",496,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Function","T5Fn",497,1,62,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Time","T5Time",498,4,25,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Time ms","T5Timems",499,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Phase","T5Phase",500,1,63,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Amp A","T5AmpA",501,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Amp B","T5AmpB",502,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Amp C","T5AmpC",503,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Amp Neutral","T5AmpNeu",504,2,60,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Volt A","T5VoltA",505,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Volt B","T5VoltB",506,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Volt C","T5VoltC",507,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 After Pickup","T5ToPUTime",508,4,5,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Pickup Time","T5PUTime",509,4,25,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Pickup Time ms","T5PUTimems",510,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Pickup Amp A","T5PUAmpA",511,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Pickup Amp B","T5PUAmpB",512,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Pickup Amp C","T5PUAmpC",513,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Pickup Amp N","T5PUAmpNeu",514,2,60,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Pickup Volt A","T5PUVoltA",515,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Pickup Volt B","T5PUVoltB",516,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 5 Pickup Volt C","T5PUVoltC",517,4,61,RegCategories.REG_LOG);

				// Trip 6 starts at 518 = 403 + 5·23.
				InitStaticReg("Trip 6","T6",518,56,32,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Number","T6Num",519,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Function","T6Fn",520,1,62,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Time","T6Time",521,4,25,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Time ms","T6Timems",522,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Phase","T6Phase",523,1,63,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Amp A","T6AmpA",524,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Amp B","T6AmpB",525,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Amp C","T6AmpC",526,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Amp Neutral","T6AmpNeu",527,2,60,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Volt A","T6VoltA",528,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Volt B","T6VoltB",529,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Volt C","T6VoltC",530,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 After Pickup","T6ToPUTime",531,4,5,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Pickup Time","T6PUTime",532,4,25,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Pickup Time ms","T6PUTimems",533,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Pickup Amp A","T6PUAmpA",534,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Pickup Amp B","T6PUAmpB",535,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Pickup Amp C","T6PUAmpC",536,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Pickup Amp N","T6PUAmpNeu",537,2,60,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Pickup Volt A","T6PUVoltA",538,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Pickup Volt B","T6PUVoltB",539,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 6 Pickup Volt C","T6PUVoltC",540,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 7","T7",541,56,32,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Number","T7Num",542,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Function","T7Fn",543,1,62,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Time","T7Time",544,4,25,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Time ms","T7Timems",545,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Phase","T7Phase",546,1,63,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Amp A","T7AmpA",547,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Amp B","T7AmpB",548,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Amp C","T7AmpC",549,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Amp Neutral","T7AmpNeu",550,2,60,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Volt A","T7VoltA",551,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Volt B","T7VoltB",552,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Volt C","T7VoltC",553,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 After Pickup","T7ToPUTime",554,4,5,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Pickup Time","T7PUTime",555,4,25,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Pickup Time ms","T7PUTimems",556,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Pickup Amp A","T7PUAmpA",557,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Pickup Amp B","T7PUAmpB",558,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Pickup Amp C","T7PUAmpC",559,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Pickup Amp N","T7PUAmpNeu",560,2,60,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Pickup Volt A","T7PUVoltA",561,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Pickup Volt B","T7PUVoltB",562,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 7 Pickup Volt C","T7PUVoltC",563,4,61,RegCategories.REG_LOG);

				// Trip 8, the last record, starts at 564 and ends with T8PUVoltC at 586. The next
				// index, 587, is used by the Event entry.
				InitStaticReg("Trip 8","T8",564,56,32,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Number","T8Num",565,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Function","T8Fn",566,1,62,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Time","T8Time",567,4,25,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Time ms","T8Timems",568,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Phase","T8Phase",569,1,63,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Amp A","T8AmpA",570,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Amp B","T8AmpB",571,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Amp C","T8AmpC",572,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Amp Neutral","T8AmpNeu",573,2,60,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Volt A","T8VoltA",574,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Volt B","T8VoltB",575,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Volt C","T8VoltC",576,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 After Pickup","T8ToPUTime",577,4,5,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Pickup Time","T8PUTime",578,4,25,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Pickup Time ms","T8PUTimems",579,2,3,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Pickup Amp A","T8PUAmpA",580,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Pickup Amp B","T8PUAmpB",581,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Pickup Amp C","T8PUAmpC",582,2,59,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Pickup Amp N","T8PUAmpNeu",583,2,60,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Pickup Volt A","T8PUVoltA",584,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Pickup Volt B","T8PUVoltB",585,4,61,RegCategories.REG_LOG);

				InitStaticReg("Trip 8 Pickup Volt C","T8PUVoltC",586,4,61,RegCategories.REG_LOG);

				// The single Event entry uses 14,33 and is REG_REALTIME. The five entries after
				// it, 588 to 592, are the only REG_EVENT_LOG entries in the table.
				InitStaticReg("Event","Event",587,14,33,RegCategories.REG_REALTIME);

				InitStaticReg("Events Left","EventsLeft",588,1,1,RegCategories.REG_EVENT_LOG);

				InitStaticReg("Event Code","EventCode",589,2,3,RegCategories.REG_EVENT_LOG);

				InitStaticReg("Event Direction","EventDirect",590,1,1,RegCategories.REG_EVENT_LOG);

				InitStaticReg("Event Time","EventTime",591,4,25,RegCategories.REG_EVENT_LOG);

				InitStaticReg("Event Data","EventData",592,4,4,RegCategories.REG_EVENT_LOG);

				// The customer id string uses 16,53, the same pair as the eight CBPM string
				// entries at 727–734.
				InitStaticReg("Customer Id String","CID",593,16,53,RegCategories.REG_CONFIG);

				// A second code of 0 appears on single-value config entries from here on, namely
				// the error reactions, the setpoint and supervision enables, thresholds and
				// factors, and CBPMEnable. The earlier setpoint set uses 1,1 for the same kinds of
				// settings.
				InitStaticReg("Service Buffers","ServBufs",594,1,0,RegCategories.REG_CONFIG);

				// Ten error records of seven entries each fill 595 to 664, with record k starting
				// at 595 + 7k. In short names the last digit is the record and, for the info
				// entries, the first digit is the info number. For example, record 3 starts at 616
				// and ErrInfo13, info 1 of record 3, is at 620.
				InitStaticReg("Error Reaction 0","ErrReac0",595,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Error Function 0","ErrFn0",596,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Location 0","ErrLoc0",597,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 0 0","ErrInfo00",598,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 1 0","ErrInfo10",599,2,3,RegCategories.REG_CONFIG);

				// The date and ms entries at the end of each error record reuse the 4,25 and 2,3
				// pairs of the other timestamp and millisecond entries.
				InitStaticReg("Date 0","Date0",600,4,25,RegCategories.REG_CONFIG);

				InitStaticReg("ms 0","Ms0",601,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Reaction 1","ErrReac1",602,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Error Function 1","ErrFn1",603,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Location 1","ErrLoc1",604,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 0 1","ErrInfo01",605,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 1 1","ErrInfo11",606,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Date 1","Date1",607,4,25,RegCategories.REG_CONFIG);

				InitStaticReg("ms 1","Ms1",608,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Reaction 2","ErrReac2",609,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Error Function 2","ErrFn2",610,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Location 2","ErrLoc2",611,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 0 2","ErrInfo02",612,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 1 2","ErrInfo12",613,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Date 2","Date2",614,4,25,RegCategories.REG_CONFIG);

				InitStaticReg("ms 2","Ms2",615,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Reaction 3","ErrReac3",616,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Error Function 3","ErrFn3",617,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Location 3","ErrLoc3",618,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 0 3","ErrInfo03",619,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 1 3","ErrInfo13",620,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Date 3","Date3",621,4,25,RegCategories.REG_CONFIG);

				InitStaticReg("ms 3","Ms3",622,2,3,RegCategories.REG_CONFIG);

				// Record 4 starts at 595 + 28 = 623, and each later record adds 7 until record 9
				// starts at 658.
				InitStaticReg("Error Reaction 4","ErrReac4",623,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Error Function 4","ErrFn4",624,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Location 4","ErrLoc4",625,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 0 4","ErrInfo04",626,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 1 4","ErrInfo14",627,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Date 4","Date4",628,4,25,RegCategories.REG_CONFIG);

				InitStaticReg("ms 4","Ms4",629,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Reaction 5","ErrReac5",630,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Error Function 5","ErrFn5",631,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Location 5","ErrLoc5",632,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 0 5","ErrInfo05",633,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 1 5","ErrInfo15",634,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Date 5","Date5",635,4,25,RegCategories.REG_CONFIG);

				InitStaticReg("ms 5","Ms5",636,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Reaction 6","ErrReac6",637,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Error Function 6","ErrFn6",638,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Location 6","ErrLoc6",639,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 0 6","ErrInfo06",640,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 1 6","ErrInfo16",641,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Date 6","Date6",642,4,25,RegCategories.REG_CONFIG);

				InitStaticReg("ms 6","Ms6",643,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Reaction 7","ErrReac7",644,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Error Function 7","ErrFn7",645,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Location 7","ErrLoc7",646,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 0 7","ErrInfo07",647,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 1 7","ErrInfo17",648,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Date 7","Date7",649,4,25,RegCategories.REG_CONFIG);

				InitStaticReg("ms 7","Ms7",650,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Reaction 8","ErrReac8",651,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Error Function 8","ErrFn8",652,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Location 8","ErrLoc8",653,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 0 8","ErrInfo08",654,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 1 8","ErrInfo18",655,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Date 8","Date8",656,4,25,RegCategories.REG_CONFIG);

				InitStaticReg("ms 8","Ms8",657,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Reaction 9","ErrReac9",658,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Error Function 9","ErrFn9",659,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Location 9","ErrLoc9",660,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 0 9","ErrInfo09",661,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Error Info 1 9","ErrInfo19",662,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Date 9","Date9",663,4,25,RegCategories.REG_CONFIG);

				InitStaticReg("ms 9","Ms9",664,2,3,RegCategories.REG_CONFIG);

				// Three entries at 665 to 667, each 4,4 and REG_CONFIG, placed between the error
				// records and the second setpoint set.
				InitStaticReg("Password 1","Pw1",665,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("Password 2","Pw2",666,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("Password 3","Pw3",667,4,4,RegCategories.REG_CONFIG);

				// A second setpoint set with SP_ short names runs from 668 to 697. Several display
				// names repeat ones from 214–237; for example, "kvar Setpoint Enable" is both
				// KVarEnable at 220 and SP_kvarEn at 674. Only the short name and the index
				// distinguish such pairs. This set also adds Sum Amp (692–694) and Brkr Op
				// (695–697) groups that the first set does not have.
				InitStaticReg("kWD Setpoint Enable","SP_kWDEn",668,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("kWD Setpoint Setpoint","SP_kWDSP",669,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("kWD Setpoint Matrix","SP_kWDMat",670,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("IAvg Setpoint Enable","SP_IAvgEn",671,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("IAvg Setpoint Setpoint","SP_IAvgSP",672,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("IAvg Setpoint Matrix","SP_IAvgMat",673,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("kvar Setpoint Enable","SP_kvarEn",674,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("kvar Setpoint Setpoint","SP_kvarSP",675,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("kvar Setpoint Delay","SP_kvarDelay",676,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("kvar Setpoint Matrix","SP_kvarMat",677,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("KVA Setpoint Enable","SP_KVAEn",678,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("KVA Setpoint Setpoint","SP_KVASP",679,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("KVA Setpoint Delay","SP_KVADelay",680,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("KVA Setpoint Matrix","SP_KVAMat",681,2,3,RegCategories.REG_CONFIG);

				// The PF groups in this set keep the five-entry shape of the first set, enable,
				// setpoint, sign, delay and matrix. Their setpoint values use 4,4 where the first
				// set uses 1,1.
				InitStaticReg("PF Lead Setpoint Enable","SP_PFLdEn",682,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("PF Lead Setpoint Setpoint","SP_PFLdSP",683,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("PF Lead Setpoint Sign","SP_PFLdSign",684,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("PF Lead Setpoint Delay","SP_PFLdDelay",685,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("PF Lead Setpoint Matrix","SP_PFLdMat",686,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("PF Lag Setpoint Enable","SP_PFLgEn",687,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("PF Lag Setpoint Setpoint","SP_PFLgSP",688,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("PF Lag Setpoint Sign","SP_PFLgSign",689,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("PF Lag Setpoint Delay","SP_PFLgDelay",690,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("PF Lag Setpoint Matrix","SP_PFLgMat",691,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Sum Amp Setpoint Enable","SP_SumAmpEn",692,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Sum Amp Setpoint Setpoint","SP_SumAmpSP",693,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("Sum Amp Setpoint Matrix","SP_SumAmpMat",694,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Brkr Op Setpoint Enable","SP_BrkrOpEn",695,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Brkr Op Setpoint Setpoint","SP_BrkrOpSP",696,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("Brkr Op Setpoint Matrix","SP_BrkrOpMat",697,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Value Supv. V Bal Enable","VS_VBalEna",698,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Value Supv. V Bal Threshold","VS_VBalThr",699,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Value Supv. V Bal Factor","VS_VBalFac",700,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Value Supv. V Bal Matrix","VS_VBalMat",701,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Value Supv. A Bal Enable","VS_ABalEna",702,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Value Supv. A Bal Threshold","VS_ABalThr",703,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Value Supv. A Bal Factor","VS_ABalFac",704,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Value Supv. A Bal Matrix","VS_ABalMat",705,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Value Supv. I Sum Enable","VS_ISumEna",706,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Value Supv. I Sum Threshold","VS_ISumThr",707,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Value Supv. I Sum Factor","VS_ISumFac",708,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("Value Supv. I Sum Matrix","VS_ISumMat",709,2,3,RegCategories.REG_CONFIG);

				// Binary input matrices at 710–713 follow input-number order, as do the binary
				// input status entries at 31–34. The two wave snap matrices at 714–715 go with the
				// pre-trip length entries at 265–266.
				InitStaticReg("Binary Input 1 Matrix","BI1Mat",710,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Binary Input 2 Matrix","BI2Mat",711,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Binary Input 3 Matrix","BI3Mat",712,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Binary Input 4 Matrix","BI4Mat",713,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Wave Snap 1 Matrix","WSnap1Mat",714,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("Wave Snap 2 Matrix","WSnap2Mat",715,2,3,RegCategories.REG_CONFIG);

				// These two copy commands and the capture commands at 263–264 share the 0,14 pair.
				// All four are REG_COMMAND.
				InitStaticReg("Command Copy CBPM to ISGS","CmdFmCBPM",716,0,14,RegCategories.REG_COMMAND);

				InitStaticReg("Command Copy ISGS to CBPM","CmdToCBPM",717,0,14,RegCategories.REG_COMMAND);

				// The CBPM block runs from 718 to 755 and is entirely REG_CONFIG. CBPM Status at
				// 719 is the only entry with second code 54, and the three dates at 724–726 use
				// the same 4,25 pair as the other timestamp entries.
				InitStaticReg("CBPM Enable","CBPMEnable",718,1,0,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Status","CBPMStatus",719,1,54,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Brkr Operations","CBPMBrkrOp",720,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Sum Interrupt Ph 1","CBPMSumIn1",721,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Sum Interrupt Ph 2","CBPMSumIn2",722,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Sum Interrupt Ph 3","CBPMSumIn3",723,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Manufacture Date","CBPMManDate",724,4,25,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Installation Date","CBPMInsDate",725,4,25,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Maintenance Date","CBPMMaiDate",726,4,25,RegCategories.REG_CONFIG);

				// Eight string entries fill 727 to 734 with the same 16,53 pair, one index each in
				// numeric order.
				InitStaticReg("CBPM String 1","CBPMString1",727,16,53,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM String 2","CBPMString2",728,16,53,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM String 3","CBPMString3",729,16,53,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM String 4","CBPMString4",730,16,53,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM String 5","CBPMString5",731,16,53,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM String 6","CBPMString6",732,16,53,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM String 7","CBPMString7",733,16,53,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM String 8","CBPMString8",734,16,53,RegCategories.REG_CONFIG);

				// The CBPM trip snapshot has a pickup part (735–745) and a trip part (746–754),
				// then a single time in pickup entry at 755. Function and phase use 55 and 56 in
				// both parts. Only the pickup part carries a time and ms pair. Its currents and
				// voltages are 4,4, unlike the trip log records, which use 2,59 and 4,61.
				InitStaticReg("CBPM Trip Pickup Function","CBPMTripPUFn",735,1,55,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Pickup Phase","CBPMTripPUPh",736,1,56,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Pickup Time","CBPMTripPUT",737,4,25,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Pickup Time ms","CBPMTripPUTms",738,2,3,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Pickup I1","CBPMTripPUI1",739,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Pickup I2","CBPMTripPUI2",740,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Pickup I3","CBPMTripPUI3",741,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Pickup IE","CBPMTripPUIE",742,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Pickup V1","CBPMTripPUV1",743,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Pickup V2","CBPMTripPUV2",744,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Pickup V3","CBPMTripPUV3",745,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Trip Function","CBPMTripTripFn",746,1,55,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Trip Phase","CBPMTripTripPh",747,1,56,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Trip I1","CBPMTripTripI1",748,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Trip I2","CBPMTripTripI2",749,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Trip I3","CBPMTripTripI3",750,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Trip IE","CBPMTripTripIE",751,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Trip V1","CBPMTripTripV1",752,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Trip V2","CBPMTripTripV2",753,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Trip V3","CBPMTripTripV3",754,4,4,RegCategories.REG_CONFIG);

				InitStaticReg("CBPM Trip Time In Pickup","CBPMTripTripInPU",755,4,25,RegCategories.REG_CONFIG);

				// The last two entries are the only REG_BINARY_STAT ones. They are the only
				// entries with second codes 8 and 9, and the only ones that also get BitMasks.
				InitStaticReg("Communications Status","Comm",756,1,8,RegCategories.REG_BINARY_STAT);
				// NumStrings again matches the length of each parallel array allocated next. Here
				// there are three arrays, Strings, StrValues and BitMasks, all of length 2.
				RegInfos[756].NumStrings = 2;
				RegInfos[756].Strings = new string[2];
				RegInfos[756].StrValues = new int[2];
				// BitMasks is a third parallel array, so position k holds the mask for label k.
				// Both masks are 0xFF, the low eight bits, so the two labels differ only in their
				// StrValues.
				RegInfos[756].BitMasks = new ushort[2];
				// The label for value 1, "Ok", comes first here, whereas the event tables list
				// value 0 first. Code that needs the label for a given value has to look up
				// StrValues rather than assume position equals value.
				RegInfos[756].Strings[0] = "Ok";
				RegInfos[756].StrValues[0] = 1;
				RegInfos[756].BitMasks[0] = 0xFF;
				RegInfos[756].Strings[1] = "FAIL";
				RegInfos[756].StrValues[1] = 0;
				RegInfos[756].BitMasks[1] = 0xFF;

				// The filtered status entry at 757 uses 1,9 and carries the same Ok/FAIL table
				// with the same masks as Comm at 756. It is the highest index in the table and
				// must stay at NumRegisters − 1 for the completeness loop to cover it.
				InitStaticReg("Communications Status Filtered","CommF",757,1,9,RegCategories.REG_BINARY_STAT);
				RegInfos[757].NumStrings = 2;
				RegInfos[757].Strings = new string[2];
				RegInfos[757].StrValues = new int[2];
				RegInfos[757].BitMasks = new ushort[2];
				RegInfos[757].Strings[0] = "Ok";
				RegInfos[757].StrValues[0] = 1;
				RegInfos[757].BitMasks[0] = 0xFF;
				RegInfos[757].Strings[1] = "FAIL";
				RegInfos[757].StrValues[1] = 0;
				RegInfos[757].BitMasks[1] = 0xFF;


			}
			catch (Exception e)
			{
				// A new EventLog bound to the Application log is created for each failure and
				// disposed right after the write. Source is set before WriteEntry because the
				// entry is attributed to that fixed source name. The text written is a fixed
				// prefix plus e.Message.
				EventLog PowerMonitorLog = new EventLog("Application");
				PowerMonitorLog.Source = "Access Energy Manager DDI";
				PowerMonitorLog.WriteEntry("Error in InitStaticRegInfo. " + e.Message, EventLogEntryType.Error);
				PowerMonitorLog.Dispose();
			}


			// Runs whether or not the try block failed. It is the only check that every index from
			// 0 to NumRegisters − 1 was registered, and it also catches a numbering gap in the
			// calls above.
			for(int i=0; i<NumRegisters; i++)
			{
				// A null slot means that index was never registered, either because an exception
				// cut the sequence short or because no call used that index. If an exception
				// stopped registration at 300, the calls for later indices never ran, and this
				// loop reports the lowest slot still null.
				if(RegInfos[i] == null)
				{
					EventLog PowerMonitorLog = new EventLog("Application");
					PowerMonitorLog.Source = "Access Energy Manager DDI";
					// The missing index is appended to the message, so a gap at 300 ends the text
					// with "initialized: 300". Only the index is written, not a name, since no
					// entry exists for it.
					PowerMonitorLog.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: " + i, EventLogEntryType.Error);
					PowerMonitorLog.Dispose();
					// Stops at the first gap, so one log entry is written no matter how many slots
					// are empty. Later gaps surface only after the first one is filled. The method
					// ends either here or when the loop completes; no work follows it in either
					// case.
					return;
				}
			} 

		}

		#endregion
	}
}
