/*
 * Implements a calculated device whose register values come from a chain of operations over other
 * devices' registers and constants. Each register index has a Register in Regs, a RegisterInfo in
 * the static RegInfos list shared by all instances, and a MathRegInfo with its operands, constants
 * and operator codes. AddReg, RemoveReg and ConfigRead keep these three arrays in step with
 * NumRegs. Poll requests fresh values from the operand registers and counts the outstanding
 * replies, MathRegInfo.ReadCountDown signals the register once all have arrived, and dValue or
 * Sprintf then compute the result through CalculateValue. ConfigRead and ConfigWrite move the
 * definitions to and from the SEA_DevRegisters and SEA_MLComponents tables.
 */
using System;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC;
using System.Data.SqlClient;
using Siemens.Automation.PMC.Driver.SEA.Utils;
using Siemens.Automation.PMC.Driver.SEA.DAL;
using System.Diagnostics;
using System.Text;

namespace Siemens.Automation.PMC.Driver.SEA
{
    [Serializable ()]
    public class DDIMath : DDI
    {
        /// <summary>
        /// Per-register calculation definition: component C combines the running result with
        /// RegList[C] when that entry is non-null, else with ConstList[C], using operator code
        /// FnList[C]. Count is the loop bound wherever these arrays are walked outside
        /// ReadCountDown, so each array needs at least Count entries.
        /// </summary>
        public class MathRegInfo : RegPktInfo
        {
            /// <summary>
            /// Created once in the constructor and kept, so Poll adds this delegate to operand
            /// CallBack events and ReadCountDown and RemoveReg remove the same one.
            /// </summary>
            public DDICallback DCB;
            public Register[] RegList;
            public double[] ConstList;
            public byte[] FnList;
            public int Count;
            /// <summary>
            /// Number of distinct operand registers whose reads are still outstanding; Poll raises
            /// it, ReadCountDown lowers it, and while it is non-zero both Poll and CalculateValue
            /// leave this register alone.
            /// </summary>
            public int CountDown;
            public Register MyReg;
            /// <summary>
            /// Written to the CurRT and DefRTReg columns by ConfigWrite and loaded from DefRTReg by
            /// ConfigRead.
            /// </summary>
            public bool DefRT;

            public MathRegInfo(Register[] RegList, double[] ConstList, byte[] FnList, int Count, Register MyReg, bool DefRT)
            {
                this.RegList = RegList;
                this.ConstList = ConstList;
                this.FnList = FnList;
                this.Count = Count;
                this.MyReg = MyReg;
                this.DefRT = DefRT;

                this.DCB = new DDICallback(this.ReadCountDown);
            }

            /// <summary>
            /// Runs when an operand register fires its callbacks; O is that register. Example: with
            /// CountDown 2, the first reply leaves 1 and returns, the second reaches 0 and marks
            /// MyReg as read, clears its request and fires its own callbacks.
            /// </summary>
            private void ReadCountDown(Object O, EventArgs ea)
            {
                Register R = (Register)O;

                // Unsubscribes from every entry that is this register, so the operand stops
                // notifying this calculation until Poll subscribes it again; duplicate entries
                // were subscribed only once, and removing a delegate that is not attached changes
                // nothing.
                for (int I = 0; I < this.RegList.Length; I++)
                {
                    if (this.RegList[I] == R)
                    {
                        this.RegList[I].CallBack -= this.DCB;
                    }
                }

                // The guard keeps CountDown at zero or above, so an extra callback cannot make it
                // negative; at zero the completion below still runs.
                if (this.CountDown > 0)
                    this.CountDown--;

                if (this.CountDown > 0)
                    return;

                // Communicated and Failed are set on MyReg's owning device rather than on the
                // register itself.
                this.MyReg.D.Communicated = true;
                this.MyReg.D.Failed = false;
                this.MyReg.ValueSet = true;
                this.MyReg.GetRequest = false;
                this.MyReg.DoCallBacks();
            }
        }

        /// <summary>
        /// Static, so one list is shared by every DDIMath instance; AddReg, RemoveReg and
        /// ConfigRead each replace it with a list sized to the calling instance's register count.
        /// </summary>
        public static RegInfoList RegInfos;
        /// <summary>
        /// Device manager that ConfigRead uses to resolve each component's CompDevID to the device
        /// owning the operand register.
        /// </summary>
        public DevMgr DM;
        public MathRegInfo[] MathRegInfos;

        /// <summary>
        /// Fills slot R only if it is still empty, so the first definition of a register index wins
        /// and later calls for that index are ignored.
        /// </summary>
        public static void InitStaticReg (String Name, String DDEName, int R, ushort Size, ushort Type, RegCategories Cat)
        {
            if (RegInfos[R] == null)
            {
                RegisterInfo RI = new RegisterInfo(Name, DDEName, Size, Type, Cat);
                RegInfos[R] = RI;
            }
        }

		/// <summary>
		/// Requires RegInfos[R] to be set and Regs to have room at index R; the new Register is
		/// bound to this device and records its index as RegID.
		/// </summary>
		public void InitReg (int R)
        {            
            Register Reg = new Register (RegInfos[R], this);
			Regs[R] = Reg;
			Reg.RegID = R;
        }

