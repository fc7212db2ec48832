/*
 * Gathers one callback per polled register across several devices and, once the last one arrives,
 * hands all their values to the CallBack subscribers in a single call. The constructor counts the
 * entries to wait for. Each DDICallThis call unhooks RCallBack from the register that fired and
 * lowers that count. At zero, it builds a string or double array with one slot per Rs entry and
 * invokes the subscribers, then removes DCB. Stop unhooks every register and reports "n/a" in
 * every slot.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public class GroupCBMultiDev : MarshalByRefObject
	{
		private const string _SOURCE = "Siemens AEM Communications Manager";
		private TraceSwitch m_TraceSwitchWS = new TraceSwitch("TraceSwitchWS","Web Service Trace Switch");
		EventLog AppLog;

		private DDI[] Ds;
		private int[] Rs;
		
		public DDICallback RCallBack;
		private bool RetValStr;//Return values as strings?
		public DDICallback DCB;

		/// <summary>
		/// Callbacks still expected. For example, Rs {0, -1, 2} with Ds[2] null and Ds[0] polled
		/// gives 1.
		/// </summary>
		public int Counter;
		public GroupCBMultiDev(DDI[] Ds, int[] Rs, bool RetValStr)
		{
			AppLog = new EventLog("Application");
			AppLog.Source = _SOURCE;
			
			this.Ds = Ds;
			this.Rs = Rs;
			this.RetValStr = RetValStr;

			Counter = 0;
			for (int i = 0; i < Rs.Length; i++)
			{
				if (i < Ds.Length && Ds[i]!= null && Ds[i].Polled && Rs[i] >= 0)
					Counter++;
			}
		}
		private DDICallback ag;
		public event DDICallback CallBack
		{
			// Synchronized locks the instance, so concurrent subscribe and unsubscribe calls
			// cannot lose a handler.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				ag += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				ag -= value;
			}
		}
		public void DDICallThis(Object RegisterClass, EventArgs e)
		{
			bool delivered = false;
			try
			{
				for (int i = 0; i < Rs.Length; i++)
				{
					if (i < Ds.Length && Ds[i]!= null && Rs[i] >= 0)
					{
						if ((Register)RegisterClass == Ds[i].Regs[Rs[i]])
						{
							Ds[i].Regs[Rs[i]].TOCallBack -=  RCallBack;
							if(m_TraceSwitchWS.TraceInfo)
								AppLog.WriteEntry("DevMgr.GroupCBMultiDev callback called for " + Ds[i].Name + ": " + Ds[i].Regs[Rs[i]].Info.Name + ".  " + Counter.ToString() + " callbacks to come (including this one).", EventLogEntryType.Information, 9001,(short)9001);
						}
					}
				}
				// The count drops on every call, even when no register matched. Calls after zero
				// drive it negative, so the master callback fires once.
				if ((--Counter) == 0)
				{
					if(m_TraceSwitchWS.TraceInfo)
						AppLog.WriteEntry("DevMgr.GroupCBMultiDev executing master callback", EventLogEntryType.Information, 9002,(short)9002);

					if (ag != null)
					{
						if (RetValStr)
						{
							string[] msg = new string[Rs.Length];
							for (int i = 0; i < Rs.Length; i++)
							{
								if (i < Ds.Length && Ds[i]!= null && Rs[i] >= 0)
								{
									if (Ds[i].Polled)
									{
										// On a device with two or more registers, a nonzero last
										// register marks the read as failed.
										if(Ds[i].Regs.Length >= 2)
										{
											if (Ds[i].Regs[Ds[i].Regs.Length - 1].dValue() == 0)
												Ds[i].Regs[Rs[i]].Sprintf(out msg[i]);
											else
												msg[i] = "Failed";
										}
										else
											Ds[i].Regs[Rs[i]].Sprintf(out msg[i]);
									}
									else
										msg[i] = "Disabled";
								}
								else
									msg[i] = "";
							}
							delivered = true;
							ag(msg, new EventArgs());
						}
						else
						{
							double[] msg = new double[Rs.Length];
							for (int i = 0; i < Rs.Length; i++)
							{
								if (i < Ds.Length && Ds[i]!= null && Rs[i] >= 0)
								{
									if (Ds[i].Polled)
									{
										if(Ds[i].Regs.Length >= 2)
										{
											if (Ds[i].Regs[Ds[i].Regs.Length - 1].dValue() == 0)
												msg[i] = Ds[i].Regs[Rs[i]].dValue();
											else
												msg[i] = 0.0;
										}
										else
											msg[i] = Ds[i].Regs[Rs[i]].dValue();
									}
									else
										msg[i] = 0.0;
								}
								else
									msg[i] = 0.0;
							}
							delivered = true;
							ag(msg, new EventArgs());
						}
						ag -= DCB;
					}

				}
			}
			catch (Exception ex)
			{
				AppLog.WriteEntry("DevMgr.GroupCBMultiDev callback failed: " + ex.Message, EventLogEntryType.Error);
				// This stops only when the final callback threw before delivery, so subscribers
				// still receive "n/a" values.
				if (!delivered && Counter == 0)
					Stop();
			}
		}
		public void Stop()
		{
			if(m_TraceSwitchWS.TraceInfo)
				AppLog.WriteEntry("DevMgr.GroupCBMultiDev being stopped.", EventLogEntryType.Information, 9003,(short)9003);
			string[] msg = new string[Rs.Length];
			for (int i = 0; i < Rs.Length; i++)
			{
				if (i < Ds.Length && Ds[i]!= null && Rs[i] >= 0)
				{
					Ds[i].Regs[Rs[i]].TOCallBack -=  RCallBack;
				}
				msg[i] = "n/a";
			}
			if (ag != null)
				ag(msg, new EventArgs());
			ag -= DCB;
		}
	}
}
