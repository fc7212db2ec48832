/*
 * Holds the configuration of an ION device as parallel arrays: per-manager values indexed by
 * manager number, and per-module jagged arrays of input, output and setup registers indexed by
 * module number and then register number. DBRead fills them from a series of SQL queries filtered
 * by device ID, in a fixed order: counts first, then the parent rows that give each child array
 * its length, then the child rows matched to their parent by handle. Only after every query
 * succeeds does it pass the output and setup arrays to the read/write helper's AllocateStorage and
 * set MgrCnt and ModCnt. DeleteConfig drops all arrays, and the copy constructor shares them
 * rather than duplicating them.
 */
#region Using Directives

using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using Microsoft.Win32;
using log4net;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Driver.SEA;

#endregion


namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDIION : DDI
	{
		public partial class IONCfg
		{
			/// <summary>
			/// Number of managers loaded. DBRead sets it only at the very end of a successful read,
			/// so after a failed read it can disagree with the arrays that were already replaced.
			/// </summary>
			public int MgrCnt;
			/// <summary>
			/// Manager handles indexed by the Number column of SEA_IONManagers. DBRead matches
			/// owned-handle rows to a manager by searching this array for the row's HManager value.
			/// </summary>
			public ushort[] HManager;
			public int AggSetupCtr;
			/// <summary>
			/// Names, labels, setup counters, capacities and classes per manager, all indexed the
			/// same way as HManager.
			/// </summary>
			public string[] MgrNames;
			public string[] MgrLabels;
			public int[] MgrAggSetupCtr;
			public int[] MgrCap;
			public int[] MgrClass;
			/// <summary>
			/// One array of owned handles per manager, sized from that manager's UsedCnt and
			/// indexed by the Number column of SEA_IONMgrOwns.
			/// </summary>
			public ushort[][] HMgrOwn;

			/// <summary>
			/// Number of modules loaded; like MgrCnt, it is assigned only after DBRead has filled
			/// every module array.
			/// </summary>
			public int ModCnt;
			/// <summary>
			/// Module handles indexed by module Number. Input, output, setup and enum rows name
			/// their module by this handle, not by the index, so each of them is placed through a
			/// search of this array.
			/// </summary>
			public ushort[] HModule;
			/// <summary>
			/// Names, labels, setup counters, classes and online flags per module share the module
			/// index of HModule.
			/// </summary>
			public string[] ModNames;
			public string[] ModLabels;
			public int[] ModSetupCtr;
			/// <summary>
			/// HInput, HOutput and HSetup hold the register handles of each module, indexed by the
			/// register's Number. Their inner lengths come from InputCnt, OutputCnt and SetupCnt,
			/// and the HIReg, HOReg and HSReg arrays use the same two indices.
			/// </summary>
			public ushort[][] HInput;
			public ushort[][] HOutput;
			public ushort[][] HSetup;
			public int[] ModClass;
			public bool[] ModOnline;
			public string[][] HIRegNames;
			/// <summary>
			/// Per module and input register, a list of class values built from the Class1..Class10
			/// columns with the trailing zero classes cut off.
			/// </summary>
			public int[][][] HIRegClass;
			public int[][] HIRegMin;
			public int[][] HIRegMax;
			public int[][] HIRegEFlag;
			/// <summary>
			/// HOReg arrays describe each output register at the same [module][register] position
			/// as HOutput; the ON and OFF names and labels are stored exactly as read.
			/// </summary>
			public string[][] HORegNames;
			public string[][] HORegLabels;
			public int[][] HORegClass;
			public string[][] HORegONName;
			public string[][] HORegONLabel;
			public string[][] HORegOFFName;
			public string[][] HORegOFFLabel;
			public string[][] HSRegNames;
			public string[][] HSRegLabels;
			public int[][] HSRegClass;
			/// <summary>
			/// Per module and setup register, the enum strings indexed by EnumIndex. The inner
			/// array is null when that register's EnumCnt is zero or less.
			/// </summary>
			public string[][][] HSRegEnums;
			/// <summary>
			/// Setup limits are read with GetDouble, unlike the integer input limits, so the MinCnt
			/// and MaxCnt columns of SEA_IONModSetups must hold SQL float values or the read throws
			/// and DBRead returns false.
			/// </summary>
			public double[][] HSRegMin;
			public double[][] HSRegMax;
			public string[][] HSRegONName;
			public string[][] HSRegONLabel;
			public string[][] HSRegOFFName;
			public string[][] HSRegOFFLabel;


			public DateTime DownloadStartTime;
			public TimeSpan DownloadTime;
                /// <summary>
                /// Just Delete any previous configuration
                /// </summary>
                public void DeleteConfig()
                {
                    // Resets both counts to zero and nulls every array so no earlier configuration
                    // survives; DownloadStartTime and DownloadTime keep their values. An object
                    // built earlier from this one with the copy constructor keeps its own
                    // references, so it still sees the old arrays.
                    MgrCnt = 0;
                    HManager = null;
                    AggSetupCtr = 0;
                    MgrNames = null;
                    MgrLabels = null;
                    MgrAggSetupCtr = null;
                    MgrCap = null;
                    MgrClass = null;
                    HMgrOwn = null;

                    ModCnt = 0;
                    HModule = null;
                    ModNames = null;
                    ModLabels = null;
                    ModSetupCtr = null;
                    HInput = null;
                    HOutput = null;
                    HSetup = null;
                    ModClass = null;
                    ModOnline = null;
                    HIRegNames = null;
                    HIRegClass = null;
                    HIRegMin = null;
                    HIRegMax = null;
                    HIRegEFlag = null;
                    HORegNames = null;
                    HORegLabels = null;
                    HORegClass = null;
                    HORegONName = null;
                    HORegONLabel = null;
                    HORegOFFName = null;
                    HORegOFFLabel = null;
                    HSRegNames = null;
                    HSRegLabels = null;
                    HSRegClass = null;
                    HSRegEnums = null;
                    HSRegMin = null;
                    HSRegMax = null;
                    HSRegONName = null;
                    HSRegONLabel = null;
                    HSRegOFFName = null;
                    HSRegOFFLabel = null;
                }


                /// <summary>
                /// copy constructor, copies the references of the given cfg
                /// </summary>
                /// <param name="Dup">cfg to copy</param>
                public IONCfg(DDIION.IONCfg Dup)
                {
                    // Only references are copied, so both objects share the same arrays. Writing
                    // an element through one is seen by the other, while DeleteConfig or a new
                    // DBRead on one replaces only that object's references.
                    MgrCnt = Dup.MgrCnt;
                    HManager = Dup.HManager;
                    AggSetupCtr = Dup.AggSetupCtr;
                    MgrNames = Dup.MgrNames;
                    MgrLabels = Dup.MgrLabels;
                    MgrAggSetupCtr = Dup.MgrAggSetupCtr;
                    MgrCap = Dup.MgrCap;
                    MgrClass = Dup.MgrClass;
                    HMgrOwn = Dup.HMgrOwn;

                    ModCnt = Dup.ModCnt;
                    HModule = Dup.HModule;
                    ModNames = Dup.ModNames;
                    ModLabels = Dup.ModLabels;
                    ModSetupCtr = Dup.ModSetupCtr;
                    HInput = Dup.HInput;
                    HOutput = Dup.HOutput;
                    HSetup = Dup.HSetup;
                    ModClass = Dup.ModClass;
                    ModOnline = Dup.ModOnline;
                    HIRegNames = Dup.HIRegNames;
                    HIRegClass = Dup.HIRegClass;
                    HIRegMin = Dup.HIRegMin;
                    HIRegMax = Dup.HIRegMax;
                    HIRegEFlag = Dup.HIRegEFlag;
                    HORegNames = Dup.HORegNames;
                    HORegLabels = Dup.HORegLabels;
                    HORegClass = Dup.HORegClass;
                    HORegONName = Dup.HORegONName;
                    HORegONLabel = Dup.HORegONLabel;
                    HORegOFFName = Dup.HORegOFFName;
                    HORegOFFLabel = Dup.HORegOFFLabel;
                    HSRegNames = Dup.HSRegNames;
                    HSRegLabels = Dup.HSRegLabels;
                    HSRegClass = Dup.HSRegClass;
                    HSRegEnums = Dup.HSRegEnums;
                    HSRegMin = Dup.HSRegMin;
                    HSRegMax = Dup.HSRegMax;
                    HSRegONName = Dup.HSRegONName;
                    HSRegONLabel = Dup.HSRegONLabel;
                    HSRegOFFName = Dup.HSRegOFFName;
                    HSRegOFFLabel = Dup.HSRegOFFLabel;
                }

                /// <summary>
                /// Leaves every count at zero and every array null until DBRead or a caller fills
                /// them.
                /// </summary>
                public IONCfg()
                {
                }

                /// <summary>
                /// Read all objects from the database for the specified device.
                /// </summary>
                public bool DBRead(DDIION.IONCfgRW IONInfoRW, int DevID, SqlConnection db, SqlCommand cmd)
                {
                    // t holds a row's Number, which is its index in the target array; j walks
                    // managers or modules and n walks setup registers.
                    int t;
                    int j;
                    int n;
                    ushort handle, module_num, sreg, hmanager;
                    // Declared outside the try so the finally block can close whichever reader is
                    // still open when an early return or an exception leaves the method.
                    SqlDataReader rdr = null;
                    try
                    {
                        // The count of manager rows sizes every per-manager array. Zero managers
                        // ends the read with false before any field has been changed.
                        cmd = new SqlCommand("SELECT COUNT (*) FROM SEA_IONManagers WHERE DeviceID = @DevID");
                        cmd.Connection = db;
                        cmd.Parameters.AddWithValue("@DevID", DevID);
                        // COUNT(*) comes back from SQL Server as an int, so the direct cast
                        // matches the returned type.
                        int gathered_mgrs = (int)cmd.ExecuteScalar();
                        if (gathered_mgrs == 0)
                            return false;
                        cmd.Cancel();
                        // From here on fields are replaced in place, so any later false return
                        // leaves a mix of new arrays and the previous counts.
                        HManager = new ushort[gathered_mgrs];
                        MgrNames = new string[gathered_mgrs];
                        MgrLabels = new string[gathered_mgrs];
                        MgrAggSetupCtr = new int[gathered_mgrs];
                        MgrCap = new int[gathered_mgrs];
                        MgrClass = new int[gathered_mgrs];
                        // Keeps each manager's UsedCnt so the owned-handle arrays can be sized
                        // once all manager rows have been read.
                        int[] MgrOwns = new int[gathered_mgrs];

                        // Reusing cmd keeps its @DevID parameter, so only the command text changes
                        // between these queries.
                        cmd.CommandText = "SELECT Number, Handle, Name, Label, Capacity, Class, UsedCnt, SetupCtr FROM SEA_IONManagers" +
                            " WHERE DeviceID = @DevID";
                        rdr = cmd.ExecuteReader();
                        while (rdr.Read())
                        {
                            // The Number column is used directly as the array index, so numbers
                            // must lie in 0..count-1 and one at or above the count returns false.
                            // A missing number leaves a zero handle and null strings in its slot,
                            // and a repeated number overwrites the earlier row.
                            t = (ushort)rdr.GetInt32(0);
                            if (t >= gathered_mgrs)
                                return false;
                            HManager[t] = (ushort)rdr.GetInt32(1);
                            MgrNames[t] = rdr.GetString(2);
                            MgrLabels[t] = rdr.GetString(3);
                            MgrCap[t] = rdr.GetInt32(4);
                            MgrClass[t] = rdr.GetInt32(5);
                            MgrOwns[t] = rdr.GetInt32(6);
                            MgrAggSetupCtr[t] = rdr.GetInt32(7);
                        }
                        cmd.Cancel();
                        // The reader is closed before the next ExecuteReader because a connection
                        // carries only one open reader at a time unless multiple active result
                        // sets are enabled.
                        rdr.Close();
                        // Inner arrays are sized from UsedCnt; for example a manager with UsedCnt
                        // 3 accepts owned rows numbered 0, 1 and 2, and a row numbered 3 makes the
                        // read return false.
                        HMgrOwn = new ushort[gathered_mgrs][];
                        for (j = 0; j < gathered_mgrs; j++)
                            HMgrOwn[j] = new ushort[MgrOwns[j]];
                        cmd.CommandText = "SELECT Number, HManager, Handle FROM SEA_IONMgrOwns" +
                            " WHERE DeviceID = @DevID";
                        rdr = cmd.ExecuteReader();
                        ushort own;
                        while (rdr.Read())
                        {
                            // Here Number is the position inside one manager's owned list, not an
                            // index across all managers.
                            t = (ushort)rdr.GetInt32(0);
                            hmanager = (ushort)rdr.GetInt32(1);
                            own = (ushort)rdr.GetInt32(2);
                            // Owned rows name their manager by handle, so the manager index is
                            // found by linear search. Setting j to the length stops at the first
                            // match, and a row whose handle matches no manager is skipped without
                            // error.
                            for (j = 0; j < HManager.Length; j++)
                                if (HManager[j] == hmanager)
                                {
                                    if (t >= HMgrOwn[j].Length)
                                        return false;
                                    HMgrOwn[j][t] = own;
                                    j = HManager.Length;
                                }
                        }
                        cmd.Cancel();
                        rdr.Close();
                        // A new command is built for the module count, so the @DevID parameter is
                        // added again; later queries reuse this command the same way as before.
                        cmd = new SqlCommand("SELECT COUNT (*) FROM SEA_IONModules WHERE DeviceID = @DevID");
                        cmd.Connection = db;
                        cmd.Parameters.AddWithValue("@DevID", DevID);
                        // Zero modules returns false after the manager arrays have already been
                        // replaced but before MgrCnt is updated.
                        int gathered_modules = (int)cmd.ExecuteScalar();
                        if (gathered_modules == 0)
                            return false;
                        cmd.Cancel();
                        HModule = new ushort[gathered_modules];
                        ModClass = new int[gathered_modules];
                        ModOnline = new bool[gathered_modules];
                        ModNames = new string[gathered_modules];
                        ModLabels = new string[gathered_modules];
                        ModSetupCtr = new int[gathered_modules];
                        // ModInputs, ModOutputs and ModSetups keep the per-module register counts
                        // only long enough to size the inner register arrays.
                        int[] ModInputs = new int[gathered_modules];
                        int[] ModOutputs = new int[gathered_modules];
                        int[] ModSetups = new int[gathered_modules];
                        cmd.CommandText = "SELECT Number, Handle, Online, ModClass, Name, Label, InputCnt, OutputCnt, SetupCnt, SetupCtr" +
                                          " FROM SEA_IONModules WHERE DeviceID = @DevID";
                        rdr = cmd.ExecuteReader();
                        while (rdr.Read())
                        {
                            // Same index rule as for managers: Number must be below the module
                            // count, and repeated numbers overwrite.
                            t = (ushort)rdr.GetInt32(0);
                            if (t >= gathered_modules)
                                return false;
                            HModule[t] = (ushort)rdr.GetInt32(1);
                            ModOnline[t] = rdr.GetBoolean(2);
                            ModClass[t] = rdr.GetInt32(3);
                            ModNames[t] = rdr.GetString(4);
                            ModLabels[t] = rdr.GetString(5);
                            ModInputs[t] = rdr.GetInt32(6);
                            ModOutputs[t] = rdr.GetInt32(7);
                            ModSetups[t] = rdr.GetInt32(8);
                            ModSetupCtr[t] = rdr.GetInt32(9);
                        }
                        cmd.Cancel();
                        rdr.Close();
                        HInput = new ushort[gathered_modules][];
                        HIRegNames = new string[gathered_modules][];
                        HIRegClass = new int[gathered_modules][][];
                        HIRegMin = new int[gathered_modules][];
                        HIRegMax = new int[gathered_modules][];
                        HIRegEFlag = new int[gathered_modules][];
                        // Inner input arrays are allocated before the input rows are read.
                        // HIRegClass gets only its middle level here; each leaf array is created
                        // per row once its class count is known.
                        for (j = 0; j < gathered_modules; j++)
                        {
                            HInput[j] = new ushort[ModInputs[j]];
                            HIRegNames[j] = new string[ModInputs[j]];
                            HIRegClass[j] = new int[ModInputs[j]][];
                            HIRegMin[j] = new int[ModInputs[j]];
                            HIRegMax[j] = new int[ModInputs[j]];
                            HIRegEFlag[j] = new int[ModInputs[j]];
                        }
                        cmd.CommandText = "SELECT Number, HModule, Handle, Name, MinCnt, MaxCnt, EFlag, " +
                            "Class1, Class2, Class3, Class4, Class5, Class6, Class7, Class8, Class9, Class10" +
                            " FROM SEA_IONModInputs WHERE DeviceID = @DevID";
                        rdr = cmd.ExecuteReader();
                        int max_cnt;
                        int min_cnt;
                        int eflag;
                        int class1, class2, class3, class4, class5, class6, class7, class8, class9, class10;
                        string name;
                        while (rdr.Read())
                        {
                            // Each input row is placed by its module handle and its own Number;
                            // outputs and setups below use the same two-step placement.
                            t = (ushort)rdr.GetInt32(0);
                            module_num = (ushort)rdr.GetInt32(1);
                            handle = (ushort)rdr.GetInt32(2);
                            name = rdr.GetString(3);
                            min_cnt = rdr.GetInt32(4);
                            max_cnt = rdr.GetInt32(5);
                            eflag = rdr.GetInt32(6);
                            class1 = rdr.GetInt32(7);
                            class2 = rdr.GetInt32(8);
                            class3 = rdr.GetInt32(9);
                            class4 = rdr.GetInt32(10);
                            class5 = rdr.GetInt32(11);
                            class6 = rdr.GetInt32(12);
                            class7 = rdr.GetInt32(13);
                            class8 = rdr.GetInt32(14);
                            class9 = rdr.GetInt32(15);
                            class10 = rdr.GetInt32(16);
                            // Searches the module handles for the row's HModule. An input row
                            // whose module is not found is dropped, while an input Number at or
                            // above that module's InputCnt makes the whole read fail.
                            for (j = 0; j < HModule.Length; j++)
                                if (HModule[j] == module_num)
                                {
                                    if (t >= HInput[j].Length)
                                        return false;
                                    HInput[j][t] = handle;
                                    HIRegNames[j][t] = name;
                                    HIRegMin[j][t] = min_cnt;
                                    HIRegMax[j][t] = max_cnt;
                                    HIRegEFlag[j][t] = eflag;
                                    // The class list length starts at 10 and drops by
                                    // one for each trailing zero class, scanning down from class10
                                    // and stopping at the first non-zero one. For example,
                                    // classes 5,7,0,...,0 give a length of 2; class1 is
                                    // always kept, so the length never falls below 1.
                                    int count1 = 10;
                                    if (class10 == 0)
                                    {
                                        count1--;
                                        if (class9 == 0)
                                        {
                                            count1--;
                                            if (class8 == 0)
                                            {
                                                count1--;
                                                if (class7 == 0)
                                                {
                                                    count1--;
                                                    if (class6 == 0)
                                                    {
                                                        count1--;
                                                        if (class5 == 0)
                                                        {
                                                            count1--;
                                                            if (class4 == 0)
                                                            {
                                                                count1--;
                                                                if (class3 == 0)
                                                                {
                                                                    count1--;
                                                                    if (class2 == 0)
                                                                    {
                                                                        count1--;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    HIRegClass[j][t] = new int[count1];
                                    // Values are copied in order starting at class1, and the
                                    // nested checks descend only while each class is non-zero; for
                                    // example classes 4, 9 and 2 with the rest zero fill the three
                                    // slots with 4, 9 and 2.
                                    HIRegClass[j][t][0] = class1;
                                    if (class2 != 0)
                                    {
                                        HIRegClass[j][t][1] = class2;
                                        if (class3 != 0)
                                        {
                                            HIRegClass[j][t][2] = class3;
                                            if (class4 != 0)
                                            {
                                                HIRegClass[j][t][3] = class4;
                                                if (class5 != 0)
                                                {
                                                    HIRegClass[j][t][4] = class5;
                                                    if (class6 != 0)
                                                    {
                                                        HIRegClass[j][t][5] = class6;
                                                        if (class7 != 0)
                                                        {
                                                            HIRegClass[j][t][6] = class7;
                                                            if (class8 != 0)
                                                            {
                                                                HIRegClass[j][t][7] = class8;
                                                                if (class9 != 0)
                                                                {
                                                                    HIRegClass[j][t][8] = class9;
                                                                    if (class10 != 0)
                                                                    {
                                                                        HIRegClass[j][t][9] = class10;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Stops the module search after the first module with this
                                    // handle.
                                    j = HModule.Length;
                                }
                        }
                        cmd.Cancel();
                        rdr.Close();
                        // Output arrays are sized from each module's OutputCnt in the same way,
                        // with one inner array per stored field.
                        HOutput = new ushort[gathered_modules][];
                        HORegNames = new string[gathered_modules][];
                        HORegLabels = new string[gathered_modules][];
                        HORegClass = new int[gathered_modules][];
                        HORegONName = new string[gathered_modules][];
                        HORegONLabel = new string[gathered_modules][];
                        HORegOFFName = new string[gathered_modules][];
                        HORegOFFLabel = new string[gathered_modules][];
                        for (j = 0; j < gathered_modules; j++)
                        {
                            HOutput[j] = new ushort[ModOutputs[j]];
                            HORegNames[j] = new string[ModOutputs[j]];
                            HORegLabels[j] = new string[ModOutputs[j]];
                            HORegClass[j] = new int[ModOutputs[j]];
                            HORegONName[j] = new string[ModOutputs[j]];
                            HORegONLabel[j] = new string[ModOutputs[j]];
                            HORegOFFName[j] = new string[ModOutputs[j]];
                            HORegOFFLabel[j] = new string[ModOutputs[j]];
                        }
                        cmd.CommandText = "SELECT Number, HModule, Handle, Name, Label, Class, ONName, " +
                            "ONLabel, OFFName, OFFLabel" +
                            " FROM SEA_IONModOutputs WHERE DeviceID = @DevID";
                        rdr = cmd.ExecuteReader();
                        string name1;
                        string label1;
                        int class11;
                        string onname;
                        string onlabel;
                        string offname;
                        string offlabel;
                        while (rdr.Read())
                        {
                            t = (ushort)rdr.GetInt32(0);
                            module_num = (ushort)rdr.GetInt32(1);
                            handle = (ushort)rdr.GetInt32(2);
                            name1 = rdr.GetString(3);
                            label1 = rdr.GetString(4);
                            class11 = rdr.GetInt32(5);
                            onname = rdr.GetString(6);
                            onlabel = rdr.GetString(7);
                            offname = rdr.GetString(8);
                            offlabel = rdr.GetString(9);
                            // Same lookup as for inputs, bounded by the module count; a row for an
                            // unknown module handle is ignored, and an output Number beyond
                            // OutputCnt fails the read.
                            for (j = 0; j < gathered_modules; j++)
                                if (HModule[j] == module_num)
                                {
                                    if (t >= HOutput[j].Length)
                                        return false;
                                    try
                                    {
                                        HOutput[j][t] = handle;
                                        HORegNames[j][t] = name1;
                                        HORegLabels[j][t] = label1;
                                        HORegClass[j][t] = class11;
                                        HORegONName[j][t] = onname;
                                        HORegONLabel[j][t] = onlabel;
                                        HORegOFFName[j][t] = offname;
                                        HORegOFFLabel[j][t] = offlabel;
                                        j = HModule.Length;
                                    }
                                    catch (Exception e)
                                    {
                                        string m;
                                        m = e.Message;
                                    }
                                }
                        }
                        cmd.Cancel();
                        rdr.Close();
                        HSetup = new ushort[gathered_modules][];
                        HSRegNames = new string[gathered_modules][];
                        HSRegLabels = new string[gathered_modules][];
                        HSRegClass = new int[gathered_modules][];
                        HSRegONName = new string[gathered_modules][];
                        HSRegONLabel = new string[gathered_modules][];
                        HSRegOFFName = new string[gathered_modules][];
                        HSRegOFFLabel = new string[gathered_modules][];
                        HSRegMin = new double[gathered_modules][];
                        HSRegMax = new double[gathered_modules][];
                        // ModSetupEnums keeps each setup register's EnumCnt until the enum arrays
                        // can be allocated, which happens only after every setup row has been
                        // read.
                        int[][] ModSetupEnums = new int[gathered_modules][];
                        for (j = 0; j < gathered_modules; j++)
                        {
                            HSetup[j] = new ushort[ModSetups[j]];
                            HSRegNames[j] = new string[ModSetups[j]];
                            HSRegLabels[j] = new string[ModSetups[j]];
                            HSRegClass[j] = new int[ModSetups[j]];
                            HSRegONName[j] = new string[ModSetups[j]];
                            HSRegONLabel[j] = new string[ModSetups[j]];
                            HSRegOFFName[j] = new string[ModSetups[j]];
                            HSRegOFFLabel[j] = new string[ModSetups[j]];
                            HSRegMin[j] = new double[ModSetups[j]];
                            HSRegMax[j] = new double[ModSetups[j]];
                            ModSetupEnums[j] = new int[ModSetups[j]];
                        }
                        cmd.CommandText = "SELECT Number, HModule, Handle, Name, Label, Class, ONName, " +
                            "ONLabel, OFFName, OFFLabel, MinCnt, MaxCnt, EnumCnt" +
                            " FROM SEA_IONModSetups WHERE DeviceID = @DevID";
                        rdr = cmd.ExecuteReader();
                        string name2, label2;
                        int class12;
                        string onname1, onlabel1, offname1, offlabel1;
                        double min, max;
                        int enumCnt;
                        while (rdr.Read())
                        {
                            // Setup rows follow the input rule: the module is found by handle and
                            // the slot by Number, and a Number at or above SetupCnt fails the
                            // read.
                            t = (ushort)rdr.GetInt32(0);
                            module_num = (ushort)rdr.GetInt32(1);
                            sreg = (ushort)rdr.GetInt32(2);
                            name2 = rdr.GetString(3);
                            label2 = rdr.GetString(4);
                            class12 = rdr.GetInt32(5);
                            onname1 = rdr.GetString(6);
                            onlabel1 = rdr.GetString(7);
                            offname1 = rdr.GetString(8);
                            offlabel1 = rdr.GetString(9);
                            min = rdr.GetDouble(10);
                            max = rdr.GetDouble(11);
                            enumCnt = rdr.GetInt32(12);
                            for (j = 0; j < gathered_modules; j++)
                                if (HModule[j] == module_num)
                                {
                                    if (t >= HSetup[j].Length)
                                        return false;
                                    HSetup[j][t] = sreg;
                                    HSRegNames[j][t] = name2;
                                    HSRegLabels[j][t] = label2;
                                    HSRegClass[j][t] = class12;
                                    HSRegONName[j][t] = onname1;
                                    HSRegONLabel[j][t] = onlabel1;
                                    HSRegOFFName[j][t] = offname1;
                                    HSRegOFFLabel[j][t] = offlabel1;
                                    HSRegMin[j][t] = min;
                                    HSRegMax[j][t] = max;
                                    ModSetupEnums[j][t] = enumCnt;
                                    j = HModule.Length;
                                }
                        }
                        cmd.Cancel();
                        rdr.Close();
                        // Each module gets one enum entry per setup register, but an inner string
                        // array only when that register's EnumCnt is positive.
                        HSRegEnums = new string[gathered_modules][][];
                        for (j = 0; j < gathered_modules; j++)
                        {
                            HSRegEnums[j] = new string[HSetup[j].Length][];
                            for (n = 0; n < HSetup[j].Length; n++)
                                if (ModSetupEnums[j][n] > 0)
                                    HSRegEnums[j][n] = new string[ModSetupEnums[j][n]];
                        }
                        // Enum rows name both their module and their setup register by handle, not
                        // by index, and give the position of the string inside that register's
                        // enum list.
                        cmd.CommandText = "SELECT HModule, HSetup, EnumIndex, EnumStr" +
                            " FROM SEA_IONRegEnums WHERE DeviceID = @DevID";
                        rdr = cmd.ExecuteReader();
                        int ind, k1;
                        bool found;
                        string enstr;
                        while (rdr.Read())
                        {
                            module_num = (ushort)rdr.GetInt32(0);
                            sreg = (ushort)rdr.GetInt32(1);
                            ind = rdr.GetInt32(2);
                            enstr = rdr.GetString(3);
                            found = false;
                            // The found flag ends both the module loop and the register loop at
                            // the first matching pair; an enum row with no matching module and
                            // register is skipped.
                            for (j = 0; j < HModule.Length && !found; j++)
                                if ((HModule[j] == module_num) && (HSetup[j] != null))
                                    try
                                    {
                                        for (k1 = 0; (k1 < HSetup[j].Length) && !found; k1++)
                                            if (HSetup[j][k1] == sreg)
                                            {
                                                // An EnumIndex outside 0..EnumCnt-1, or a register
                                                // whose enum array is null because its EnumCnt was
                                                // zero, throws here and the catch returns false. For
                                                // example a register with EnumCnt 3 accepts indexes
                                                // 0, 1 and 2.
                                                HSRegEnums[j][k1][ind] = enstr;
                                                found = true;
                                            }
                                    }
                                    catch (Exception e)
                                    {
                                        string m;
                                        m = e.Message;
                                        return false;
                                    }

                        }
                        cmd.Cancel();
                        rdr.Close();
                        // AllocateStorage receives the counts and the output and setup handle
                        // arrays; it runs only once every query has succeeded, and the counts are
                        // stored only after it returns.
                        IONInfoRW.AllocateStorage(gathered_mgrs, gathered_modules, HOutput, HSetup);
                        MgrCnt = gathered_mgrs;
                        ModCnt = gathered_modules;
                    }
                    catch (Exception e)
                    {
                        // Any database or cast error, for example a NULL in a column read with
                        // GetString or GetInt32, ends here with false; fields already replaced
                        // keep their new values.
                        string m;
                        m = e.Message;
                        return false;
                    }
                    finally
                    {
                        // Closes the last reader if an early return or an exception left it open.
                        if (rdr != null)
                            rdr.Close();
                    }
                    // True means every query succeeded, both counts are set and the arrays are
                    // sized to match them.
                    return true;
                }

            }
        }

}
