/*
 * Writes and verifies the Nexus device's register definitions in the SQL database, and declares
 * the register-info helper types and data-type enumeration that go with them. DBRegAdd opens a
 * connection, inserts the lookup rows (protocols, connectivities, port tables, connection types,
 * device type and its connection links) one at a time with each failure ignored, then deletes and
 * re-inserts 5561 register rows from RegInfos and flags default registers. DBRegCheck reads those
 * rows back in RegisterID order and compares each with RegInfos, stopping at the first difference.
 * Both call InitStaticRegInfo before using RegInfos and report their outcome as a string.
 */
using System;
using System.Data.SqlClient;
using log4net;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// Nexus Device specific part of the device driver devices.dri,
	/// Siemens.Automation.PMC.Driver.SEA.DDINexus
	/// </summary>

    public partial class DDINexus : DDI
    {
        // Modicon specific information as opposed to Modbus-generic info. This is only used to USE the registers,
        // and for viewing them in the EDI; it is not needed to ADD them to the database at all, because that's done by
        // EDI, reading the DTD version of the SEA_DTRegisters table, so any new fields need to be added there and this is really a legacy section of this code.
        public class RegInfoModbus
        {
            public ushort RegNum;
            public byte ReadFn;
            public byte WriteFn;
            public int Type;
            /// <summary>
            /// The type code is taken as a short and widened into the int field Type.
            /// </summary>
            public RegInfoModbus (ushort RN, byte R, byte W, short T)
            {
                RegNum = RN;
                ReadFn = R;
                WriteFn = W;
                Type = T;
            }
        }

        /// <summary>
        /// Fixed-size list of RegInfoModbus entries whose size comes from the constructor argument;
        /// elements stay null until assigned through the indexer.
        /// </summary>
        public class MBRegInfoList
        {
            public int Length;
            private RegInfoModbus[] MBRegInfos;
            public RegInfoModbus this[int index]
            {
                // The getter has no check of its own, but array indexing raises
                // IndexOutOfRangeException for a bad index, so reads and writes fail with the same
                // exception type.
                get { return (MBRegInfos[index]); }
                set
                {
                    // With Length 10, indexes 0 to 9 are stored; index 10 or -1 throws, and the
                    // message includes both the index and the list size.
                    if ((index >= 0) && (index < Length))
                        MBRegInfos[index] = value;
                    else
                        throw new IndexOutOfRangeException("Attempt to add a MBRegisterInfo past the end of the list, at index " + index + " when list size is only " + Length);
                }
            }
            /// <summary>
            /// A negative Length makes the array allocation throw OverflowException before Length
            /// is assigned.
            /// </summary>
            public MBRegInfoList(int Length)
            {
                MBRegInfos = new RegInfoModbus[Length];
                this.Length = Length;
            }
        }

        // Special list used only by Nexus to replace MBRegInfos, because Nexus simulation is huge
        // Since the Register Data Types no longer exist as fields in the DOMI, they have to have an enumeration of their own

        #region The enumeration
        enum DataTypes : ushort
        {
            //Possible types of data for this buffer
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
            /// <summary>
            /// The members have no explicit values, so they count up from 0 in declaration order:
            /// Char is 0 and Other is 14. Inserting or reordering a member shifts every value after
            /// it.
            /// </summary>
            Other,
            // The 54 different Nexus message types
            TMB_Fx_Nexus,
            TMB_F1_Nexus,
            TMB_F2_Nexus,
            TMB_F3_Nexus,
            TMB_F4_Nexus,
            TMB_F5_Nexus,
            TMB_F6_Nexus,
            TMB_F7_Nexus,
            TMB_F8_Nexus,
            TMB_F9_Nexus,
            TMB_F10_Nexus,
            TMB_F11_Nexus,
            TMB_F12_Nexus,
            TMB_F13_Nexus,
            TMB_F14_Nexus,
            TMB_F15_Nexus,
            TMB_F16_Nexus,
            TMB_F17_Nexus,
            TMB_F18_Nexus,
            TMB_F19_Nexus,
            TMB_F20_Nexus,
            TMB_F21_Nexus,
            TMB_F22_Nexus,
            TMB_F23_Nexus,
            TMB_F24_Nexus,
            TMB_F25_Nexus,
            TMB_F26_Nexus,
            TMB_F27_Nexus,
            TMB_F28_Nexus,
            TMB_F29_Nexus,
            TMB_F30_Nexus,
            TMB_F31_Nexus,
            TMB_F32_Nexus,
            TMB_F33_Nexus,
            TMB_F34_Nexus,
            TMB_F35_Nexus,
            TMB_F36_Nexus,
            TMB_F37_Nexus,
            TMB_F38_Nexus,
            TMB_F39_Nexus,
            TMB_F40_Nexus,
            TMB_F41_Nexus,
            TMB_F42_Nexus,
            TMB_F43_Nexus,
            TMB_F44_Nexus,
            TMB_F45_Nexus,
            TMB_F46_Nexus,
            TMB_F47_Nexus,
            TMB_F48_Nexus,
            TMB_F49a_Nexus,
            TMB_F49b_Nexus,
            TMB_F49c_Nexus,
            TMB_F50_Nexus,
            TMB_F51_Nexus,
            TMB_F52_Nexus,
            TMB_F53_Nexus
        }

        #endregion

        #region DB Adds 

        /// <summary>
        /// Returns "5561 registers OK" on success or an error text. It does not throw for database
        /// failures.
        /// </summary>
        public static string DBRegAdd()
        {
            try
            {
                SqlConnection myConnection;
                // A null connection is reported as a string before InitStaticRegInfo runs or
                // anything is opened.
                myConnection = GetAEM_DB_Static();
                if (myConnection == null)
                {
                    return ("Error opening database");
                }
                int DevTypeID = (int)Comm.DeviceTypes.NEXUS125X;
                // Must run before the insert loop below, which reads RegInfos[0] through
                // RegInfos[5560].
                InitStaticRegInfo();

                myConnection.Open();
                SqlCommand myCommand;
                int i;
                // Since these are right at the top with ID's of only 1 and 2, check to see if they are there, add them otherwise
                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;

                    // Each lookup insert has its own try with an empty catch. A failure such as a
                    // duplicate key, when the row is already there, is ignored and the next insert
                    // still runs, so the method can be run again on a filled database.
                    try
                    { myCommand.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (2, 'Modbus RTU');";
                        myCommand.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {

                        myCommand.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (8, 'Modbus TCP');";
                        myCommand.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }


                    try
                    {
                        myCommand.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
                        myCommand.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        myCommand.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
                        myCommand.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }


                    try
                    {
                        myCommand.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
                        myCommand.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }
                    // ID 2 = SEA_EthernetInfo

                    try
                    {
                        myCommand.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
                        myCommand.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }

                    // ConnectionTypeID = 3, ProtoID = 2 (Modicon), ConnID = 1 (Serial), PortInfoID = 1 (RTU serial)
                    try
                    {
                        // These connection-type rows use the protocol IDs (2, 8), connectivity IDs
                        // (1, 2) and port-table IDs (1, 2) inserted just above.
                        myCommand.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (3, 2, 1, 1);";
                        myCommand.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }

                    // ConnectionTypeID = 4, ProtoID = 2 (Modicon), ConnID = 2 (Ethernet), PortInfoID = 2 (Modbus TCP) 
                    try
                    {
                        myCommand.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (4, 2, 2, 2);";
                        myCommand.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }

                    // ConnectionTypeID = 13, ProtoID = 8 (Modbus TCP), ConnID = 1 (Serial), PortInfoID = 1 (RTU serial)
                    try
                    {
                        myCommand.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (13, 8, 1, 1);";
                        myCommand.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }

                    // ConnectionTypeID = 14, ProtoID = 8 (Modbus TCP), ConnID = 2 (Ethernet), PortInfoID = 2 (Modbus TCP)
                    try
                    {
                        myCommand.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (14, 8, 2, 2);";
                        myCommand.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        // The literal 405 used here is also the DeviceTypeID in the four
                        // SEA_DevConnections rows below.
                        myCommand.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (405, 'Nexus 1252', 1423137482249080000);";
                        myCommand.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }


                    try
                    {
                        // Links device type 405 to connection types 3, 4, 13 and 14, one row each.
                        myCommand.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (405, 3);";
                        myCommand.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }


                    try
                    {
                        myCommand.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (405, 4);";
                        myCommand.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }


                    try
                    {
                        myCommand.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (405, 13);";
                        myCommand.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }


                    try
                    {
                        myCommand.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (405, 14);";
                        myCommand.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }


                    // Existing rows for this device type are removed first so the re-insert does
                    // not duplicate them. The 120-second timeout set on the reused command also
                    // applies to every statement after it.
                    myCommand.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID.ToString();
                    myCommand.CommandTimeout = 120;
                    myCommand.ExecuteNonQuery();
                    // RegisterID is the loop index, so rows are numbered 0 to 5560. If RegInfos
                    // has fewer entries, the inner catch returns the exception message, and the
                    // rows inserted before that point remain.
                    for (i = 0; i < 5561; i++)
                    {
                        // The same command object is reused, so its parameters are cleared each
                        // pass. Otherwise @Name and @DDEName would be added again on the next
                        // iteration.
                        myCommand.Parameters.Clear();
                        // A null Name or DDEName is stored as an empty string rather than a
                        // database null.
                        myCommand.Parameters.AddWithValue("@Name", (object)RegInfos[i].Name ?? string.Empty);
                        myCommand.Parameters.AddWithValue("@DDEName", (object)RegInfos[i].DDEName ?? string.Empty);
                        // Every register is written with DataTypeID 8, which is the value
                        // DBRegCheck expects. The category goes through DevMgr.RegCat2AEMCat, and
                        // RegTypeID is the numeric value of RegType.
                        myCommand.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES ("
                            + DevTypeID.ToString() + ", " + i.ToString() + ", @Name, " + DevMgr.RegCat2AEMCat((int) RegInfos[i].Category)+ ", @DDEName, 8, " + ((int)RegInfos[i].RegType) + ");";
                        myCommand.ExecuteNonQuery();
                    }
                    myCommand.Parameters.Clear();
                    // This one parameter serves both UPDATE statements below.
                    myCommand.Parameters.AddWithValue("@DevTypeID", DevTypeID);
                    // Sets DefRTReg on thirteen registers, 61–63, 65–67, 70–72, 76, 84, 85 and 89,
                    // given as integer literals in the IN list.
                    myCommand.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg=1 WHERE DevTypeID = @DevTypeID " +
                        "AND RegisterID IN (" + 65 + ", " + 66 + ", " + 67 + ", " + 61 + ", " + 62 + ", " + 63 + ", " + 70 + ", " + 71 + ", " + 72 + ", " + 85 + ", " + 89 + ", " + 84 + ", " + 76 + ")";
                    myCommand.ExecuteNonQuery();
                    // Registers 84 and 76, already in the list above, also get DefSDReg.
                    myCommand.CommandText = "UPDATE SEA_DTRegisters SET DefSDReg=1 WHERE DevTypeID = @DevTypeID " +
                        "AND RegisterID IN (" + 84 + ", " + 76 + ")";
                    myCommand.ExecuteNonQuery();
                    myConnection.Close();
                    return (5561.ToString() + " registers OK");
                }
                catch (Exception e)
                {
                    // Inner failures close the opened connection before returning the message.
                    // Failures in InitStaticRegInfo or Open reach the outer catch instead.
                    myConnection.Close();
                    return (e.Message);
                }
            }
            catch (Exception e)
            {
                return (e.Message);
            }
        }

        /// <summary>
        /// Checks that the stored registers for this device type match RegInfos. Returns "5561
        /// registers OK" or a text naming the first bad RegID.
        /// </summary>
        public static string DBRegCheck()
        {
            try
            {
                SqlConnection myConnection;
                myConnection = GetAEM_DB_Static();
                if (myConnection == null)
                {
                    return ("Error opening database");
                }
                int DevTypeID = (int)Comm.DeviceTypes.NEXUS125X;
                InitStaticRegInfo();
                myConnection.Open();
                SqlCommand myCommand;
                SqlDataReader myReader;
                int i, DevID, RegID, Category;
                string Name, DDEName;
                int DataType;
                int RegType;
                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    // Do not try to check Std and Fac Extn registers anymore

                    myCommand.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID.ToString() + " ORDER BY RegisterID"; // REGID will order by number
                    myReader = myCommand.ExecuteReader();
                    // Only the first 5561 rows are read, so extra rows with higher RegisterIDs do
                    // not make the check fail.
                    for (i = 0; i < 5561; i++)
                    {
                        if (myReader.Read())
                        {
                            DevID = myReader.GetInt32(0);
                            RegID = myReader.GetInt32(1);
                            // GetString throws on a database null. That exception is caught below
                            // and its message is returned.
                            Name = myReader.GetString(2);

                            Category = myReader.GetInt32(3);
                            DDEName = myReader.GetString(4);
                            DataType = myReader.GetInt32(5); // General datatype
                            RegType = myReader.GetInt32(6); // Protocol-specific type

                            // All seven columns must match the values DBRegAdd writes. The
                            // category is compared after the same RegCat2AEMCat mapping, and the
                            // data type must be 8.
                            if (((DevID == DevTypeID) && (RegID == i)) && (RegType == (int)RegInfos[i].RegType) && (Name == RegInfos[i].Name) && (Category == DevMgr.RegCat2AEMCat((int) RegInfos[i].Category)) && (DDEName == RegInfos[i].DDEName) && DataType == 8)
                            continue;
                            myConnection.Close();
                            return ("Register mismatch at RegID = " + i.ToString());
                        }
                        else
                        {
                            myConnection.Close();
                            // Reached when the table holds fewer than 5561 rows for this device
                            // type; the RegID in the message is the first missing index.
                            return ("Ran out of database registry entries at RegID = " + i.ToString());
                        }
                    }
                }
                catch (Exception e)
                {
                    myConnection.Close();
                    return (e.Message);
                }
                // Reached only after all 5561 rows have matched.
                myConnection.Close();
                return (5561.ToString() + " registers OK");
            }
            catch (Exception ex)
            {
                return (ex.Message);
            }
        }
        #endregion DB Adds

    }
}
