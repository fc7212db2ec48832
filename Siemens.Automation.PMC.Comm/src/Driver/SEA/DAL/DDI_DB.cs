/*
 * Reads and writes two per-device settings, a WaveAutosave flag and a TheNumber string, in the
 * SEA_Devices table of the default project database on the local SQL Server. Each public method
 * repeats the same setup. It reads an install path from HKLM and takes the login from the third
 * and fourth lines of a script file under that path. It then asks the SysX_Projects catalog which
 * database belongs to the project with DefaultProject = 1, and opens that database for one device
 * query or update. No state is shared between calls, and results are reported only through the
 * bool return value.
 */
using System;
using System.Text;
using System.Data; 
using System.Data.SqlClient; 
using System.Data.SqlTypes;
using System.IO; 
using Microsoft.Win32;
namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets callers in another application domain use an instance
    /// through a proxy instead of a serialized copy.
    /// </summary>
    public class DDI_DB : MarshalByRefObject
    {
        private DAO m_DAO;

        public DDI_DB()
        {
            this.m_DAO = new DAO();
        }

        /// <summary>
        /// Returns true and sets WaveAutosave from the device row whose DeviceID equals DevID,
        /// reading a NULL column as true. When any exception reaches the outer handler, it returns
        /// false and leaves WaveAutosave as the caller passed it.
        /// </summary>
        public bool DevMgr_ConfigRead(int DevID, ref bool WaveAutosave)
        {
            SqlConnection SysXCon = null;
            try
            {

                // Both values are replaced by the script file's lines before any connection string
                // is built, because every failure before that point goes to the outer catch.
                string uid="sa", pwd="";

                // get SysX path from registry
                RegistryKey rkey = Registry.LocalMachine;
                rkey = rkey.OpenSubKey(@"SOFTWARE\SIEMENS\AEM\PATH");
                // If the key or the value is missing, OpenSubKey or GetValue returns null and the
                // next call throws. The exception lands in the outer catch, so the method returns
                // false.
                String SysXPath = rkey.GetValue("SysxPath").ToString();
                rkey.Close();
                // get Database path from registry
                rkey = Registry.LocalMachine;
                rkey = rkey.OpenSubKey(@"SOFTWARE\SIEMENS\AEM\PATH");
                String DBPath = rkey.GetValue("DBPath").ToString();
                rkey.Close();
                DBPath = DBPath + "\\";

                // get UID,PWD from dbscript.sql
                StreamReader streamReader = new StreamReader(File.OpenRead(SysXPath + "\\DAL\\Database\\Scripts\\dbscript.sql"));
                // The first two lines of the script are skipped, the third is taken as the user id
                // and the fourth as the password. If the file is shorter, ReadLine returns null,
                // and that concatenates into the connection string as an empty value.
                streamReader.ReadLine();
                streamReader.ReadLine();
                uid = streamReader.ReadLine();
                pwd = streamReader.ReadLine();
                streamReader.Close();

                // Fallback catalog name, kept whenever the default-project lookup below fails.
                string DBName = "SysX";

                SysXCon = new SqlConnection("Data Source=localhost" +
                                    ";Integrated Security=SSPI;Initial Catalog=SysX_Projects" +
                                    ";Pooling = 'false'" +
                                    ";User Id=" + uid +
                                    ";Password=" + pwd);

                string strSql;
                SqlCommand Cmd;

                strSql = "SELECT DatabaseName FROM SEA_Projects WHERE DefaultProject = 1";
                Cmd = new SqlCommand(strSql);
                Cmd.Connection = SysXCon;
                // Open sits outside the inner try, so an unreachable server or a rejected login
                // goes to the outer catch and the method returns false.
                SysXCon.Open();
                // Failures in this block are swallowed and the method carries on with DBName
                // "SysX". One such failure is when no project has DefaultProject = 1: Read returns
                // false and GetString throws. If several projects match, only the first row read
                // is used.
                try
                {
                    SqlDataReader Reader = Cmd.ExecuteReader();
                    Reader.Read();
                    DBName = Reader.GetString(0);
                    Reader.Close();
                }
                catch (Exception e)
                {
                }
                // Pooling is off in the connection string, so Close ends the physical connection
                // before SysXCon is pointed at the project database.
                SysXCon.Close();

                // Open MAIN database
                SysXCon = new SqlConnection("Data Source=localhost" +
                                    ";Integrated Security=SSPI;Initial Catalog=" + DBName +
                                    ";Pooling = 'false'" +
                                    ";User Id=" + uid +
                                    ";Password=" + pwd);

                // Read WaveAutosave
                strSql = "SELECT WaveAutosave FROM SEA_Devices WHERE DeviceID = " + DevID;
                // DevID is an int, so it enters the WHERE clause as plain digits, for example
                // "DeviceID = 7".
                Cmd = new SqlCommand(strSql);
                Cmd.Connection = SysXCon;
                SysXCon.Open();
                SqlDataReader SysXReader = Cmd.ExecuteReader();
                // When no row matches, Read returns false and IsDBNull throws, so an unknown DevID
                // makes the method return false rather than a default.
                SysXReader.Read();
                if (SysXReader.IsDBNull(0)) WaveAutosave = true;
                else WaveAutosave = SysXReader.GetBoolean(0);
                Cmd.Cancel();
                SysXReader.Close();

                SysXCon.Close();

                return true;
            }
            catch (Exception e)
            {
                String msg = e.Message;
                // SysXCon refers to whichever connection was created last, so this Close covers
                // failures on either the catalog or the project connection.
                if (SysXCon != null) SysXCon.Close();
                return false;
            }
        }

        /// <summary>
        /// Stores WaveAutosave as 1 or 0 in the device row whose DeviceID equals DevID. Returns
        /// true once the update runs, even if no row matched, since the affected-row count is not
        /// checked. Returns false on any exception.
        /// </summary>
        public bool DevMgr_ConfigWrite(int DevID, bool WaveAutosave)
        {
            try
            {
                string uid = "sa", pwd = "";

                // get SysX path from registry
                RegistryKey rkey = Registry.LocalMachine;
                rkey = rkey.OpenSubKey(@"SOFTWARE\SIEMENS\AEM\PATH");
                String SysXPath = rkey.GetValue("SysxPath").ToString();
                rkey.Close();
                // get Database path from registry
                rkey = Registry.LocalMachine;
                rkey = rkey.OpenSubKey(@"SOFTWARE\SIEMENS\AEM\PATH");
                String DBPath = rkey.GetValue("DBPath").ToString();
                rkey.Close();
                DBPath = DBPath + "\\";

                // get UID,PWD from dbscript.sql
                StreamReader streamReader = new StreamReader(File.OpenRead(SysXPath + "\\DAL\\Database\\Scripts\\dbscript.sql"));
                streamReader.ReadLine();
                streamReader.ReadLine();
                uid = streamReader.ReadLine();
                pwd = streamReader.ReadLine();
                streamReader.Close();

                string DBName = "SysX";

                SqlConnection SysXCon = new SqlConnection("Data Source=localhost" +
                                    ";Integrated Security=SSPI;Initial Catalog=SysX_Projects" +
                                    ";Pooling = 'false'" +
                                    ";User Id=" + uid +
                                    ";Password=" + pwd);

                string strSql;
                SqlCommand Cmd;

                strSql = "SELECT DatabaseName FROM SEA_Projects WHERE DefaultProject = 1";
                Cmd = new SqlCommand(strSql);
                Cmd.Connection = SysXCon;
                // Same default-project lookup as in DevMgr_ConfigRead. This reader is not closed
                // explicitly; it is released when the connection closes on the next line.
                SysXCon.Open();
                try
                {
                    SqlDataReader Reader = Cmd.ExecuteReader();
                    Reader.Read();
                    DBName = Reader.GetString(0);
                }
                catch (Exception e)
                {
                }
                SysXCon.Close();


                SysXCon = new SqlConnection("Data Source=localhost" +
                                    ";Integrated Security=SSPI;Initial Catalog=" + DBName +
                                    ";Pooling = 'false'" +
                                    ";User Id=" + uid +
                                    ";Password=" + pwd);

                strSql = "ALTER TABLE SEA_Devices ADD " +
                                        "WaveAutosave bit";
                Cmd = new SqlCommand(strSql);
                Cmd.Connection = SysXCon;
                SysXCon.Open();
                // The quoted '1' or '0' is a string literal that SQL Server converts to the bit
                // value when it assigns the column.
                if (WaveAutosave) Cmd.CommandText = "UPDATE SEA_Devices SET WaveAutosave='" + 1 + "' WHERE DeviceID=" + DevID;
                else Cmd.CommandText = "UPDATE SEA_Devices SET WaveAutosave='" + 0 + "' WHERE DeviceID=" + DevID;
                // The finally closes the connection even when the update throws. The exception
                // then still reaches the outer catch, and the method returns false.
                try
                {
                    Cmd.ExecuteNonQuery();
                }
                finally
                {
                    SysXCon.Close();
                }

                return true;
            }
            catch (Exception e)
            {
                String msg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Sets TheNumber from the TheNumber column of the device row whose DeviceID equals DevID
        /// and returns true. If that column is NULL or not in the row, TheNumber keeps the caller's
        /// value and the method still returns true.
        /// </summary>
        public bool DevMgr_ReadTheNumber(int DevID, ref string TheNumber)
        {
            SqlConnection SysXCon = null;
            try
            {

                string uid = "sa", pwd = "";

                // get SysX path from registry
                RegistryKey rkey = Registry.LocalMachine;
                rkey = rkey.OpenSubKey(@"SOFTWARE\SIEMENS\AEM\PATH");
                String SysXPath = rkey.GetValue("SysxPath").ToString();
                rkey.Close();
                // get Database path from registry
                rkey = Registry.LocalMachine;
                rkey = rkey.OpenSubKey(@"SOFTWARE\SIEMENS\AEM\PATH");
                String DBPath = rkey.GetValue("DBPath").ToString();
                rkey.Close();
                DBPath = DBPath + "\\";

                // get UID,PWD from dbscript.sql
                StreamReader streamReader = new StreamReader(File.OpenRead(SysXPath + "\\DAL\\Database\\Scripts\\dbscript.sql"));
                streamReader.ReadLine();
                streamReader.ReadLine();
                uid = streamReader.ReadLine();
                pwd = streamReader.ReadLine();
                streamReader.Close();

                string DBName = "SysX";

                SysXCon = new SqlConnection("Data Source=localhost" +
                                    ";Integrated Security=SSPI;Initial Catalog=SysX_Projects" +
                                    ";Pooling = 'false'" +
                                    ";User Id=" + uid +
                                    ";Password=" + pwd);

                string strSql;
                SqlCommand Cmd;

                // Same default-project lookup as in DevMgr_ConfigRead, falling back to "SysX" on
                // any failure inside the inner try.
                strSql = "SELECT DatabaseName FROM SEA_Projects WHERE DefaultProject = 1";
                Cmd = new SqlCommand(strSql);
                Cmd.Connection = SysXCon;
                SysXCon.Open();
                try
                {
                    SqlDataReader Reader = Cmd.ExecuteReader();
                    Reader.Read();
                    DBName = Reader.GetString(0);
                }
                catch (Exception e)
                {
                }
                SysXCon.Close();

                // Open MAIN database
                SysXCon = new SqlConnection("Data Source=localhost" +
                                    ";Integrated Security=SSPI;Initial Catalog=" + DBName +
                                    ";Pooling = 'false'" +
                                    ";User Id=" + uid +
                                    ";Password=" + pwd);

                // Selecting every column and matching by name below means the read still succeeds
                // when the table has no TheNumber column; TheNumber is then left as passed in.
                strSql = "SELECT * FROM SEA_Devices WHERE DeviceID = " + DevID;                
                Cmd = new SqlCommand(strSql);
                Cmd.Connection = SysXCon;
                SysXCon.Open();
                SqlDataReader SysXReader = Cmd.ExecuteReader();
                // As in DevMgr_ConfigRead, an unknown DevID leaves the reader without a current
                // row. IsDBNull then throws, and the method returns false.
                SysXReader.Read();
                // FieldCount is known from the result schema. Each column is checked for NULL
                // first, and only then is its name compared, case-sensitively, against
                // "TheNumber".
                for (int i = 0; i < SysXReader.FieldCount; i++)
                {
                    if (!SysXReader.IsDBNull(i))
                    {
                        switch (SysXReader.GetName(i))
                        {
                            case "TheNumber":
                                {
                                    // GetString requires a character column; any other column type
                                    // throws here and the method returns false.
                                    TheNumber = SysXReader.GetString(i);
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                    }
                }
                // Closing the connection also closes the reader still open on it.
                SysXCon.Close();

                return true;
            }
            catch (Exception e)
            {
                String msg = e.Message;
                if (SysXCon != null) SysXCon.Close();
                return false;
            }
        }

        /// <summary>
        /// Writes TheNumber into the device row whose DeviceID equals DevID and returns true once
        /// the update runs, whether or not a row matched. Returns false on any exception.
        /// </summary>
        public bool DevMgr_WriteTheNumber(int DevID, string TheNumber)
        {
            try
            {
                string uid = "sa", pwd = "";

                // get SysX path from registry
                RegistryKey rkey = Registry.LocalMachine;
                rkey = rkey.OpenSubKey(@"SOFTWARE\SIEMENS\AEM\PATH");
                String SysXPath = rkey.GetValue("SysxPath").ToString();
                rkey.Close();
                // get Database path from registry
                rkey = Registry.LocalMachine;
                rkey = rkey.OpenSubKey(@"SOFTWARE\SIEMENS\AEM\PATH");
                String DBPath = rkey.GetValue("DBPath").ToString();
                rkey.Close();
                DBPath = DBPath + "\\";

                // get UID,PWD from dbscript.sql
                StreamReader streamReader = new StreamReader(File.OpenRead(SysXPath + "\\DAL\\Database\\Scripts\\dbscript.sql"));
                streamReader.ReadLine();
                streamReader.ReadLine();
                uid = streamReader.ReadLine();
                pwd = streamReader.ReadLine();
                streamReader.Close();

                string DBName = "SysX";

                SqlConnection SysXCon = new SqlConnection("Data Source=localhost" +
                                    ";Integrated Security=SSPI;Initial Catalog=SysX_Projects" +
                                    ";Pooling = 'false'" +
                                    ";User Id=" + uid +
                                    ";Password=" + pwd);

                string strSql;
                SqlCommand Cmd;

                // Same default-project lookup as in the other methods; DBName stays "SysX" if it
                // fails.
                strSql = "SELECT DatabaseName FROM SEA_Projects WHERE DefaultProject = 1";
                Cmd = new SqlCommand(strSql);
                Cmd.Connection = SysXCon;
                SysXCon.Open();
                try
                {
                    SqlDataReader Reader = Cmd.ExecuteReader();
                    Reader.Read();
                    DBName = Reader.GetString(0);
                }
                catch (Exception e)
                {
                }
                SysXCon.Close();


                SysXCon = new SqlConnection("Data Source=localhost" +
                                    ";Integrated Security=SSPI;Initial Catalog=" + DBName +
                                    ";Pooling = 'false'" +
                                    ";User Id=" + uid +
                                    ";Password=" + pwd);

                Cmd = new SqlCommand();
                Cmd.Connection = SysXCon;
                SysXCon.Open();
                Cmd.CommandText = "UPDATE SEA_Devices SET TheNumber=@TheNumber  WHERE DeviceID=" + DevID;
                // The text goes in as a command parameter rather than into the SQL string. A null
                // argument is written as an empty string instead of NULL.
                Cmd.Parameters.AddWithValue("@TheNumber", TheNumber ?? "");
                try
                {
                    Cmd.ExecuteNonQuery();
                }
                finally
                {
                    // As in DevMgr_ConfigWrite, the connection is closed before any update
                    // exception reaches the outer catch.
                    SysXCon.Close();
                }

                return true;
            }
            catch (Exception e)
            {
                String msg = e.Message;
                return false;
            }
        }
    }
}
