/*
 * Drives a dial-up modem on a port's serial line: it loads the modem settings for the port from a
 * database row, dials on a schedule driven by a one-minute timer, and hangs up through a timed
 * sequence. Connect writes the init string and starts a one-second connect timer. The connect
 * timer sends the dial string, arms a one-byte serial read callback that fills Buffer and advances
 * BufPtr, and scans that buffer for CONNECT for at most 45 ticks. Disconnect starts a half-second
 * timer that steps through idle ticks, the escape write and the hang-up write, then clears
 * Connected. The port is paused when a sequence starts and resumed by the timer that finishes it.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Timers;
using System.IO.Ports;

namespace Siemens.Automation.PMC.Comm
{
	public class MODEM : MarshalByRefObject, IDisposable
	{
		public enum LogLevel
		{
			EVERYTHING,
			DEBUG,
			INFO,
			ALWAYS,
			NONE,
			/// <summary>
			/// Data is an alias with the same value as DEBUG.
			/// </summary>
			Data = DEBUG
		}
		/// <summary>
		/// Only NONE is tested by LogWriteEntry; any other setting writes every entry whatever its
		/// Level argument.
		/// </summary>
		public LogLevel Logging = LogLevel.NONE;
		public void SetLogLevel(LogLevel L)
		{
			Logging = L;
		}
		public void LogWriteEntry(LogLevel Level, string Msg)
		{
			LogWriteEntry(Level, Msg, System.Diagnostics.EventLogEntryType.Information, 1);
		}
		public void LogWriteEntry(LogLevel Level, string Msg, System.Diagnostics.EventLogEntryType ET)
		{
			LogWriteEntry(Level, Msg, ET, 1);
		}
		public void LogWriteEntry(LogLevel Level, string Msg, System.Diagnostics.EventLogEntryType ET, short Cat)
		{
			if (Cat < 0)
			{
				// can't handle negative
				Cat = 0;
			}
			// Passed as the event ID of every entry this class writes.
			int i = 56000;
			if (Logging == LogLevel.NONE)
			{
				return; // no logging at all
			}
			else
			{
				// Each entry starts with the tick count and the port name, so entries from several
				// ports can be told apart.
				Log.WriteEntry(Environment.TickCount + "\r\nPort: " + P.Name + " Modem class\r\n" + Msg, ET, i, Cat);
			}
		}

		#region Member Vars
		private System.Diagnostics.EventLog Log = null;
		int RESPONSE_SIZE = 500;
		private Port P;
		public string DialStr;
		/// <summary>
		/// While false, SerialReadCallback re-subscribes itself after each read; setting it true
		/// stops reading after the next received byte.
		/// </summary>
		bool DoneReading = true;
		public bool Connected = false;
		bool WarnedModemTime = false;
		public string InitString = "AT&FL0S11=50";
		public string DialPrefix = "ATDT";
		public char CommandChar = '+';
		public string PhoneNumber = null;
		/// <summary>
		/// -2 disables scheduled dialing, 0 dials on every minute tick while not connected, and -1
		/// skips the tick while connected. A positive value is the number of minutes between dials,
		/// counted from whole minutes since 1970.
		/// </summary>
		public int ConnectInterval = -2;
		public int LastCycle = -1;
		public bool NeedNextNumber = true;
		public bool DevStat = false;
		protected System.Timers.Timer m_Timer = null;
		protected System.Timers.Timer m_ConnectTimer = null;
		protected System.Timers.Timer m_DisconnectTimer = null;
		byte[] RxBuffer = null;
		byte[] Buffer = null;
		/// <summary>
		/// Next write position in Buffer; it is reset to 0 when the pending read would run past
		/// RESPONSE_SIZE, which drops earlier bytes.
		/// </summary>
		uint BufPtr = 0;
		/// <summary>
		/// 0 means the dial string goes out on the next connect tick; 1 to 45 count ticks spent
		/// waiting for CONNECT; above 45 the attempt has timed out.
		/// </summary>
		uint ConnectState = 0;
		/// <summary>
		/// Steps 0 to 9 of the hang-up sequence; 999 is set while a case writes and is replaced
		/// before the case ends.
		/// </summary>
		uint DisconnectState = 0;
		/// <summary>
		/// Byte count for the next read callback; the code only ever sets it to 1 or 0.
		/// </summary>
		int numtoread = 0;
		#endregion Member Vars
		#region Constructor
		public MODEM(Port Por)
		{
			P = Por;
			Connected = false;
			DialStr = null;
			Log = new System.Diagnostics.EventLog("Application");
			Log.Source = "AEM Modem";
			Logging = LogLevel.NONE;

			// DialStr takes the number before Read runs; Read may later replace P.TheNumber, and
			// Connect refreshes DialStr from it.
			if (P.TheNumber != null)
			{
				DialStr = P.TheNumber;
			}
			InitString = "AT&FL0S11=50";
			DialPrefix = "ATDT";
			CommandChar = '+';
			PhoneNumber = null;
			ConnectInterval = -2;
			LastCycle = -1;
			NeedNextNumber = true;
			// Logging is still NONE here, so Read's own log entries are not written.
			Read();
			// setup a timer to check the connect interval
			m_Timer = new System.Timers.Timer();
			m_Timer.AutoReset = true;
			// One tick per minute matches the whole-minute arithmetic in Timer.
			m_Timer.Interval = 60000; // 1 minute
			m_Timer.Elapsed += new ElapsedEventHandler(Timer);
			m_Timer.Start();

			DevStat = false;

			RxBuffer = new byte[RESPONSE_SIZE];
			Buffer = new byte[RESPONSE_SIZE];
			BufPtr = 0;
			ConnectState = 0;
			DisconnectState = 0;

		}
		#endregion Constructor
		#region IDisposible management
		public void Dispose()
		{
			// this could be called by the AppDomain OR the user application
			if (Connected)
			{
				// Disconnect only starts the hang-up timer, so Connected is still true below. The
				// disconnect timer is then left running to finish and dispose itself at state 9.
				Disconnect();
			}
			// stop/clean-up timer
			m_Timer.Stop();
			m_Timer.Dispose();
			if (m_ConnectTimer != null)
			{
				m_ConnectTimer.Stop();
				m_ConnectTimer.Dispose();
			}
			if (m_DisconnectTimer != null && !Connected)
			{
				m_DisconnectTimer.Stop();
				m_DisconnectTimer.Dispose();
			}
		}

		#endregion IDisposible management

		private void Timer(Object s, ElapsedEventArgs e)
		{
			LogWriteEntry(LogLevel.ALWAYS, "Received modem timer callback.  ConnectInterval = " + ConnectInterval, System.Diagnostics.EventLogEntryType.Warning, 222);
			PortConfig pc = P.PConfig;
			// A handle equal to uint.MaxValue ends the tick without dialing or hanging up.
			if (pc.Handle == uint.MaxValue)
			{
				return;
			}
			if (ConnectInterval == -2)
			{
				return; // disabled
			}
			else if (ConnectInterval == 0)
			{
				P.PollCycle = 0;
				LastCycle = P.PollCycle + 9999;
				if (!Connected)
				{
					P.Pause();
					Connect();
					if (!Connected && ConnectState > 45)
					{
						// Connect only starts the timer, so Connected is usually still false at
						// this point. This queues a hang-up only if the attempt has already
						// timed out.
						Disconnect();
					}
					PhoneNumber = P.TheNumber;
				}
				return;
			}
			else if (ConnectInterval == -1)
			{
				if (Connected)
				{
					return;
				}
			}
			System.DateTime dt1970 = new System.DateTime(1970, 1, 1);
			// ToUniversalTime treats this unspecified-kind value as local and removes the offset
			// just added. ToDateTime is therefore midnight of 1970-01-01 UTC, and Time_Sec below
			// is Unix time in seconds.
			System.DateTime ToDateTime = dt1970.AddTicks(System.TimeZone.CurrentTimeZone.GetUtcOffset(dt1970).Ticks);
			ToDateTime = ToDateTime.ToUniversalTime();
			System.DateTime NowDateTime = System.DateTime.Now.ToUniversalTime();
			System.TimeSpan ts = NowDateTime - ToDateTime;
			uint Time_Sec = (uint)ts.TotalSeconds;
			// True when the minute count is a multiple of ConnectInterval. For example, with an
			// interval of 15, minute 100 gives 100/15*15 = 90 and no dial, while minute 105 gives
			// 105 and a dial. With -1 the test is always true, because x / -1 * -1 equals x.
			if (((Time_Sec / 60) / ConnectInterval * ConnectInterval) == ((Time_Sec / 60)))
			{
				if (Connected)
				{
					// we need to stop the current transfer
					P.Pause();
					if (!WarnedModemTime)
					{
						WarnedModemTime = true;
					}
					PhoneNumber = null;
					Disconnect();
					// wait, at most 20 ticks, for the hang-up to finish before dialing again
					for (int w = 0; Connected && w < 20; ++w)
					{
						System.Threading.Thread.Sleep((int)m_DisconnectTimer.Interval);
					}
					P.Resume();
				}
				P.PollCycle = 0;
				LastCycle = P.PollCycle + 9999;
				P.Pause();
				DialStr = P.TheNumber;
				// Connect returns once its timer is started, so the checks below usually see
				// Connected still false.
				Connect();
				if (!Connected && ConnectState > 45)
				{
					//We need to dial the next number in the next buffer empty 
					Disconnect();
				}
				PhoneNumber = DialStr;
				if (!Connected)
				{
					// For an attempt that is not yet connected, the next number is requested and
					// the buffer-empty callbacks run.
					LastCycle = P.PollCycle;
					NeedNextNumber = true;
				}
				P.Resume();
				if (Connected)
				{
					// A live connection pushes LastCycle 110 poll cycles ahead.
					LastCycle = P.PollCycle + 110; //Allow the next cycle and 10 for leeway
				}
				else
				{
					P.CallBufferEmptyCallbacks();
				}
			}
		}
		protected void SerialReadCallback(object sender, System.IO.Ports.SerialDataReceivedEventArgs ea)
		{
			// read the next character(s) and add them to the buffer
			try
			{
				PortConfig pc = this.P.PConfig;
				// The handler detaches first, so it is attached at most once; it re-attaches below
				// only while DoneReading is false.
				pc.Serial.DataReceived -= new SerialDataReceivedEventHandler(SerialReadCallback);
				int NumToRead = numtoread; // had to do this because after we read, numtoread might have changed
				// For example, with BufPtr at 500 and one byte to read, 501 exceeds 500, so the
				// read restarts at index 0.
				if (BufPtr + NumToRead > Buffer.Length)
				{
					BufPtr = 0;
				}
				int NumRead = pc.Serial.Read(Buffer, (int)BufPtr, NumToRead);
				BufPtr += (uint)NumRead;
				uint errorCode = 0;
				StringBuilder hexSB;
				StringBuilder asciiSB;
				hexSB = new StringBuilder();
				// Collects only the bytes just read, as characters.
				for (int j = 0; j < NumRead; j++)
				{
					hexSB.AppendFormat("{0}", (char)Buffer[(int)BufPtr - NumRead + j]);
				}
				asciiSB = new StringBuilder();
				// Rebuilds everything received so far with carriage-return bytes dropped, for the
				// log entry.
				for (int j = 0; j < BufPtr; j++)
				{
					if (Buffer[j] != 13)
					{
						asciiSB.AppendFormat("{0}", (char)Buffer[j]);
					}
				}
				LogWriteEntry(LogLevel.ALWAYS, "Received " + NumToRead + " bytes.  errorCode = " + errorCode + "\r\n   " + hexSB.ToString() + "\r\nSo far: " + asciiSB.ToString(), System.Diagnostics.EventLogEntryType.Information, 22222);
				numtoread = 0; // if we are done reading, this prevents weirdness if more chars
				if (!DoneReading)
				{
					numtoread = 1;
					// A threshold of 1 raises DataReceived for each byte, so a reply is read one
					// byte per callback.
					pc.Serial.ReceivedBytesThreshold = numtoread;
					pc.Serial.DataReceived += new SerialDataReceivedEventHandler(SerialReadCallback);
				}
			}
			catch (System.Exception e)
			{
				LogWriteEntry(LogLevel.ALWAYS, "Modem.ReadCallback exception: " + e.Message, System.Diagnostics.EventLogEntryType.Error, 222);
			}
		}
		private void ConnectTimer(Object s, ElapsedEventArgs e)
		{
			LogWriteEntry(LogLevel.ALWAYS, "ConnectTimer callback.  ConnectState = " + ConnectState, System.Diagnostics.EventLogEntryType.Warning, 2222);
			PortConfig pc = P.PConfig;
			switch (ConnectState)
			{
				case 0:
					//     send dial string
					BufPtr = 0;
					// The state advances before writing, so a later tick never sends the dial
					// string twice.
					ConnectState = 1;
					string ThisLine = DialPrefix + DialStr;
					LogWriteEntry(LogLevel.ALWAYS, "Writing: " + ThisLine, System.Diagnostics.EventLogEntryType.Warning, 222);
					// WriteLine appends the port's NewLine to the prefix and the number.
					pc.Serial.WriteLine(ThisLine);
					DoneReading = false;
					BufPtr = 0;
					numtoread = 1;
					pc.Serial.ReceivedBytesThreshold = numtoread;
					pc.Serial.DataReceived += new SerialDataReceivedEventHandler(SerialReadCallback);
					break;
				default:
					// The tick that raises the count to 46, about 46 seconds after Connect, ends
					// the attempt. Connected stays false, and the next minute tick may dial again.
					if (++ConnectState > 45)
					{
						DoneReading = true;
						if (m_ConnectTimer != null)
						{
							// turn off the connect timer
							m_ConnectTimer.Stop();
							m_ConnectTimer.Dispose();
						}
						LogWriteEntry(LogLevel.ALWAYS, "Connect failed.  CONNECT not received before timeout expired.", System.Diagnostics.EventLogEntryType.Error, 222);
						P.Resume(); // let communications go again
					}
					else
					{
						// Scans for the seven bytes of CONNECT, and the bound j + 7 <= BufPtr keeps
						// j + 6 inside the filled part, up to the last received byte; with fewer
						// than 7 bytes nothing is scanned. The outer loop only repeats the inner
						// scan.
						for (int i = 0; i + 7 <= BufPtr; ++i)
						{
							for (int j = i; j + 7 <= BufPtr; ++j)
							{
								if (Buffer[j] == 67 && Buffer[j + 1] == 79 && Buffer[j + 2] == 78 && Buffer[j + 3] == 78 && Buffer[j + 4] == 69 && Buffer[j + 5] == 67 && Buffer[j + 6] == 84)
								{
									// CONNECT was matched.  we got our answer.  we're done.
									if (m_ConnectTimer != null)
									{
										// turn off the connect timer
										m_ConnectTimer.Stop();
										m_ConnectTimer.Dispose();
									}
									LogWriteEntry(LogLevel.ALWAYS, "Connected successfully.", System.Diagnostics.EventLogEntryType.Error, 222);
									P.M.PhoneNumber = DialStr;
									DoneReading = true;
									Connected = true;
									P.Resume(); // let communications go again
									P.Startup();
									return;
								}
							}
						}
					}
					break;
			}
		}
		public void Connect()
		{
			LogWriteEntry(LogLevel.ALWAYS, "Connect modem to " + P.TheNumber, System.Diagnostics.EventLogEntryType.Warning, 222);
			P.Pause();
			ConnectState = 0;
			StringBuilder sb;
			sb = new StringBuilder();
			// Discards buffered port data before the init string is written.
			P.Flush();
			sb.AppendFormat("{0}\r\n", InitString);
			byte[] buffer;
			buffer = new byte[sb.Length];
			for (int j = 0; j < sb.Length; j++)
			{
				// Each char is cast to a byte, keeping only its low 8 bits.
				buffer[j] = (byte)sb.ToString()[j];
			}
			LogWriteEntry(LogLevel.ALWAYS, "Writing: '" + sb.ToString() + "'", System.Diagnostics.EventLogEntryType.Warning, 222);
			PortConfig pc = P.PConfig;
			pc.Serial.Write(buffer, 0, buffer.Length);
			DialStr = P.TheNumber;
			// initialize timer stuff
			m_ConnectTimer = new System.Timers.Timer();
			m_ConnectTimer.AutoReset = true;
			// With the 45-tick limit in ConnectTimer, this gives the modem roughly 45 seconds to
			// answer CONNECT after dialing.
			m_ConnectTimer.Interval = 1000; //1 second per callback
			m_ConnectTimer.Elapsed += new ElapsedEventHandler(ConnectTimer);
			m_ConnectTimer.Start();
		}
		private void DisconnectTimer(Object s, ElapsedEventArgs e)
		{
			byte[] buffer;
			LogWriteEntry(LogLevel.ALWAYS, "DisconnectTimer callback.  DisconnectState = " + DisconnectState, System.Diagnostics.EventLogEntryType.Warning, 222);
			PortConfig pc = P.PConfig;
			switch (DisconnectState)
			{
				// Ticks 1 and 2 only wait, which leaves about one second of silence on the line
				// before the escape characters.
				case 0:
					DisconnectState = 1;
					break;
				case 1:
					DisconnectState = 2;
					break;
				case 2:
					DisconnectState = 999;
					// Writes CommandChar three times. If Write throws, the state stays 999, which
					// no case matches, so later ticks only log.
					buffer = new byte[3];
					buffer[0] = (byte)CommandChar;
					buffer[1] = (byte)CommandChar;
					buffer[2] = (byte)CommandChar;
					LogWriteEntry(LogLevel.ALWAYS, "Writing: " + CommandChar + CommandChar + CommandChar, System.Diagnostics.EventLogEntryType.Warning, 222);
					pc.Serial.Write(buffer, 0, 3);
					DisconnectState = 3;
					break;
				case 3:
					DisconnectState = 4;
					break;
				// Ticks 4 to 7 wait, so the hang-up bytes go out five ticks, about 2.5 seconds,
				// after the escape characters.
				case 4:
					DisconnectState = 5;
					break;
				case 5:
					DisconnectState = 6;
					break;
				case 6:
					DisconnectState = 7;
					break;
				case 7:
					DisconnectState = 999;
					// These are the five bytes that the log entry below names.
					buffer = new byte[5];
					buffer[0] = (byte)65;
					buffer[1] = (byte)84;
					buffer[2] = (byte)72;
					buffer[3] = (byte)13;
					buffer[4] = (byte)10;
					LogWriteEntry(LogLevel.ALWAYS, "Writing: ATH\r\n", System.Diagnostics.EventLogEntryType.Warning, 222);
					pc.Serial.Write(buffer, 0, 5);
					DisconnectState = 8;
					break;
				case 8:
					DisconnectState = 9;
					break;
				case 9:
					{
						DisconnectState = 999;
						// On the tenth tick, about 5 seconds after Disconnect, the connection is
						// marked down and the port is resumed.
						Connected = false;
						if (m_DisconnectTimer != null)
						{
							// turn off the disconnect timer
							m_DisconnectTimer.Stop();
							m_DisconnectTimer.Dispose();
						}
						P.Resume();
						break;
					}
			}
			return;
		}
		public void Disconnect()
		{
			LogWriteEntry(LogLevel.ALWAYS, "Disconnect modem", System.Diagnostics.EventLogEntryType.Warning, 222);
			PortConfig pc = P.PConfig;
			// With a handle of uint.MaxValue the port is not paused and no hang-up starts, so
			// Connected keeps its value.
			if (pc.Handle == uint.MaxValue)
			{
				return;
			}
			// The pause lasts until DisconnectTimer resumes the port at state 9.
			P.Pause();
			//    tell modem to terminate
			PhoneNumber = null;
			DisconnectState = 0;
			// initialize timer stuff
			m_DisconnectTimer = new System.Timers.Timer();
			m_DisconnectTimer.AutoReset = true;
			m_DisconnectTimer.Interval = 500; //1/2 second per callback
			m_DisconnectTimer.Elapsed += new ElapsedEventHandler(DisconnectTimer);
			m_DisconnectTimer.Start();
		}
		public void Read()
		{
			LogWriteEntry(LogLevel.ALWAYS, "Reading Modem settings from database", System.Diagnostics.EventLogEntryType.Warning, 222);
			try
			{
				SqlConnection conn = LLI.GetAEM_DB_Static();
				if (conn == null)
				{
					// With no connection, every setting keeps its default and no completion entry
					// is logged.
					return;
				}
				conn.Open();
				try
				{
					SqlCommand cmd = new SqlCommand();
					cmd.Connection = conn;
					cmd.CommandText = "SELECT * FROM SEA_CommPortInfo WHERE ConnectionID = " + P.PortID;
					SqlDataReader dr = cmd.ExecuteReader();
					// With no matching row, reading the fields throws. The empty catch swallows
					// it, the OK entry is still logged, and the settings keep their defaults.
					dr.Read();
					for (int i = 0; i < dr.FieldCount; ++i)
					{
						// NULL columns are skipped, so the matching setting keeps its current
						// value.
						if (!dr.IsDBNull(i))
						{
							// Columns are matched by name; any column not listed here is ignored.
							switch (dr.GetName(i))
							{
								case "PhoneNumber":
									P.TheNumber = dr.GetString(i);
									break;
								case "InitString":
									InitString = dr.GetString(i);
									break;
								case "DialPrefix":
									DialPrefix = dr.GetString(i);
									break;
								case "CommandChar":
									// An empty string throws here, and the columns after it in the
									// row are then not read.
									CommandChar = dr.GetString(i)[0];
									break;
								case "ConnectInterval":
									ConnectInterval = dr.GetInt32(i);
									break;
								case "DevStat":
									DevStat = dr.GetBoolean(i);
									break;
							}
						}
					}
				}
				catch (Exception)
				{
				}
				conn.Close();
				LogWriteEntry(LogLevel.ALWAYS, "Reading Modem settings from database OK", System.Diagnostics.EventLogEntryType.SuccessAudit, 222);
			}
			catch (Exception e)
			{
				LogWriteEntry(LogLevel.ALWAYS, "Error Reading Modem settings from database: " + e.Message, System.Diagnostics.EventLogEntryType.Error, 222);
			}
		}
		public void Write()
		{
			LogWriteEntry(LogLevel.ALWAYS, "Write Modem settings to database", System.Diagnostics.EventLogEntryType.Warning, 222);
			SqlConnection conn = LLI.GetAEM_DB_Static();
			if (conn == null)
			{
				return;
			}
			conn.Open();
			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = conn;
				// first, try to create the fields we need...
				try
				{
					// Each ALTER runs in its own try, so one that fails, for instance on a column
					// that already exists, does not stop the others or the UPDATE.
					cmd.CommandText = "ALTER TABLE SEA_CommPortInfo ADD PhoneNumber varchar(256)";
					cmd.ExecuteNonQuery();
				}
				catch (Exception)
				{
				}
				try
				{
					cmd.CommandText = "ALTER TABLE SEA_CommPortInfo ADD InitString varchar(256)";
					cmd.ExecuteNonQuery();
				}
				catch (Exception)
				{
				}
				try
				{
					cmd.CommandText = "ALTER TABLE SEA_CommPortInfo ADD DialPrefix varchar(256)";
					cmd.ExecuteNonQuery();
				}
				catch (Exception)
				{
				}
				try
				{
					cmd.CommandText = "ALTER TABLE SEA_CommPortInfo ADD CommandChar char";
					cmd.ExecuteNonQuery();
				}
				catch (Exception)
				{
				}
				try
				{
					cmd.CommandText = "ALTER TABLE SEA_CommPortInfo ADD ConnectInterval int";
					cmd.ExecuteNonQuery();
				}
				catch (Exception)
				{
				}
				try
				{
					cmd.CommandText = "ALTER TABLE SEA_CommPortInfo ADD DevStat bit";
					cmd.ExecuteNonQuery();
				}
				catch (Exception)
				{
				}

				string DevStatStr;
				if (DevStat)
				{
					DevStatStr = "1";
				}
				else
				{
					DevStatStr = "0";
				}
				// The strings go in as parameters, while ConnectInterval and the 1/0 DevStat value
				// are written into the SQL text as numbers.
				cmd.CommandText = "UPDATE SEA_CommPortInfo SET PhoneNumber=@PhoneNumber" +
					", InitString=@InitString" +
					", DialPrefix=@DialPrefix" +
					", CommandChar=@CommandChar" +
					", ConnectInterval=" + ConnectInterval +
					", DevStat=" + DevStatStr +
					" WHERE ConnectionID=" + P.PortID;
				// A null setting is stored as an empty string, so the parameter never carries a
				// null value.
				cmd.Parameters.AddWithValue("@PhoneNumber", P.TheNumber ?? string.Empty);
				cmd.Parameters.AddWithValue("@InitString", InitString ?? string.Empty);
				cmd.Parameters.AddWithValue("@DialPrefix", DialPrefix ?? string.Empty);
				cmd.Parameters.AddWithValue("@CommandChar", CommandChar.ToString());
				cmd.ExecuteNonQuery();
			}
			catch (Exception)
			{
				// The connection is closed before the exception propagates; failed ALTERs never
				// reach this handler.
				conn.Close();
				throw;
			}
			conn.Close();
		}
	}
}
