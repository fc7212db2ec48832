using System;
using System.Collections;//Stack
using System.IO;
using System.Text; //for string builders
using System.Xml;
using System.Timers;
using System.Diagnostics;

namespace Siemens.Automation.PMC.Comm {
	/// <summary>
	/// Summary description for WirelessPort.
	/// </summary>
	public class WirelessPort:Port {
		//This part of the class refers to callbacks to the parent
		// driver objects.
		public ArrayList CallBacks;
		public ArrayList Addr1;
		public ArrayList Addr2;
		public delegate void WirelessLLICallback(ArrayList TimeStamps, ArrayList Values);
		private Random SimRand = new Random();
		/// <summary>
		/// CallBacks, Addr1 and Addr2 are parallel lists, and index i ties a callback to its
		/// address pair. All three must be added to together, under the same lock order that TaCall
		/// uses (CallBacks, then Addr1, then Addr2), so the two cannot deadlock.
		/// </summary>
		public void AddCallback(WirelessLLICallback CB, int Add, int SAdd) {
            lock(CallBacks)
            {
                lock(Addr1)
                {
                    lock(Addr2)
                    {
                        CallBacks.Add(CB);
                        Addr1.Add(Add);
                        Addr2.Add(SAdd);
                    }
                }
            }
		}

		/// <summary>
		/// Default Constructor
		/// </summary>
		/// <param name="ConnectionType"></param>
		public WirelessPort(ConnectionTypes ConnectionType):base(ConnectionType) {
			//Store Connection Type
			PortType = PortTypes.Wireless;
			UpdateName();

			//Set Default config variables
			Config.Ta = 5000;

			//Initiailze Callbacks Arrays
			CallBacks = ArrayList.Synchronized(new ArrayList(256));
			// The code locks on these synchronized wrappers, so any other code touching the lists
			// must lock the same wrapper objects.
			Addr1 = ArrayList.Synchronized(new ArrayList(256));
			Addr2 = ArrayList.Synchronized(new ArrayList(256));
		}

		/// <summary>
		/// No function: Not used by Wireless
		/// </summary>
		/// <param name="Pkt">Packet</param>
		/// <param name="nRcvLen">Response Length</param>
		/// <param name="RS">Receive State</param>
		public override void GetResponseInfo(ValidPacket Pkt, ref int nRcvLen, ref RcvState RS) {
			//This won't be used for the wireless port, as there
			// shouldn't be any responses
		}

		private void CheckForMeterMail() {
		}