		/// <summary>
		/// Creates the shared list only when none exists. With NUMREGS at 0 the list starts empty
		/// and the loop below checks no entries; an exception here is written to the Windows
		/// Application event log rather than through LogWriteEntry.
		/// </summary>
		public static void InitStaticRegInfo () 
		{
            int NUMREGS = 0;
            try
            {
                if (RegInfos == null)
                {
                    RegInfos = new RegInfoList(NUMREGS);
                }
            }
            catch (Exception e)
            {
                EventLog Ev = new EventLog("Application");
                Ev.Source = "Access Energy Manager DDI";
                Ev.WriteEntry("Error in InitStaticRegInfo. " + e.Message, EventLogEntryType.Error);
                Ev.Dispose();
            }

            for (int I = 0; I < NUMREGS; I++)
			{
				if (RegInfos[I] == null)
				{
					EventLog Ev = new EventLog("Application");
					Ev.Source = "Access Energy Manager DDI";
					Ev.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: " + I, EventLogEntryType.Error);
					Ev.Dispose();
					return;
				}
			}
		}

        /// <summary>
        /// Runs from the constructor after Regs is allocated. Any exception stops the remaining
        /// steps and is only logged, so registers can be left partly set up.
        /// </summary>
        private void InitRegInfo()
        {
            try
            {
                InitStaticRegInfo();
                Registers oRegs = null;
                ClientSecPerms obCsp = null;

                // Marks the registers listed as nameable for this device on their shared
                // RegisterInfo entries, before the loop below builds Registers from those entries.
                if (this.UseAEM_DB)
                {
                    obCsp = new ClientSecPerms();
                    oRegs = new Registers();
                    SqlDataReader oRdr = oRegs.GetNameableRegisterList(obCsp, this.DevID);
                    try
                    {
                        while (oRdr.Read())
                        {
                            int rid = oRdr.GetInt32(0);
                            RegInfos[rid].Nameable = true;
                        }
                    }
                    finally
                    {
                        oRdr.Close();
                    }
                }

                for (int I = 0; I < this.NumRegs; I++)
                {
                    InitReg(I);
				}

                // Must run after the loop, since it writes into the Regs entries the loop creates;
                // oRegs and obCsp come from the first block, which runs under the same UseAEM_DB
                // condition.
                if (this.UseAEM_DB)
			    {
                    SqlDataReader oRdr = oRegs.GetCustomRegisterList(obCsp, this.DevID);

                    try
                    {
                    while (oRdr.Read())
				    {
                        int rid = oRdr.GetInt32(0);
                        String name = oRdr.GetString(1);
                        float scale = oRdr.GetFloat(2);
                        float offset = oRdr.GetFloat(3);

                        // The name is set on a new RegisterInfo built from the shared entry, so
                        // RegInfos[rid] keeps its own name and only this register's Info changes.
                        RegisterInfo RI = new RegisterInfo(RegInfos[rid]);
                        RI.Name = name;
                        Regs[rid].Info = RI;
                        Regs[rid].Scale = scale;
                        Regs[rid].Offset = offset;
                    }
                    }
                    finally
                    {
                        oRdr.Close();
                    }
			    }
            }
            catch (Exception e)
            {
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. " + e.Message, EventLogEntryType.Error);
            }
		}

