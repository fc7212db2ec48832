/*
 * Writes a fixed register catalogue for device types 17 and 54 into a SQL Server database and
 * reads it back to verify it. It also defines a small serializable packet-info class. DBRegAdd
 * fills the lookup tables, rebuilds every register row for both types from RegInfos, and then
 * flags a fixed set of register names with DefRTReg = 1. DBRegCheck reads the type 17 rows back in
 * RegisterID order and compares each one with RegInfos, using the same null and category
 * conversions, so it expects DBRegAdd to have run first. Both methods get their connection from
 * DDI.GetAEM_DB_Static, open and close it themselves, and report success or failure as a string
 * rather than by throwing.
 */
namespace Siemens.Automation.PMC.Driver.SEA
{
    using System;
    using System.Data;
    using System.Data.SqlClient;

    public partial class DDIION : DDI
    {

        /// <summary>
        /// Returns a status string: "Error opening database" when no connection object is
        /// available, "26146 registers OK" when every step after the lookup inserts succeeds, or
        /// otherwise the message of the first exception that is not swallowed. The lookup inserts
        /// each ignore their own failures. The register deletes, register inserts and DefRTReg
        /// updates do not, so a failure in any of them ends the method early with that error
        /// message.
        /// </summary>
        public static string DBRegAdd()
        {
            // Declared outside the outer try so the outer catch can still read how far the
            // register loop got; it stays 0 if the failure happens before the loop.
            int reg = 0;
            try
            {
                // The connection comes from the base class helper, and a null result is reported
                // as a string instead of letting Open throw a NullReferenceException.
                SqlConnection connection = DDI.GetAEM_DB_Static();
                if (connection == null)
                {
                    return "Error opening database";
                }
                // Any exception from Open is not caught by the inner try and reaches the outer
                // catch, which returns its message.
                connection.Open();
                try
                {
                    // One command object is reused for every statement below; only CommandText
                    // and, in the register loop, Parameters change between executions.
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    try
                    {
                        // Each lookup insert has its own try with an empty catch. A failing
                        // insert, whatever the cause, is ignored and the next statement still
                        // runs, so running the method again does not stop at rows that are already
                        // present.
                        command.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (1, 'SEAbus');";
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Connectivity IDs 1 ('COM') and 2 ('Ethernet') are the values that the
                        // ConnectivityID column of SEA_ConnectionTypes refers to below.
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
                        // Port table IDs 1 and 2 name the tables SEA_CommPortInfo and
                        // SEA_EthernetInfo; the connection types below use them as PortInfoID.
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
                        // Connection type 1 combines protocol 1 ('SEAbus'), connectivity 1 ('COM')
                        // and port table 1 ('SEA_CommPortInfo'). Connection type 2 uses the same
                        // protocol with connectivity 2 ('Ethernet') and port table 2
                        // ('SEA_EthernetInfo'). These rows come after the lookup rows whose IDs
                        // they use.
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
                    // Each device type has its own try, so if the insert for 17 throws, the insert
                    // for 54 still runs. The two types share the same name and
                    // capabilities value.
                    try
                    {
                        command.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (17, 'ION', 1711367858400791744);";
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                    try
                    {
                        command.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (54, 'ION', 1711367858400791744);";
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                    // Here too, a failure on the row for 17 does not skip the row for 54. The same
                    // applies to the Ethernet pair below.
                    try
                    {
                        // Each of the two device types is linked to both connection types, which
                        // gives four rows in all: (17,1), (54,1), (17,2) and (54,2).
                        command.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (17, 1);";
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                    try
                    {
                        command.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (54, 1);";
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                    try
                    {
                        command.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (17, 2);";
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                    try
                    {
                        command.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (54, 2);";
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                    // Existing register rows for both types are deleted before the loop, so the
                    // inserts rebuild the whole set instead of adding to it. These deletes are not
                    // wrapped in their own try, so a failure here skips the whole register step
                    // and returns the error message.
                    command.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = 17;";
                    command.ExecuteNonQuery();
                    command.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = 54;";
                    command.ExecuteNonQuery();
                    // Writes registers 0 through 26145, one row per register for each device type,
                    // so a full run executes 2 × 26146 = 52292 inserts. No transaction is used, so
                    // if one insert throws, the rows already written stay in the table and the
                    // method returns that exception's message.
                    for (reg = 0; reg < 26146; reg++)
                    {
                        // The parameters from the previous pass must be removed first; adding
                        // "@RegisterID" again without clearing would leave two parameters with
                        // that name on the command.
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("@RegisterID", reg);
                        // A null Name or DDEName is stored as an empty string. DBRegCheck applies
                        // the same ?? conversion, so a register whose name is null still matches
                        // on readback.
                        command.Parameters.AddWithValue("@Name", RegInfos[reg].Name ?? string.Empty);
                        // The category is stored after conversion by DevMgr.RegCat2AEMCat, not as
                        // the raw RegInfos value, and DBRegCheck compares against the same
                        // conversion.
                        command.Parameters.AddWithValue("@CategoryID", DevMgr.RegCat2AEMCat((int) RegInfos[reg].Category));
                        command.Parameters.AddWithValue("@DDEName", RegInfos[reg].DDEName ?? string.Empty);
                        command.Parameters.AddWithValue("@RegTypeID", (int) RegInfos[reg].RegType);
                        // The two inserts share one parameter set and differ only in the literal
                        // DevTypeID, so both device types receive identical register data.
                        // DataTypeID is a fixed 8 for every row, which is also the value
                        // DBRegCheck expects.
                        command.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (17, @RegisterID, @Name, @CategoryID, @DDEName, 8, @RegTypeID);";
                        command.ExecuteNonQuery();
                        command.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (54, @RegisterID, @Name, @CategoryID, @DDEName, 8, @RegTypeID);";
                        command.ExecuteNonQuery();
                    }
                    // The updates that follow use literal SQL with no placeholders, so the
                    // register parameters are cleared so they are not sent along with them.
                    command.Parameters.Clear();
                    // These updates must run after the inserts because they change rows the loop
                    // has just created. Each one matches a row by Name within one device type. If
                    // no row has that name, ExecuteNonQuery affects zero rows and no error is
                    // raised, so a misspelled name quietly leaves DefRTReg unset.
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'Amps Phase A')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'Amps Phase B')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'Amps Phase C')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'Amps Average')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'I4 Amps')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'Volts Phase A')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'Volts Phase B')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'Volts Phase C')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'Volts LN Average')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'Volts Phase AB')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'Volts Phase BC')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'Volts Phase CA')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'Volts LL Average')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kW Phase A')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kW Phase B')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kW Phase C')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kW Total')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kvar Phase A')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kvar Phase B')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kvar Phase C')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kvar Total')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kVA Phase A')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kVA Phase B')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kVA Phase C')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kVA Total')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'Volts Unbalance')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'Amps Unbalance')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'PF Phase A')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'PF Phase B')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'PF Phase C')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'PF Total')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'Frequency')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'Phase Reversal')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kWh Import')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kWh Export')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kWh Total')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kWh Net')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kvarh Import')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kvarh Export')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kvarh Total')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kvarh Net')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kVAh Import')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kVAh Export')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kW Net Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kvar Net Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kVA Net Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kW Total Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kvar Total Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kW Fwd Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kW Rev Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kvar Fwd Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kVA Fwd Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kVA Rev Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kvar Rev Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 17) AND (Name = 'kVA Net Sliding Dmd')";
                    command.ExecuteNonQuery();
                    // The same list of names is now applied to device type 54, so both types end
                    // up with the same set of flagged registers.
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'Amps Phase A')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'Amps Phase B')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'Amps Phase C')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'Amps Average')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'I4 Amps')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'Volts Phase A')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'Volts Phase B')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'Volts Phase C')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'Volts LN Average')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'Volts Phase AB')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'Volts Phase BC')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'Volts Phase CA')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'Volts LL Average')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kW Phase A')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kW Phase B')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kW Phase C')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kW Total')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kvar Phase A')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kvar Phase B')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kvar Phase C')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kvar Total')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kVA Phase A')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kVA Phase B')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kVA Phase C')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kVA Total')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'Volts Unbalance')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'Amps Unbalance')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'PF Phase A')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'PF Phase B')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'PF Phase C')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'PF Total')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'Frequency')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'Phase Reversal')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kWh Import')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kWh Export')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kWh Total')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kWh Net')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kvarh Import')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kvarh Export')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kvarh Total')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kvarh Net')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kVAh Import')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kVAh Export')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kW Net Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kvar Net Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kVA Net Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kW Total Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kvar Total Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kW Fwd Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kW Rev Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kvar Fwd Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kVA Fwd Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kVA Rev Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kvar Rev Sliding Dmd')";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg = 1 WHERE (DevTypeID = 54) AND (Name = 'kVA Net Sliding Dmd')";
                    command.ExecuteNonQuery();
                    // The success text is returned only once all deletes, all 52292 inserts and
                    // every update have finished without an exception.
                    connection.Close();
                    return "26146 registers OK";
                }
                catch (Exception exception2)
                {
                    // Failures from the deletes, the register loop or the updates land here. The
                    // connection is closed and the exception message is returned as the result.
                    connection.Close();
                    return exception2.Message;
                }
            }
            catch (Exception exception)
            {
                if (reg > 0)
                {
                    string name = RegInfos[reg - 1].Name;
                }
                // Exceptions raised before the inner try, such as from GetAEM_DB_Static or Open,
                // are turned into their message text here, so callers always get a string rather
                // than an exception.
                return exception.Message;
            }
        }

        /// <summary>
        /// Verifies the register rows for device type 17 against RegInfos and returns "26146
        /// registers OK" on success. Otherwise it returns a message naming the first register index
        /// that is missing or different, "Error opening database" for a null connection, or the
        /// text of any exception raised.
        /// </summary>
        public static string DBRegCheck()
        {
            try
            {
                SqlConnection connection = DDI.GetAEM_DB_Static();
                if (connection == null)
                {
                    return "Error opening database";
                }
                // An exception from Open reaches the outer catch. That catch returns the message
                // without calling Close.
                connection.Open();
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    // Only type 17 rows are selected. ORDER BY RegisterID matters because the n-th
                    // row read is compared with RegInfos[n]; if RegisterID 3 were missing, the row
                    // read at position 3 would carry RegisterID 4 and the check would report a
                    // mismatch at 3.
                    command.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = 17 ORDER BY RegisterID";
                    SqlDataReader reader = command.ExecuteReader();
                    // Reads exactly 26146 rows. If the table holds only 100 rows for type 17, Read
                    // returns false when i is 100 and the message ends with "RegID = 100". Any
                    // rows after the 26146th are not read.
                    for (int i = 0; i < 26146; i++)
                    {
                        if (!reader.Read())
                        {
                            connection.Close();
                            return "Ran out of database registry entries at RegID = " + i.ToString();
                        }
                        // GetInt32 and GetString throw on a database NULL or a different column
                        // type. Such an exception is caught below, and its message is
                        // then returned.
                        int dbDevType = reader.GetInt32(0);
                        int dbRegId = reader.GetInt32(1);
                        string dbName = reader.GetString(2);
                        int dbCategory = reader.GetInt32(3);
                        string dbDDEName = reader.GetString(4);
                        int dbDataType = reader.GetInt32(5);
                        int dbRegType = reader.GetInt32(6);
                        // A row passes only if its DevTypeID is 17 or 54 (0x11 or 0x36), its
                        // RegisterID equals the loop index, and its RegTypeID, Name, CategoryID
                        // and DDEName equal the RegInfos values with the same conversions DBRegAdd
                        // applies, and its DataTypeID is 8. For i = 5, for example, the row must
                        // have RegisterID 5, Name equal to RegInfos[5].Name or "" if that is null,
                        // and CategoryID equal to RegCat2AEMCat of RegInfos[5].Category.
                        if (((dbDevType != 0x11) && (dbDevType != 0x36)) || (((dbRegId != i) || (dbRegType != (int) RegInfos[i].RegType)) || (((dbName != (RegInfos[i].Name ?? string.Empty)) || (dbCategory != DevMgr.RegCat2AEMCat((int) RegInfos[i].Category))) || ((dbDDEName != (RegInfos[i].DDEName ?? string.Empty)) || (dbDataType != 8)))))
                        {
                            connection.Close();
                            // The first differing field ends the check. The message gives only the
                            // register index, not which column failed.
                            return "Register mismatch at RegID = " + i.ToString();
                        }
                    }
                }
                catch (Exception exception2)
                {
                    // Exceptions from ExecuteReader, Read, the typed getters or RegInfos indexing
                    // are turned into their message text after the connection is closed.
                    connection.Close();
                    return exception2.Message;
                }
                // This is reached only after all 26146 rows match, and the OK
                // text is returned.
                connection.Close();
                return "26146 registers OK";
            }
            catch (Exception exception)
            {
                // Failures before the inner try, from GetAEM_DB_Static or Open, are returned as
                // their message text.
                return exception.Message;
            }
        }

        /// <summary>
        /// A serializable subclass of RegPktInfo that holds five public fields: Handle, Module,
        /// IONType, Class and Avail. Its three constructors all take Handle and Module. IONType and
        /// Class are optional in the order IONType, then Class, and are 0 when not given. Avail is
        /// always set to 0 by every constructor. The class has no other members.
        /// </summary>
        [Serializable]
        public class IONRegPktInfo : RegPktInfo
        {
            public ushort Handle;
            public byte Avail;
            public short Class;
            public byte IONType;
            public ushort Module;

            /// <summary>
            /// Full overload. The parameter order (Handle, Module, IONType, Class) differs from the
            /// field declaration order, so arguments at a call site must follow this signature, not
            /// the order of the fields.
            /// </summary>
            public IONRegPktInfo(ushort Handle, ushort Module, byte IONType, short Class)
            {
                this.Handle = Handle;
                this.Module = Module;
                this.Avail = 0;
                this.IONType = IONType;
                this.Class = Class;
            }

            /// <summary>
            /// Shortest overload. Both IONType and Class are set to 0, and Avail is 0 as in the
            /// other overloads.
            /// </summary>
            public IONRegPktInfo(ushort Handle, ushort Module)
            {
                this.Handle = Handle;
                this.Module = Module;
                this.Avail = 0;
                this.IONType = 0;
                this.Class = 0;
            }

            /// <summary>
            /// Middle overload. It sets IONType from its argument, while Class defaults to 0 and
            /// Avail to 0.
            /// </summary>
            public IONRegPktInfo(ushort Handle, ushort Module, byte IONType)
            {
                this.Handle = Handle;
                this.Module = Module;
                this.Avail = 0;
                this.IONType = IONType;
                this.Class = 0;
            }
        }
    }
}