		/// <summary>
		/// Called when Ta expires, calls all current callbacks with a new value
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		protected override void TaCall(object source, ElapsedEventArgs e) {

			try {
                LogWriteEntry(LogLevel.DEBUG, "TaCall", EventLogEntryType.Information);

			//Driver toggled PausePoll to suspend comm.
                if (PausePoll)
                {
                    // This returns before SetT, so the timer is not re-armed on this path.
                    Paused = true;
                    this.LogWriteEntry(LogLevel.DEBUG, "TaCall Paused, so returning.", System.Diagnostics.EventLogEntryType.Information);
                    return;
                }

				//Update Catalog
				UpdateCatalog();


                CallBufferEmptyCallbacks();
				CheckForMeterMail();

				lock(CallBacks) {
					lock(Addr1) {
						lock(Addr2) {

							//Start from lower meter number to
							// higher meter number.
							int PassCount = CallBacks.Count;
							for(int i = 0; i < PassCount; ++i) {
								// The file name is built as
								// Path\Transmit\Addr1.Addr2.Transmit.xml. For example, Path
								// C:\Data with addresses 3 and 1 gives
								// C:\Data\Transmit\3.1.Transmit.xml.
								string FileName = PConfig.Path + 
									"\\Transmit\\" +
									Addr1[i] +
									"." +
									Addr2[i] +
									".Transmit.xml";

								StringBuilder Temp = 
									(new StringBuilder(FileName));


								//Create the arrays to pass back to the callback
								ArrayList TimeStamps = ArrayList.Synchronized(new ArrayList());
								ArrayList Values = ArrayList.Synchronized(new ArrayList());

								if(Config.Mode == 1) {
									//Generate Dual Random Integer
									//15 min interval data, 10 long.
									Random Rand = SimRand;
									
									int RandVal = Rand.Next(3456);
									for(int j = 9; j >= 0; --j) {
										Values.Add(RandVal);
										// Each simulated value grows by between 0 and 9.99 percent
										// of the previous one. For example, 1000 with Rand.Next
										// giving 500 becomes 1000 + 50 = 1050.
										RandVal += (int)(RandVal * (double)(Rand.Next(1000)/10000.0));
										DateTime ts = System.DateTime.Now;

										//Round Off to 15-minute interval
										ts = ts.Subtract(new TimeSpan(0,ts.Minute-(ts.Minute/15)*15,0));

										ts = ts.Subtract(new TimeSpan(0,j*15,0));
										StringBuilder Temp2 = new StringBuilder(
											ts.Year.ToString() +
											"-" +
											ts.Month.ToString("00") +
											"-" +
											ts.Day.ToString("00") +
											"T" +
											ts.Hour.ToString("00") +
											":" +
											ts.Minute.ToString("00") +
											":00.0000000-07:00");
										TimeStamps.Add(Temp2.ToString());
									}
									++Status.TxPacketCount;
									++Status.RxPacketCount;
								} else {
									//Need to load file and read post entries from XML.
									FileStream XmlInput = null;
									try {
										//Open the file
										XmlInput = new FileStream(Temp.ToString(),FileMode.Open);
										XmlTextReader MyTextReader = new XmlTextReader(XmlInput);
										Stack Path = new Stack();
										string CurrTS = null;
										while(MyTextReader.Read()) {
											try {
                                                switch (MyTextReader.NodeType)
                                                {
                                                    case XmlNodeType.Element: // The node is an element.
                                                        Path.Push(MyTextReader.Name);

                                                        //Test Paths

                                                        switch (MyTextReader.Name)
                                                        {
                                                            // Only DR elements yield data. Within a DR, ts must
                                                            // come before c1 in attribute order, or the value is
                                                            // paired with the previous element's timestamp, or
                                                            // with null.
                                                            case "DR":
                                                                while (MyTextReader.MoveToNextAttribute())
                                                                {
                                                                    switch (MyTextReader.Name)
                                                                    {
                                                                        case "ts":
                                                                            CurrTS = MyTextReader.Value;
                                                                            break;
                                                                        case "c1":
                                                                            string Value = MyTextReader.Value;
                                                                            TimeStamps.Add(CurrTS);
                                                                            Values.Add(Value);
                                                                            break;
                                                                    }
                                                                }
                                                                break;
                                                        }
                                                        break;
                                                }
											} catch(Exception) {
												// A bad node is counted as a data error and reading
												// continues with the next node.
												++Status.DataErrorCount;
											}
										}
										MyTextReader.Close();

										//Delete the file
										File.Delete(Temp.ToString());
										++Status.TxPacketCount;
										++Status.RxPacketCount;
									} catch(FileNotFoundException) {
									} catch(Exception) {
										++Status.DataErrorCount;
									} finally {
										if(XmlInput != null) XmlInput.Close();
									}
								}

								//Call the populated callback
								WirelessLLICallback CB;
								CB = (WirelessLLICallback)CallBacks[i];
								// The callback runs while all three locks are held. A callback
								// that re-registers on this thread is appended and served on the
								// next pass.
								CB(TimeStamps, Values);


                            }
							// Registrations are one-shot: every callback is dropped after one
							// delivery and must be added again.
							CallBacks.RemoveRange(0, PassCount);
							Addr1.RemoveRange(0, PassCount);
							Addr2.RemoveRange(0, PassCount);
                            
						}
					}
				}
				// The timer is re-armed on both the normal and the exception path, so polling
				// continues after an error.
				SetT(Config.Ta, 1);
			} catch(Exception ew) {
                LogWriteEntry(LogLevel.DEBUG, "TaCall exception: "+ew.Message,EventLogEntryType.Error);
				SetT(Config.Ta, 1);
			}
		}

		/// <summary>
		/// Doesn't do anything yet
		/// </summary>
		private void UpdateCatalog() {

		}




    }
}
