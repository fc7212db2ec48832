/*
 * Drives one S7 - I/O device over the SBI protocol as a DDI subclass. Registers flagged with
 * SetRequest or GetRequest are mapped through the shared RegPktInfos table to one of nine packet
 * slots. Poll builds and sends an SBIPacket for every flagged slot. Receive, installed as the LCB
 * callback, matches each reply to its slot, copies bytes into registers, reduces bit-packed bytes
 * to 0/1 values and clears the request flags. Writing the output configuration is a
 * read-modify-write that runs through both methods, and the time packet is re-armed once an hour
 * has passed. The static DBRegAdd and DBRegCheck write and verify this device type's register
 * table in the SEA database against RegInfos.
 */
namespace Siemens.Automation.PMC.Driver.SEA
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using Siemens.Automation.PMC.Comm;

    public partial class DDIS7IO : DDI
    {
        /// <summary>
        /// Shared by every DDIS7IO instance and indexed by register number. Poll and Receive read
        /// each register's SetPkt and GetPkt slot and its SetOffset and GetOffset byte positions
        /// from it. A slot outside 0..NumPkts-1 gives the register no packet for that direction,
        /// and a GetOffset of -1 keeps its bytes from being copied.
        /// </summary>
        public static RegPktInfoList RegPktInfos;
        /// <summary>
        /// Shared by every instance and indexed by packet slot, as named in PktEnum. Poll copies
        /// MsgT, Len and Response from an entry into the outgoing header. Receive searches the
        /// entries by MsgT to find which slot a reply belongs to. InitPktInfo rewrites all nine
        /// entries each time a device is constructed.
        /// </summary>
        public static PktInfoList PktInfos;

        /// <summary>
        /// The order of steps matters: Regs must exist before InitRegInfo and AEMSetup touch it,
        /// and InitPktInfo sizes its lists from NumPkts. LCB is the callback passed to every
        /// SendPacket call, so replies reach Receive. Register 0x28f gets a SetRequest so the first
        /// Poll queues the packet RegPktInfos names as its SetPkt; Poll's slot 8 clears this same
        /// flag.
        /// </summary>
        public DDIS7IO(Port Por, int A, string N, int DevID, bool UseDB) : base(Por, A, N, DeviceTypes.S7IO, DevID, UseDB)
        {
            this.TypeName = "S7 - I/O";
            this.S = new SBIProtocol(Por);
            // 666 registers, the count DBRegAdd and DBRegCheck use as well.
            this.NumRegs = (int)RegEnum.NumRegs;
            // Nine slots, equal to PktEnum.NumPkts; Pkts, PktInfos and the switch cases in Poll
            // and Receive all use these slot numbers.
            this.NumPkts = 9;
            this.Regs = new RegisterList(this.NumRegs);
            this.InitRegInfo();
            this.InitRegPktInfo();
            this.InitPktInfo();
            this.AEMSetup();
            this.LCB = new LLICallback(this.Receive);
            this.Regs[0x28f].SetRequest = true;
        }

        /// <summary>
        /// Flags a fixed set of registers for reading, so the first Poll queues every packet they
        /// map to through GetPkt. GetRequest is a one-time request: Receive clears it when a reply
        /// for that slot arrives and runs the register's callbacks. Only registers with ContinGet
        /// above zero keep being read on later polls.
        /// </summary>
        private void AEMSetup()
        {
            this.Regs[0x6f].GetRequest = true;
            this.Regs[0x70].GetRequest = true;
            this.Regs[0x71].GetRequest = true;
            this.Regs[30].GetRequest = true;
            this.Regs[0x1f].GetRequest = true;
            this.Regs[0x20].GetRequest = true;
            this.Regs[0x16].GetRequest = true;
            this.Regs[0x17].GetRequest = true;
            this.Regs[0x18].GetRequest = true;
            this.Regs[0x1b3].GetRequest = true;
            this.Regs[0x1b4].GetRequest = true;
            this.Regs[0x1b5].GetRequest = true;
            this.Regs[0x1b6].GetRequest = true;
            this.Regs[0x1b7].GetRequest = true;
            this.Regs[0x1b8].GetRequest = true;
            this.Regs[0x1b9].GetRequest = true;
            this.Regs[0x1ba].GetRequest = true;
            this.Regs[0x1bb].GetRequest = true;
            this.Regs[0x1bc].GetRequest = true;
            this.Regs[0x1bd].GetRequest = true;
            this.Regs[0x1be].GetRequest = true;
            this.Regs[0x1bf].GetRequest = true;
            this.Regs[0x1c0].GetRequest = true;
            this.Regs[0x1c1].GetRequest = true;
            this.Regs[450].GetRequest = true;
            this.Regs[0x1c3].GetRequest = true;
            this.Regs[0x1c4].GetRequest = true;
            this.Regs[0x1c5].GetRequest = true;
            this.Regs[0x1c6].GetRequest = true;
            this.Regs[0x1c7].GetRequest = true;
            this.Regs[0x1c8].GetRequest = true;
            this.Regs[0x1c9].GetRequest = true;
            this.Regs[0x1ca].GetRequest = true;
            this.Regs[0x1cb].GetRequest = true;
            this.Regs[0x1cc].GetRequest = true;
            this.Regs[0x1cd].GetRequest = true;
            this.Regs[0x1ce].GetRequest = true;
            this.Regs[0x1cf].GetRequest = true;
            this.Regs[0x1d0].GetRequest = true;
            this.Regs[0x1d1].GetRequest = true;
            this.Regs[0x1d2].GetRequest = true;
            this.Regs[0x1d3].GetRequest = true;
            this.Regs[0x1d4].GetRequest = true;
            this.Regs[0x1d5].GetRequest = true;
            this.Regs[470].GetRequest = true;
            this.Regs[0x1d7].GetRequest = true;
            this.Regs[0x1d8].GetRequest = true;
            this.Regs[0x1d9].GetRequest = true;
            this.Regs[0x1da].GetRequest = true;
            this.Regs[0x1db].GetRequest = true;
            this.Regs[0x1dc].GetRequest = true;
            this.Regs[0x1dd].GetRequest = true;
            this.Regs[0x1de].GetRequest = true;
            this.Regs[0x1df].GetRequest = true;
            this.Regs[480].GetRequest = true;
            this.Regs[0x1e1].GetRequest = true;
            this.Regs[0x1e2].GetRequest = true;
            this.Regs[0x1e3].GetRequest = true;
            this.Regs[0x1e4].GetRequest = true;
            this.Regs[0x1e5].GetRequest = true;
            this.Regs[0x19].GetRequest = true;
            this.Regs[0x1a].GetRequest = true;
            this.Regs[0x1b].GetRequest = true;
            this.Regs[0x1c].GetRequest = true;
            this.Regs[0x1d].GetRequest = true;
            this.Regs[0x21].GetRequest = true;
            this.Regs[0x22].GetRequest = true;
            this.Regs[0x23].GetRequest = true;
            this.Regs[0x24].GetRequest = true;
            this.Regs[0x25].GetRequest = true;
            this.Regs[0x5e].GetRequest = true;
            this.Regs[0x5f].GetRequest = true;
            this.Regs[0x60].GetRequest = true;
            this.Regs[0x62].GetRequest = true;
            this.Regs[0x63].GetRequest = true;
            this.Regs[100].GetRequest = true;
            this.Regs[0x66].GetRequest = true;
            this.Regs[0x67].GetRequest = true;
            this.Regs[0x68].GetRequest = true;
            this.Regs[0x6a].GetRequest = true;
            this.Regs[0x6b].GetRequest = true;
            this.Regs[0x6c].GetRequest = true;
            this.Regs[0x72].GetRequest = true;
            this.Regs[0x73].GetRequest = true;
            this.Regs[0x74].GetRequest = true;
            this.Regs[0x75].GetRequest = true;
            this.Regs[0x76].GetRequest = true;
        }

        /// <summary>
        /// Writes this device type's register catalogue to the SEA database and reports the outcome
        /// as a string instead of throwing. It returns "Error opening database" when no connection
        /// is obtained, the exception message on any other failure, or the register count followed
        /// by " registers OK". The lookup rows for protocols, connectivities, port tables,
        /// connection types, the device type and its connections come first. Every register row of
        /// the type is then deleted and inserted again from RegInfos.
        /// </summary>
        public static string DBRegAdd()
        {
            try
            {
                // A null connection is reported as a string. The outer catch turns any other
                // exception, including one thrown by Open, into its message.
                SqlConnection connection = GetAEM_DB_Static();
                if (connection == null)
                {
                    return "Error opening database";
                }
                int devTypeId = (int) DeviceTypes.S7IO;
                // Runs before the loop below reads RegInfos.
                InitStaticRegInfo();
                connection.Open();
                try
                {
                    int reg;
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    // Each seed insert has its own empty catch. A row that already exists, or any
                    // other failure of that one statement, is ignored and the next statement still
                    // runs, so running the method again does not stop at these rows.
                    try
                    {
                        command.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (1, 'SEAbus');";
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                    try
                    {
                        command.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                    try
                    {
                        command.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                    try
                    {
                        command.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                    try
                    {
                        command.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Connection type 1 joins protocol 1 with connectivity 1 and port table 1.
                        // Connection type 2 joins protocol 1 with connectivity 2 and port table 2.
                        // Both use the IDs inserted just above.
                        command.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (1, 1, 1, 1);";
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                    try
                    {
                        command.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (2, 1, 2, 2);";
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                    try
                    {
                        command.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (15, 'S7-I/O', 1387108685230113284);";
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Device type 15 is linked to connection type 1 here and to connection
                        // type 2 below, which gives it both the COM entry and the Ethernet entry.
                        command.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (15, 1);";
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                    try
                    {
                        command.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (15, 2);";
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                    // From here on nothing is guarded per statement, so a failure in the delete or
                    // in any insert ends the method with the exception message. No transaction is
                    // used, so rows already deleted or inserted before the failure stay as they
                    // are.
                    command.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + devTypeId.ToString() + ";";
                    command.ExecuteNonQuery();
                    for (reg = 0; reg < (int)RegEnum.NumRegs; reg++)
                    {
                        // Only Name and DDEName go through parameters, and a null value is stored
                        // as the empty string; the numeric IDs are concatenated into the text.
                        // DataTypeID is always 8, the value of DataTypes.TDiscrete. The category
                        // is converted by DevMgr.RegCat2AEMCat. DBRegCheck expects exactly these
                        // values.
                        command.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (" + devTypeId.ToString() + ", " + reg.ToString() + ", @Name, " + DevMgr.RegCat2AEMCat((int) RegInfos[reg].Category).ToString() + ", @DDEName, 8, " + ((int) RegInfos[reg].RegType).ToString() + ");";
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("@Name", RegInfos[reg].Name ?? string.Empty);
                        command.Parameters.AddWithValue("@DDEName", RegInfos[reg].DDEName ?? string.Empty);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                    return (((int)RegEnum.NumRegs).ToString() + " registers OK");
                }
                catch (Exception exception)
                {
                    connection.Close();
                    return exception.Message;
                }
            }
            catch (Exception exception2)
            {
                return exception2.Message;
            }
        }

        /// <summary>
        /// Compares the rows of this device type, ordered by RegisterID, one by one with registers
        /// 0..NumRegs-1 and returns the first difference found. It reports too few rows, or a row
        /// whose type, ID, name, mapped category, DDE name, data type 8 or register type differs.
        /// Rows past the last register are never read. A NULL Name or DDEName column makes
        /// SqlDataReader.GetString throw, and that exception message is returned.
        /// </summary>
        public static string DBRegCheck()
        {
            try
            {
                int reg;
                SqlConnection connection = GetAEM_DB_Static();
                if (connection == null)
                {
                    return "Error opening database";
                }
                int devTypeId = (int) DeviceTypes.S7IO;
                InitStaticRegInfo();
                connection.Open();
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = " + devTypeId.ToString() + " ORDER BY RegisterID";
                    SqlDataReader reader = command.ExecuteReader();
                    // Rows are matched by position, so a gap in RegisterID shows up at the first
                    // missing ID. With rows 0, 1 and 3, reg 2 reads the row with ID 3 and the
                    // method returns "Register mismatch at RegID = 2".
                    for (reg = 0; reg < (int)RegEnum.NumRegs; reg++)
                    {
                        if (!reader.Read())
                        {
                            connection.Close();
                            return ("Ran out of database registry entries at RegID = " + reg.ToString());
                        }
                        int dbDevType = reader.GetInt32(0);
                        int dbRegId = reader.GetInt32(1);
                        string dbName = reader.GetString(2);
                        int dbCategory = reader.GetInt32(3);
                        string dbDDEName = reader.GetString(4);
                        int dbDataType = reader.GetInt32(5);
                        int dbRegType = reader.GetInt32(6);
                        if (((((dbDevType != devTypeId) || (dbRegId != reg)) || ((dbRegType != (int) RegInfos[reg].RegType) || (dbName != RegInfos[reg].Name))) || (((dbCategory != DevMgr.RegCat2AEMCat((int) RegInfos[reg].Category)) || (dbDDEName != RegInfos[reg].DDEName)) || (dbDataType != 8))))
                        {
                            connection.Close();
                            return ("Register mismatch at RegID = " + reg.ToString());
                        }
                    }
                }
                catch (Exception exception2)
                {
                    connection.Close();
                    return exception2.Message;
                }
                connection.Close();
                return (((int)RegEnum.NumRegs).ToString() + " registers OK");
            }
            catch (Exception exception)
            {
                return exception.Message;
            }
        }

        /// <summary>
        /// An unset register yields NaN. Type 15 (DataTypes.TTime_S7IO) is returned as
        /// R.uintValue() converted to double. Every other type uses the base conversion.
        /// </summary>
        public override double dValue(Register R)
        {
            if (!R.ValueValid())
            {
                return double.NaN;
            }
            ushort type = R.Info.Type;
            if (type == 15)
            {
                return (double) R.uintValue();
            }
            return base.dValue(R);
        }

        /// <summary>
        /// PktInfos is static and allocated only when it is still null, but all nine entries are
        /// rewritten on every call; Pkts belongs to this instance. Slot 8 is the only entry built
        /// with false as its third argument. The loop gives each slot a fresh Packet and stops at
        /// the first slot whose info is null, logging an error and leaving later Packets
        /// unassigned. Errors here are logged, not thrown.
        /// </summary>
        private void InitPktInfo()
        {
            try
            {
                if (PktInfos == null)
                {
                    PktInfos = new PktInfoList(this.NumPkts);
                }
                if (this.Pkts == null)
                {
                    this.Pkts = new PacketList(this.NumPkts);
                }
                PktInfos[0] = new PktInfo(1, 0, true);
                PktInfos[1] = new PktInfo(2, 10, true);
                PktInfos[2] = new PktInfo(3, 0, true);
                PktInfos[3] = new PktInfo(4, 1, true);
                PktInfos[4] = new PktInfo(5, 6, true);
                PktInfos[5] = new PktInfo(6, 3, true);
                PktInfos[6] = new PktInfo(0x21, 1, true);
                PktInfos[7] = new PktInfo(0xa1, 2, true);
                PktInfos[8] = new PktInfo(0xaf, 5, false);
                for (int i = 0; i < this.NumPkts; i++)
                {
                    this.Pkts[i] = new Packet();
                    if (PktInfos[i] == null)
                    {
                        this.LogWriteEntry(DDI.LogLevel.ALWAYS, "InitPktInfo: Not all PktInfo classes initialized: " + i, EventLogEntryType.Error);
                        return;
                    }
                }
            }
            catch (Exception exception)
            {
                this.LogWriteEntry(DDI.LogLevel.ALWAYS, "Error in InitPktInfo. " + exception.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Works in two passes. The first turns register flags into per-slot Send flags through
        /// RegPktInfos. The second builds one SBIPacket per flagged slot and passes it to
        /// SendPacket with LCB, so the reply reaches Receive. Receive clears most set flags when a
        /// reply arrives, but slots 4 and 8 clear their own flags here. Any exception is logged and
        /// ends the pass.
        /// </summary>
        public override void Poll()
        {
            DDI.LogLevel logLevel = DDI.LogLevel.DEBUG;
            this.LogWriteEntry(logLevel, "Poll ()", EventLogEntryType.Information);
            try
            {
                for (int i = 0; i < this.NumRegs; i++)
                {
                    // A SetRequest whose SetPkt is outside 0..NumPkts-1 queues nothing and stays
                    // set.
                    if (this.Regs[i].SetRequest && ((RegPktInfos[i].SetPkt >= 0) && (RegPktInfos[i].SetPkt < this.NumPkts)))
                    {
                        this.Pkts[RegPktInfos[i].SetPkt].Send = true;
                    }
                    // A ContinGet above zero keeps the register's packet in every poll, even after
                    // GetRequest has been cleared.
                    if (this.Regs[i].GetRequest || (this.Regs[i].ContinGet > 0))
                    {
                        if ((RegPktInfos[i].GetPkt >= 0) && (RegPktInfos[i].GetPkt < this.NumPkts))
                        {
                            this.Pkts[RegPktInfos[i].GetPkt].Send = true;
                        }
                        else
                        {
                            // A read that no packet can serve is completed at once. The value is
                            // marked unset and the callbacks run, so waiters get an answer without
                            // any reply being requested.
                            this.Regs[i].ValueSet = false;
                            this.Regs[i].GetRequest = false;
                            this.Regs[i].DoCallBacks();
                        }
                    }
                }
                // One packet object and one 255-byte buffer serve every slot sent in this pass.
                // Bytes written for an earlier slot stay in Data unless a later slot overwrites
                // them. DevT 0xf3 and the device address are the defaults; only slot 8 replaces
                // them.
                SBIPacket data = new SBIPacket();
                data.Data = new byte[0xff];
                data.DevT = 0xf3;
                data.Addr = (byte) this.Address;
                data.Name = this.Name;
                data.DeviceType = DeviceTypes.S7IO;
                DateTime time = DateTime.Now;
                // Re-arms the time set once LastTimeSetTick is more than an hour old. The Send
                // flags were already gathered above, so this flag only becomes a Send flag on the
                // next Poll.
                if (new DateTime(this.LastTimeSetTick).AddHours(1.0) < time)
                {
                    this.Regs[0x28f].SetRequest = true;
                }
                for (int j = 0; j < this.NumPkts; j++)
                {
                    if (this.Pkts[j].Send)
                    {
                        data.MsgT = PktInfos[j].MsgT;
                        data.Len = PktInfos[j].Len;
                        data.Response = PktInfos[j].Response;
                        bool sendAfterSwitch = true;
                        switch (j)
                        {
                            // Slot 1 (SetOutputCfg) is not sent as itself. The header of slot 2
                            // (ReqOutputCfg) goes out instead. When that reply comes back, Receive
                            // sees Pkts[1].Send still set, patches the returned configuration and
                            // sends the real slot 1 packet. For this reason Pkts[1].Send must stay
                            // set here.
                            case 1:
                                data.MsgT = PktInfos[2].MsgT;
                                data.Len = PktInfos[2].Len;
                                data.Response = PktInfos[2].Response;
                                break;

                            // Slot 3 (ClearCounters): a request on register 0x1f4 sends one packet
                            // with Data[0] = 0xff after the switch. Otherwise each requested
                            // register 0x1f5..0x1fc sends its own packet at once with its index,
                            // so 0x1f8 gives Data[0] = 3, and the send after the switch is
                            // skipped. None of these SetRequest flags are cleared here.
                            case 3:
                                if (this.Regs[0x1f4].SetRequest)
                                {
                                    data.Data[0] = 0xff;
                                }
                                else
                                {
                                    for (int k = 0x1f5; k <= 0x1fc; k++)
                                    {
                                        if (this.Regs[k].SetRequest)
                                        {
                                            data.Data[0] = (byte) (k - 0x1f5);
                                            this.S.SendPacket(data, this.LCB, this, data, this.TypeName);
                                            sendAfterSwitch = false;
                                        }
                                    }
                                }
                                break;

                            // Slot 4 (SetOutput): registers 0x1fd..0x23c send Data[0] = 1 and
                            // registers 0x23d..0x27c send Data[0] = 0. Each requested register
                            // gets its own packet, and its flag is cleared as soon as the packet
                            // is handed to SendPacket.
                            case 4:
                                for (int m = 0x1fd; m <= 0x23c; m++)
                                {
                                    if (this.Regs[m].SetRequest)
                                    {
                                        data.Data[0] = 1;
                                        // The output number is the offset from the first register
                                        // of the bank, with 6 added from offset 10 on. Offsets
                                        // 0..9 stay 0..9 and offsets 10..63 become 16..69; for
                                        // example, 0x209 is offset 12 and goes out as 18. Bytes 1,
                                        // 3 and 5 all carry this number, and bytes 2 and 4 carry
                                        // the device address.
                                        if (m >= 0x207)
                                        {
                                            data.Data[1] = (byte) ((m - 0x1fd) + 6);
                                        }
                                        else
                                        {
                                            data.Data[1] = (byte) (m - 0x1fd);
                                        }
                                        data.Data[2] = (byte) this.Address;
                                        if (m >= 0x207)
                                        {
                                            data.Data[3] = (byte) ((m - 0x1fd) + 6);
                                        }
                                        else
                                        {
                                            data.Data[3] = (byte) (m - 0x1fd);
                                        }
                                        data.Data[4] = (byte) this.Address;
                                        if (m >= 0x207)
                                        {
                                            data.Data[5] = (byte) ((m - 0x1fd) + 6);
                                        }
                                        else
                                        {
                                            data.Data[5] = (byte) (m - 0x1fd);
                                        }
                                        this.S.SendPacket(data, this.LCB, this, data, this.TypeName);
                                        this.Regs[m].SetRequest = false;
                                        sendAfterSwitch = false;
                                    }
                                }
                                for (int n = 0x23d; n <= 0x27c; n++)
                                {
                                    if (this.Regs[n].SetRequest)
                                    {
                                        data.Data[0] = 0;
                                        // Uses the same number mapping as the first bank, measured
                                        // from 0x23d: register 0x247 is offset 10 and goes out as
                                        // 16.
                                        if (n >= 0x247)
                                        {
                                            data.Data[1] = (byte) ((n - 0x23d) + 6);
                                        }
                                        else
                                        {
                                            data.Data[1] = (byte) (n - 0x23d);
                                        }
                                        data.Data[2] = (byte) this.Address;
                                        if (n >= 0x247)
                                        {
                                            data.Data[3] = (byte) ((n - 0x23d) + 6);
                                        }
                                        else
                                        {
                                            data.Data[3] = (byte) (n - 0x23d);
                                        }
                                        data.Data[4] = (byte) this.Address;
                                        if (n >= 0x247)
                                        {
                                            data.Data[5] = (byte) ((n - 0x23d) + 6);
                                        }
                                        else
                                        {
                                            data.Data[5] = (byte) (n - 0x23d);
                                        }
                                        this.S.SendPacket(data, this.LCB, this, data, this.TypeName);
                                        this.Regs[n].SetRequest = false;
                                        sendAfterSwitch = false;
                                    }
                                }
                                break;

                            // Slot 5 (SetAnalog): each requested register 0x27d..0x28c sends its
                            // own packet. Its first byte is (reg - 0x27d) * 2, so 0x280 gives 6,
                            // followed by the register's first two OutValue bytes. Flags are not
                            // cleared here.
                            case 5:
                                for (int reg = 0x27d; reg <= 0x28c; reg++)
                                {
                                    if (this.Regs[reg].SetRequest)
                                    {
                                        data.Data[0] = (byte) ((reg - 0x27d) * 2);
                                        data.Data[1] = this.Regs[reg].OutValue[0];
                                        data.Data[2] = this.Regs[reg].OutValue[1];
                                        this.S.SendPacket(data, this.LCB, this, data, this.TypeName);
                                        sendAfterSwitch = false;
                                    }
                                }
                                break;

                            // Slot 8 (SetTime) replaces the header. DevT becomes 0xff and the Addr
                            // byte carries the year minus 0x76c (1900) so it fits in a byte;
                            // month, day, hour, minute and second fill Data[0..4]. The time is
                            // stored in LastTimeSetTick for the hourly check above. The Send flag
                            // and register 0x28f are cleared here rather than in Receive.
                            case 8:
                                this.LastTimeSetTick = time.Ticks;
                                data.DevT = 0xff;
                                data.Addr = (byte) (time.Year - 0x76c);
                                data.Data[0] = (byte) time.Month;
                                data.Data[1] = (byte) time.Day;
                                data.Data[2] = (byte) time.Hour;
                                data.Data[3] = (byte) time.Minute;
                                data.Data[4] = (byte) time.Second;
                                data.Response = false;
                                this.Pkts[8].Send = false;
                                this.Regs[0x28f].SetRequest = false;
                                break;

                            // Slots 0, 2, 6 and 7 land here. Every register whose SetPkt is this
                            // slot has RegInfos[reg].Size bytes of OutValue copied in at its
                            // SetOffset. A slot with no such register goes out with whatever the
                            // buffer already holds.
                            default:
                                for (int reg = 0; reg < this.NumRegs; reg++)
                                {
                                    if (RegPktInfos[reg].SetPkt == j)
                                    {
                                        DDI.memcpy(ref data.Data, (int) RegPktInfos[reg].SetOffset, this.Regs[reg].OutValue, (int) RegInfos[reg].Size);
                                    }
                                }
                                break;
                        }
                        // Cases that already sent their packets inside the switch cleared this
                        // flag, so the slot is not sent a second time.
                        if (sendAfterSwitch)
                        {
                            this.S.SendPacket(data, this.LCB, this, data, this.TypeName);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                this.LogWriteEntry(logLevel, "Error in DDI4300.Poll " + exception.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Handles replies through LCB. base.Receive runs first, and the rest runs only when Failed
        /// is still false afterwards. The reply is matched to a slot by MsgT. Register bytes are
        /// then copied, bit-packed registers are reduced to 0 or 1, the slot's Send flag is cleared
        /// and pending reads on the slot complete with callbacks. A MsgT that matches no slot sets
        /// Failed and stops.
        /// </summary>
        public override void Receive(RawPacket Pkt, uint Err, object P1, object P2, byte[] Frm)
        {
            DDI.LogLevel logLevel = DDI.LogLevel.DEBUG;
            this.LogWriteEntry(logLevel, "DDI4300: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len, EventLogEntryType.Information);
            base.Receive(Pkt, Err, P1, P2, Frm);
            if (!this.Failed)
            {
                bool found = false;
                int msgT = 0;
                // Linear search that increments msgT once more after the match, hence the
                // decrement below; a match at slot 2 leaves msgT = 3, which is stepped back to 2.
                while (!found && (msgT < this.NumPkts))
                {
                    if (PktInfos[msgT].MsgT == Pkt.MsgT)
                    {
                        found = true;
                    }
                    msgT++;
                }
                if (found)
                {
                    msgT--;
                }
                else
                {
                    this.Failed = true;
                    return;
                }
                // Snapshot of the eight inputs 0x6f..0x76, value and ValueSet, filled by the slot
                // 0 case before the new bytes overwrite them and used for the change timestamps
                // further down.
                byte[] prevInputs = new byte[8];
                bool[] prevInputsSet = new bool[8];
                switch (msgT)
                {
                    // Reply to slot 2 (ReqOutputCfg). With no configuration write pending, the
                    // copied registers are marked set and their GetRequest is cleared. With a
                    // write pending, the values are updated but not marked set, and the reply is
                    // turned into the slot 1 write below.
                    case 2:
                    {
                        for (int k = 0; k < this.NumRegs; k++)
                        {
                            if (RegPktInfos[k].GetPkt == 2)
                            {
                                if (RegPktInfos[k].GetOffset != -1L)
                                {
                                    this.Regs[k].Valuememcpy(Pkt.Data, (int) RegPktInfos[k].GetOffset, (int) this.Regs[k].Info.Size);
                                    if (!this.Pkts[1].Send)
                                    {
                                        this.Regs[k].ValueSet = true;
                                    }
                                }
                                if (!this.Pkts[1].Send)
                                {
                                    this.Regs[k].GetRequest = false;
                                }
                            }
                        }
                        if (!this.Pkts[1].Send)
                        {
                            break;
                        }
                        // Builds the slot 1 packet from the bytes just read, so configuration
                        // bytes that no request touches go back as the device reported them.
                        SBIPacket data = new SBIPacket();
                        data.Data = new byte[0xff];
                        data.DevT = 0xf3;
                        data.MsgT = PktInfos[1].MsgT;
                        data.Len = PktInfos[1].Len;
                        data.Addr = (byte) this.Address;
                        data.Response = PktInfos[1].Response;
                        data.Name = this.Name;
                        DDI.memcpy(ref data.Data, Pkt.Data, 1, (int) Pkt.Len);
                        for (int m = 0; m < this.NumRegs; m++)
                        {
                            if ((RegPktInfos[m].SetPkt == 1) && this.Regs[m].SetRequest)
                            {
                                // Registers 0x1b4..0x1bd and 0x1be..0x1f3 (190) are single bits.
                                // Bit (m - base) % 8 of the byte at SetOffset is set when
                                // OutValue[0] is non-zero and cleared otherwise. For example,
                                // 0x1c7 is 9 past 0x1be, giving bit 1, OR mask 0x02 and AND mask
                                // 0xfd. All other registers are copied whole.
                                if ((m >= 0x1b4) && (m <= 0x1bd))
                                {
                                    if (this.Regs[m].OutValue[0] != 0)
                                    {
                                        data.Data[(int) RegPktInfos[m].SetOffset] = (byte) (data.Data[(int) RegPktInfos[m].SetOffset] | ((byte) (1 << ((m - 0x1b4) % 8))));
                                    }
                                    else
                                    {
                                        data.Data[(int) RegPktInfos[m].SetOffset] = (byte) (data.Data[(int) RegPktInfos[m].SetOffset] & ((byte) (0xff - (1 << ((m - 0x1b4) % 8)))));
                                    }
                                }
                                else if ((m >= 0x1be) && (m <= 0x1f3))
                                {
                                    if (this.Regs[m].OutValue[0] != 0)
                                    {
                                        data.Data[(int) RegPktInfos[m].SetOffset] = (byte) (data.Data[(int) RegPktInfos[m].SetOffset] | ((byte) (1 << ((m - 190) % 8))));
                                    }
                                    else
                                    {
                                        data.Data[(int) RegPktInfos[m].SetOffset] = (byte) (data.Data[(int) RegPktInfos[m].SetOffset] & ((byte) (0xff - (1 << ((m - 190) % 8)))));
                                    }
                                }
                                else
                                {
                                    DDI.memcpy(ref data.Data, (int) RegPktInfos[m].SetOffset, this.Regs[m].OutValue, (int) RegInfos[m].Size);
                                }
                            }
                        }
                        // The return skips the bit reduction, the Send flag clearing and the
                        // callback loop at the end. When a reply matching slot 1 arrives, the
                        // default case clears the SetRequest flags of slot 1.
                        this.S.SendPacket(data, this.LCB, this, data, this.TypeName);
                        return;
                    }
                    // Reply to slot 0 (ReqRealtime). At most four history records are replayed
                    // first, then the current image is copied and unpacked.
                    case 0:
                    {
                        // If the device reports 12 and the stored value is 9, newRecords = 3. It is
                        // forced to 0 when the stored value was never valid, so the first poll
                        // replays nothing.
                        int newRecords = DDI.Short(Pkt.Data, 1) - DDI.Short(this.Regs[0].Value);
                        if (!this.Regs[0].ValueValid())
                        {
                            newRecords = 0;
                        }
                        // If the device reports 8 new records, the cap makes newRecords 5, so
                        // records 5 down to 2 are replayed and the rest are dropped. A negative
                        // difference replays nothing.
                        if (newRecords > 5)
                        {
                            newRecords = 5;
                        }
                        // Only records 2..newRecords are replayed, oldest first, because record 1
                        // (offset 0) is the current image unpacked just below. Each record is 14
                        // bytes.
                        for (int record = newRecords; record > 1; record--)
                        {
                            // Register 110 receives the 6-byte record timestamp at offset 0x53 +
                            // 14·(record−1) before the per-bit registers of that record fire their
                            // callbacks.
                            this.Regs[110].Valuememcpy(Pkt.Data, 0x53 + ((record - 1) * 14), 6);
                            this.Regs[110].DoCallBacks();
                            /// <summary>
                            /// Each input register takes its byte from the record at GetOffset +
                            /// 14·(record−1) and is reduced to 0/1 by its own bit before its
                            /// callbacks fire; 0x72 tests bit 3, mask 0x08. ValueSet is not
                            /// changed.
                            /// </summary>
                            for (int n = 0x6f; n <= 0xae; n++)
                            {
                                this.Regs[n].Valuememcpy(Pkt.Data, (int) (RegPktInfos[n].GetOffset + ((record - 1) * 14)), 1);
                                if ((this.Regs[n].Value[0] & (1 << ((n - 0x6f) % 8))) != 0)
                                {
                                    this.Regs[n].Value[0] = 1;
                                }
                                else
                                {
                                    this.Regs[n].Value[0] = 0;
                                }
                                this.Regs[n].DoCallBacks();
                            }
                        }
                        // The snapshot is taken after the replay. When records were replayed, the
                        // comparison below is against the last replayed record (record 2) rather
                        // than against the previous current image.
                        for (int input = 0; input < 8; input++)
                        {
                            prevInputs[input] = this.Regs[0x6f + input].Value[0];
                            prevInputsSet[input] = this.Regs[0x6f + input].ValueSet;
                        }
                        // Copies every slot 0 register that has a GetOffset and marks it set, and
                        // clears SetRequest for registers whose SetPkt is slot 0.
                        for (int reg = 0; reg < this.NumRegs; reg++)
                        {
                            if ((RegPktInfos[reg].GetPkt == msgT) && (RegPktInfos[reg].GetOffset != -1L))
                            {
                                this.Regs[reg].Valuememcpy(Pkt.Data, (int) RegPktInfos[reg].GetOffset, (int) this.Regs[reg].Info.Size);
                                this.Regs[reg].ValueSet = true;
                            }
                            if (RegPktInfos[reg].SetPkt == msgT)
                            {
                                this.Regs[reg].SetRequest = false;
                            }
                        }
                        break;
                    }
                    // Slot 4 (SetOutput) replies copy no register data; only the common steps
                    // after the next switch run.
                    case 4:
                        break;

                    // For all other slots, this copies the registers the slot reads and clears the
                    // set requests it serves.
                    default:
                    {
                        for (int reg = 0; reg < this.NumRegs; reg++)
                        {
                            if ((RegPktInfos[reg].GetPkt == msgT) && (RegPktInfos[reg].GetOffset != -1L))
                            {
                                this.Regs[reg].Valuememcpy(Pkt.Data, (int) RegPktInfos[reg].GetOffset, (int) this.Regs[reg].Info.Size);
                                this.Regs[reg].ValueSet = true;
                            }
                            if (RegPktInfos[reg].SetPkt == msgT)
                            {
                                this.Regs[reg].SetRequest = false;
                            }
                        }
                        break;
                    }
                }
                // Registers that share one bit-packed byte are reduced to 0 or 1 from their own
                // bit. This must run after the raw bytes were copied above.
                switch (msgT)
                {
                    case 0:
                    {
                        // Each block tests bit (reg - first) % 8 of its copied byte. In the block
                        // 30..39, register 38 tests bit 0 again, since (38 - 30) % 8 = 0.
                        for (int reg = 30; reg <= 0x27; reg++)
                        {
                            if ((this.Regs[reg].Value[0] & (1 << ((reg - 30) % 8))) != 0)
                            {
                                this.Regs[reg].Value[0] = 1;
                            }
                            else
                            {
                                this.Regs[reg].Value[0] = 0;
                            }
                        }
                        for (int reg = 40; reg <= 0x5d; reg++)
                        {
                            if ((this.Regs[reg].Value[0] & (1 << ((reg - 40) % 8))) != 0)
                            {
                                this.Regs[reg].Value[0] = 1;
                            }
                            else
                            {
                                this.Regs[reg].Value[0] = 0;
                            }
                        }
                        DateTime now = DateTime.Now;
                        for (int reg = 0x6f; reg <= 0xae; reg++)
                        {
                            // The new raw byte is tested before it is collapsed to 0/1 and is
                            // compared with the 0/1 value saved before the copy.
                            if (reg <= 0x76)
                            {
                                if ((this.Regs[reg].Value[0] & (1 << ((reg - 0x6f) % 8))) != 0)
                                {
                                    // For 0x6f..0x76, a change from the snapshot, or a snapshot
                                    // that was never set, stores the current time in the matching
                                    // register 0x290..0x297; input 0x71 writes 0x292. So on the
                                    // first reply after start-up all eight get a timestamp.
                                    if ((prevInputs[reg - 0x6f] != 1) || !prevInputsSet[reg - 0x6f])
                                    {
                                        this.Regs[((reg - 0x6f) + 0x290)].ValueSetUInt(DDI.DateTimeToUInt(now));
                                    }
                                }
                                else if ((prevInputs[reg - 0x6f] != 0) || !prevInputsSet[reg - 0x6f])
                                {
                                    this.Regs[((reg - 0x6f) + 0x290)].ValueSetUInt(DDI.DateTimeToUInt(now));
                                }
                            }
                            if ((this.Regs[reg].Value[0] & (1 << ((reg - 0x6f) % 8))) != 0)
                            {
                                this.Regs[reg].Value[0] = 1;
                            }
                            else
                            {
                                this.Regs[reg].Value[0] = 0;
                            }
                        }
                        for (int reg = 0xb0; reg <= 0xef; reg++)
                        {
                            if ((this.Regs[reg].Value[0] & (1 << ((reg - 0xb0) % 8))) != 0)
                            {
                                this.Regs[reg].Value[0] = 1;
                            }
                            else
                            {
                                this.Regs[reg].Value[0] = 0;
                            }
                        }
                        for (int reg = 0xf1; reg <= 0x130; reg++)
                        {
                            if ((this.Regs[reg].Value[0] & (1 << ((reg - 0xf1) % 8))) != 0)
                            {
                                this.Regs[reg].Value[0] = 1;
                            }
                            else
                            {
                                this.Regs[reg].Value[0] = 0;
                            }
                        }
                        for (int reg = 0x132; reg <= 0x171; reg++)
                        {
                            if ((this.Regs[reg].Value[0] & (1 << ((reg - 0x132) % 8))) != 0)
                            {
                                this.Regs[reg].Value[0] = 1;
                            }
                            else
                            {
                                this.Regs[reg].Value[0] = 0;
                            }
                        }
                        for (int reg = 0x173; reg <= 0x1b2; reg++)
                        {
                            if ((this.Regs[reg].Value[0] & (1 << ((reg - 0x173) % 8))) != 0)
                            {
                                this.Regs[reg].Value[0] = 1;
                            }
                            else
                            {
                                this.Regs[reg].Value[0] = 0;
                            }
                        }
                        // Register 0x28e is filled from the local port configuration, not from the
                        // reply, and is completed on every slot 0 reply.
                        PortConfig pConfig = this.P.PConfig;
                        this.Regs[0x28e].ValueSetShort((short) pConfig.Dcb.BaudRate);
                        this.Regs[0x28e].ValueSet = true;
                        this.Regs[0x28e].GetRequest = false;
                        break;
                    }
                    case 2:
                    {
                        // Slot 2 bits are reduced here only when no configuration write was
                        // pending, since that path returned above.
                        for (int reg = 0x1b4; reg <= 0x1bd; reg++)
                        {
                            if ((this.Regs[reg].Value[0] & (1 << ((reg - 0x1b4) % 8))) != 0)
                            {
                                this.Regs[reg].Value[0] = 1;
                            }
                            else
                            {
                                this.Regs[reg].Value[0] = 0;
                            }
                        }
                        for (int reg = 0x1be; reg <= 0x1f3; reg++)
                        {
                            if ((this.Regs[reg].Value[0] & (1 << ((reg - 0x1be) % 8))) != 0)
                            {
                                this.Regs[reg].Value[0] = 1;
                            }
                            else
                            {
                                this.Regs[reg].Value[0] = 0;
                            }
                        }
                        break;
                    }
                }
                // This common end runs for every matched reply that gets this far. The slot no
                // longer needs sending. Any register of this slot still waiting on GetRequest is
                // marked set, released and notified, even when no bytes were copied for it.
                this.Pkts[msgT].Send = false;
                for (int reg = 0; reg < this.NumRegs; reg++)
                {
                    if ((RegPktInfos[reg].GetPkt == msgT) && this.Regs[reg].GetRequest)
                    {
                        this.Regs[reg].ValueSet = true;
                        this.Regs[reg].GetRequest = false;
                        this.Regs[reg].DoCallBacks();
                    }
                }
            }
        }

        /// <summary>
        /// An unset register prints "ERROR: Not set". A type 15 value is six bytes printed as
        /// Value[1]/Value[2]/Value[0] Value[3]:Value[4]:Value[5], with the first field unpadded and
        /// the rest padded to two digits. Bytes 24, 3, 7, 9, 5, 2 in Value[0..5] print "3/07/24
        /// 09:05:02". Other types use the base formatting.
        /// </summary>
        public override void Sprintf(Register R, out string Buf)
        {
            if (!R.ValueValid())
            {
                Buf = "ERROR: Not set";
            }
            else
            {
                ushort type = R.Info.Type;
                if (type == 15)
                {
                    object[] args = new object[] { R.Value[1], R.Value[2], R.Value[0], R.Value[3], R.Value[4], R.Value[5] };
                    Buf = string.Format("{0}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", args);
                }
                else
                {
                    base.Sprintf(R, out Buf);
                }
            }
        }

        /// <summary>
        /// Reads the type but leaves all formatting, including type 15, to the base method.
        /// </summary>
        public override void SprintfdValue(Register R, double V, out string Buf)
        {
            ushort type = R.Info.Type;
            base.SprintfdValue(R, V, out Buf);
        }

        /// <summary>
        /// Every type, including type 15, is set by the base method.
        /// </summary>
        public override void Setd(Register R, double V)
        {
            ushort type = R.Info.Type;
            base.Setd(R, V);
        }

        /// <summary>
        /// Renames the register for this device only. A new RegisterInfo is built from the shared
        /// RegInfos entry with the new Name, so the static table keeps its default name. Scale and
        /// Offset are narrowed to float. When UseAEM_DB is set, the same values are also stored
        /// through DAL.Registers, with objClientSecPerms passed along.
        /// </summary>
        public override void SetCustomNaming(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset)
        {
            RegisterInfo info = new RegisterInfo(RegInfos[RegID]) {
                Name = Name
            };
            this.Regs[RegID].Info = info;
            this.Regs[RegID].Scale = (float) Scale;
            this.Regs[RegID].Offset = (float) Offset;
            if (this.UseAEM_DB)
            {
                DAL.Registers registers = new DAL.Registers();
                registers.SetCustomRegister(objClientSecPerms, this.DevID, RegID, Name, (float) Scale, (float) Offset);
            }
        }

        /// <summary>
        /// Codes compared against R.Info.Type. Type 15 is the one dValue and Sprintf handle
        /// themselves, and 8 is the DataTypeID that DBRegAdd writes and DBRegCheck expects for
        /// every register.
        /// </summary>
        private enum DataTypes : ushort
        {
            Char = 0,
            Double = 11,
            Float = 10,
            Int = 4,
            Other = 14,
            Short = 2,
            String = 6,
            TBitField = 12,
            TDiscrete = 8,
            TFilter = 9,
            TimeType = 13,
            TTime_S7IO = 15,
            UChar = 1,
            UInt = 5,
            UShort = 3,
            UString = 7
        }

        /// <summary>
        /// Slot numbers for PktInfos and Pkts, matching the cases in Poll and Receive. For example,
        /// SetOutputCfg_S7IO = 1 is the slot that Poll sends under the header of ReqOutputCfg_S7IO
        /// = 2.
        /// </summary>
        public enum PktEnum
        {
            ClearCounters_S7IO = 3,
            NumPkts = 9,
            ReqOutputCfg_S7IO = 2,
            ReqRealtime_S7IO = 0,
            SetAddress_S7IO = 6,
            SetAnalog_S7IO = 5,
            SetBaud_S7IO = 7,
            SetOutput_S7IO = 4,
            SetOutputCfg_S7IO = 1,
            SetTime_S7IO = 8
        }
    }
}