		/// <summary>
		/// Allocates MathRegInfos once and returns at once if it already exists; from the
		/// constructor NumRegs is 0, so the array is empty and the check loop does nothing.
		/// </summary>
		private void InitRegPktInfo()
		{
            try
            {
                if (this.MathRegInfos != null)
                {
                    return;
                }

                this.MathRegInfos = new MathRegInfo[this.NumRegs];

                for (int I = 0; I < this.NumRegs; I++)
                {
                    if (this.MathRegInfos[I] == null)
                    {
                        LogWriteEntry(LogLevel.ALWAYS, "InitRegPktInfo: Not all RegPktInfo classes initialized: " + I, EventLogEntryType.Error);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegPktInfo. " + e.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Starts with no registers; AddReg or ConfigRead supplies them later. Regs must be
        /// allocated before InitRegInfo, which writes into it, and DM is kept for ConfigRead's
        /// operand lookups.
        /// </summary>
        public DDIMath(Port Por, int A, String N, int DevID, DevMgr DM, bool UseDB) :
                base (Por, A, N, DeviceTypes.DEVICE_MATH, DevID, UseDB)
        {
            this.TypeName = "Math/Logic";
            this.NumRegs = 0;
            this.DM = DM;            
            Regs = new RegisterList(this.NumRegs);
            InitRegInfo();
            InitRegPktInfo();
        }

        /// <summary>
        /// Values are implicit, running from Char = 0 to TFloat3_Math = 17, and are compared with
        /// Info.Type and stored as DataTypeID, so inserting or reordering members changes the
        /// meaning of saved and compared type codes.
        /// </summary>
        public enum DataTypes : ushort
        {
	        Char,
	        UChar,
	        Short,
	        UShort,
	        Int,
	        UInt,
	        String,
	        UString,
	        TDiscrete,
	        TFilter,
	        Float,
	        Double,
	        TBitField,
			TimeType,
			Other,
	        TFloat1_Math,
	        TFloat2_Math,
            TFloat3_Math
        };

        /// <summary>
        /// Grows Regs, RegInfos and MathRegInfos by one, copying existing entries and placing the
        /// new register at index NumRegs. Example: with NumRegs 2 each new array has 3 slots, the
        /// register gets RegID 2 and NumRegs becomes 3. The category is always REG_REALTIME, Size
        /// and Type are narrowed to ushort, and the result is always true.
        /// </summary>
        public bool AddReg(String Name, String DDEName, Register[] RL, double[] CL, byte[] FL, byte Type, int Cnt, int Size, bool DefRT)
        {
            RegInfoList newRegInfos = new RegInfoList(this.NumRegs+1);
		    for (int I=0; I<this.NumRegs; I++)
                newRegInfos[I] = RegInfos[I];
			newRegInfos[this.NumRegs] = new RegisterInfo(Name, DDEName, (ushort)Size, (ushort)Type, RegCategories.REG_REALTIME);
            RegInfos = newRegInfos;

            RegisterList newRegs = new RegisterList(this.NumRegs+1);
            for (int I=0; I<this.NumRegs; I++)
                newRegs[I] = Regs[I];
            newRegs[this.NumRegs] = new Register(RegInfos[this.NumRegs], this);
            newRegs[this.NumRegs].RegID = this.NumRegs;
            Regs = newRegs;

            MathRegInfo[] newMathRegInfos = new MathRegInfo[this.NumRegs+1];
            for (int I = 0; I < this.NumRegs; I++)
                newMathRegInfos[I] = MathRegInfos[I];
            
            newMathRegInfos[this.NumRegs] = new MathRegInfo(RL, CL, FL, Cnt, newRegs[this.NumRegs], DefRT);
            MathRegInfos = newMathRegInfos;
            
            // Incremented last because every copy above uses the old count both as loop bound and
            // as the new index.
            this.NumRegs++;
			
            return true;
        }

        /// <summary>
        /// Detaches the register from its operands, then shifts each later entry down one slot in
        /// all three parallel arrays. Example: NumRegs 3 and Re 1 leave arrays of 2 holding the old
        /// entries 0 and 2. Removing the only register sets the arrays to null; both copy loops
        /// then run zero times, so no null array is indexed.
        /// </summary>
        public bool RemoveReg(int Re)
        {
            // Only indexes at or beyond NumRegs are rejected here.
            if (Re >= NumRegs)
                return false;

            // delete all callbacks from arguments to this reg
            for (int J = 0; J < this.MathRegInfos[Re].Count; J++)
            {
                if (this.MathRegInfos[Re].RegList[J] != null)
                {
                    // Asks the operand's device to drop this calculation's callback, passing the
                    // index being removed.
                    this.MathRegInfos[Re].RegList[J].D.Remove(this.MathRegInfos[Re].DCB, Re);
                }
            }        

            MathRegInfo[] tempMath;
            if (this.NumRegs - 1 == 0)
                tempMath = null;
            else
                tempMath = new MathRegInfo[this.NumRegs-1];
            for (int I = 0; I < Re; I++)
                tempMath[I] = this.MathRegInfos[I];
            for (int I = Re; I < this.NumRegs-1; I++)
                tempMath[I] = this.MathRegInfos[I + 1];   
            this.MathRegInfos = tempMath;

            RegInfoList tempInfos;
            if (this.NumRegs - 1 == 0)
                tempInfos = null;
            else
                tempInfos = new RegInfoList(this.NumRegs - 1);
            for (int I = 0; I < Re; I++)
                tempInfos[I] = RegInfos[I];
            for (int I = Re; I < (this.NumRegs - 1); I++)
                tempInfos[I] = RegInfos[I + 1];
            RegInfos = tempInfos;            

            RegisterList temp;
            if (this.NumRegs - 1 == 0)
                temp = null;
            else
                temp = new RegisterList(this.NumRegs-1);
            for (int I = 0; I < Re; I++)
                temp[I] = Regs[I];
            for (int I = Re; I < (NumRegs - 1); I++)
                temp[I] = Regs[I + 1];
            Regs = temp;
            this.NumRegs--;

			return true;
        }

        /// <summary>
        /// Recomputes R as a left-to-right fold: the value is reset to 0, then component C applies
        /// FnList[C] to the current value and its operand. Example: components (+, register A) then
        /// (*, constant 2) give (0 + A) * 2. Nothing happens when R is not one of this device's
        /// registers or while operand reads are outstanding.
        /// </summary>
        private void CalculateValue(Register R)
        {
            // R is matched by reference against Regs to find its MathRegInfos index.
            int RegIndex = -1;
            for (int I = 0; (I < NumRegs) && (RegIndex == -1); I++)
                if (Regs[I] == R)
                    RegIndex = I;

            if (RegIndex == -1)
                return;

            if (this.MathRegInfos[RegIndex].CountDown != 0)
            {
                return;
            }

            ((DDIMath)R.D).SetdValue(R, 0);
            // Each step writes its result into R with SetdValue and the next step reads it back,
            // so conversion to R's stored type happens after every step, not only at the end.
            for (int C = 0; C < MathRegInfos[RegIndex].Count; C++)
            {
                try
                {
                    double v1, v2;
                    switch (R.Info.Type)
                    {
                        case (byte)DataTypes.TFloat1_Math:
                        case (byte)DataTypes.TFloat2_Math:
                        case (byte)DataTypes.TFloat3_Math:
                            // Float math types read the raw accumulator; Scale and Offset are
                            // applied once when the value is read.
                            v1 = Float(R.Value);
                            break;
                        default:
                            v1 = base.dValue(R);
                            break;
                    }

                    // A null register entry means the component is a constant, taken from
                    // ConstList at the same index.
                    if (MathRegInfos[RegIndex].RegList[C] != null)
                    {
                        v2 = MathRegInfos[RegIndex].RegList[C].dValue();
                    }
                    else
                    {
                        v2 = MathRegInfos[RegIndex].ConstList[C];
                    }

                    // Codes 5 to 9 and 12 use only v1, the running value, and ignore v2. An
                    // unknown code leaves the value unchanged, and an exception in a step is
                    // swallowed, so the value from the previous step stays.
                    switch (MathRegInfos[RegIndex].FnList[C])
                    {
                        case 0: //+
                            ((DDIMath)R.D).SetdValue(R, v1 + v2);
                            break;
                        case 1: //-
                            ((DDIMath)R.D).SetdValue(R, v1 - v2);
                            break;
                        case 2: //*
                            ((DDIMath)R.D).SetdValue(R, v1 * v2);
                            break;
                        case 3: // /
                            try
                            {
                                ((DDIMath)R.D).SetdValue(R, v1 / v2);
                            }
                            catch (Exception) { }
                            break;
                        case 4: // ^
                            ((DDIMath)R.D).SetdValue(R, Math.Pow(v1, v2));
                            break;
                        case 5: // sqrt
                            ((DDIMath)R.D).SetdValue(R, Math.Sqrt(v1));
                            break;
                        case 6: // sin
                            ((DDIMath)R.D).SetdValue(R, Math.Sin(v1));
                            break;
                        case 7: // cos
                            ((DDIMath)R.D).SetdValue(R, Math.Cos(v1));
                            break;
                        case 8: // tan
                            ((DDIMath)R.D).SetdValue(R, Math.Tan(v1));
                            break;
                        case 9: // abs
                            ((DDIMath)R.D).SetdValue(R, Math.Abs(v1));
                            break;
                        // Logical operators treat any non-zero value as true and store 1 or 0.
                        case 10: //AND
                            ((DDIMath)R.D).SetdValue(R, (v1 != 0 && v2 != 0) ? 1 : 0);
                            break;
                        case 11: //OR
                            ((DDIMath)R.D).SetdValue(R, (v1 != 0 || v2 != 0) ? 1 : 0);
                            break;
                        case 12: //NOT
                            ((DDIMath)R.D).SetdValue(R, (v1 == 0) ? 1 : 0);
                            break;
                        // Bitwise operators first truncate both values to int. BNOT takes the int
                        // complement for Int registers; otherwise it XORs with 0xFFFFFFFF, which
                        // promotes the operand to long.
                        case 13: //BAND
                            ((DDIMath)R.D).SetdValue(R, (int)v1 & (int)v2);
                            break;
                        case 14: //BOR
                            ((DDIMath)R.D).SetdValue(R, (int)v1 | (int)v2);
                            break;
                        case 15: //BNOT
                            ((DDIMath)R.D).SetdValue(R, (R.Info.Type == (byte)DataTypes.Int) ? ~(int)v1 : (int)v1 ^ 0xFFFFFFFF);
                            break;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        //*********************************************************************
        // 'String' version of the above value-get functions
        //*********************************************************************
        public override void Sprintf(Register R, out String Buf)
        {
            // Recomputes first, so the text reflects the current operand values.
            CalculateValue(R);

            StringBuilder sb = new StringBuilder();

            switch (R.Info.Type)
            {
                // Scale is applied after Offset is added: raw 10, Offset 2 and Scale 0.5 give 0.5
                // * (2 + 10) = 6, shown as 6.0 here and as 6.00 and 6.000 for the other two types,
                // with the current culture's decimal separator.
                case (byte)DataTypes.TFloat1_Math:
                    Buf = String.Format("{0:F1}", (float)(R.Scale * (R.Offset + Float(R.Value))));
                    break;
                case (byte)DataTypes.TFloat2_Math:
                    Buf = String.Format("{0:F2}", (float)(R.Scale * (R.Offset + Float(R.Value))));
                    break;
                case (byte)DataTypes.TFloat3_Math:
                    Buf = String.Format("{0:F3}", (float)(R.Scale * (R.Offset + Float(R.Value))));
                    break;
                default:
                    base.Sprintf(R, out Buf);
                    break;
            }
        }

        //*********************************************************************
        // 'Double' versions of the Get & Set Value functions
        //*********************************************************************
        public override void SprintfdValue(Register R, double V, out String Buf)
        {
            StringBuilder sb = new StringBuilder();

            // Every type falls through to the base formatting.
            switch (R.Info.Type)
            {
                // for these types, use the default
                default:
                    base.SprintfdValue(R, V, out Buf);
                    break;
            }
        }

        /// <summary>
        /// Uses the same scale and offset formula as Sprintf, without rounding, after a fresh
        /// CalculateValue; other types use the base conversion.
        /// </summary>
        public override double dValue(Register R)
        {
            CalculateValue(R);
            switch (R.Info.Type)
            {
                case (byte)DataTypes.TFloat1_Math:
                case (byte)DataTypes.TFloat2_Math:
                case (byte)DataTypes.TFloat3_Math:
                    return R.Scale * (R.Offset + Float(R.Value));
                default:
                    return base.dValue(R);
            }
        }

        /// <summary>
        /// Packs V into an 8-byte buffer passed to R.Set: TimeType as a uint written by DDI.SetUInt
        /// at offset 0, and every other type as a ushort with the high byte first. Example: V 300
        /// gives bytes 1 and 44; the fraction is dropped and only bytes 0 and 1 are filled.
        /// </summary>
        public override void Setd(Register R, double V)
        {
            byte[] upData = new byte[8];

            switch (R.Info.Type)
            {
                case (byte)DataTypes.TimeType:
                    DDI.SetUInt(ref upData, 0, (uint)V);
                    break;
                default:
                    upData[0] = (byte)(((ushort)V) / 256);
                    upData[1] = (byte)(((ushort)V) % 256);
                    break;
            }

            R.Set(upData);
        }

        /// <summary>
        /// Writes V straight into R.Value with a truncating cast for R's type, so 3.7 becomes 3 for
        /// Int. Char and UChar each store a single byte, and all three TFloat math types store a
        /// float. Types with no case, such as String or TBitField, are left unchanged.
        /// </summary>
        public void SetdValue(Register R, double V)
        {
            switch (R.Info.Type)
            {                
                case (byte)DataTypes.Char:
                    R.Value[0] = (byte)(V);
                    break;
                case (byte)DataTypes.UChar:
                    R.Value[0] = (byte)(V);
                    break;
                case (byte)DataTypes.Short:
                    R.ValueSetShort((short)(V));
                    break;
                case (byte)DataTypes.UShort:
                    R.ValueSetUShort((ushort)(V));
                    break;
                case (byte)DataTypes.Int:
                    R.ValueSetInt((int)(V));
                    break;
                case (byte)DataTypes.UInt:
                    R.ValueSetUInt((uint)(V));
                    break;
                case (byte)DataTypes.Float:
                case (byte)DataTypes.TFloat1_Math:
                case (byte)DataTypes.TFloat2_Math:
                case (byte)DataTypes.TFloat3_Math:
                    R.ValueSetFloat((float)(V));
                    break;
                case (byte)DataTypes.Double:
                    R.ValueSetDouble((double)(V));
                    break;
                case (byte)DataTypes.TimeType:
                    R.ValueSetUInt((uint)(V));
                    break;                    
            }
        }

        /// <summary>
        /// Renames a register and sets its scale and offset in memory, then stores them when the
        /// database is in use. The name goes on a new RegisterInfo built from the current one, so
        /// the entry it came from keeps its name; Scale and Offset are narrowed to float.
        /// </summary>
        public override void SetCustomNaming(ClientSecPerms objClientSecPerms, int RegID, String Name, double Scale, double Offset)
        {
            RegisterInfo RI = new RegisterInfo(Regs[RegID].Info);
            RI.Name = Name;
            Regs[RegID].Info = RI;
            Regs[RegID].Scale = (float)Scale;
            Regs[RegID].Offset = (float)Offset;

            if (this.UseAEM_DB)
            {
                Registers oRegs = new Registers();
                oRegs.SetCustomRegister(objClientSecPerms, this.DevID, RegID, Name, (float)Scale, (float)Offset);
            }
        }

        /// <summary>
        /// Loads this device's register and component definitions from the database and replaces
        /// Regs, RegInfos and MathRegInfos; in SEANET mode it stops after the base load.
        /// </summary>
        public override void ConfigRead()
        {
            base.ConfigRead();
            SEAbusConfig PConfig = (SEAbusConfig)P.Config;

            if (PConfig.Mode == SEAbusConfig.SM_SEANET)
            {
                return;
            }

            SqlConnection cnnAEM = null;
            try
            {
                // Returns without loading when no connection is available; the outer catch closes
                // the connection on any error that escapes the inner block.
                cnnAEM = GetAEM_DB();
                if (cnnAEM == null)
                    return;
                cnnAEM.Open();

                try
                {
                    SqlCommand cmdAEM = new SqlCommand();
                    cmdAEM.Connection = cnnAEM;

                    cmdAEM.CommandText = "SELECT COUNT (*) FROM SEA_DevRegisters WHERE DeviceID = @DeviceID";
                    cmdAEM.Parameters.AddWithValue("@DeviceID", this.DevID);
                    // The row count sizes all three arrays, so RegisterID values must run from 0
                    // to count minus 1; any other ID throws and ends the load.
                    NumRegs = (int)cmdAEM.ExecuteScalar();

                    Regs = new RegisterList(NumRegs);
                    RegInfos = new RegInfoList(NumRegs);
                    MathRegInfos = new MathRegInfo[NumRegs];

                    bool[] tempDefRTs = new bool[NumRegs];

                    cmdAEM.CommandText = "SELECT RegisterID, Name, DDEName, DataSize, DataTypeID, CategoryID, DefRTReg FROM SEA_DevRegisters WHERE DeviceID = @DeviceID";
                    
                    SqlDataReader readerAEM = cmdAEM.ExecuteReader();
                    while (readerAEM.Read())
                    {
                        int rid = readerAEM.GetInt32(0);
                        String name = readerAEM.GetString(1);
                        String DDEName = readerAEM.GetString(2);
                        ushort size = (ushort)(readerAEM.GetInt32(3));
                        ushort type = (ushort)(readerAEM.GetInt32(4));
                        ushort cat = (ushort)(readerAEM.GetInt32(5));
                        tempDefRTs[rid] = (bool)(readerAEM.GetBoolean(6));
                        // RegInfos was just recreated empty, so InitStaticReg fills the slot here
                        // unless a RegisterID repeats.
                        InitStaticReg(name, DDEName, rid, size, type, (RegCategories)cat);
                        InitReg(rid);
                    }
                    readerAEM.Close();

                    for (int I = 0; I < NumRegs; I++)
                    {
                        cmdAEM.CommandText = "SELECT COUNT (*) FROM SEA_MLComponents WHERE DevID = @DevID AND RegID = @RegID";
                        cmdAEM.Parameters.Clear();
                        cmdAEM.Parameters.AddWithValue("@DevID", this.DevID);
                        cmdAEM.Parameters.AddWithValue("@RegID", I);
                        int MathCount = (int)cmdAEM.ExecuteScalar();

                        Register[] RegList = new Register[MathCount];
                        double[] ConstList = new double[MathCount];
                        byte[] FnList = new byte[MathCount];

                        // Runs one query per component number J, so components are looked up by
                        // CompNum from 0 to MathCount minus 1; a number with no row leaves
                        // operator 0 (+) with constant 0 in that slot.
                        for (int J = 0; J < MathCount; J++)
                        {
                            cmdAEM.CommandText = "SELECT OperatorID, Const, CompDevID, CompRegID FROM SEA_MLComponents WHERE DevID = @DevID AND RegID = @RegID AND CompNum = @CompNum";
                            cmdAEM.Parameters.Clear();
                            cmdAEM.Parameters.AddWithValue("@DevID", this.DevID);
                            cmdAEM.Parameters.AddWithValue("@RegID", I);
                            cmdAEM.Parameters.AddWithValue("@CompNum", J);
                            readerAEM = cmdAEM.ExecuteReader();
                            while (readerAEM.Read())
                            {
                                FnList[J]=(byte)(readerAEM.GetInt32(0));
					            ConstList[J]=(double)(readerAEM.GetDouble(1));
                                // A NULL CompDevID marks a constant component, matching how
                                // ConfigWrite stores constants.
                                if (readerAEM.IsDBNull(2))
                                {
                                    RegList[J] = null;
                                }
                                else
                                {
                                    short d = (short)(readerAEM.GetInt32(2));
                                    short r = (short)(readerAEM.GetInt32(3));
                                    // The operand device must already be known to DM with its Regs
                                    // filled, and CompRegID is used directly as an index into that
                                    // device's Regs.
                                    DDI T = DM.GetDevByID(d);
                                    RegList[J] = T.Regs[r];
                                }
                            }
                            readerAEM.Close();
                        }

                        MathRegInfos[I] = new MathRegInfo(RegList, ConstList, FnList, MathCount, Regs[I], tempDefRTs[I]);

                    }
                    readerAEM.Close();
                }
                catch (Exception)
                {
                }

                // Also reached after an error in the block above, which ends loading silently and
                // leaves any MathRegInfos entries not yet reached as null.
                cnnAEM.Close();
            }
            catch (Exception e)
            {
                String error = e.Message;
                if (cnnAEM != null && cnnAEM.State != System.Data.ConnectionState.Closed)
                    cnnAEM.Close();
            }
        }

        /// <summary>
        /// Rewrites this device's rows in both tables from the in-memory arrays: it drops foreign
        /// keys, deletes and reinserts the register rows, changes the component table's columns,
        /// deletes and reinserts components, then adds the device foreign key back. Most steps
        /// swallow their own errors so later steps still run; an error from Open is not caught
        /// here.
        /// </summary>
        public override void ConfigWrite()
        {
            base.ConfigWrite();
            
            SqlConnection cnnAEM = GetAEM_DB();
            if (cnnAEM == null)
                return;
            cnnAEM.Open();

            try
            {
                SqlCommand cmdAEM = new SqlCommand();
                cmdAEM.Connection = cnnAEM;

                try
                {
                    // Failures of these drops are ignored, so the rewrite continues.
                    cmdAEM.CommandText = "ALTER TABLE SEA_DevRegisters DROP CONSTRAINT FK_SEA_DevRegisters_SEA_EDataTypes";
                    cmdAEM.ExecuteNonQuery();
                    cmdAEM.CommandText = "ALTER TABLE SEA_MLComponents DROP CONSTRAINT FK_SEA_MLComponents_SEA_Devices";
                    cmdAEM.ExecuteNonQuery();
                    cmdAEM.CommandText = "ALTER TABLE SEA_MLComponents DROP CONSTRAINT FK_SEA_MLComponents_SEA_DevRegisters";
                    cmdAEM.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    String error = e.ToString();
                }

                cmdAEM.CommandText = "DELETE FROM SEA_DevRegisters WHERE DeviceID = @DeviceID";
                cmdAEM.Parameters.Clear();
                cmdAEM.Parameters.AddWithValue("@DeviceID", this.DevID);
                cmdAEM.ExecuteNonQuery();

                for (int I = 0; I < NumRegs; I++)
                {
                    try
                    {
                        // DataSize is derived from the type, not from the register's stored size:
                        // 1 byte for Char and UChar, 2 for Short and UShort, 8 for Double and
                        // TimeType, and 4 for every other type.
                        int size = 4;
                        switch ((DataTypes)Regs[I].Info.Type)
                        {
                            case DataTypes.Char:
                            case DataTypes.UChar:
                                size = 1;
                                break;
                            case DataTypes.Short:
                            case DataTypes.UShort:
                                size = 2;
                                break;
                            default:
                            case DataTypes.Int:
                            case DataTypes.UInt:
                            case DataTypes.TBitField:
                            case DataTypes.Float:
                            case DataTypes.TFloat1_Math:
                            case DataTypes.TFloat2_Math:
                            case DataTypes.TFloat3_Math:
                                size = 4;
                                break;
                            case DataTypes.Double:
                            case DataTypes.TimeType:
                                size = 8;
                                break;
                        }

                        // A failing insert skips only that register's row; DisplayName repeats
                        // Name, and CurMM and DefMMReg are always 1.
                        cmdAEM.CommandText = "INSERT INTO SEA_DevRegisters (RegisterID, DeviceID, Name, CategoryID, DDEName, DataTypeID, DataSize, DisplayName, CurRT, CurMM, DefRTReg, DefMMReg) VALUES (" +
                            "@RegisterID, @DeviceID, @Name, @CategoryID, @DDEName, @DataTypeID, @DataSize, @DisplayName, @CurRT, @CurMM, @DefRTReg, @DefMMReg)";
                        cmdAEM.Parameters.Clear();
                        cmdAEM.Parameters.AddWithValue("@RegisterID", I);
                        cmdAEM.Parameters.AddWithValue("@DeviceID", this.DevID);
                        cmdAEM.Parameters.AddWithValue("@Name", Regs[I].Info.Name ?? String.Empty);
                        cmdAEM.Parameters.AddWithValue("@CategoryID", (int)Regs[I].Info.Category);
                        cmdAEM.Parameters.AddWithValue("@DDEName", Regs[I].Info.DDEName ?? String.Empty);
                        cmdAEM.Parameters.AddWithValue("@DataTypeID", (int)Regs[I].Info.Type);
                        cmdAEM.Parameters.AddWithValue("@DataSize", size);
                        cmdAEM.Parameters.AddWithValue("@DisplayName", Regs[I].Info.Name ?? String.Empty);
                        cmdAEM.Parameters.AddWithValue("@CurRT", MathRegInfos[I].DefRT ? 1 : 0);
                        cmdAEM.Parameters.AddWithValue("@CurMM", 1);
                        cmdAEM.Parameters.AddWithValue("@DefRTReg", MathRegInfos[I].DefRT ? 1 : 0);
                        cmdAEM.Parameters.AddWithValue("@DefMMReg", 1);
                        cmdAEM.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        String ee = e.Message;
                    }
                }

                cmdAEM.Parameters.Clear();

                try
                {
                    // Any error from these schema statements is ignored.
                    cmdAEM.CommandText = "ALTER TABLE SEA_MLComponents DROP COLUMN CompID, RegisterID, OperatorID, Const, DeviceID, Sequence, RealDeviceID, RealRegID";
                    cmdAEM.ExecuteNonQuery();
                    cmdAEM.CommandText = "ALTER TABLE SEA_MLComponents ADD DevID PRIMARY KEY, RegID, CompNum int, OperatorID int, Const float, CompDevID int, CompRegID int";
                    cmdAEM.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    String error = e.ToString();
                }

                cmdAEM.CommandText = "DELETE FROM SEA_MLComponents WHERE DevID = @DevID";
                cmdAEM.Parameters.Clear();
                cmdAEM.Parameters.AddWithValue("@DevID", this.DevID);
                cmdAEM.ExecuteNonQuery();

                for (int I = 0; I < NumRegs; I++)
                {
                    // Component J is written with CompNum J, the number ConfigRead queries by to
                    // rebuild the arrays in order.
                    for (int J = 0; J < MathRegInfos[I].Count; J++)
                    {
                        cmdAEM.Parameters.Clear();
                        cmdAEM.Parameters.AddWithValue("@DevID", this.DevID);
                        cmdAEM.Parameters.AddWithValue("@RegID", I);
                        cmdAEM.Parameters.AddWithValue("@CompNum", J);
                        cmdAEM.Parameters.AddWithValue("@OperatorID", (int)MathRegInfos[I].FnList[J]);
						if (MathRegInfos[I].RegList[J] == null)
						{
                            cmdAEM.CommandText = "INSERT INTO SEA_MLComponents (DevID, RegID, CompNum, OperatorID, Const, CompDevID, CompRegID) VALUES (" +
                                "@DevID, @RegID, @CompNum, @OperatorID, @Const, NULL, NULL)";
                            cmdAEM.Parameters.AddWithValue("@Const", MathRegInfos[I].ConstList[J]);
						}
						else
						{
                            // Register components store Const 0 with the operand's device ID and
                            // RegID, which ConfigRead resolves through DM and that device's Regs.
                            cmdAEM.CommandText = "INSERT INTO SEA_MLComponents (DevID, RegID, CompNum, OperatorID, Const, CompDevID, CompRegID) VALUES (" +
                                "@DevID, @RegID, @CompNum, @OperatorID, 0, @CompDevID, @CompRegID)";
                            cmdAEM.Parameters.AddWithValue("@CompDevID", MathRegInfos[I].RegList[J].D.DevID);
                            cmdAEM.Parameters.AddWithValue("@CompRegID", MathRegInfos[I].RegList[J].RegID);
						}
                        cmdAEM.ExecuteNonQuery();
                    }
                }

                cmdAEM.Parameters.Clear();
                // Restores the device foreign key with cascading delete, so deleting a device row
                // removes its components; WITH NOCHECK skips checking existing rows.
                cmdAEM.CommandText = "ALTER TABLE SEA_MLComponents WITH NOCHECK ADD CONSTRAINT FK_SEA_MLComponents_SEA_Devices FOREIGN KEY (DevID) REFERENCES SEA_Devices (DeviceID) ON DELETE CASCADE";
                cmdAEM.ExecuteNonQuery();

                cnnAEM.Close();
            }
            catch (Exception e)
            {
                String error = e.Message;
                if (cnnAEM != null && cnnAEM.State != System.Data.ConnectionState.Closed)
                    cnnAEM.Close();
            }
        }
      
        /// <summary>
        /// Starts reads for each register that has a pending or continuous get request and no
        /// replies outstanding. For each distinct operand register it raises CountDown, subscribes
        /// the calculation's callback and sets the operand's GetRequest. Example: operands A,
        /// constant, A, B give CountDown 2 with one subscription each to A and B. A register built
        /// only from constants is signalled at once.
        /// </summary>
        public override void Poll()
        {
            LogWriteEntry(LogLevel.DEBUG, "Poll ()", EventLogEntryType.Information);
            try
            {
                for (int I = 0; I < this.NumRegs; I++)
                {
                    if (this.Regs[I].GetRequest || this.Regs[I].ContinGet > 0)
                    {
                        // Skipped while replies are outstanding, so the same operands are not
                        // subscribed and counted twice.
                        if (this.MathRegInfos[I].CountDown != 0)
                        {
                            continue;
                        }

                        bool FoundReg = false;
                        for (int J = 0; J < this.MathRegInfos[I].Count; J++)
                        {
                            // An error with one component is logged with its index, and the loop
                            // goes on with the next component.
                            try
                            {
                                if (this.MathRegInfos[I].RegList[J] != null)
                                {
                                    FoundReg = true;

                                    // P is true when this operand already appeared at an earlier
                                    // component index, so each register is requested and counted
                                    // once, matching the single decrement ReadCountDown makes per
                                    // callback.
                                    bool P = false;
                                    for (int K = 0; K < J; K++)
                                    {
                                        if (this.MathRegInfos[I].RegList[J] == this.MathRegInfos[I].RegList[K])
                                            P = true;
                                    }
                                    if (!P)
                                    {
                                        this.MathRegInfos[I].CountDown++;
                                        this.MathRegInfos[I].RegList[J].CallBack += this.MathRegInfos[I].DCB;
                                        this.MathRegInfos[I].RegList[J].GetRequest = true;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                LogWriteEntry(LogLevel.ALWAYS, "Invalid component configured in Math/Logic device: " + Name + " Register: " + Regs[I].Info.Name + " Component: " + J, EventLogEntryType.Information);
                            }
                        }

                        if (!FoundReg)
                        {
                            this.Regs[I].ValueSet = true;
                            this.Regs[I].GetRequest = false;
                            this.Regs[I].DoCallBacks();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogWriteEntry(LogLevel.DEBUG, "Error in DDIMath.Poll " + e.Message, EventLogEntryType.Error);
            }
		}
    }
}
