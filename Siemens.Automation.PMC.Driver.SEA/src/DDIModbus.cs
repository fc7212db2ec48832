namespace Siemens.Automation.PMC.Driver.SEA {
    using System;
    using System.Data;
    using System.Collections;
    using System.IO;
    using System.Text;
    using System.Data.SqlClient;
    using Siemens.Automation.PMC.Comm;
    using Siemens.Automation.PMC.Base.DOM;
    using System.Xml;

    public partial class DDIModbus : DDI {

        // Device Registers on Modbus RTU Communications Protocol
        private const int TCSI_745 = 56391;      // W1 or W2 phase current (mult 10) (D230); power system dependent
        private const int PCSI_745 = 58433;      // VO of pos seq current (mult. 100) (D842); power system dependent
        private const int W1PHCT_745 = 44387;    // W1 phase CT primary (Amps) (D095)
        private const int W1GNDCT_745 = 44388;   // W1 ground CT primary (Amps) (D096)
        private const int W2PHCT_745 = 44403;    // W2 phase CT primary (Amps) (D120)
        private const int W2GNDCT_745 = 44404;   // W2 ground CT primary (Amps) (D121)
        private const int W3PHCT_745 = 44419;    // W3 phase CT primary (Amps) (D145)
        private const int W3GNDCT_745 = 44420;   // W3 ground CT primary (Amps) (D146)
        private const int VT_745 = 44724;        // VT nominal secondary voltage (volts) (D440)

        private const int TMCS_750 = 48450;	     // Metered current source select (D639)
        private const int PHCT_750 = 44353;      // Phase CT primary (Amps) (D057)
        private const int GNDCT_750 = 44355;     // Ground CT primary (Amps) (D058)
        private const int SGCT_750 = 44366;      // Sensitive ground CT primary (Amps) (D069)
        private const int VTRT_750 = 44364;      // Bank VT ratio phase/main (D067)
        private const int VTSECV_750 = 44363;    // Bank VT nominal secondary voltage (volts) (D066)
        private const int BVTRT_750 = 44358;     // Bus VT ratio (D061)
        private const int BVTSECV_750 = 44357;   // Bus VT nominal secondary voltage (volts) (D060)
        private const int ARPEM_750 = 40791;     // An.Proc.Eng.Mode (C350)
        private const int AO1P_750 = 46337;      // Analog out 1 parameter (7)
        private const int AO2P_750 = 46341;      // Analog out 2 parameter (7)
        private const int AO3P_750 = 46345;      // Analog out 3 parameter (7)
        private const int AO4P_750 = 46349;      // Analog out 4 parameter (7)
        private const int AO5P_750 = 46353;      // Analog out 5 parameter (7)
        private const int AO6P_750 = 46357;      // Analog out 6 parameter (7)
        private const int AO7P_750 = 46361;      // Analog out 7 parameter (7)
        private const int AO8P_750 = 46365;      // Analog out 8 parameter (7) 
        private const int DLCS_750 = 48706;
        private const int CH1S_750 = 44326;      // Snapshot Event Channel 1 Source (19)
        private const int CH2S_750 = 44327;      // Snapshot Event Channel 2 Source (19)
        private const int CH3S_750 = 44328;      // Snapshot Event Channel 3 Source (19)
        private const int CH4S_750 = 44329;      // Snapshot Event Channel 4 Source (19)
        private const int CH5S_750 = 44330;      // Snapshot Event Channel 5 Source (19)
        private const int CH6S_750 = 44331;      // Snapshot Event Channel 6 Source (19)
        private const int CH7S_750 = 44332;      // Snapshot Event Channel 7 Source (19)
        private const int CH8S_750 = 44333;      // Snapshot Event Channel 8 Source (19)
        

        // The ModbusRegister values shown below are applicable for CM-4020E and DMM-425
        private const int PPS_CM4000 = 43214;    // PPS Phase selection
        private const int VS_DMM425 = 40147;     // Voltage sensor configuration 
        private const int AS_DMM425 = 40147;     // Auxiliary sensor
        // The modbus register values shown above are applicable for CM-4020E and DMM-425

        // The ModbusRegister values shown below are applicable for PM-650
        private const int PS_PM650 = 42024;      // Power sensor configuration
        private const int PNAS_CM4000 = 43210;   // Primary Neutral current for Primary PNS (CTP)
        private const int PGAS_CM4000 = 43211;   // Primary Ground current for Primary PNS (CTP)
        private const int PVS_CM4000 = 43212;    // Primary Voltage factor for Primary PNS (CTP)
        private const int VS_PM650 = 42023;      // Voltage sensor configuration
        private const int PAS_CM4000 = 43209;    // Scale factors for Primary current summation (CTP)
        private const int AS_PM650 = 42020;      // Auxiliary sensor configuration
        private const int PT_CM4000 = 43206;     // Trip counter mode (CTP)
        private const int PW_PM650 = 42028;      // Power sensor total weighing
        // The Modbus Register values shown above are applicable for PM-650

        private const int REG_NOT_FOUND = -1;
        /// <summary>
        /// The register lists grow in steps of this many entries.
        /// </summary>
        private const int ARRAY_INCREMENT = 1000;



        /// <summary>
        /// private property for knowing what is the size of the array - 
        /// to determine what should be done when NumRegisters is greater than ModbusRegsArraySize
        /// </summary>
        private int ModbusRegsArraySize;


        /// <summary>
        /// file name of the template the registers were last read from
        /// </summary>
        public string TemplateFilename;

        public static void UpdateDevTypeRegisters () {
        }

        /// <summary>
        /// An existing RegisterInfo at index R is reused. Only a new Register object is created and
        /// bound to it.
        /// </summary>
        public void InitReg (string Name, string DDEName, int R, UInt16 Size, UInt16 Type, RegCategories Cat) {
            RegisterInfo RegInfo;

            if (RegInfos[R] == null) {
                RegInfo = new RegisterInfo (Name, DDEName, Size, Type, Cat);
                RegInfos[R] = RegInfo;
            }

            // The Register is created from the info list, so the register and its info share the
            // same index R.
            Register ThisReg = new Register (RegInfos[R], this);

            Regs[R] = ThisReg;
            ThisReg.RegID = R;

        }

        /// <summary>
        /// determines the value for which is equal to 3 registers
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        private static double ThreeRegsToDouble (byte[] Value) {
            Union Conv = new Union ();

            Conv.UIoff2 = 0;
            Conv.US = 0;
            Conv.B0 = Value[0];
            Conv.B1 = Value[1];
            Conv.B2 = Value[2];
            Conv.B3 = Value[3];
            Conv.B4 = Value[4];
            Conv.B5 = Value[5];
            // The upper 32-bit part is weighted by 65536 and added to the lower 16-bit part. For
            // example, 2 and 5 give 131077.
            return (Conv.UIoff2 * 65536 + Conv.US);
        }

        /// <summary>
        /// determines the value which is equal to two registers from unsigned int
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        private static UInt32 TwoRegToUnsignedInt (byte[] Value) {
            Union Conv = new Union ();
            Conv.UI = 0;
            // The two registers are word-swapped, so bytes 2 and 3 go into B0 and B1, and bytes 0
            // and 1 into B2 and B3. The first register ends up as the high half.
            Conv.B0 = Value[2];
            Conv.B1 = Value[3];
            Conv.B2 = Value[0];
            Conv.B3 = Value[1];
            return Conv.UI;
        }

        /// <summary>
        /// determines the value which is equal to two registers
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        private static Int32 TwoRegToInt (byte[] Value) {
            Union Conv = new Union ();
            Conv.I = 0;
            // This uses the same word order as the unsigned version, but the result is read back
            // as a signed 32-bit value.
            Conv.B0 = Value[2];
            Conv.B1 = Value[3];
            Conv.B2 = Value[0];
            Conv.B3 = Value[1];
            return Conv.I;
        }

        /// <summary>
        /// determines the reg Index in the RegisterInfoList of the corresponding thisreg
        /// </summary>
        /// <param name="ThisReg"></param>
        /// <returns></returns>
        private Int32 GetMatchingRegsIndex (Register ThisReg) {
            // The search compares by reference and returns the first matching index among the
            // first NumRegs entries.
            if (Regs.Length == 0 || this.NumRegs == 0) return REG_NOT_FOUND;

            Int32 Index = 0;
            while (Index < NumRegs && Regs[Index] != ThisReg) Index++;

            if (Index < NumRegs && Regs[Index] == ThisReg)
                return Index;
            else
                return REG_NOT_FOUND;
        }

        /// <summary>
        /// determines if RegNum corresponds to a ModbusRegister
        /// </summary>
        /// <param name="RegNum"></param>
        /// <returns></returns>
        private Int32 GetModbusRegisterIndex ( Int32 RegNum ) {
            // This is a linear search by Modbus register number, and the first match wins.
            if (MBRegPktInfos.Length == 0 || this.NumRegs == 0) 
                return REG_NOT_FOUND;

            Int32 Index = 0;
            while (Index < NumRegs && ((MBRegPktInfo) MBRegPktInfos[Index]).RegNum != RegNum) Index++;
            
            if ( Index < NumRegs && ((MBRegPktInfo) MBRegPktInfos[Index]).RegNum == RegNum)
                return Index;
            else
                return REG_NOT_FOUND;
        }

        /// <summary>
        /// adds a new register to RegisterInfos and MBRegPktInfos
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="DType"></param>
        /// <param name="Size"></param>
        /// <param name="Category"></param>
        /// <param name="RegNum"></param>
        /// <param name="ReadFn"></param>
        /// <param name="Type"></param>
        /// <param name="Scale"></param>
        /// <param name="Mask"></param>
        /// <returns></returns>
        private bool AddReg (String Name, UInt16 DType, UInt16 Size, Byte Category, UInt16 RegNum,
            Byte ReadFn, Byte WriteFn, Int16 Type, float Scale, UInt16 Mask) {
            StringBuilder NetName=new StringBuilder(Name.Length);
            for (Int32 i=0; i<Name.Length; i++)
            {
                // The DDE name drops spaces, hyphens and lowercase vowels and keeps at most 24
                // characters. For example, "Phase A Current" becomes "PhsACrrnt".
                if (Name[i]!=' ' && Name[i]!='a' && Name[i]!='e' && Name[i]!='i' && Name[i]!='o' && Name[i]!='u' && Name[i]!='-' && NetName.Length<24)
                    NetName.Append(Name[i]);
            }

            return AddReg(Name,NetName.ToString(),DType,Size,Category,RegNum,ReadFn,WriteFn,Type,Scale,Mask);
        }

        private bool AddReg (String Name, String DDEName, UInt16 DType, UInt16 Size, Byte Category, UInt16 RegNum,
            Byte ReadFn, Byte WriteFn, Int16 Type, float Scale, UInt16 Mask) {

          if (Size < 0) Size = 0;                // zero is DDE output only

          // The three parallel lists grow together by ARRAY_INCREMENT so that index N always
          // refers to the same register in each. Only the first NumRegs entries are copied.
          if (NumRegs >= ModbusRegsArraySize) { // true when a new register is to be added but the array is completed
              RegInfoList TempRegInfo = new RegInfoList(ModbusRegsArraySize + ARRAY_INCREMENT);
              int i;
              for (i = 0; i < NumRegs; i++) {
                  TempRegInfo[i] = RegInfos[i];
              }
              RegPktInfoList TempRegPktInfo = new RegPktInfoList(ModbusRegsArraySize + ARRAY_INCREMENT);
              for (i = 0; i < NumRegs; i++) {
                  TempRegPktInfo[i] = MBRegPktInfos[i];
              }
              RegisterList TempReg = new RegisterList(ModbusRegsArraySize + ARRAY_INCREMENT);
              for (int j = 0; j < NumRegs; j++) {
                  TempReg[j] = Regs[j];
              }
              RegInfos = TempRegInfo;
              MBRegPktInfos = TempRegPktInfo;
              Regs = TempReg;
              ModbusRegsArraySize += ARRAY_INCREMENT;
          }
          // The info, packet info and Register entries for a new register are written at the same
          // index, NumRegs, before the count is advanced.
          RegInfos[NumRegs] = new RegisterInfo(Name, DDEName, Size, DType, (RegCategories)Category);
          MBRegPktInfos[NumRegs] = new MBRegPktInfo(RegNum, ReadFn, WriteFn, Type);
          Regs[NumRegs] = new Register(RegInfos[NumRegs], this);

          Regs[NumRegs].Scale = Scale;
          Regs[NumRegs].Mask = Mask;

          NumRegs++;
          return true;
        }

        private bool RemoveReg (int Re) {
            if (Re >= NumRegs)   return false;

            // All three lists are shifted down one from the removed index so they stay aligned.
            // The freed last slot is cleared in the info and Register lists.
            for (int l = Re; l < NumRegs - 1; l++)  // shift all down one 
                MBRegPktInfos[l] = MBRegPktInfos[l + 1];

            for (int i = Re; i < (NumRegs - 1); i++)  // shift all down one 
                RegInfos[i] = RegInfos[i + 1];
            RegInfos[NumRegs - 1] = null;
            for (int i = Re; i < (NumRegs - 1); i++)  // shift all down one 
                Regs[i] = Regs[i + 1];
            Regs[NumRegs - 1] = null;
            NumRegs--;
            // if this is the last part of the deleted template, null all the array entries.
            if (NumRegs == 0) {
                this.RegInfos = null;
                this.MBRegPktInfos = null;
                this.Regs = null;
                this.ModbusRegsArraySize = 0;
            }
            return true;
        }

        public void AddCommRegs () {
            // The status register uses data type 8, size 1, category 5, address 0, no read or
            // write function and type -1. Both its states compare only the low byte, where 1 means
            // Ok and 0 means FAIL.
            AddReg("Communications Status", "Comm", (ushort)8, (ushort)1, (byte)5, (ushort)0, (byte)0, (byte)0, (Int16)(-1), (float)1, (ushort)0xffff);  // Communication Status
            RegInfos[NumRegs - 1].NumStrings = 2;
            RegInfos[NumRegs - 1].Strings = new String[2];
            RegInfos[NumRegs - 1].StrValues = new Int32[2];
            RegInfos[NumRegs - 1].BitMasks = new UInt16[2];
            RegInfos[NumRegs - 1].Strings[0] = "Ok";
            RegInfos[NumRegs - 1].StrValues[0] = 1;
            RegInfos[NumRegs - 1].BitMasks[0] = 0x00FF;
            RegInfos[NumRegs - 1].Strings[1] = "FAIL";
            RegInfos[NumRegs - 1].StrValues[1] = 0;
            RegInfos[NumRegs - 1].BitMasks[1] = 0x00FF;

            // This is the filtered twin of the status register, with data type 9 and the same
            // Ok/FAIL strings.
            AddReg("Communications Status Filtered", "CommF", (ushort)9, (ushort)1, (byte)5, 0, (byte)0, (byte)0, (Int16)(-1), (float)1, (ushort)0xffff);
            RegInfos[NumRegs - 1].NumStrings=2;
            RegInfos[NumRegs - 1].Strings = new String[2];
            RegInfos[NumRegs - 1].StrValues = new Int32[2];
            RegInfos[NumRegs - 1].BitMasks = new UInt16[2];
            RegInfos[NumRegs - 1].Strings[0] = "Ok";
            RegInfos[NumRegs - 1].StrValues[0] = 1;
            RegInfos[NumRegs - 1].BitMasks[0] = 0x00FF;
            RegInfos[NumRegs - 1].Strings[1] = "FAIL";
            RegInfos[NumRegs - 1].StrValues[1] = 0;
            RegInfos[NumRegs -1].BitMasks[1] = 0x00FF;
        }

        public void SetRegInfoStrings (Int32 SelR, Int32 NumStrin, String[] Strin, Int32[] StrValu, UInt16[] BitMas) {
            Regs[SelR].Info.NumStrings = (byte)NumStrin;
            Regs[SelR].Info.Strings = Strin;
            Regs[SelR].Info.StrValues = StrValu;
            Regs[SelR].Info.BitMasks = BitMas;
            // Type 12 marks the register as carrying an enumerated string list.
            Regs[SelR].Info.Type = 12;
        }

        /// <summary>
        /// reads the Templates from the Xml document passed as input and updates the registerinfo accordingly.
        /// </summary>
        /// <param name="TemplateFile"></param>
        public void ReadTemplate(string TemplateFile) {
            try {
                FileStream myFileStream = new FileStream(TemplateFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                while (NumRegs != 0) {
                    if (Regs[NumRegs - 1] != null) {
                        this.RemoveReg(NumRegs - 1);
                    }
                }

                TemplateFilename = TemplateFile;

                XmlTextReader reader = new XmlTextReader(myFileStream);
                // With no resolver, external entities and DTDs referenced by the template are not
                // fetched.
                reader.XmlResolver = null;
                System.Collections.Stack xmlElementStack = new System.Collections.Stack();

                String xmlElementName = null;
                String xmlElementValue = null;
                String regName = null;

                UInt16 regType = 0;
                Byte regCate = 0;
                UInt16 regAddr = 0;
                uint regNum = 0;
                UInt16 regMask = 0xffff;
                float regScale = 1;
                Byte regReadFn = 3;
                Byte regWriteFn = 16;
                Int16 regDigits = 0;

                String[] enumList = null;
                Int32[] valList = null;
                UInt16[] bitmasklist = null;
                Int32 numListStrings = 0;
                bool enumListParsed = false;
                bool[] cRT = null;
                bool[] mmRT = null;
                ArrayList tTL = ArrayList.Synchronized(new ArrayList());
                ArrayList tSL = ArrayList.Synchronized(new ArrayList());

                // This is the default capability mask for every template. The template can only
                // add bits to it, never clear them.
                ulong capabilities = 0xC7B3;

                bool repeat = false;
                try {
                    // When repeat is set after an end element, the loop runs the switch again on
                    // the current node without advancing the reader.
                    while (repeat || reader.Read()) {
                        repeat = false;

                        try {
                            switch (reader.NodeType) {
                                case XmlNodeType.Element: // The node is an element.  Name and attribute info available
                                    xmlElementStack.Push(reader.Name);
                                    xmlElementName = reader.Name;
                                    // Only these fields are reset per REG. The name, type and
                                    // register number keep their values from the previous REG
                                    // unless the template supplies them again. The enum arrays are
                                    // cleared once a register has taken them.
                                    if (xmlElementName == "REG") {
                                        regCate = 1;
                                        regReadFn = 3;
                                        regWriteFn = 16;
                                        regDigits = 0;
                                        regMask = 0xFFFF;
                                        regScale = 1f;
                                        enumListParsed = false;
                                    }
                                    // numListStrings indexes the STRING, VALUE and MASK entries of
                                    // one list. It is reset here and advanced at each ENUM end
                                    // tag, so the three arrays stay aligned by entry.
                                    if (xmlElementName == "ENUMLIST") {
                                        numListStrings = 0;
                                    }
                                    
                                    if (xmlElementName == "REALTIME") {
                                        // The extra two slots leave room for the two
                                        // communication-status registers appended after parsing. A
                                        // DEFRTREG index must be below the register count at the
                                        // REALTIME tag plus 2.
                                        cRT = new Boolean[NumRegs + 2];
                                    }
                                    if (xmlElementName == "MINMAX") {
                                        // Sized the same way as the real-time flags, so DEFMMREG
                                        // indices follow the same limit.
                                        mmRT = new Boolean[NumRegs + 2];
                                    }

                                    break;
                                case XmlNodeType.Text:
                                    xmlElementValue = reader.Value;

                                    switch (xmlElementName) {
                                        case "TYPENAME":
                                            this.TypeName = xmlElementValue;
                                            break;
                                        case "STANDARDDIAGRAM" :
                                            // A nonzero flag ORs a capability bit onto the default
                                            // mask. A value that is not a number throws and is
                                            // skipped by the per-node catch.
                                            if (Convert.ToUInt16(xmlElementValue) > 0) capabilities = capabilities | 0x40000000000000;
                                            break;
                                        case "DEVICECONFIGURATION":
                                            if (Convert.ToUInt16(xmlElementValue) > 0) capabilities = capabilities | 0x200000000000000;
                                            break;
                                        case "NAME":
                                            regName = xmlElementValue;
                                            break;
                                        case "TYPE":
                                            regType = Convert.ToUInt16(xmlElementValue);
                                            // Types 100 to 105 are stored as type 0, and 106 to
                                            // 127 as type 4. Other values are kept.
                                            if (regType >= 100 && regType < 106) regType = 0;
                                            if (regType >= 106 && regType <= 127) regType = 4;
                                            break;
                                        case "CATEGORY":
                                            regCate = Convert.ToByte(xmlElementValue);
                                            break;
                                        case "MBREGCOUNT":
                                            regDigits = Convert.ToInt16(xmlElementValue);
                                            break;
                                        case "MBREGNUM":
                                            regNum = Convert.ToUInt32(xmlElementValue);
                                            break;
                                        case "READFN":
                                            regReadFn = Convert.ToByte(xmlElementValue);
                                            break;
                                        case "SCALE":
                                            regScale = Convert.ToSingle(xmlElementValue);
                                            break;
                                        case "VALMASK":
                                            regMask = Convert.ToUInt16(xmlElementValue);
                                            break;
                                        case "WRITEFN":
                                            regWriteFn = Convert.ToByte(xmlElementValue);
                                            break;
                                        // Preallocates the enum arrays when the count is known.
                                        // The STRING, VALUE and MASK cases grow them one entry at
                                        // a time when no count is given or it is too small.
                                        case "NUMSTRINGS":
                                            Int32 numStrings = Convert.ToUInt16(xmlElementValue);
                                            enumList = new String[numStrings];
                                            valList = new Int32[numStrings];
                                            bitmasklist = new UInt16[numStrings];
                                            break;
                                        case "STRING":
                                            try {
                                                if (enumList == null) {
                                                    // Growth is to exactly numListStrings + 1, so each
                                                    // new entry costs one copy of the array.
                                                    enumList = new String[numListStrings+1];
                                                }
                                                else if (enumList.Length < numListStrings + 1) {
                                                    String[] tempEnumList = new String[numListStrings + 1];
                                                    for (int i = 0; i < enumList.Length; i++) {
                                                        tempEnumList[i] = enumList[i];
                                                    }
                                                    enumList = tempEnumList;
                                                }
                                                enumList[numListStrings] = xmlElementValue;
                                            }
                                            catch (Exception e) {
                                                String s = e.Message;   // needed so the compiler won't complain that e is assigned to but not used
                                            }
                                            break;
                                        case "VALUE":
                                            try {
                                                if (valList == null) {
                                                    valList = new Int32[numListStrings+1];
                                                }
                                                else if (valList.Length < numListStrings + 1) {
                                                    Int32[] tempValList = new Int32[numListStrings + 1];
                                                    for (int i = 0; i < valList.Length; i++) {
                                                        tempValList[i] = valList[i];
                                                    }
                                                    valList = tempValList;
                                                }
                                                valList[numListStrings] = Convert.ToInt32(xmlElementValue);
                                            }
                                            catch (Exception e) {
                                                String s = e.Message;   // needed so the compiler won't complain that e is assigned to but not used
                                            }
                                            break;
                                        case "MASK":
                                            try {
                                                if (bitmasklist == null) {
                                                    bitmasklist = new UInt16[numListStrings + 1];
                                                }
                                                else if (bitmasklist.Length < numListStrings + 1) {
                                                    UInt16[] tempValList = new UInt16[numListStrings + 1];
                                                    for (int i = 0; i < bitmasklist.Length; i++) {
                                                        tempValList[i] = bitmasklist[i];
                                                    }
                                                    bitmasklist = tempValList;
                                                }
                                                bitmasklist[numListStrings] = Convert.ToUInt16(xmlElementValue);
                                            }
                                            catch (Exception e) {
                                                String s = e.Message;   // needed so the compiler won't complain that e is assigned to but not used
                                            }
                                            break;
                                        case "DEFRTREG":
                                            cRT[Convert.ToUInt16(xmlElementValue)] = true;
                                            break;

                                        case "DEFMMREG":
                                            mmRT[Convert.ToUInt16(xmlElementValue)] = true;
                                            break;
                                        case "DEFTRENDREG":
                                            tTL.Add(Convert.ToUInt16(xmlElementValue));
                                            break;
                                        case "DEFSSREG":
                                            tSL.Add(Convert.ToUInt16(xmlElementValue));
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                case XmlNodeType.Attribute: // A Node Attribute
                                    break;

                                case XmlNodeType.EndElement: // The node is an end element
                                    switch (reader.Name) {
                                        case "REG":
                                            switch (regReadFn) {
                                                case 3: // holding registers
                                                    // Holding-register numbers are one-based in the
                                                    // 4xxxx range, so subtracting 40001 gives the
                                                    // zero-based protocol address, e.g. 40001 becomes 0
                                                    // and 40150 becomes 149. The cast to ushort keeps
                                                    // only the low 16 bits.
                                                    regAddr = (ushort)(regNum - (uint)40001);
                                                    break;
                                                case 4: // input registers
                                                    // Input registers are numbered from 30001, so 30001
                                                    // becomes address 0 and 30010 becomes 9. Any other
                                                    // read function uses MBREGNUM unchanged as the
                                                    // address.
                                                    regAddr = (ushort)(regNum - (uint)30001);
                                                    break;
                                                default:
                                                    regAddr = (ushort)regNum;
                                                    break;
                                            }
                                            // MBREGCOUNT is stored as the register count minus
                                            // one, and the byte size is (count + 1) * 2. For
                                            // example, MBREGCOUNT 0 gives 2 bytes (one register)
                                            // and 1 gives 4 bytes (two registers). The same value
                                            // is also passed on as the packet Type.
                                            this.AddReg(regName, regType, (ushort)((regDigits + 1) * 2), regCate, (ushort)regAddr, regReadFn, regWriteFn, regDigits, regScale, regMask);
                                            if (enumListParsed) {
                                                // The length of valList is used as the string count
                                                // and is cast to a byte in SetRegInfoStrings, so
                                                // lists longer than 255 entries wrap.
                                                SetRegInfoStrings(NumRegs - 1, valList.Length, enumList, valList, bitmasklist);
                                                enumList = null;
                                                valList = null;
                                                bitmasklist = null;
                                            }
                                            break;
                                        case "ENUM":
                                            numListStrings++;
                                            break;
                                        case "ENUMLIST":
                                            enumListParsed = true;
                                            break;
                                        default:
                                            break;
                                    }
                                    // Each end tag pops its element so xmlElementName falls back
                                    // to the parent. Text after a child closes is then matched
                                    // against the parent name.
                                    try {
                                        xmlElementName = (String)xmlElementStack.Pop();
                                        repeat = true;
                                    }
                                    catch (Exception) {
                                        // catch here - once we're done processing all the elements on our stack we will throw an exception
                                        // because it won't be able to pop the paren element we pushed on it earlier.
                                    }
                                    break;
                            }
                        }
                        catch (Exception e) {
                            String s = e.Message;   // needed so the compiler won't complain that e is assigned to but not used
                        }
                    }
                }
                catch (Exception e1) {
                    String s = e1.Message;   // needed so the compiler won't complain that e is assigned to but not used
                }

                reader.Close();

                // A template without REALTIME or MINMAX still gets all-false flag arrays, so the
                // insert loop can index them.
                if (cRT == null) cRT = new Boolean[NumRegs + 2];
                if (mmRT == null) mmRT = new Boolean[NumRegs + 2];
                // The status registers are appended after the template registers, so they always
                // take the last two register IDs.
                this.AddCommRegs();

                // Shorten the RegisterInfos Array to the size of what we've read.
                RegInfoList regInfoArray = new RegInfoList(NumRegs);
                RegPktInfoList regPktInfoArray = new RegPktInfoList(NumRegs);
                RegisterList regArray = new RegisterList(NumRegs);
                for (Int32 i = 0; i < NumRegs; i++) {
                    regInfoArray[i] = RegInfos[i];
                    regPktInfoArray[i] = MBRegPktInfos[i];
                    regArray[i] = Regs[i];
                    regArray[i].Info = regInfoArray[i];
                }
                Regs = regArray;
                RegInfos = regInfoArray;
                MBRegPktInfos = regPktInfoArray;

                SqlConnection DBConn = GetAEM_DB();
                // With no connection, nothing is stored and no trends are written, but the
                // in-memory registers are already rebuilt.
                if (DBConn != null) {
                    DBConn.Open();
                    try {
                        SqlCommand Cmd = new SqlCommand();
                        Cmd.Connection = DBConn;

                        // Rows at or above the new count are deleted first. A lower row that
                        // already exists takes the template's name, category and default flags,
                        // keeping the current flags chosen for the device; a missing row is
                        // inserted. A failed statement is skipped so the rest continue.
                        Cmd.CommandText = "DELETE FROM SEA_DevRegisters WHERE DeviceID = @DeviceID AND RegisterID >= @NumRegs";
                        Cmd.Parameters.AddWithValue("@DeviceID", DevID);
                        Cmd.Parameters.AddWithValue("@NumRegs", NumRegs);
                        Cmd.ExecuteNonQuery();

                        for (Int32 numReg = 0; numReg < NumRegs; numReg++) {
                            try {
                                Cmd.Parameters.Clear();
                                Cmd.CommandText = "UPDATE SEA_DevRegisters SET Name = @Name, CategoryID = @CategoryID, DDEName = @DDEName, DefRTReg = @CurRT, DefMMReg = @CurMM WHERE RegisterID = @RegisterID AND DeviceID = @DeviceID";
                                Cmd.Parameters.AddWithValue("@RegisterID", numReg);
                                Cmd.Parameters.AddWithValue("@DeviceID", DevID);
                                Cmd.Parameters.AddWithValue("@Name", Regs[numReg].Info.Name ?? String.Empty);
                                Cmd.Parameters.AddWithValue("@CategoryID", (int)Regs[numReg].Info.Category);
                                Cmd.Parameters.AddWithValue("@DDEName", Regs[numReg].Info.DDEName ?? String.Empty);
                                Cmd.Parameters.AddWithValue("@CurRT", cRT[numReg] ? 1 : 0);
                                Cmd.Parameters.AddWithValue("@CurMM", mmRT[numReg] ? 1 : 0);
                                if (Cmd.ExecuteNonQuery() == 0) {
                                    // DataTypeID is always 8, and the display name is the register
                                    // name. The real-time and min/max flags fill both the current and
                                    // default columns.
                                    Cmd.CommandText = "INSERT INTO SEA_DevRegisters (RegisterID, DeviceID, Name, CategoryID, DDEName, DataTypeID, DisplayName, CurRT, CurMM, DefRTReg, DefMMReg) VALUES ("
                                        + "@RegisterID, @DeviceID, @Name, @CategoryID, @DDEName, 8, @Name, @CurRT, @CurMM, @CurRT, @CurMM"
                                        + ")";
                                    Cmd.ExecuteNonQuery();
                                }
                            }
                            catch (Exception e) {
                                String s = e.Message;   // needed so the compiler won't complain that e is assigned to but not used
                            }
                        }

                        Cmd.Parameters.Clear();
                        Cmd.CommandText = "UPDATE SEA_Devices SET TemplateFn=@TemplateFn WHERE DeviceID=@DeviceID";
                        Cmd.Parameters.AddWithValue("@TemplateFn", TemplateFilename);
                        Cmd.Parameters.AddWithValue("@DeviceID", DevID);
                        Cmd.ExecuteNonQuery();

                        Cmd.Parameters.Clear();
                        Cmd.CommandText = "UPDATE SEA_Devices SET Capabilities=@Capabilities WHERE DeviceID=@DeviceID";
                        // The capability mask is stored as decimal text.
                        Cmd.Parameters.AddWithValue("@Capabilities", capabilities.ToString());
                        Cmd.Parameters.AddWithValue("@DeviceID", DevID);
                        Cmd.ExecuteNonQuery();
                    }
                    catch (Exception) { }
                    DBConn.Close();

                    // Fill a dataset with the trend lists to pass off to the database manager to store.
                    DataSet dataSet1 = new DataSet("Trend");
                    dataSet1.Tables.Add("tblRTTrend"); dataSet1.Tables["tblRTTrend"].Columns.Add("TrendID", System.Type.GetType("System.Int32")); dataSet1.Tables["tblRTTrend"].Columns.Add("TrendName", System.Type.GetType("System.String")); dataSet1.Tables["tblRTTrend"].Columns.Add("DeviceID", System.Type.GetType("System.Int32")); dataSet1.Tables["tblRTTrend"].Columns.Add("RegisterID", System.Type.GetType("System.Int32")); dataSet1.Tables["tblRTTrend"].Columns.Add("Threshold", System.Type.GetType("System.Double"));
                    DataRow dataRow1;
                    for (Int32 i = 0; i < tTL.Count; i++) {
                        dataRow1 = dataSet1.Tables["tblRTTrend"].NewRow();
                        // Every default trend row uses TrendID 0 and the name DefaultTrend_
                        // followed by the device ID. RegisterID comes straight from DEFTRENDREG.
                        dataRow1["TrendID"] = 0; dataRow1["TrendName"] = ("DefaultTrend_" + DevID); dataRow1["DeviceID"] = DevID; dataRow1["RegisterID"] = Convert.ToInt32(tTL[i]); dataRow1["Threshold"] = 0;
                        dataSet1.Tables["tblRTTrend"].Rows.Add(dataRow1);
                    }

                    // The database manager is reached over remoting only when the database is in
                    // use and at least one default trend exists.
                    if (UseAEM_DB) {
                        // Register the client side remoting object used by the DALayer in the driver.
                        DAL.DBMgr.RegisterClientSideRemoting();

                        // Create an instance of the remoting security object that gives us permission to access the db manager.
                        Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms clsPer = new Utils.ClientSecPerms();

                        // Call the driver's Add Routine - which will add the information to the DB.
                        if (tTL.Count > 0) {
                            DAL.DBMgr tempdbmgr = new DAL.DBMgr();
                            tempdbmgr.Registers.AddRTTrend(clsPer, ref dataSet1);

                        }
                    }
                }
            }
            catch (Exception e3) {
                String s = e3.Message;   // needed so the compiler won't complain that e is assigned to but not used
            }

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DDIModbus"/> class.
        /// </summary>
        /// <param name="Por"></param>
        /// <param name="A"></param>
        /// <param name="N"></param>
        /// <param name="DevID"></param>
        public DDIModbus(Port Por, int A, string N, int DevID, bool UseDB ) : base(Por, A, N, DeviceTypes.eModbus, DevID, UseDB) {
            TypeName = "Custom";

            S = new ModbusProtocol(Por);

            NumRegs = 0;

            // The object starts with empty lists and a size of 0, so the AddCommRegs call below
            // grows every list to ARRAY_INCREMENT entries.
            this.Regs = new RegisterList(NumRegs);
            LCB = new LLICallback(Receive);   // assign communications events to the DDI-defined receive function

            this.ModbusRegsArraySize = 0;

            this.RegInfos = null;
            this.MBRegPktInfos = null;

            this.Mode32 = false;

            // A device with no template still exposes the two communication-status registers.
            this.AddCommRegs();
        }
    }


}
