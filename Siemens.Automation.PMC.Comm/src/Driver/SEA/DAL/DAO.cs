/*
 * Runs SQL Server stored procedures and text commands for data-access classes, logging every
 * exception to the event log under DBMgr.Source before rethrowing it. Each read of Connection
 * builds a new, closed SqlConnection from Projects.m_strCurrentProjConn, and subclasses override
 * Connection to point elsewhere. Methods given a SqlTransaction run on its connection and leave it
 * open; the others open and close their own connection, except the reader overloads, whose
 * connection closes when the caller closes the reader. For work spanning several calls, call
 * BeginTransaction, pass its result to the transaction overloads, and finish with
 * CommitTransaction or RollBackTransaction, which close the connection.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
	[Serializable]
		internal class DAO
	{
		/// <summary>
		/// Holds the connection last created by the Connection getter or assigned through the
		/// setter; each get replaces it.
		/// </summary>
		protected SqlConnection m_connection;

		//Constructor
		public DAO()
		{
		}

		//Create The DataConnection
		protected virtual SqlConnection Connection
		{
			// Builds a fresh connection on every get, so a method must keep the object it
			// received, in a local or in command.Connection, rather than read the property again.
			get
			{
				try
				{
					m_connection = new SqlConnection();
					m_connection.ConnectionString = Projects.m_strCurrentProjConn;
				}
				catch (System.Exception ex)
				{
					Console.WriteLine(ex.ToString());
					EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
					throw ex;
				}
				return m_connection;
			}
			set
			{
				// Closes the connection held before, if it is still open, before replacing it.
				if (m_connection != null)
				{
					if (m_connection.State != ConnectionState.Closed)
						m_connection.Close();
				}

				m_connection = value;
			}
		}

		//Create the SqlCommand
		private SqlCommand CreateCommand(string i_strSprocName, IDataParameter[] i_aParameters)
		{
			// Adds the caller's parameters in array order, skipping a null array and null entries.
			// A parameter named ReturnValue is always appended last, and callers read the
			// procedure's integer return code from it after execution.
			SqlCommand command = new SqlCommand(i_strSprocName);
			command.CommandType = CommandType.StoredProcedure;

			//Assign Parameters to Sproc
			if(i_aParameters != null)
			{
				foreach (IDataParameter parameter in i_aParameters)
				{
					// An IDataParameter that is not a SqlParameter makes this cast throw
					// InvalidCastException.
					SqlParameter oParam= (SqlParameter)parameter;
					if(oParam != null)
						command.Parameters.Add(oParam);
				}
			}

			//Add Return Value to the command
			command.Parameters.Add(new SqlParameter("ReturnValue", SqlDbType.Int, 4,
				ParameterDirection.ReturnValue, false, (Byte)0, (Byte)0,
				string.Empty, DataRowVersion.Default, null));

			//Return the SqlCommand object
			return command;
		}
		
		//Create the SqlCommand from query string
		private SqlCommand CreateCommand(string i_strQuery)
		{
			// Adds the same ReturnValue parameter, so text commands are read back the same way as
			// procedures.
			SqlCommand command = new SqlCommand(i_strQuery);
			command.CommandType = CommandType.Text;

			//Add Return Value to the command
			command.Parameters.Add(new SqlParameter("ReturnValue", SqlDbType.Int, 4,
				ParameterDirection.ReturnValue, false, (Byte)0, (Byte)0,
				string.Empty, DataRowVersion.Default, null));

			//Return the SqlCommand object
			return command;
		}

		public object RunScalar(string i_strScalarQuery)
		{
		    // Opens the new connection if needed and returns the first column of the first row.
		    // The finally block closes the connection on every path.
		    SqlCommand command = new SqlCommand(i_strScalarQuery, this.Connection);
			try 
			{
				if(command.Connection.State != ConnectionState.Open)
					command.Connection.Open();
				return command.ExecuteScalar();
			}
			catch(System.Exception ex)
			{
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
			finally
			{
				command.Connection.Close();
			}
		}

		public int RunSP(string i_strSprocName, IDataParameter[] i_aParameters)
		{
			int result = this.RunSP(i_strSprocName, i_aParameters, null);
			return result;
		}

		/// <summary>
		/// Returns the procedure's return code, or -1 when ReturnValue is null. With i_Trans the
		/// command runs on the transaction's connection; without it, a new connection is opened
		/// here.
		/// </summary>
		public int RunSP(string i_strSprocName, IDataParameter[] i_aParameters, SqlTransaction i_Trans)
		{
			int nResult = 0;

			SqlConnection cnnToUse;
			SqlTransaction tran;
			if (i_Trans == null)
			{
				cnnToUse = this.Connection;
				tran = i_Trans;
			}
			else
			{
				cnnToUse = i_Trans.Connection;
				tran = i_Trans;
			}

			SqlCommand command = this.CreateCommand(i_strSprocName, i_aParameters);
			try
			{
				command.Connection = cnnToUse ;
				if (tran != null)
					command.Transaction = tran ;

				if(cnnToUse.State != ConnectionState.Open)
					cnnToUse.Open();
			
				command.ExecuteNonQuery();
				if( command.Parameters["ReturnValue"].Value != null)
					nResult = (int)command.Parameters["ReturnValue"].Value;
				else
					nResult = -1;
			}
			catch(System.Exception ex)
			{
				Console.WriteLine(ex.ToString());
				nResult = -1;
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
					throw ex;
			}
			finally
			{
				// A transaction's connection is left open so that later commands can join the same
				// transaction.
				if (tran==null)
					cnnToUse.Close();
			}

			return nResult;
		}

		//For Update
		public int RunSP(DataSet i_ds,  DataTable i_dt, string i_strSprocName, IDataParameter[] i_aParameters, int i_nCommandType)
		{
			// Passes no transaction, so the six-argument form opens its own connection and
			// transaction.
			int result = this.RunSP(i_ds, i_dt, i_strSprocName, i_aParameters, i_nCommandType, null);
			return result;
		}

		//For Update --overload to allow transaction usage
		public int RunSP(DataSet i_ds,  DataTable i_dt, string i_strSprocName, IDataParameter[] i_aParameters, int i_nCommandType, SqlTransaction i_Trans)
		{
			int nResult = 0;
			int updRows = 0;
			SqlDataAdapter da = new SqlDataAdapter();

			SqlConnection cnnToUse;
			SqlTransaction tran;
			bool bNewTrans = true;
			// Without i_Trans this method owns the work: it opens a connection, starts a
			// transaction, commits or rolls it back, and closes the connection. With i_Trans it
			// only enlists, and commit and close are left to the caller.
			if (i_Trans == null)
			{
				cnnToUse = this.Connection;
				cnnToUse.Open();
				 tran = cnnToUse.BeginTransaction();
			}
			else
			{
				cnnToUse = i_Trans.Connection;
				tran = i_Trans;
				bNewTrans = false;
			}

			SqlCommand command = this.CreateCommand(i_strSprocName, i_aParameters);
			try
			{
				// Values 1 to 3 push the DataSet's changes through the adapter, 4 fills i_dt, and
				// any other value runs no command.
				switch(i_nCommandType)
				{
					case 1://Insert
					case 2://Update
					case 3://Delete
						// The one procedure command serves as both the update and the insert
						// command, so modified and added rows both call i_strSprocName.
						da.UpdateCommand = command;
						da.UpdateCommand.Connection = cnnToUse;
						da.UpdateCommand.Transaction = tran ;

						//next 2 lines added because updateCommand for stored procs will not work
						da.InsertCommand = command;
						da.InsertCommand.Connection = cnnToUse;
						da.InsertCommand.Transaction = tran ;

						// Updates the table named i_dt.TableName inside i_ds, so i_dt must match a
						// table of that DataSet by name.
						updRows = da.Update(i_ds, i_dt.TableName);
						if (bNewTrans == true)
						{
							// A row count of -1 rolls back and any other count commits, but only
							// for a transaction started in this method.
							if (-1 == updRows)
								tran.Rollback();
							else
								tran.Commit();
						}
						break;

					case 4://Select
						da.SelectCommand = command;
						da.SelectCommand.Connection = cnnToUse;
						// SqlClient rejects a command on a connection with a pending local
						// transaction unless the command carries that transaction, so the Select
						// command must carry it too.
						da.SelectCommand.Transaction = tran ;

						updRows = da.Fill(i_dt);
						if (bNewTrans == true)
						{
							if (-1 == updRows)
								tran.Rollback();
							else
								tran.Commit();
						}
						break;
				}
			}
			catch(System.Exception ex)
			{
				Console.WriteLine(ex.ToString());
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				// Only a transaction started here is rolled back; a caller's transaction is left
				// for the caller to end.
				if (bNewTrans == true)
					tran.Rollback();
				throw ex;
			}
			finally
			{
				// Runs on success and after an exception, so the return code is read and the
				// connection is released on every path.
				if (command.Parameters["ReturnValue"].Value != null)
					nResult = (int)command.Parameters["ReturnValue"].Value;
				else
					nResult = -1;

				if (bNewTrans == true)
					cnnToUse.Close();

				// A SqlParameter can belong to only one parameter collection, so clearing frees
				// the caller's parameter objects for reuse on another command.
				command.Parameters.Clear();
				command = null;
				
			}

			return nResult;
		}

		//For Update
		public int RunSP(DataSet i_ds, string i_strSprocName, IDataParameter[] i_aParameters, int i_nCommandType, SqlTransaction i_Trans)
		{
			// Uses the first table of i_ds, so i_ds must hold at least one table.
			int result = this.RunSP(i_ds, i_ds.Tables[0], i_strSprocName, i_aParameters, i_nCommandType, i_Trans);
			return result;
		}

		/// <summary>
		/// Fills dataSet from a stored procedure with a 120-second timeout. The adapter opens the
		/// closed connection for Fill and closes it again afterwards. With a mapping, rows load
		/// under its SourceTable name and are renamed by the mapping; without one, the adapter's
		/// default table names are used.
		/// </summary>
		public int RunSP(string i_strSprocName, IDataParameter[] i_aParameters, DataTableMapping dataTableMapping, DataSet dataSet)
		{
			int result = 0;

			SqlDataAdapter dataAdapter = new SqlDataAdapter();
			try
			{
				//Create the command and add parameters
				dataAdapter.SelectCommand = CreateCommand(i_strSprocName, i_aParameters);
				dataAdapter.SelectCommand.Connection = this.Connection;
				dataAdapter.SelectCommand.CommandTimeout = 120 ;

				if(dataTableMapping != null)
				{
					dataAdapter.TableMappings.Add(dataTableMapping);
					dataAdapter.Fill(dataSet, dataTableMapping.SourceTable);
				}
				else
				{
					dataAdapter.Fill(dataSet);
				}
				if( dataAdapter.SelectCommand.Parameters["ReturnValue"].Value != null)
					result = (int)(dataAdapter.SelectCommand.Parameters["ReturnValue"].Value);
				else
					result = -1;
			}
			catch(System.Exception ex)
			{
				Console.WriteLine(ex.ToString());
				result = -1;
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
			return result;
		}

		//For Select that uses Sproc
		public int RunSP(string i_strSprocName, IDataParameter[] i_aParameters, ref SqlDataReader i_Reader)
		{
			int result = 0;

			SqlCommand command = this.CreateCommand(i_strSprocName, i_aParameters);
			try
			{
				command.Connection = this.Connection;
				if(command.Connection.State != ConnectionState.Open)
					command.Connection.Open();
				// Because of CloseConnection, closing the returned reader also closes the
				// connection, so the caller must close the reader.
				i_Reader = command.ExecuteReader(CommandBehavior.CloseConnection);
				if( command.Parameters["ReturnValue"].Value != null)
					result = (int)command.Parameters["ReturnValue"].Value;
				else
					result = -1;
			}
			catch(System.Exception ex)
			{
				// On failure no reader was handed out, so the connection is closed here instead.
				if (command.Connection != null)
					command.Connection.Close();
				Console.WriteLine(ex.ToString());
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				result = -1;
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
			return result;
		}

		//For Select that uses query
		public int RunQuery(string i_strQuery, DataTableMapping dataTableMapping, DataSet dataSet, int i_nCommTime)
		{
			// Works like the mapped stored-procedure overload, but for a text query with a timeout
			// in seconds chosen by the caller.
			int result = 0;

			SqlDataAdapter dataAdapter = new SqlDataAdapter();
			try
			{
				//Create the command and add parameters
				dataAdapter.SelectCommand = CreateCommand(i_strQuery);
				dataAdapter.SelectCommand.Connection = this.Connection;
				dataAdapter.SelectCommand.CommandTimeout = i_nCommTime ;

				if(dataTableMapping != null)
				{
					dataAdapter.TableMappings.Add(dataTableMapping);
					dataAdapter.Fill(dataSet, dataTableMapping.SourceTable);
				}
				else
				{
					dataAdapter.Fill(dataSet);
				}
				if( dataAdapter.SelectCommand.Parameters["ReturnValue"].Value != null)
					result = (int)(dataAdapter.SelectCommand.Parameters["ReturnValue"].Value);
				else
					result = -1;
			}
			catch(System.Exception ex)
			{
				Console.WriteLine(ex.ToString());
				result = -1;
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
			return result;
		}

		//For Select that uses query
		public int RunQuery(string i_strQuery, ref SqlDataReader Reader)
		{
			int result = 0;

			// Text-query counterpart of the reader overload; the caller closes the returned
			// reader, and that also closes the connection.
			SqlCommand command = this.CreateCommand(i_strQuery);
			try
			{
				command.Connection = this.Connection;
				if(command.Connection.State != ConnectionState.Open)
					command.Connection.Open();
				Reader = command.ExecuteReader(CommandBehavior.CloseConnection);
				if( command.Parameters["ReturnValue"].Value != null)
					result = (int)command.Parameters["ReturnValue"].Value;
				else
					result = -1;
			}
			catch(System.Exception ex)
			{
				if (command.Connection != null)
					command.Connection.Close();
				Console.WriteLine(ex.ToString());
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				result = -1;
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
			return result;
		}


		public int RunNonQuery(string i_strNonQuery, SqlTransaction i_Trans)
		{
			// 30 seconds matches the SqlCommand default timeout.
			return RunNonQuery(i_strNonQuery, i_Trans, 30); //default time out
		}

		/// <summary>
		/// Returns the affected row count, not the "ReturnValue". The finally block closes the
		/// connection only when no transaction is passed.
		/// </summary>
		public int RunNonQuery(string i_strNonQuery, SqlTransaction i_Trans, int i_Timeout)
		{
			int result = 0;
			SqlCommand command = this.CreateCommand(i_strNonQuery);
			result = 0;

			try
			{
				if (i_Trans == null)
					command.Connection = this.Connection;
				else
				{
					// Both Connection and Transaction are set, because SqlClient refuses a command
					// on a connection with a pending local transaction unless it carries that
					// transaction.
					command.Connection = i_Trans.Connection;
					command.Transaction = i_Trans ;
				}

				if(command.Connection.State != ConnectionState.Open)
					command.Connection.Open();
				command.CommandTimeout = i_Timeout;
				result = command.ExecuteNonQuery();
			}
			catch(System.Exception ex)
			{
				Console.WriteLine(ex.ToString());
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				result = -1;
				EventLog.WriteEntry(DBMgr.Source, ex.ToString(), EventLogEntryType.Error);
				throw ex;
			}
			finally
			{
				if (i_Trans == null && command.Connection != null)
					command.Connection.Close();
			}
			return result;
		}

		/// <summary>
		/// Opens a new connection and starts a local transaction on it; the connection stays open
		/// until CommitTransaction or RollBackTransaction closes it.
		/// </summary>
		public SqlTransaction BeginTransaction()
		{
			SqlConnection conn = this.Connection;
			conn.Open();
			SqlTransaction trans = conn.BeginTransaction();
			return trans;
		}

		public void RollBackTransaction(SqlTransaction i_Trans)
		{
			// A null transaction is ignored.
			if(i_Trans != null)
			{
				// The connection is captured first because SqlTransaction.Connection becomes null
				// once the transaction is rolled back or committed.
				SqlConnection conn = i_Trans.Connection;
				i_Trans.Rollback();

				if(conn != null)
				{
					conn.Close();
				}
			}
		}

		public void CommitTransaction(SqlTransaction i_Trans)
		{
			// Captured before Commit for the same reason as in RollBackTransaction; unlike that
			// method, a null i_Trans throws here.
			SqlConnection conn = i_Trans.Connection;
			i_Trans.Commit();

			if(conn != null)
			{
				conn.Close();
			}
		}
	}
}
