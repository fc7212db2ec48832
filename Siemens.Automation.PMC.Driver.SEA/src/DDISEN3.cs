//===============================================================================
// Project  : Access, SEnseries3
// File     : DDISEN3.cs
// Contents : DDI for the SEAbus SENSEseries3 Limiter.
//===============================================================================


using System;
using Siemens.Automation.PMC.Comm;
using System.Data.SqlClient;
using Siemens.Automation.PMC.Driver.SEA.DAL;
using Siemens.Automation.PMC.Driver.SEA.Utils;


namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// Driver for one limiter device on a serial bus. RegInfos, RegPktInfos and PktInfos are static
    /// tables shared by every instance. Regs and Pkts hold each device's own values and send flags.
    /// Poll marks the request packets that pending register reads or writes need and sends them.
    /// Receive copies reply bytes into registers, recomputes the current values and fires the
    /// register callbacks. The Sprintf, SprintfdValue and dValue overrides turn the driver-specific
    /// data types into text and numbers.
    /// </summary>
    [Serializable()]
    public class DDISEN3 : DDI
    {
        /// <summary>
        /// One RegisterInfo per RegEnum slot (name, DDE name, byte size, data type, category). It
        /// is filled once by InitStaticRegInfo, and InitReg hands each slot to every device
        /// instance.
        /// </summary>
        public static RegInfoList					RegInfos;
        /// <summary>
        /// For each register, the packet numbers and byte offsets used to read it from a reply or
        /// write it into a request. Poll and Receive read it. It is built only by the first
        /// instance, because InitRegPktInfo returns early once the list exists.
        /// </summary>
        public static RegPktInfoList				RegPktInfos;
        /// <summary>
        /// Per packet kind, the header fields Poll copies into each SBMPacket (MsgT, Len, Pkt,
        /// Response). Each PktEnum value is an index into this list and into Pkts.
        /// </summary>
        public static PktInfoList					PktInfos;


        /// <summary>
        /// Register indexes used for Regs, RegInfos and RegPktInfos. The numbers must match the
        /// literal indexes passed to InitStaticReg and RegPktInfos in the init methods.
        /// </summary>
        public enum RegEnum
        {
            APhA_SEN3	= 0,
            APhB_SEN3	= 1,
            APhC_SEN3	= 2,
            APhG_SEN3	= 3,
            TempA_SEN3	= 4,
            TempB_SEN3	= 5,
            TempC_SEN3	= 6,
            BrkrStat_SEN3	= 7,
            MTVer_SEN3	= 8,
            Ver_SEN3	= 9,
            Addr_SEN3	= 10,
            Baud_SEN3	= 11,
            Config_SEN3	= 12,
            Contin_SEN3	= 13,
            IntTD_SEN3	= 14,
            InstPU_SEN3	= 15,
            ShortP_SEN3	= 16,
            ShortD_SEN3	= 17,
            GndFPU_SEN3	= 18,
            GndFDe_SEN3	= 19,
            BrkrType_SEN3	= 20,
            DispMo_SEN3	= 21,
            DispSw_SEN3	= 22,
            Comm_SEN3	= 23,
            CommF_SEN3	= 24,
            /// <summary>
            /// Comm and CommF are aliases sharing the numbers 23 and 24 with Comm_SEN3 and
            /// CommF_SEN3, so either name reaches the same register.
            /// </summary>
            Comm		= 23,
            CommF		= 24,
            /// <summary>
            /// Count of registers; every loop over registers and the "N registers OK" database
            /// messages use this as the bound.
            /// </summary>
            NumRegs		= 25
        }

        /// <summary>
        /// Indexes into PktInfos and Pkts. Receive maps reply byte 2 onto the first three;
        /// SetBaud_SEN3 (3) is the special case in Poll that writes the Baud value into the
        /// request.
        /// </summary>
        public enum PktEnum
        {
            ReqSetup_SEN3 = 0,
            ReqDetail_SEN3 = 1,
            ReqVersion_SEN3 = 2,
            SetBaud_SEN3 = 3,
            NumPkts = 4
        }

        /// <summary>
        /// Creates the shared RegisterInfo for slot R only when the slot is still empty. Repeated
        /// calls from constructors, DBRegAdd and DBRegCheck therefore keep the first object and do
        /// not replace it.
        /// </summary>
        public static void InitStaticReg ( string Name, string DDEName, int R,
            ushort Size, ushort Type, RegCategories Cat )
        {
if ( RegInfos [ R ] == null )
{
    RegisterInfo RI = new RegisterInfo ( Name, DDEName, Size, Type, Cat );
    RegInfos [ R ] = RI;
}
        }

        /// <summary>
        /// Builds this device's Register for slot R on top of the shared RegInfos entry. The entry
        /// must already exist, because InitRegInfo calls InitStaticRegInfo first.
        /// </summary>
        public void InitReg ( int R )
        {
            Register R1 = new Register ( RegInfos [ R ], this );
            Regs [ R ] = R1;
            R1.RegID = R;
        }

        /// <summary>
        /// Fills all 25 shared RegisterInfo slots. It is static so the database helpers can use it
        /// without a device. Failures go to the Windows Application event log instead of being
        /// thrown. The final loop logs only the first empty slot and then stops.
        /// </summary>
        public static void InitStaticRegInfo ()
        {
            int NumRegs;

            // Local count, because a static method cannot read the instance NumRegs field. It must
            // stay equal to RegEnum.NumRegs.
            NumRegs = 25;
            try
            {

                if ( RegInfos == null )
                {
                    RegInfos = new RegInfoList ( NumRegs );
                }

                InitStaticReg ( "Amps Phase A", "APhA", 0, 2, (ushort) DataTypes.UShort, RegCategories.REG_REALTIME );
                InitStaticReg ( "Amps Phase B", "APhB", 1, 2, (ushort) DataTypes.UShort, RegCategories.REG_REALTIME );
                InitStaticReg ( "Amps Phase C", "APhC", 2, 2, (ushort) DataTypes.UShort, RegCategories.REG_REALTIME );
                InitStaticReg ( "Amps Ground", "APhG", 3, 2, (ushort) DataTypes.UShort, RegCategories.REG_REALTIME );
                InitStaticReg ( "Bus Temperature Ph A", "TempA", 4, 3, (ushort) DataTypes.TTemp_CCB, RegCategories.REG_REALTIME );
                InitStaticReg ( "Bus Temperature Ph B", "TempB", 5, 3, (ushort) DataTypes.TTemp_CCB, RegCategories.REG_REALTIME );
                InitStaticReg ( "Bus Temperature Ph C", "TempC", 6, 3, (ushort) DataTypes.TTemp_CCB, RegCategories.REG_REALTIME );
                InitStaticReg ( "Breaker Status", "BrkrStat", 7, 2, (ushort) DataTypes.TBrkr_CCB, RegCategories.REG_REALTIME );
                InitStaticReg ( "MT Version", "MTVer", 8, 2, (ushort) DataTypes.TMTVer_CCB, RegCategories.REG_REALTIME );
                InitStaticReg ( "Version", "Ver", 9, 2, (ushort) DataTypes.TVer_CCB, RegCategories.REG_REALTIME );
                InitStaticReg ( "Address", "Addr", 10, 1, (ushort) DataTypes.UChar, RegCategories.REG_CONFIG );
                InitStaticReg ( "Baud Rate", "Baud", 11, 2, (ushort) DataTypes.UShort, RegCategories.REG_CONFIG );
                InitStaticReg ( "Configuration Switch", "Config", 12, 1, (ushort) DataTypes.TSwitch_CCB, RegCategories.REG_CONFIG );
                InitStaticReg ( "Continuous Switch", "Contin", 13, 1, (ushort) DataTypes.TSwitch_CCB, RegCategories.REG_CONFIG );
                InitStaticReg ( "Int Time Delay Switch", "IntTD", 14, 1, (ushort) DataTypes.TSwitch_CCB, RegCategories.REG_CONFIG );
                InitStaticReg ( "Inst, Pickup Switch", "InstPU", 15, 1, (ushort) DataTypes.TSwitch_CCB, RegCategories.REG_CONFIG );
                InitStaticReg ( "Short Time Pickup Switch", "ShortP", 16, 1, (ushort) DataTypes.TSwitch_CCB, RegCategories.REG_CONFIG );
                InitStaticReg ( "Short Time Delay Switch", "ShortD", 17, 1, (ushort) DataTypes.TSwitch_CCB, RegCategories.REG_CONFIG );
                InitStaticReg ( "Ground Fault Pickup Switch", "GndFPU", 18, 1, (ushort) DataTypes.TSwitch_CCB, RegCategories.REG_CONFIG );
                InitStaticReg ( "Ground Fault Delay Switch", "GndFDe", 19, 1, (ushort) DataTypes.TSwitch_CCB, RegCategories.REG_CONFIG );
                InitStaticReg ( "Breaker Type", "BrkrType", 20, 3, (ushort) DataTypes.TBType_CCB, RegCategories.REG_CONFIG );
                InitStaticReg ( "Display Monitor", "DispMo", 21, 1, (ushort) DataTypes.TSwitch_CCB, RegCategories.REG_CONFIG );
                InitStaticReg ( "Display Switch", "DispSw", 22, 1, (ushort) DataTypes.TSwitch_CCB, RegCategories.REG_CONFIG );

                InitStaticReg ( "Communications Status", "Comm", 23, 1, (ushort) DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT );
                // Registers 23 and 24 get a two-entry string table. Unlike the InitStaticReg
                // calls, these arrays are reassigned on every call, even when the slot already
                // existed.
                RegInfos [ 23 ].NumStrings = 2;
                RegInfos [ 23 ].Strings = new string [ 2 ];
                RegInfos [ 23 ].StrValues = new int [ 2 ];
                RegInfos [ 23 ].BitMasks = new ushort [ 2 ];
                // The value 1 maps to "Ok" and 0 maps to "FAIL". Both entries use the mask 0x00FF,
                // so only the low byte takes part.
                RegInfos [ 23 ].Strings [ 0 ] = "Ok"; RegInfos [ 23 ].StrValues [ 0 ] = 1; RegInfos [ 23 ].BitMasks [ 0 ] = 0x00FF;
                RegInfos [ 23 ].Strings [ 1 ] = "FAIL"; RegInfos [ 23 ].StrValues [ 1 ] = 0; RegInfos [ 23 ].BitMasks [ 1 ] = 0x00FF;

                InitStaticReg ( "Communications Status Filtered", "CommF", 24, 1, (ushort) DataTypes.TFilter, RegCategories.REG_BINARY_STAT );
                RegInfos [ 24 ].NumStrings = 2;
                RegInfos [ 24 ].Strings = new string [ 2 ];
                RegInfos [ 24 ].StrValues = new int [ 2 ];
                RegInfos [ 24 ].BitMasks = new ushort [ 2 ];
                RegInfos [ 24 ].Strings [ 0 ] = "Ok"; RegInfos [ 24 ].StrValues [ 0 ] = 1; RegInfos [ 24 ].BitMasks [ 0 ] = 0x00FF;
                RegInfos [ 24 ].Strings [ 1 ] = "FAIL"; RegInfos [ 24 ].StrValues [ 1 ] = 0; RegInfos [ 24 ].BitMasks [ 1 ] = 0x00FF;
            }
            catch ( System.Exception e )
            {
                // An exception here is logged and swallowed, so the loop below is what reports
                // slots that were left null.
                System.Diagnostics.EventLog myLog1 = new System.Diagnostics.EventLog ( "Application" );
                myLog1.Source = "Access Energy Manager DDI";
                myLog1.WriteEntry ( "Error in InitStaticRegInfo. " +
                    e.Message, System.Diagnostics.EventLogEntryType.Error );
                myLog1.Dispose ( );
            }

            // Stops at the first empty slot. For example, if slot 12 is null, only "12" is logged
            // and later slots are not checked.
            for ( int G = 0; G < NumRegs; G++ )
            {
                if ( RegInfos [ G ] == null )
                {
                    System.Diagnostics.EventLog myLog1 = new System.Diagnostics.EventLog ( "Application" );
                    myLog1.Source = "Access Energy Manager DDI";
                    myLog1.WriteEntry ( "InitStaticRegInfo: Not all RegInfo classes initialized: " + G,
                        System.Diagnostics.EventLogEntryType.Error );
                    myLog1.Dispose ( );

                    return;
                }
            }
        }

        /// <summary>
        /// Sets up this device's registers. It fills the shared table, marks registers as nameable
        /// from the database, creates every Register, and then applies stored custom names, scales
        /// and offsets. The custom settings must be applied after InitReg, because they replace
        /// Info on the Register objects it creates.
        /// </summary>
        private void InitRegInfo ()
        {
            try
            {
                InitStaticRegInfo ();

                Registers objRegisters = null;
                ClientSecPerms objClientSecPerms = null;

                // The database steps run only when UseAEM_DB is set. Otherwise every register
                // keeps its shared RegisterInfo unchanged.
                if ( UseAEM_DB )
                {
                    objClientSecPerms = new ClientSecPerms ();
                    objRegisters = new Registers ( ) ;

                    // Column 0 of each row is a register ID. That ID indexes RegInfos directly, so
                    // an ID outside 0 to 24 throws and lands in the outer catch.
                    SqlDataReader RegReader = objRegisters.GetNameableRegisterList ( objClientSecPerms, DevID );
                    try
                    {
                    while ( RegReader.Read ( ) )
                    {
                        int RegID = RegReader.GetInt32 ( 0 );
                        RegInfos [ RegID ].Nameable = true;
                    }
                    }
                    finally
                    {
                        RegReader.Close ( );
                    }
                }

                // Every slot gets a Register before any custom setting touches Regs[RegID].
                for ( int R = 0; R < NumRegs; R++ )
                    InitReg ( R );

                // Each row gives RegID, name, scale and offset in columns 0 to 3.
                if ( UseAEM_DB )
                {
                    SqlDataReader CustomRegReader = objRegisters.GetCustomRegisterList ( objClientSecPerms, DevID );
                    try
                    {
                    while ( CustomRegReader.Read ( ) )
                    {
                        int RegID = CustomRegReader.GetInt32 ( 0 );
                        string Name = CustomRegReader.GetString ( 1 );
                        float Scale = CustomRegReader.GetFloat ( 2 );
                        float Offset = CustomRegReader.GetFloat ( 3 );

                        // A new RegisterInfo is built from the shared entry and only that new
                        // object gets the custom name, so the static RegInfos entry keeps its
                        // original name.
                        RegisterInfo CustomRI = new RegisterInfo ( RegInfos [ RegID ] );
                        CustomRI.Name = Name;
                        Regs [ RegID ].Info = CustomRI;
                        Regs [ RegID ].Scale = Scale;
                        Regs [ RegID ].Offset = Offset;
                    }
                    }
                    finally
                    {
                        CustomRegReader.Close ();
                    }
                }
            }
            catch ( System.Exception e )
            {
                // After a failure, any register slot still null is created, so Poll and Receive
                // never meet a null Register.
                LogWriteEntry ( LogLevel.ALWAYS, "Error in InitRegInfo. " + e.Message, System.Diagnostics.EventLogEntryType.Error );
                for ( int R = 0; R < NumRegs; R++ )
                    if ( Regs [ R ] == null )
                        InitReg ( R );
            }

        }

        /// <summary>
        /// Builds the shared register-to-packet map once per process. Later instances return at the
        /// first check and use the existing list. Each entry holds four values, in the order set
        /// packet, set offset, get packet and get offset.
        /// </summary>
        private void InitRegPktInfo ()
        {
            RegPktInfo RegPkt;

            try
            {
                // Once the list exists it is never rebuilt, even if an earlier build logged an
                // empty slot.
                if ( RegPktInfos != null )
                    return;

                RegPktInfos = new RegPktInfoList ( NumRegs );


                // The four current registers are read from the ReqDetail reply at offsets 4, 10,
                // 16 and 22. Receive overwrites these raw copies with computed amps.
                RegPkt = RegPktInfos [ 0 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqDetail_SEN3, 4 );  //"APhA"
                RegPkt = RegPktInfos [ 1 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqDetail_SEN3, 10 ); //"APhB"
                RegPkt = RegPktInfos [ 2 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqDetail_SEN3, 16 ); //"APhC"
                RegPkt = RegPktInfos [ 3 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqDetail_SEN3, 22 ); //"APhG"
                RegPkt = RegPktInfos [ 4 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqDetail_SEN3, 58 ); //"TempA"
                RegPkt = RegPktInfos [ 5 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqDetail_SEN3, 62 ); //"TempB"
                RegPkt = RegPktInfos [ 6 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqDetail_SEN3, 66 ); //"TempC"
                RegPkt = RegPktInfos [ 7 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqDetail_SEN3, 72 ); //"BrkrStat"
                RegPkt = RegPktInfos [ 8 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqVersion_SEN3, 3 );  //"MTVer"
                RegPkt = RegPktInfos [ 9 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqVersion_SEN3, 5 );  //"Ver"
                RegPkt = RegPktInfos [ 10 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqSetup_SEN3, 0 );   //"Addr"
                // Baud is the only entry with a non-negative first value; it is 3, the SetBaud
                // packet that Poll's case 3 fills from this register.
                RegPkt = RegPktInfos [ 11 ] = new RegPktInfo ( 3, 0, (short) PktEnum.ReqSetup_SEN3, 0 );    //"Baud"
                RegPkt = RegPktInfos [ 12 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqSetup_SEN3, 4 );   //"Config"
                RegPkt = RegPktInfos [ 13 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqSetup_SEN3, 5 );   //"Contin"
                RegPkt = RegPktInfos [ 14 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqSetup_SEN3, 6 );   //"IntTD"
                RegPkt = RegPktInfos [ 15 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqSetup_SEN3, 7 );   //"InstPU"
                RegPkt = RegPktInfos [ 16 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqSetup_SEN3, 8 );   //"ShortP"
                RegPkt = RegPktInfos [ 17 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqSetup_SEN3, 9 );   //"ShortD"
                RegPkt = RegPktInfos [ 18 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqSetup_SEN3, 10 );  //"GndFPU"
                RegPkt = RegPktInfos [ 19 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqSetup_SEN3, 11 );  //"GndFDe"
                RegPkt = RegPktInfos [ 20 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqSetup_SEN3, 13 );  //"BrkrType"
                RegPkt = RegPktInfos [ 21 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqSetup_SEN3, 17 );  //"DispMo"
                RegPkt = RegPktInfos [ 22 ] = new RegPktInfo ( -1, 0, (short) PktEnum.ReqSetup_SEN3, 18 );  //"DispSw"
                // Comm and CommF use -1 for both packets. Poll never requests anything for them,
                // and Receive's packet match never touches them.
                RegPkt = RegPktInfos [ 23 ] = new RegPktInfo ( -1, 0, -1, 0 );                               //"Comm"
                RegPkt = RegPktInfos [ 24 ] = new RegPktInfo ( -1, 0, -1, 0 );                               //"CommF"

                for ( int R = 0; R < NumRegs; R++ )
                {
                    if ( RegPktInfos [ R ] == null )
                    {
                        LogWriteEntry ( LogLevel.ALWAYS, "InitRegPktInfo: Not all RegPktInfo classes initialized: " + R,
                                        System.Diagnostics.EventLogEntryType.Error );
                        return;
                    }
                }
            }
            catch ( System.Exception e )
            {
                LogWriteEntry ( LogLevel.ALWAYS, "Error in InitRegPktInfo. " + e.Message, System.Diagnostics.EventLogEntryType.Error );
            }
        }

        /// <summary>
        /// Fills PktInfos and allocates this device's Packet objects. Unlike InitRegPktInfo, the
        /// PktInfos entries are rebuilt on every construction.
        /// </summary>
        private void InitPktInfo ()
        {
            PktInfo Pkt;

            try
            {
                if ( PktInfos == null )
                    PktInfos = new PktInfoList ( NumPkts );

                if ( Pkts == null )
                    Pkts = new PacketList ( NumPkts );

                // The second arguments 1, 0 and 255 are the same numbers Receive reads from reply
                // byte 2 to pick ReqSetup, ReqDetail and ReqVersion.
                Pkt = PktInfos [ 0 ] = new PktInfo ( (byte) 80, 1, 0, true );
                Pkt = PktInfos [ 1 ] = new PktInfo ( (byte) 80, 0, 0, true );
                Pkt = PktInfos [ 2 ] = new PktInfo ( (byte) 80, 255, 0, true );
                // SetBaud uses a different first value and has false as its last argument, whereas
                // the three request packets above have true.
                Pkt = PktInfos [ 3 ] = new PktInfo ( (byte) 161, 0, 2, false );


                // Each Packet is created before the null check, so a missing PktInfos entry stops
                // the loop and leaves the later Packets unallocated.
                for ( int P = 0; P < NumPkts; P++ )
                {
                    Pkts [ P ] = new Packet ();
                    if ( PktInfos [ P ] == null )
                    {
                        LogWriteEntry ( LogLevel.ALWAYS, "InitPktInfo: Not all PktInfo classes initialized: " + P,
                            System.Diagnostics.EventLogEntryType.Error );

                        return;
                    }
                }
            }
            catch ( System.Exception e )
            {
                LogWriteEntry ( LogLevel.ALWAYS, "Error in InitPktInfo. " + e.Message, System.Diagnostics.EventLogEntryType.Error );
            }
        }

        /// <summary>
        /// The initialization order matters. NumRegs and NumPkts must be set before the lists are
        /// sized, and InitRegInfo must create the Regs entries before the constructor flags
        /// register 20. LCB routes replies from SendPacket back into Receive.
        /// </summary>
        public DDISEN3 ( Port Por, int A, string N, int DevID, bool UseDB )
            : base ( Por, A, N, DeviceTypes.SENS_III, DevID, UseDB )
        {
            TypeName = "SENIII";

            // Poll casts S back to SBMProtocol to send packets.
            S = new SBMProtocol ( Por );
            NumRegs = (int) RegEnum.NumRegs;
            NumPkts = (int) PktEnum.NumPkts;

            Regs = new RegisterList ( NumRegs );
            // InitRegInfo needs the empty Regs list created above, together with DevID and
            // UseAEM_DB from the base constructor.
            InitRegInfo ();

            InitRegPktInfo ();

            InitPktInfo ();

            // This callback is passed with every SendPacket call in Poll, so replies arrive at
            // this instance's Receive.
            LCB = new LLICallback ( Receive );
            Regs [ 20 ].GetRequest = true;                                 // BreakType only read once
        }

        /// <summary>
        /// Derives a current rating from the three bytes of register 20: a letter followed by two
        /// ASCII digits. For F, J and L, the digits "4","0" give 4*100 + 0*10 = 400. For M, N, P
        /// and R, the digits "1","6" give 1*1000 + 6*100 = 1600. Any other letter gives 0.
        /// </summary>
        private short frame_rating ( )
        {
            switch ( Regs [ 20 ].Value [ 0 ] )
            {
                // The digits count as hundreds and tens, for example "F25" gives 250.
                case (byte) 'F':
                case (byte) 'J':
                case (byte) 'L':
                    return (short) ( ( Regs [ 20 ].Value [ 1 ] - '0' ) * 100 + ( Regs [ 20 ].Value [ 2 ] - '0' ) * 10 );
                // The digits count as thousands and hundreds, for example "R32" gives 3200.
                case (byte) 'M':
                case (byte) 'N':
                case (byte) 'P':
                case (byte) 'R':
                    return (short) ( ( Regs [ 20 ].Value [ 1 ] - '0' ) * 1000 + ( Regs [ 20 ].Value [ 2 ] - '0' ) * 100 );
                // The first digit indexes sb_brkr_sizes, and only 1 to 8 are accepted. For
                // example, "S3" gives sb_brkr_sizes[3] = 1600, while "S0" or "S9" gives 0.
                case (byte) 'S':
                    if ( ( Regs [ 20 ].Value [ 1 ] - '0' ) > 0 && ( Regs [ 20 ].Value [ 1 ] - '0' ) < 9 )
                        return sb_brkr_sizes [ ( Regs [ 20 ].Value [ 1 ] - '0' ) ];
                    return 0;
                default:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Used as the rating multiplier in all four amp conversions. It returns frame_rating
        /// unchanged.
        /// </summary>
        private short rating_plug ( )
        {
            return frame_rating ( );
        }

        /// <summary>
        /// Reads five ASCII digits starting at Offset as a decimal number. For example, "01234"
        /// gives 1234. No characters are checked, so each byte just has '0' subtracted and is added
        /// as a digit.
        /// </summary>
        private short getascii ( byte [ ] str, int Offset )
        {
            short i;
            short tmp = 0;

            for ( i = 0; i < 5; i++ )
                tmp = (short) ( tmp * 10 + str [ i + Offset ] - '0' );
            return tmp;
        }
        /// <summary>
        /// Integer Newton iteration for the square root, starting from a fixed guess. Each step is
        /// (guess² − x) / (2·guess − 1), rounded. For x = 300000000, the guess goes 18102 → 17337 →
        /// 17321, then the step becomes 0 and 17321 is returned. If the step has not reached 0
        /// within ten steps, the result is 0.
        /// </summary>
        private ulong sqroot ( ulong x )
        {
            const ulong initial_guess = 18102;
            const int max_steps = 10;

            ulong guess = initial_guess;
            ulong delta, denom, step;

            for ( short i = 0; i < max_steps; i++ )
            {
                // Unsigned arithmetic. In the traced example the guess stays at or above the root,
                // so delta is non-negative.
                delta = guess * guess - x;
                denom = ( 2 * guess ) - 1;
                step = ( delta + ( denom / 2 ) ) / denom;
                guess -= step;
                // The loop ends only when a step rounds to zero. In the example, 34361 / 34641
                // gives 0 at guess 17321.
                if ( step == 0 ) return guess;
            }
            // Ten steps without convergence return 0, and every amp conversion then yields its
            // rounding term divided by its divisor, which is 0.
            return 0;
        }
        /// <summary>
        /// Indexed by the digit after 'S' in the breaker type register. frame_rating and Sprintf
        /// accept only the indexes 1 to 8.
        /// </summary>
        private static short [ ] sb_brkr_sizes = { 400, 800, 1200, 1600, 2000, 2500, 3200, 4000, 5000 };
        /// <summary>
        /// Ten entries per row. Sprintf's TBType_CCB case uses the two digits after 'S' as one
        /// index 10·d1 + d2, with zeros filling unused slots. For example, "S31" gives entry 31,
        /// which is 1000.
        /// </summary>
        private static short [ ] sb_rating_plugs =
		{
			200, 225, 250, 300, 350, 400, 0, 0, 0, 0,
            400, 450, 500, 600, 700, 800, 0, 0, 0, 0,
            600, 700, 800, 1000, 1200, 0, 0, 0, 0, 0,
            800, 1000, 1200, 1600, 0, 0, 0, 0, 0, 0,
            1000, 1200, 1600, 2000, 0, 0, 0, 0, 0, 0,
            1600, 2000, 2500, 0, 0, 0, 0, 0, 0, 0,
            1600, 2000, 2500, 3000, 3200, 0, 0, 0, 0, 0,
            2000, 2500, 3000, 3200, 4000, 0, 0, 0, 0, 0,
            2500, 3000, 3200, 4000, 5000, 0, 0, 0, 0, 0
		};

        /// <summary>
        /// Converts a five-digit field into amps as (sqroot(field·10000)·26·plug/10 + 13000) /
        /// 26000, with integer division. For field 30000 and plug 400: sqroot gives 17321, then
        /// 17321·26·400/10 + 13000 = 18026840, and 18026840 / 26000 = 693.
        /// </summary>
        private short getamps_on ( byte [ ] str, int Offset )
        {
            // The product is cast to ulong, so only a field reading of exactly zero takes this
            // early return.
            if ( (ulong) ( getascii ( str, Offset ) * 10000L ) <= 0 ) return 0;
            return (short) (
                (
				(long) ( sqroot ( (ulong) ( getascii ( str, Offset ) * 10000 ) ) * 26 )
				* rating_plug ( ) / 10L + 13000L
                )
				/ 26000
            );
        }
        /// <summary>
        /// Same input as getamps_on but scaled as (sqroot(field·10000)·2·plug + 1500) / 3000. For
        /// field 30000 and plug 400: 17321·2·400 + 1500 = 13858300, and 13858300 / 3000 = 4619.
        /// </summary>
        private short getamps_off ( byte [ ] str, int Offset )
        {
            if ( (ulong) ( getascii ( str, Offset ) * 10000L ) <= 0 ) return 0;
            return (short) (
                (
				(long) ( sqroot ( (ulong) ( getascii ( str, Offset ) * 10000 ) ) * 2 )
				* rating_plug ( ) + 1500L
                ) / 3000
            );
        }

        /// <summary>
        /// Uses exactly the same arithmetic as getamps_on. Receive calls it for the ground field at
        /// offset 52.
        /// </summary>
        private short get_gnd_amps_on ( byte [ ] str, int Offset )
        {
            if ( (ulong) ( getascii ( str, Offset ) * 10000L ) <= 0 ) return 0;
            return (short) (
                (
				(long) ( sqroot ( (ulong) ( getascii ( str, Offset ) * 10000 ) ) * 26 )
				* rating_plug ( ) / 10L + 13000L
                )
				/ 26000
            );
        }
        /// <summary>
        /// Uses exactly the same arithmetic as getamps_off. Receive calls it for the ground field
        /// at offset 22.
        /// </summary>
        private short get_gnd_amps_off ( byte [ ] str, int Offset )
        {

            if ( (ulong) ( getascii ( str, Offset ) * 10000L ) <= 0 ) return 0;
            return (short) (
                (
				(long) ( sqroot ( (ulong) ( getascii ( str, Offset ) * 10000 ) ) * 2 )
				* rating_plug ( ) + 1500L
                ) / 3000
            );
        }

        /// <summary>
        /// Formats the driver-specific data types as text. Any other type falls through to
        /// base.Sprintf.
        /// </summary>
        public override void Sprintf ( Register R, out string Buf )
        {
            ushort Type = R.Info.Type;
            switch ( Type )
            {
                case (int) DataTypes.TTemp_CCB:
                    // Each byte is written as its decimal number, so {1,2,3} gives "123" and
                    // {0,4,5} gives "045".
                    Buf = R.Value [ 0 ].ToString ( ) + R.Value [ 1 ].ToString ( ) + R.Value [ 2 ].ToString ( );
                    return;

                case (int) DataTypes.TBrkr_CCB:
                    // The two-byte status is matched against fixed codes. The four trip states
                    // also print the current shortValue of registers 0 to 3, so the text reflects
                    // the latest amps, not the amps at the time of the trip.
                    short state = R.shortValue ( );
                    switch ( state )
                    {

                        case 0x4B4F:
                            Buf = "OK";
                            break;
                        case 0x4E49:
                            // The phase and ground arguments are read from Regs 0 to 3 at format
                            // time.
                            Buf = string.Format ( "Instantaneous Trip A {0} B {1} C {2} Gnd {3}",
                                Regs [ 0 ].shortValue ( ), Regs [ 1 ].shortValue ( ),
                                Regs [ 2 ].shortValue ( ), Regs [ 3 ].shortValue ( ) );
                            break;
                        case 0x4647:
                            Buf = string.Format ( "Ground Fault Trip A {0} B {1} C {2} Gnd {3}",
                                Regs [ 0 ].shortValue ( ), Regs [ 1 ].shortValue ( ),
                                Regs [ 2 ].shortValue ( ), Regs [ 3 ].shortValue ( ) );
                            break;
                        case 0x5453:
                            Buf = string.Format ( "Short Time Trip A {0} B {1} C {2} Gnd {3}",
                                Regs [ 0 ].shortValue ( ), Regs [ 1 ].shortValue ( ),
                                Regs [ 2 ].shortValue ( ), Regs [ 3 ].shortValue ( ) );
                            break;
                        case 0x544C:
                            Buf = string.Format ( "Int Time Trip A {0} B {1} C {2} Gnd {3}",
                                Regs [ 0 ].shortValue ( ), Regs [ 1 ].shortValue ( ),
                                Regs [ 2 ].shortValue ( ), Regs [ 3 ].shortValue ( ) );
                            break;
                        case 0x4C4F:
                            Buf = "Timing Int Time";
                            break;
                        case 0x3041:
                            Buf = "Overload Monitor Alarm";
                            break;
                        case 0x3048:
                            Buf = "Invalid Brkr Version";
                            break;
                        case 0x3148:
                            Buf = "Invalid Switch";
                            break;
                        case 0x3248:
                            Buf = "Invalid Switch Value";
                            break;
                        case 0x3348:
                            Buf = "Bad Voltage Reference";
                            break;
                        default:
                            Buf = "Unknown state";
                            break;
                    }
                    return;

                case (int) DataTypes.TMTVer_CCB:
                    // A first byte of 4 selects a fixed table keyed by the second byte. Unknown
                    // second bytes show the same text as case 1.
                    if ( R.Value [ 0 ] == 4 )
                    {
                        switch ( R.Value [ 1 ] )
                        {
                            case 1:
                                Buf = "1.00, 1.01, 1.02, 1.03";
                                break;
                            case 2:
                                Buf = "1.04";
                                break;
                            case 3:
                                Buf = "1.05";
                                break;
                            default:
                                Buf = "1.00, 1.01, 1.02, 1.03";
                                break;
                        }
                    }
                    else
                    {
                        // Formats the two bytes as major.minor with a two-digit minor, for example
                        // {2,5} gives "2.05".
                        Buf = R.Value [ 0 ].ToString ( ) + '.' + R.Value [ 1 ].ToString ( ).PadLeft ( 2, '0' );
                    }
                    return;

                case (int) DataTypes.TVer_CCB:
                    Buf = R.Value [ 0 ].ToString ( ) + '.' + R.Value [ 1 ].ToString ( ).PadLeft ( 2, '0' );
                    return;

                case (int) DataTypes.TSwitch_CCB:
                    Buf = R.Value [ 0 ].ToString ( );
                    return;

                case (int) DataTypes.TBType_CCB:
                    Buf = "";
                    // For 'S' types, the text stays empty unless the first digit is 1 to 8 and the
                    // two-digit index 10·d1 + d2 lies between 1 and 89.
                    if ( R.Value [ 0 ] == (byte) 'S' )
                    {
                        // In Sprintf, the checks keep both table lookups in range. For example,
                        // "S31" passes with index 31, while "S0x" fails because d1 is 0.
                        if ( ( R.Value [ 1 ] - '0' ) > 0 && ( R.Value [ 1 ] - '0' ) < 9 &&
                            10 * ( R.Value [ 1 ] - '0' ) + R.Value [ 2 ] - '0' > 0 &&
                            10 * ( R.Value [ 1 ] - '0' ) + R.Value [ 2 ] - '0' < 90 )
                        {
                            Buf = R.Value [ 0 ].ToString ( ) + R.Value [ 1 ].ToString ( ) + R.Value [ 2 ].ToString ( ) +
                                ": System " + sb_brkr_sizes [ ( R.Value [ 1 ] - '0' ) ] + " amp, " +
                                sb_rating_plugs [ 10 * ( R.Value [ 1 ] - '0' ) + ( R.Value [ 2 ] - '0' ) ] + " amp rating plug";
                        }
                    }
                    else
                    {
                        // The three leading parts come from Byte.ToString, so they show each
                        // byte's decimal value. The rating comes from frame_rating, which reads
                        // register 20 and not R.
                        Buf = R.Value [ 0 ].ToString ( ) + R.Value [ 1 ].ToString ( ) + R.Value [ 2 ].ToString ( ) +
                            ": " + R.Value [ 0 ].ToString ( ) + " frame, " + frame_rating ( ) + " amp rating";
                    }
                    return;

                default:
                    break;
            }

            base.Sprintf ( R, out Buf );
        }

        /// <summary>
        /// Gives status text for a numeric value V instead of the stored register bytes. It uses
        /// the same code table as Sprintf, and the trip texts still read the live Regs 0 to 3.
        /// </summary>
        public override void SprintfdValue ( Register R, double V, out string Buf )
        {
            ushort Type = R.Info.Type;

            switch ( Type )
            {
                case (int) DataTypes.TBrkr_CCB:
                    // V is truncated to short before matching, so fractional parts are dropped.
                    short state = (short) V;
                    switch ( state )
                    {

                        case 0x4B4F:
                            Buf = "OK";
                            break;
                        case 0x4E49:
                            Buf = string.Format ( "Instantaneous Trip A {0} B {1} C {2} Gnd {3}",
                                Regs [ 0 ].shortValue ( ), Regs [ 1 ].shortValue ( ),
                                Regs [ 2 ].shortValue ( ), Regs [ 3 ].shortValue ( ) );
                            break;
                        case 0x4647:
                            Buf = string.Format ( "Ground Fault Trip A {0} B {1} C {2} Gnd {3}",
                                Regs [ 0 ].shortValue ( ), Regs [ 1 ].shortValue ( ),
                                Regs [ 2 ].shortValue ( ), Regs [ 3 ].shortValue ( ) );
                            break;
                        case 0x5453:
                            Buf = string.Format ( "Short Time Trip A {0} B {1} C {2} Gnd {3}",
                                Regs [ 0 ].shortValue ( ), Regs [ 1 ].shortValue ( ),
                                Regs [ 2 ].shortValue ( ), Regs [ 3 ].shortValue ( ) );
                            break;
                        case 0x544C:
                            Buf = string.Format ( "Int Time Trip A {0} B {1} C {2} Gnd {3}",
                                Regs [ 0 ].shortValue ( ), Regs [ 1 ].shortValue ( ),
                                Regs [ 2 ].shortValue ( ), Regs [ 3 ].shortValue ( ) );
                            break;
                        case 0x4C4F:
                            Buf = string.Format ( "Timing Int Time" );
                            break;
                        case 0x3041:
                            Buf = "Overload Monitor Alarm";
                            break;
                        case 0x3048:
                            Buf = "Invalid Brkr Version";
                            break;
                        case 0x3148:
                            Buf = "Invalid Switch";
                            break;
                        case 0x3248:
                            Buf = "Invalid Switch Value";
                            break;
                        case 0x3348:
                            Buf = "Bad Voltage Reference";
                            break;
                        default:
                            Buf = "Unknown state";
                            break;
                    }
                    return;

                default:
                    break;
            }
            base.SprintfdValue ( R, V, out Buf );
        }

        /// <summary>
        /// TTemp_CCB parses the same digit string that Sprintf builds. For example, {0,4,5} gives
        /// "045", which parses to 45. Breaker status returns its raw short code, and other types go
        /// to base.dValue.
        /// </summary>
        public override double dValue ( Register R )
        {
            switch ( R.Info.Type )
            {
                case (int) DataTypes.TTemp_CCB:
                    // Convert.ToInt32 throws if the concatenated string exceeds Int32, for example
                    // when all three bytes are 255.
                    return Convert.ToInt32 ( R.Value [ 0 ].ToString ( ) + R.Value [ 1 ].ToString ( ) + R.Value [ 2 ].ToString ( ) );

                case (int) DataTypes.TBrkr_CCB:
                    return R.shortValue ( );

                default:
                    break;
            }
            return base.dValue ( R );
        }

        /// <summary>
        /// Each listed case only breaks, so every type reaches base.Setd unchanged.
        /// </summary>
        public override void Setd ( Register R, double V )
        {
            switch ( R.Info.Type )
            {
                case (int) DataTypes.TSwitch_CCB:
                    break;

                case (int) DataTypes.TTemp_CCB:
                    break;

                case (int) DataTypes.TBrkr_CCB:
                    break;

                default:
                    break;
            }
            base.Setd ( R, V );
        }

        /// <summary>
        /// Renames a register and sets its scale and offset on this device only. When UseAEM_DB is
        /// set, the same values are also stored in the database, where InitRegInfo reads them back
        /// on the next construction.
        /// </summary>
        public override void SetCustomNaming ( ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset )
        {
            // Only the new RegisterInfo receives the name, so other devices sharing
            // RegInfos[RegID] keep the original name.
            RegisterInfo CustomRI = new RegisterInfo ( RegInfos [ RegID ] );
            CustomRI.Name = Name;
            Regs [ RegID ].Info = CustomRI;
            Regs [ RegID ].Scale = (float) Scale;
            Regs [ RegID ].Offset = (float) Offset;

            // Scale and Offset are narrowed to float, both in memory and in the stored row.
            if ( UseAEM_DB )
            {
                Registers objRegisters = new Registers ( );
                objRegisters.SetCustomRegister ( objClientSecPerms, DevID, RegID, Name, (float) Scale, (float) Offset );
            }
        }

        /// <summary>
        /// Runs two passes. The first marks each packet that a register's pending read or write
        /// needs, and the second builds and sends one SBMPacket per marked packet. Send flags stay
        /// set until Receive clears them, so unanswered requests are sent again on the next Poll.
        /// The one exception is SetBaud, which is cleared when it is sent.
        /// </summary>
        public override void Poll ()
        {
            LogWriteEntry ( LogLevel.DEBUG, "Poll ()", System.Diagnostics.EventLogEntryType.Information );

            try
            {
                int R;
                int P;

                // Several registers can mark the same packet. Because Send is a flag, each packet
                // still goes out only once per Poll.
                for ( R = 0; R < NumRegs; R++ )
                {
                    // A write request marks its set packet only when that number indexes Pkts. The
                    // -1 entries are skipped.
                    if ( Regs [ R ].SetRequest && RegPktInfos [ R ].SetPkt >= 0 && RegPktInfos [ R ].SetPkt < NumPkts )
                        Pkts [ RegPktInfos [ R ].SetPkt ].Send = true;

                    // A register is read when GetRequest is set or when ContinGet is positive, so
                    // continuously watched registers resend their packet on every Poll.
                    if ( Regs [ R ].GetRequest || Regs [ R ].ContinGet > 0 )
                    {
                        if ( RegPktInfos [ R ].GetPkt >= 0 && RegPktInfos [ R ].GetPkt < NumPkts )
                            Pkts [ RegPktInfos [ R ].GetPkt ].Send = true;
                    }
                }

                // Packets are sent in PktEnum order: setup, detail, version, then baud.
                for ( P = 0; P < NumPkts; P++ )
                {
                    if ( Pkts [ P ].Send == true )
                    {
                        SBMPacket Pkt = new SBMPacket ( );
                        Pkt.Data = new byte [ 255 ];          // Allocate full array size so there is room for reply
                        Pkt.DevT = (byte) DeviceTypes.COMPACT_BREAKER;
                        Pkt.MsgT = PktInfos [ P ].MsgT;
                        Pkt.Len = PktInfos [ P ].Len;
                        // The decimal device address is split into two digits, for example 57
                        // gives MTAddr 5 and MTPort 7.
                        Pkt.MTAddr = (byte) ( Address / 10 );
                        Pkt.MTPort = (byte) ( Address % 10 );
                        Pkt.MTPktN = PktInfos [ P ].Pkt;
                        Pkt.Response = PktInfos [ P ].Response;
                        Pkt.Name = Name;

                        switch ( P )
                        {
                            // SetBaud clears its own Send flag and the Baud SetRequest when it is
                            // sent. It then copies two bytes of the Baud OutValue into the data at
                            // that register's set offset, which is 0.
                            case 3:
                                Pkts [ P ].Send = false;
                                DDI.memcpy ( ref Pkt.Data, RegPktInfos [ (int) RegEnum.Baud_SEN3 ].SetOffset, Regs [ (int) RegEnum.Baud_SEN3 ].OutValue, 2 );
                                Regs [ (int) RegEnum.Baud_SEN3 ].SetRequest = false;
                                break;

                            default:
                                break;
                        }
                        ( (SBMProtocol) S ).SendPacket ( Pkt, LCB, this, Pkt, TypeName );
                    }
                }
            }
            catch ( System.Exception e )
            {
                LogWriteEntry ( LogLevel.DEBUG, "Error in DDISEN3.Poll " + e.Message, System.Diagnostics.EventLogEntryType.Error );
            }
        }

        /// <summary>
        /// Handles a reply. The base class runs first and may set Failed. Reply byte 2 identifies
        /// which request was answered. Every register tied to that packet is copied, and then the
        /// amps and address are recomputed. The packet's Send flag is cleared, and callbacks fire
        /// last so they see the final values.
        /// </summary>
        public override void Receive ( RawPacket Pkt, uint Err, object P1, object P2, byte[] Frm )
        {
            LogWriteEntry ( LogLevel.DEBUG, "DDI4300: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len, System.Diagnostics.EventLogEntryType.Information );
            // The base method runs before the Failed check, so a failed reply still reaches it.
            base.Receive ( Pkt, Err, P1, P2, Frm );

            if ( Failed == true )
                return;

            int PktType;

            // The numbers 1, 0 and 255 are the same as the second PktInfo argument of the three
            // request packets. Any other value returns early, leaving every Send flag as it was.
            switch ( Pkt.Data [ 2 ] )
            {
                case 1:
                    PktType = (int) PktEnum.ReqSetup_SEN3;
                    break;

                case 0:
                    PktType = (int) PktEnum.ReqDetail_SEN3;
                    break;

                case 255:
                    PktType = (int) PktEnum.ReqVersion_SEN3;
                    break;

                default:
                    return;

            }
            // Raw copy: Size bytes from each register's get offset. Registers with an offset of -1
            // only have GetRequest cleared.
            for ( int R = 0; R < NumRegs; R++ )
            {
                if ( RegPktInfos [ R ].GetPkt == PktType )
                {
                    if ( RegPktInfos [ R ].GetOffset != -1 )
                    {
                        Regs [ R ].Valuememcpy ( Pkt.Data, RegPktInfos [ R ].GetOffset, (int) Regs [ R ].Info.Size );
                        Regs [ R ].ValueSet = true;
                    }
                    Regs [ R ].GetRequest = false;
                }
            }
            switch ( PktType )
            {
                case (int) PktEnum.ReqSetup_SEN3:
                    {
                        // Builds the address from two reply bytes, for example 5 and 7 give 57.
                        // This replaces the single byte the loop above copied from offset 0.
                        Regs [ (int) RegEnum.Addr_SEN3 ].Value [ 0 ] = (byte) ( Pkt.Data [ 0 ] * 10 + Pkt.Data [ 1 ] );
                        PortConfig PC = P.PConfig;
                        // Baud is taken from PC.Dcb.BaudRate, not from the reply bytes, and the
                        // value is truncated to short.
                        Regs [ (int) RegEnum.Baud_SEN3 ].ValueSetShort ( (short) PC.Dcb.BaudRate );
                    }
                    break;

                case (int) PktEnum.ReqDetail_SEN3:
                    // A non-zero byte 4 selects the getamps_off set, which reads fields at 4, 10,
                    // 16 and 22. Zero selects the getamps_on set at 34, 40, 46 and 52. Either way,
                    // the raw bytes copied above are replaced.
                    if ( Pkt.Data [ 4 ] != 0 )
                    {
                        Regs [ (int) RegEnum.APhA_SEN3 ].ValueSetShort ( getamps_off ( Pkt.Data, 4 ) );
                        Regs [ (int) RegEnum.APhB_SEN3 ].ValueSetShort ( getamps_off ( Pkt.Data, 10 ) );
                        Regs [ (int) RegEnum.APhC_SEN3 ].ValueSetShort ( getamps_off ( Pkt.Data, 16 ) );
                        Regs [ (int) RegEnum.APhG_SEN3 ].ValueSetShort ( get_gnd_amps_off ( Pkt.Data, 22 ) );
                    }
                    else
                    {
                        Regs [ (int) RegEnum.APhA_SEN3 ].ValueSetShort ( getamps_on ( Pkt.Data, 34 ) );
                        Regs [ (int) RegEnum.APhB_SEN3 ].ValueSetShort ( getamps_on ( Pkt.Data, 40 ) );
                        Regs [ (int) RegEnum.APhC_SEN3 ].ValueSetShort ( getamps_on ( Pkt.Data, 46 ) );
                        Regs [ (int) RegEnum.APhG_SEN3 ].ValueSetShort ( get_gnd_amps_on ( Pkt.Data, 52 ) );
                    }
                    // Breaker status is read again from offset 72 with DDI.Short, the same offset
                    // the raw copy used.
                    Regs [ (int) RegEnum.BrkrStat_SEN3 ].ValueSetShort ( DDI.Short ( Pkt.Data, 72 ) );

                    // These flags repeat what the copy loop already set for the four amp
                    // registers. They are harmless, and they keep the registers marked valid.
                    Regs [ (int) RegEnum.APhA_SEN3 ].ValueSet = true;
                    Regs [ (int) RegEnum.APhB_SEN3 ].ValueSet = true;
                    Regs [ (int) RegEnum.APhC_SEN3 ].ValueSet = true;
                    Regs [ (int) RegEnum.APhG_SEN3 ].ValueSet = true;

                    Regs [ (int) RegEnum.APhA_SEN3 ].GetRequest = false;
                    Regs [ (int) RegEnum.APhB_SEN3 ].GetRequest = false;
                    Regs [ (int) RegEnum.APhC_SEN3 ].GetRequest = false;
                    Regs [ (int) RegEnum.APhG_SEN3 ].GetRequest = false;
                    break;

                default:
                    break;

            }

            // The answered packet's flag is cleared, so the next Poll does not resend it unless a
            // register marks it again.
            Pkts [ PktType ].Send = false;

            // Callbacks run only after all values for this packet are final, including the
            // computed amps.
            for ( int R = 0; R < NumRegs; R++ )
            {
                if ( RegPktInfos [ R ].GetPkt == PktType )
                    Regs [ R ].DoCallBacks ();
            }
        }

        /// <summary>
        /// Writes this device type's lookup rows and register definitions into the database and
        /// returns a status text. Lookup inserts that fail, for example because the row already
        /// exists, are ignored. The register rows are deleted and rewritten every time, so the
        /// stored table always matches RegInfos.
        /// </summary>
        public static string DBRegAdd ()
        {
            try
            {
                SqlConnection Connection = GetAEM_DB_Static ( );

                if ( Connection == null )
                {
                    return ( "Error opening database" );
                }

                int DevType = (int) DeviceTypes.SENS_III;

                InitStaticRegInfo ();

                Connection.Open ();

                try
                {
                    SqlCommand Command = new SqlCommand ();
                    Command.Connection = Connection;

                    // Each insert has its own try block, so a failure on one lookup row does not
                    // stop the rest.
                    try
                    {
                        Command.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (1, 'SEAbus');";
                        Command.ExecuteNonQuery ();
                    }
                    catch
                    {
                        // Already there. Pretend this error didn't happen
                    }

                    try
                    {
                        Command.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
                        Command.ExecuteNonQuery ();
                    }
                    catch
                    {
                        // Already there. Pretend this error didn't happen
                    }

                    try
                    {
                        Command.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
                        Command.ExecuteNonQuery ();
                    }
                    catch
                    {
                        // Already there. Pretend this error didn't happen
                    }

                    try
                    {
                        Command.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
                        Command.ExecuteNonQuery ();
                    }
                    catch
                    {
                        // Already there. Pretend this error didn't happen
                    }

                    try
                    {
                        Command.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
                        Command.ExecuteNonQuery ();
                    }
                    catch
                    {
                        // Already there. Pretend this error didn't happen
                    }

                    try
                    {
                        Command.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (1, 1, 1, 1);";
                        Command.ExecuteNonQuery ();
                    }
                    catch
                    {
                        // Already there. Pretend this error didn't happen
                    }

                    try
                    {
                        Command.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (2, 1, 2, 2);";
                        Command.ExecuteNonQuery ();
                    }
                    catch
                    {
                        // Already there. Pretend this error didn't happen
                    }

                    try
                    {
                        // The device type row uses the name "SENIII", the same name the
                        // constructor gives TypeName.
                        Command.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES ("
                            + DevType + ", 'SENIII', 511);";
                        Command.ExecuteNonQuery ();
                    }
                    catch
                    {
                        // Already there. Pretend this error didn't happen
                    }

                    try
                    {
                        Command.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES ("
                            + DevType + ", 1);";
                        Command.ExecuteNonQuery ();

                    }
                    catch
                    {
                        // Already there. Pretend this error didn't happen
                    }

                    try
                    {
                        Command.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES ("
                            + DevType + ", 2);";
                        Command.ExecuteNonQuery ();

                    }
                    catch
                    {
                        // Already there. Pretend this error didn't happen
                    }

                    // Deleting first makes the loop below a full replace and avoids duplicate
                    // RegisterID rows.
                    Command.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DevType + ";";
                    Command.ExecuteNonQuery ();

                    // One row per RegEnum slot, with RegisterID equal to the index. DBRegCheck
                    // relies on this ordering, and the data type is always written as 8.
                    for ( int R = 0; R < (int) RegEnum.NumRegs; R++ )
                    {
                        Command.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES ("
                            + DevType + ", " + R + ", @Name, " + DevMgr.RegCat2AEMCat ( (int) RegInfos [ R ].Category ) + ", @DDEName, 8, "
                            + (int) RegInfos [ R ].RegType + ");";
                        Command.Parameters.Clear ();
                        // Names are passed as parameters, and a null becomes an empty string.
                        Command.Parameters.AddWithValue ( "@Name", RegInfos [ R ].Name ?? "" );
                        Command.Parameters.AddWithValue ( "@DDEName", RegInfos [ R ].DDEName ?? "" );
                        Command.ExecuteNonQuery ();
                    }
                    Connection.Close ();
                    // A successful write reports the register count, for example "25 registers
                    // OK".
                    return ( (int) RegEnum.NumRegs + " registers OK" );
                }
                catch ( System.Exception e )
                {
                    Connection.Close ();
                    return ( e.Message );
                }
            }
            catch ( System.Exception e )
            {
                return ( e.Message );
            }
        }

        /// <summary>
        /// Compares the stored rows in order with the static table and reports the first mismatch
        /// or missing row. An exception while reading returns its message.
        /// </summary>
        public static string DBRegCheck ()
        {
            try
            {
                SqlConnection Connection = GetAEM_DB_Static ( );

                if ( Connection == null )
                {
                    return ( "Error opening database" );
                }

                int DevType = (int) DeviceTypes.SENS_III;

                InitStaticRegInfo ();

                Connection.Open ();

                try
                {

                    SqlCommand Command = new SqlCommand ();
                    Command.Connection = Connection;

                    // ORDER BY RegisterID lets row number R be compared with RegInfos[R]. Rows
                    // beyond the 25th are never read.
                    Command.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = " + DevType + " ORDER BY RegisterID";
                    SqlDataReader RegReader = Command.ExecuteReader ();

                    // Each row must have RegisterID equal to its position, so a gap, for example
                    // IDs 0 to 9 followed by 11, fails at R = 10.
                    for ( int R = 0; R < (int) RegEnum.NumRegs; R++ )
                    {
                        if ( RegReader.Read () )
                        {
                            int RegDevType = RegReader.GetInt32 ( 0 );
                            int RegRegisterID = RegReader.GetInt32 ( 1 );
                            string RegName = RegReader.GetString ( 2 );
                            int RegCategory = RegReader.GetInt32 ( 3 );
                            string RegDdeName = RegReader.GetString ( 4 );
                            int RegDataType = RegReader.GetInt32 ( 5 );
                            int RegRegisterType = RegReader.GetInt32 ( 6 );

                            // The category is compared after RegCat2AEMCat, and the data type must
                            // be 8, the same values DBRegAdd writes.
                            if ( RegDevType == DevType && RegRegisterID == R && RegRegisterType == (int) RegInfos [ R ].RegType && RegName == RegInfos [ R ].Name
                                && RegCategory == DevMgr.RegCat2AEMCat ( (int) RegInfos [ R ].Category ) && RegDdeName == RegInfos [ R ].DDEName && RegDataType == 8 )
                            {
                                // Register OK
                            }
                            else
                            {
                                Connection.Close ();
                                return ( "Register mismatch at RegID = " + R );
                            }
                        }
                        else
                        {
                            Connection.Close ();
                            return ( "Ran out of database registry entries at RegID = " + R );
                        }
                    }

                }
                catch ( System.Exception e )
                {
                    Connection.Close ();
                    return ( e.Message );
                }
                // The closing message is reached only after all 25 rows have matched.
                Connection.Close ();
                return ( (int) RegEnum.NumRegs + " registers OK" );

            }
            catch ( System.Exception e )
            {
                return ( e.Message );
            }
        }
        /// <summary>
        /// Type codes stored in RegisterInfo.Type. Values 15 and above are the driver-specific
        /// types that the formatting and value overrides switch on.
        /// </summary>
        private enum DataTypes : ushort
        {
            Char		= 0,
            UChar		= 1,
            Short		= 2,
            UShort		= 3,
            Int			= 4,
            UInt		= 5,
            String		= 6,
            UString		= 7,
            TDiscrete	= 8,
            TFilter		= 9,
            Float		= 10,
            Double		= 11,
            TBitField	= 12,
            TimeType	= 13,
            Other		= 14,

            /// <summary>
            /// These cases are handled in Sprintf, SprintfdValue, dValue and Setd. Every other code
            /// falls through to the base DDI methods.
            /// </summary>
            TTemp_CCB   = 15,
            TBrkr_CCB   = 16,
            TMTVer_CCB  = 17,
            TVer_CCB    = 18,
            TSwitch_CCB = 19,
            TBType_CCB  = 20,
            TPhAmp_CCB  = 21,
            TGnAmp_CCB  = 22
        }
    }
}
