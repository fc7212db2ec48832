using System;
using System.Reflection;
using System.Collections;

using log4net;

using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.DOM.Runtime;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Datatypes.Enums; 
using Siemens.Automation.PMC.Driver.SEA.Datatypes;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Driver.SEA.Configuration; 

using Siemens.Automation.PMC.Base.DOM.Common.Entities.Messages;
using Siemens.Automation.PMC.Base.Runtime.Messages;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace Siemens.Automation.PMC.Driver.SEA.Datatypes
{
    /// <summary>
    /// Driver specific data of a measuring point.
    /// <remarks>
    /// Note: the runtime objects are cached in DriverManager, we implemented the singleton 
    /// instance lifecycle.
    /// </remarks>
    /// </summary>
    public class SEAMeasuringPointRuntime : IMeasuringPointRuntime, IRuntimeBase, IDisposable, IMessageConfigHolder
    {          
        #region Members
                                   
        /// <summary>
        /// LOG4NET logger    
        /// </summary>	
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		
		/// <summary>
		/// opc. data access interface measuring point configuration
		/// </summary>
		private IMeasuringPointConfig measPoint = null;
				
		/// <summary>
		/// hold the com object from the configuration server to access the configuration
		/// </summary>
		private IDeviceConfig deviceConfig = null;

        /// <summary>
        /// the messaging implementation of the message provider interface.
        /// </summary>
		private IMessageProviderRuntimeSendable messageProvider = null;
		
		/// <summary>
		/// dynamic registration for the Ddi in SEAMeasuringPoint
		/// </summary>
		public SEAMeasuringPointDDIDelegate dc = null;

        /// <summary>
        /// Current measurement value container
        /// </summary>
		private Measurement currentMeasurement = null;
		
        /// <summary>
        /// Buffer for the current measurement values in the runtime median interval
        /// </summary>
		private ArrayList currentValueBuffer = ArrayList.Synchronized(new ArrayList());
		
        /// <summary>
        /// Runtime median value container
        /// </summary>
		private Measurement medianRuntime = null;

        /// <summary>
        /// Raster median value container
        /// </summary>
		private Measurement medianRaster = null;
		
		/// <summary>
		/// Buffer for the runtime median values in the raster interval
		/// </summary>
		private ArrayList runtimeMedianBuffer = ArrayList.Synchronized(new ArrayList());
				
        /// <summary>
        /// unique registration ID for the current values
        /// </summary>
		private Guid regCurrent = Guid.Empty;
		
        /// <summary>
        /// unique registration ID for the runtime medians
        /// </summary>
		private Guid regRuntimeMedian = Guid.Empty;
		
        /// <summary>
        /// unique registration ID for the raster medians
        /// </summary>
		private Guid regRasterMedian = Guid.Empty;

        /// <summary>
        /// TimeSpan object representing the raster (min) for the raster median 
        /// </summary>
        private TimeSpan tsRasterMedian = TimeSpan.Zero;
    
        /// <summary>
        /// the runtime median period is fix 10s 
        /// </summary>
		private TimeSpan tsRuntimeMedian = new TimeSpan(0, 0, 10);

		/// <summary>
		/// RasterTimer for medianRuntime
		/// </summary>
		private RasterTimer timerRuntimeMedian = null;
		
		/// <summary>
		/// RasterTimer for medianRaster
		/// </summary>
		private RasterTimer timerRasterMedian = null;

        /// <summary>
        /// StateVariables-Wrapper
        /// </summary>
		private RuntimeState runtimeState = null;

        /// <summary>
        /// Use the flag to stop receiving any messages and data
        /// </summary>
		private Boolean downloaded = true;
		
		/// <summary>
		/// approved the object is freed 
		/// </summary>
		private Boolean disposed = true;
		
		/// <summary>
		/// the lock syncMsg object to guarantee thread safe
		/// </summary>
		private object syncMsg = new object();

		/// <summary>
		/// subscribers of the current measurement notifications
		/// </summary>
		private EventHandler<MeasurementChangedEventArgs> measurementChanged;

		/// <summary>
		/// subscribers of the raster median notifications
		/// </summary>
		private EventHandler<MedianMeasurementChangedEventArgs> rasterMedianMeasurementChanged;

		/// <summary>
		/// subscribers of the runtime median notifications
		/// </summary>
		private EventHandler<MedianMeasurementChangedEventArgs> runtimeMedianMeasurementChanged;

		/// <summary>
		/// subscribers of the runtime state notifications
		/// </summary>
		private EventHandler<RuntimeStateChangedEventArgs> runtimeStateChanged;

		/// <summary>
		/// subscribers of the new raster median measurement event
		/// </summary>
		private EventHandler<MedianMeasurementChangedEventArgs> newRasterMedianMeasurement;

        #endregion Members

        #region Constructor / Destructor
        /// <summary>
        /// Default constructor
        /// </summary>
        protected SEAMeasuringPointRuntime()
        {
            //empty
        }
        /// <summary>
        /// SEAMeasuringPointRuntime
        /// </summary>
        public SEAMeasuringPointRuntime(IMeasuringPointConfig measPoint, IDeviceConfig devConfig)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("SEAMeasuringPointRuntime class created.");
            }

            this.measPoint = measPoint;
            this.deviceConfig = devConfig;
            
            // RasterValue is taken as minutes. For example, 15 gives a 15-minute raster, and 0
            // gives TimeSpan.Zero.
            this.tsRasterMedian = new TimeSpan(0, 0, this.measPoint.Medium.RasterValue, 0);

            this.messageProvider = Siemens.Automation.PMC.Base.Runtime.Messages.MessageProviderRuntimeFactory.Instance.LoadOrCreate(this);
            runtimeState = new RuntimeState(
                               this.ID,
                               System.DateTime.UtcNow,
                               Siemens.Automation.PMC.Base.Datatypes.Enums.QualityEnum.Valid,
                               Siemens.Automation.PMC.Base.Datatypes.Enums.RuntimeStateEnum.INITIALIZING
                               );
            
            // This must run after measPoint is set because it reads SubstituteValueFixed and ID.
            // It also leaves all three measurements non-null for the NaN-hold logic.
            this.InitializeMeasurements();
            // disposed starts true and is cleared only here, so an instance made by the protected
            // constructor counts as disposed and its timer callbacks return at once.
            this.disposed = false;
        }
        /// <summary>
        /// Destructor.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                // Timers are stopped before the measurement fields are nulled, so that a timer
                // callback does not run against cleared state. Callbacks still check the disposed
                // flag and measPoint.
                DeactivateTimerNotifications(MeasurementTypeEnum.MedianRaster);
                DeactivateTimerNotifications(MeasurementTypeEnum.MedianRuntime);
                this.medianRaster = null;
                this.medianRuntime = null;
                this.currentMeasurement = null;
                this.runtimeState = null;
                if (messageProvider != null)
                {
                    this.messageProvider.Clear(false);
                    this.messageProvider = null;
                }
                this.measPoint = null;
                this.disposed = true;
            }
        }
        #endregion Constructor / Destructor

        #region IMeasuringPointRuntime implementation
		/// <summary>
		/// the downloaded flag controls the downloaded or ready to run
		/// state. 
		/// </summary>   
		public Boolean Downloaded   
		{
			get	{
				return downloaded;
			}
			set	{
				downloaded = value;
				// Clearing Downloaded resets the measurements to substitutes. Setting it does
				// nothing more, and nothing shown here reads the flag.
				if (!downloaded)
				{
					InitializeMeasurements();		   
				}
			}
		}
		/// <summary>
		/// for the remote channel communication it is normal to exchange the
		/// configuration object link (com object) so set the current com 
		/// channel object here.
		/// </summary>
		public IDeviceConfig DeviceConfig 
		{
			get	{ 
				return deviceConfig; 
			}
			set	{
				deviceConfig = value;
				// The new config is not checked for null. Active decides whether both timers start
				// or both stop and drop their buffered data.
				if (!deviceConfig.Active)
				{
					DeactivateTimerNotifications(MeasurementTypeEnum.MedianRaster);
					DeactivateTimerNotifications(MeasurementTypeEnum.MedianRuntime);
					if (runtimeStateChanged != null)
					{
						runtimeStateChanged(this, new RuntimeStateChangedEventArgs(this.runtimeState));
					}
				}
				else
				{	
					// ActivateTimerNotifications also needs measPoint.Active, so an active device
					// with an inactive point starts no timers, yet subscribers are still told.
					ActivateTimerNotifications(MeasurementTypeEnum.MedianRuntime);
					ActivateTimerNotifications(MeasurementTypeEnum.MedianRaster);
					if (runtimeStateChanged != null)
					{
						runtimeStateChanged(this, new RuntimeStateChangedEventArgs(this.runtimeState));
					}
				}
			}
		}
        /// <summary>
        /// implement the configuration interface of the measuring point
        /// </summary>
		public IMeasuringPointConfig Configuration
        {
            get { return measPoint; }
            set 
            {
                measPoint = value;
				
				//recreate the media timespan according to the consumer config object
                this.tsRasterMedian = new TimeSpan(0, 0, measPoint.Medium.RasterValue, 0);
                //remove all old message objects in the message provider     
                    
                this.messageProvider.Clear(false);
                
				//Create and add all message configurations in the provider;
                if (measPoint.MessageProvider != null)
                {
                    if (measPoint.MessageProvider.ConfiguredMessages != null)
                    {
                        foreach(IMessageConfig messageConfig in
                            measPoint.MessageProvider.ConfiguredMessages.Values)
                        {
                            this.messageProvider.Update(messageConfig);
                        }

                        if (runtimeStateChanged != null)
                        {
                            runtimeStateChanged(this, new RuntimeStateChangedEventArgs(this.runtimeState));
                        }
                    }
                }
            }
        }
		
        /// <summary>
        /// Gets current measurement.
        /// </summary>
        /// <remarks>
        /// This call is blocking and gets the current measurement.
        /// Because this call blocks until the measurement is retrieved, it shouldn't be used if the driver supports event based access.
        /// For drivers using event based access it should return <c>null</c>.
        /// </remarks>
        /// <returns>Measurement or null.</returns>
		public Measurement GetCurrentMeasurement()
        {
            return currentMeasurement;
        }
		
        /// <summary>
        /// Gets current raster or runtime median measurement.
        /// </summary>
        /// <remarks>
        /// This call is blocking and gets the current raster or runtime median measurement.
        /// Because this call blocks until the measurement is retrieved, it shouldn't be used if the driver supports event based access.
        /// For drivers using event based access it should return <c>null</c>.
        /// </remarks>
        /// <returns>Measurement or null.</returns>
		public MedianMeasurement GetCurrentMedianMeasurement(MeasurementTypeEnum measurementTypeEnum)
        {
			switch (measurementTypeEnum)
			{
				case MeasurementTypeEnum.MedianRuntime:
					return (MedianMeasurement)medianRuntime;
				case MeasurementTypeEnum.MedianRaster:
					return (MedianMeasurement)medianRaster;
				default:
					throw new ArgumentException("Invalid measurement type!(" + measurementTypeEnum.ToString() + ")");
			}
        }
        
        /// <summary>
        /// Notifies the subscriber of a new current measurement. 
        /// Note: Use this type of notification when this is needed in addition to the GetCurrentMeasurement() method.
        /// </summary>
		public event EventHandler<MeasurementChangedEventArgs> MeasurementChanged
        {
			add
            {
				if (logger.IsDebugEnabled)
				{
					logger.Debug("SEAMeasuringPointRuntime:  Callback added to MeasurementChanged event.");
				}
				// lock(this) guards the delegate and dc together, so concurrent subscribers create
				// at most one DDI delegate.
				lock(this)
				{
					measurementChanged += value;

					//Always create registration for DDI, because the DDI values are always available. OS/MCP - value - read
					//also when not communication is established
					if (dc == null)
					{
						//registration dynamic dll
						dc = new SEAMeasuringPointDDIDelegate(this, ID, this.Configuration.Device.ID);
					}
				}

            }
            remove
            {
				SEAMeasuringPointDDIDelegate released = null;
				lock(this)
				{
					measurementChanged -= value;
					// The DDI delegate is shared by all three measurement events and is disposed
					// only when none of them has a subscriber left.
					if (measurementChanged == null  && runtimeMedianMeasurementChanged == null && rasterMedianMeasurementChanged == null)
					{							
						if (dc != null)
						{
							dc.Dispose();
							released = dc;
							dc = null;
						}
					}
				}
				// While another subscriber is left the register callback stays hooked.
				if (released == null)
					return;
				
				DevMgr devmgr = DevMgr.GetInstance();

				//remove DDI delegate call back
				DDI ddi = devmgr.GetDevByID(this.Configuration.Device.ID);
				
				DDICallback cb = new DDICallback(released.Callback);
				SEAMeasuringPoint mp = (SEAMeasuringPoint) this.measPoint;
				int index = (int)mp.SEAParams.RegIndex;

				// Detaches this point's callback from its device register, found by RegIndex.
				// Unlike the other remove accessors, this runs outside the lock, with the delegate
				// released just above.
				ddi.Regs[index].CallBack -= cb;
            }
        }
        /// <summary>
        /// Notifies the subscriber of a new MEDIAN_RASTER measurement. 
        /// Note: Use this type of notification when this is needed in addition to the GetCurrentMedianMeasurement() method.
        /// </summary>
		public event EventHandler<MedianMeasurementChangedEventArgs> RasterMedianMeasurementChanged
        {
            add
            {
				if (logger.IsDebugEnabled)
				{
					logger.Debug("SEAMeasuringPointRuntime:  Callback added to RasterMedianMeasurementChanged event.");
				}
				lock(this)
				{
					rasterMedianMeasurementChanged += value;

					//Always create registration for DDI, because the DDI values are always available. OS/MCP - value - read
                    //also when not communication is established
					if (dc == null) // DDI registration
					{
						//registration dynamic dll
						dc = new SEAMeasuringPointDDIDelegate(this, ID, this.Configuration.Device.ID);
					}
				}
            }
            remove
            {
				lock(this)
				{
					rasterMedianMeasurementChanged -= value;
					// The same shared teardown applies here. This accessor does not unhook the
					// device register callback.
					if (measurementChanged == null  && runtimeMedianMeasurementChanged == null && rasterMedianMeasurementChanged == null)
					{
						if(dc != null)
						{
							dc.Dispose();
							dc = null;
						}
					}
				}
			
            }
        }
        /// <summary>
        /// Notifies the subscriber of a new MEDIAN_RUNTIME measurement. 
        /// Note: Use this type of notification when this is needed in addition to the GetCurrentMedianMeasurement() method.
        /// </summary>
		public event EventHandler<MedianMeasurementChangedEventArgs> RuntimeMedianMeasurementChanged
        {
			add
			{
				if (logger.IsDebugEnabled)
				{
					logger.Debug("SEAMeasuringPointRuntime:  Callback added to RuntimeMedianMeasurementChanged event.");
				}
				lock(this)
				{
					runtimeMedianMeasurementChanged += value;
					//Always create registration for DDI, because the DDI values are always available. OS/MCP - value - read
                    //also when not communication is established
					//registration dynamic dll
					if (dc == null)
					{
						dc = new SEAMeasuringPointDDIDelegate(this, ID, this.Configuration.Device.ID);
					}
				}				
			}	
			remove
			{
				lock(this)
				{
					runtimeMedianMeasurementChanged -= value;
					if (measurementChanged == null  && runtimeMedianMeasurementChanged == null && rasterMedianMeasurementChanged == null)
					{
						if(dc != null)
						{
							dc.Dispose();
							dc = null;
						}
					}
				}
            }
        }
		/// <summary>
		/// implements the runtime interface of the librarie message queue
		/// </summary>
        public string Name 
        { 
            get 
            {
                if (measPoint != null)
                    return measPoint.Name;
                else
                    return string.Empty;
            } 
        }
		/// <summary>
		/// unique ID (primary key) off all entries in the configurations. 
		///
		/// <remarks>
		/// note: all configuration changes ar tracked by the system 
		/// model proxy. The system model tracking framework catch 
		/// all changes and call the assocated driver interface and 
		/// deliver the objects and the corresponding ID.
		/// </remarks>
        /// </summary>
        public int ID               
        { 
            get 
            { 
                return measPoint.IDFromConsumer;
            } 
        }

        /// <summary>
        /// implements the interface for the messaging function. connection to 
        /// a separate messaging system.
        /// </summary>
		public IMessageProviderRuntime MessageProvider
        {
            get { return messageProvider; }
        }
        
        /// <summary>
        /// implement the operational status runtime feature. 
        /// <seealso cref="RuntimeState"/>
        /// </summary>
		public RuntimeState RuntimeState
        {
            get { return runtimeState; }
        }
        
        /// <summary>
        /// Notifies the subscriber when the runtime state changed. 
        /// Note: This notification is added because some driver need to notify to the consumer when there are some changes in the runtime state.
        /// </summary>
		public event EventHandler<RuntimeStateChangedEventArgs> RuntimeStateChanged
		{
			// A synchronized accessor also locks on this, so it contends with the lock(this)
			// blocks of the other events.
			[MethodImpl(MethodImplOptions.Synchronized)]
            add
			{
				runtimeStateChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
            remove
			{
				runtimeStateChanged -= value;
			} 
		}
        
        /// <summary>
        /// implement the message call back for processing the driver messages.
        /// The messages normally be add to the MPRT messages list to support
        /// the access of this messages.
        /// The messages can be access via
        /// <seealso cref="Siemens.Automation.PMC.Base.Interfaces.IMessageProviderRuntime"/>
        /// </summary>
        public void NewMessage(SEAMessage seaMsg)
        {
            try
            {
                int index = -1;
                //	add devicename and meaurmentpoint name
                Dictionary<string, string> mapSubstitutes = new Dictionary<string, string>();
                
                mapSubstitutes[PlaceHolder.DeviceName.PlaceHolderToken] = this.deviceConfig.Name;
                mapSubstitutes[PlaceHolder.MeasuringPointName.PlaceHolderToken] = this.Name;

                switch (seaMsg.MessageID)
                {
                    case 0:
                        if (logger.IsInfoEnabled)
                        {
                            logger.Info("Upper limit alarm: " + seaMsg.ToString());
                        }
                        // Limit message IDs are mapped to provider IDs in reverse: upper alarm 0
                        // to 2, upper warning 1 to 3, lower warning 2 to 1, lower alarm 3 to 0.
                        // The range, suspend and communication IDs 4 to 8 and 15 map to
                        // themselves.
                        index = 2;
                        mapSubstitutes[PlaceHolder.MeasurementLimitValue.PlaceHolderToken] = measPoint.LimitSet.UpperAlarm.LimitValue.ToString();
                        mapSubstitutes[PlaceHolder.MeasurementValue.PlaceHolderToken] = seaMsg.Measurement.ToString();
                        break;
                        //encapsulating the warninng message
                    case 1:
                        if (logger.IsInfoEnabled)
                        {
                            logger.Info("Upper limit warning: " + seaMsg.ToString());
                        }
                        index = 3;
                        mapSubstitutes[PlaceHolder.MeasurementLimitValue.PlaceHolderToken] = measPoint.LimitSet.UpperWarning.LimitValue.ToString();
                        mapSubstitutes[PlaceHolder.MeasurementValue.PlaceHolderToken] = seaMsg.Measurement.ToString();
                        break;
                    case 2:
                        if (logger.IsInfoEnabled)
                        {
                            logger.Info("Lower limit warning: " + seaMsg.ToString());
                        }
                        index = 1;
                        mapSubstitutes[PlaceHolder.MeasurementLimitValue.PlaceHolderToken] = measPoint.LimitSet.LowerWarning.LimitValue.ToString();
                        mapSubstitutes[PlaceHolder.MeasurementValue.PlaceHolderToken] = seaMsg.Measurement.ToString();
                        break;
                    case 3:
                        if (logger.IsInfoEnabled)
                        {
                            logger.Info("Lower limit alarm: " + seaMsg.ToString());
                        }
                        index = 0;
                        mapSubstitutes[PlaceHolder.MeasurementLimitValue.PlaceHolderToken] = measPoint.LimitSet.LowerAlarm.LimitValue.ToString();
                        mapSubstitutes[PlaceHolder.MeasurementValue.PlaceHolderToken] = seaMsg.Measurement.ToString();
                        break;
                    case 4:
                        if (logger.IsInfoEnabled)
                        {
                            logger.Info("Analog Limit OverFlow: " + seaMsg.ToString());
                        }
                        // Range and suspend messages carry no limit value, so only the measured
                        // value placeholder is filled.
                        index = (int)seaMsg.MessageID;
                        mapSubstitutes[PlaceHolder.MeasurementValue.PlaceHolderToken] = seaMsg.Measurement.ToString();
                        break;
                    case 5:
                        if (logger.IsInfoEnabled)
                        {
                            logger.Info("Analog Limit UnderFlow: " + seaMsg.ToString());
                        }
                        index = (int)seaMsg.MessageID;
                        mapSubstitutes[PlaceHolder.MeasurementValue.PlaceHolderToken] = seaMsg.Measurement.ToString();
                        break;
                    case 6:
                        if (logger.IsInfoEnabled)
                        {
                            logger.Info("Upper scale overflow: " + seaMsg.ToString());
                        }
                        index = (int)seaMsg.MessageID;
                        mapSubstitutes[PlaceHolder.MeasurementValue.PlaceHolderToken] = seaMsg.Measurement.ToString();
                        break;
                    case 7:
                        if (logger.IsInfoEnabled)
                        {
                            logger.Info("Lower scale underflow: " + seaMsg.ToString());
                        }
                        index = (int)seaMsg.MessageID;
                        mapSubstitutes[PlaceHolder.MeasurementValue.PlaceHolderToken] = seaMsg.Measurement.ToString();
                        break;
                    case 8:
                        if (logger.IsInfoEnabled)
                        {
                            logger.Info("ExtMssgSuspend: " + seaMsg.ToString());
                        }
                        index = (int)seaMsg.MessageID;
                        break;
                    case 15:
                        if (logger.IsInfoEnabled)
                        {
                            logger.Info("Communication Error:" + seaMsg.ToString());
                        }
                        index = (int)seaMsg.MessageID;
                        break;
                 
                }

                // messages are only sent when the device and the measuring point are active
                if (index != -1)
                {
                    if (this.deviceConfig.Active && this.measPoint.Active)
                    {
                        if (this.messageProvider != null)
                        {
                            IMessageConfig messageConfig = GetMessageConfigFromProviderID(index);
                            if (messageConfig != null)
                            {
                                if (messageConfig.Active)
                                {
                                    // Message quality is always GOOD. The message's own state and
                                    // timestamp are passed through with the device and point name
                                    // placeholders.
                                    this.messageProvider.SendNewMessageByProviderID(index, seaMsg.MessageState, seaMsg.Timestamp, QualityEnum.Valid, mapSubstitutes);                        
                                }
                                else
                                {
                                    if (logger.IsDebugEnabled)
                                    {
                                        logger.Debug("Message configured as NOT active. idFromProvider=" + index + ",MSG:" + seaMsg.ToString());
                                    }
                                }
                            }
                            else
                            {
                                logger.Warn("Cannot get the message configuration! idFromProvider=" + index + ",MSG:" + seaMsg.ToString());
                            }
                        }
                    }
                }
                else
                {
                    logger.Error("Unknown message type: " + seaMsg.ToString());
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged rather than rethrown, so one bad message cannot stop the
                // caller's delivery loop.
                logger.Fatal(ex.Message, ex);
            }
        }
        
		/// <summary>
		/// delegate to provide customizing measured value handling (functions
		/// executed when a new current value is available.
		/// </summary>
		/// <param name="measurements"></param>
        public void OnNewMeasurements(Measurement[] measurements)
        {
			foreach (Measurement measurement in measurements)
			{
				if (logger.IsDebugEnabled)
				{
					logger.Debug("New measurement: " + measurement.ToString());
				}
				switch (measurement.MeasurementType)
				{
					case MeasurementTypeEnum.Current:
					{
						//recalculate the substitute if neccesary
						currentMeasurement = ValidateCurrentMeasurement(measurement);
						if (measPoint.Active)
						{
							lock(currentValueBuffer)
							{
								if (currentValueBuffer != null)
								{
									// The raw reading is buffered, not the substituted one, so a
									// NaN input stays NaN in the buffer and goes into the
									// 10-second average as NaN.
									currentValueBuffer.Add(measurement);
								}
							}
						
							if (measurementChanged != null)
							{
								measurementChanged(this, new MeasurementChangedEventArgs(currentMeasurement));
							}
						}
						else
						{
							logger.Warn("New measurement: " + measurement.ToString() + ", measuring point is not active!");
						}
					}
						break;
					case MeasurementTypeEnum.MedianRuntime:
						if (measurement is MedianMeasurement)
						{
							//recalculate the substitute if neccesary
							medianRuntime = ValidateRuntimeMedianMeasurement((MedianMeasurement)measurement);
							if (measPoint.Active)
							{
								lock(runtimeMedianBuffer)
								{
									if (runtimeMedianBuffer != null)
									{
										// The unvalidated median is buffered. A NaN interval
										// therefore makes the raster average NaN, and substitution
										// then happens at raster level.
										runtimeMedianBuffer.Add(measurement);
									}
								}
								if (runtimeMedianMeasurementChanged != null)
								{
									runtimeMedianMeasurementChanged(this, new MedianMeasurementChangedEventArgs((MedianMeasurement)medianRuntime));
								}
							}
							else
							{
								logger.Warn("New measurement: " + measurement.ToString() + ", measuring point is not active!");
							}
						}
						else
						{
							logger.Error("The measurement must be of the type MedianMeasurement!");
						}
						break;
					case MeasurementTypeEnum.MedianRaster:
						if (measurement is MedianMeasurement)
						{
							//recalculate the substitute if neccesary
							medianRaster = ValidateRasterMedianMeasurement((MedianMeasurement)measurement);
							// Subscribers to the new-raster event get every raster value, even
							// while the point is inactive; only RasterMedianMeasurementChanged is
							// gated on Active.
							FireNewRasterMedianMeasurement((MedianMeasurement)medianRaster);

							if (measPoint.Active)
							{
								if (rasterMedianMeasurementChanged != null)
								{
									rasterMedianMeasurementChanged(this, new MedianMeasurementChangedEventArgs((MedianMeasurement)medianRaster));
								}
							}
							else
							{
								logger.Warn("New measurement: " + measurement.ToString() + ", measuring point is not active!");
							}
						}
						else
						{
							logger.Error("The measurement must be of the type MedianMeasurement!");
						}
						break;
					default:
						throw new ArgumentException("Invalid measurement type!(" + measurement.MeasurementType.ToString() + ")");			
				}
			}
        }
		
		/// <summary>
        /// delegate to provide customizing measured value handling (functions
        /// executed when a new current value is available).
        /// For driver specific processing of current values or new messages default
        /// call-backs of the runtime object can 
		/// handle the configuration of the measuring point assigned substitute
		/// function for current measurements that have bad quality.
		/// </summary>
		/// <param name="measurement"></param>
		/// <returns></returns>
		private Measurement ValidateCurrentMeasurement(Measurement measurement)
		{
			if (Double.IsNaN(measurement.Value))
			{
				Measurement result = new Measurement(measurement);
				switch (measPoint.SubstituteValueType)
				{
					//Substitute with previous value if the quality is good.
					case SubstituteValueTypeEnum.LastValidValue:
						// The previous currentMeasurement must be non-null. InitializeMeasurements
						// in the constructor guarantees this unless a Dispose has happened first.
						if ((currentMeasurement.Quality == QualityEnum.Valid) || (currentMeasurement.Quality == QualityEnum.LastValidValue))
						{
							// A held value is marked GOOD_UNCERTAIN, not GOOD, so the next NaN can
							// still hold it. Repeated NaNs keep the last good value indefinitely.
							result.Quality = QualityEnum.LastValidValue;
							result.Value = currentMeasurement.Value;
						}
						else
						{
							//Substitute with the configured fixed value.
							result.Quality = QualityEnum.Invalid;
							result.Value = measPoint.SubstituteValueFixed;
						}
						break;
					//Substitute with the configured fixed value.
					case SubstituteValueTypeEnum.SubstitueValue:
						result.Quality = QualityEnum.Invalid;
						result.Value = measPoint.SubstituteValueFixed;
						break;
					// Under any other substitute type the copy keeps the NaN value and the
					// original quality.
					default:
						break;
				}
				return result;
			}
			else 
			{
				return measurement;
			}
		}

		/// <summary>
		/// Handles the configuration of the measuring point
		/// assigned substitute function for runtime median 
		/// measurements that have bad quality.
		/// </summary>
		private MedianMeasurement ValidateRuntimeMedianMeasurement(MedianMeasurement measurement)
		{
			// A NaN in any one of value, minimum or maximum replaces the whole triple, so a partly
			// valid median is never passed on.
			if (	Double.IsNaN(measurement.Value) 
				||  Double.IsNaN(measurement.MinimumValue)
				||  Double.IsNaN(measurement.MaximumValue)
				)
			{
				MedianMeasurement result = null;
				// This reads the previous validated runtime average. If an earlier validation
				// returned null, this cast gives null and the Quality access throws.
				MedianMeasurement previous = (MedianMeasurement)medianRuntime;
				switch (measPoint.SubstituteValueType)
				{
					//Substitute with previous value if the quality is good.
					case SubstituteValueTypeEnum.LastValidValue:
						if ((previous.Quality == QualityEnum.Valid) || (previous.Quality == QualityEnum.LastValidValue))
						{
							result = new MedianMeasurement(
								measurement.SourceID,
								measurement.Timestamp,
								QualityEnum.LastValidValue,
								previous.Value,
								previous.MinimumValue,
								previous.MaximumValue,
								MeasurementTypeEnum.MedianRuntime
								);
						}
						else
						{
							//Substitute with the configured fixed value.
							result = new MedianMeasurement(
								measurement.SourceID,
								measurement.Timestamp,
								QualityEnum.Invalid,
								measPoint.SubstituteValueFixed,
								measPoint.SubstituteValueFixed,
								measPoint.SubstituteValueFixed,
								MeasurementTypeEnum.MedianRuntime
								);
						}
						break;
					//Substitute with the configured fixed value.
					case SubstituteValueTypeEnum.SubstitueValue:
						result = new MedianMeasurement(
							measurement.SourceID,
							measurement.Timestamp,
							QualityEnum.Invalid,
							measPoint.SubstituteValueFixed,
							measPoint.SubstituteValueFixed,
							measPoint.SubstituteValueFixed,
							MeasurementTypeEnum.MedianRuntime
							);
						break;
					default:
						break;
				}
				// This is null for substitute types other than hold or fixed, and null is then
				// stored in medianRuntime.
				return result;
			}
			else 
			{
				return measurement;
			}
		}

		/// <summary>
		/// Handles the configuration of the measuring point
		/// assigned substitute function for raster
		/// measurements that have bad quality.
		/// </summary>
		private MedianMeasurement ValidateRasterMedianMeasurement(MedianMeasurement measurement)
		{
			if (	Double.IsNaN(measurement.Value) 
				||  Double.IsNaN(measurement.MinimumValue)
				||  Double.IsNaN(measurement.MaximumValue)
				)
			{
				MedianMeasurement result = null;
				MedianMeasurement previous = (MedianMeasurement)medianRaster;
				switch (measPoint.SubstituteValueType)
				{
					//Substitute with previous value if the quality is good.
					case SubstituteValueTypeEnum.LastValidValue:
						if ((previous.Quality == QualityEnum.Valid) || (previous.Quality == QualityEnum.LastValidValue))
						{
							// As in the runtime case, a held raster value is marked
							// GOOD_UNCERTAIN, so the next NaN can still hold it.
							result = new MedianMeasurement(
								measurement.SourceID,
								measurement.Timestamp,
								QualityEnum.LastValidValue,
								previous.Value,
								previous.MinimumValue,
								previous.MaximumValue,
								MeasurementTypeEnum.MedianRaster
								);
						}
						else
						{
							//Substitute with the configured fixed value.
							result = new MedianMeasurement(
								measurement.SourceID,
								measurement.Timestamp,
								QualityEnum.Invalid,
								measPoint.SubstituteValueFixed,
								measPoint.SubstituteValueFixed,
								measPoint.SubstituteValueFixed,
								MeasurementTypeEnum.MedianRaster
								);
						}
						break;
					//Substitute with the configured fixed value.
					case SubstituteValueTypeEnum.SubstitueValue:
						result = new MedianMeasurement(
							measurement.SourceID,
							measurement.Timestamp,
							QualityEnum.Invalid,
							measPoint.SubstituteValueFixed,
							measPoint.SubstituteValueFixed,
							measPoint.SubstituteValueFixed,
							MeasurementTypeEnum.MedianRaster
							);
						break;
					default:
						break;
				}
				return result;
			}
			else 
			{
				return measurement;
			}
		}
        
		/// <summary>
		/// New raster median measurement event.
		/// </summary>
		public event EventHandler<MedianMeasurementChangedEventArgs> OnNewRasterMedianMeasurement
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
            add
			{
				newRasterMedianMeasurement += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
            remove
			{
				newRasterMedianMeasurement -= value;
			}
		}        
        
        #endregion
        #region protected methods
		/// <summary>
		/// event dispatcher function, fire messages for OnNewRasterMedianMeasurement
		/// events.
		/// </summary>
		/// <param name="measurement"></param>
		private void FireNewRasterMedianMeasurement(MedianMeasurement measurement)
		{
			if (newRasterMedianMeasurement != null)
			{
				newRasterMedianMeasurement(this, new MedianMeasurementChangedEventArgs(measurement));
			}
		}

		/// <summary>
		/// timer interrupt driver function, used to calculate the runtime
		/// median measurement
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void GenerateRuntimeMedianMeasurement(object sender, RasterTimerEventArgs args)
		{
			// A timer tick may still arrive after Dispose or Stop. This guard keeps such a late
			// tick from reading cleared configuration.
			if (disposed || measPoint == null)
			{
				if (logger.IsDebugEnabled)
				{
					logger.Debug("GenerateRuntimeMedianMeasurement: object disposed or the MP configuration reference is null");
				}
				return;
			}
			try
			{
				double runtimeMedian = double.NaN;
				double minValue = double.NaN;
				double maxValue = double.NaN;
				CalculateRuntimeMedianMeasurement(out runtimeMedian, out minValue, out maxValue);

				// The average is published as GOOD, with the tick time as its timestamp. If it
				// holds NaN, validation replaces it.
				OnNewMeasurements(new Measurement[] {new MedianMeasurement(ID, args.EventTime, QualityEnum.Valid, runtimeMedian, minValue, maxValue, MeasurementTypeEnum.MedianRuntime)});
			}
			catch (Exception ex)
			{
				// Any exception is logged and swallowed so that the timer thread keeps firing.
				logger.Fatal(ex.Message, ex);
			}
		}		

		/// <summary>
		/// calculate the runtime median measurement
		/// </summary>
		/// <param name="runtimeMedian"></param>
		/// <param name="minValue"></param>
		/// <param name="maxValue"></param>
		private void CalculateRuntimeMedianMeasurement(out double runtimeMedian, out double minValue, out double maxValue)
		{
			runtimeMedian = double.NaN;
			minValue = double.NaN;
			maxValue = double.NaN;
			lock(currentValueBuffer)
			{
				// An empty buffer leaves all three outputs NaN. GenerateRuntimeMedianMeasurement
				// still wraps them as GOOD, but ValidateRuntimeMedianMeasurement then replaces the
				// result by the substitute rule.
				if (currentValueBuffer != null && currentValueBuffer.Count > 0)
				{
					runtimeMedian = 0;
					foreach(Measurement measurement in currentValueBuffer)
					{
						// A NaN reading in the buffer turns the sum into NaN. Comparisons with NaN
						// are false, so such a reading never changes min or max once they are set.
						runtimeMedian += measurement.Value;
						if (Double.IsNaN(minValue) || measurement.Value < minValue)
						{
							minValue = measurement.Value;
						}
						if (Double.IsNaN(maxValue) || measurement.Value > maxValue)
						{
							maxValue = measurement.Value;
						}
					}
					// The "median" is the arithmetic mean of the buffered values. For example,
					// readings 4, 6 and 11 give 21 / 3 = 7, with min 4 and max 11.
					runtimeMedian = runtimeMedian / currentValueBuffer.Count;
					// Clearing inside the same lock that was used for summing means a reading
					// added during the calculation goes into the next period and is neither
					// counted twice nor lost.
					currentValueBuffer.Clear();
				}
			}
			if (logger.IsDebugEnabled)
			{
				logger.Debug(Configuration.Device.Name + ":" + Name + ".CalculateRuntimeMedianMeasurement returns (" + runtimeMedian.ToString() + ", " + minValue.ToString() + ", " + maxValue.ToString() + ")");
			}
		}

		/// <summary>
		/// timer interrupt driver function, used to calculate the raster
		/// median measurement.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void GenerateRasterMedianMeasurement(object sender, RasterTimerEventArgs args)
		{
			if (disposed || measPoint == null)
			{
				if (logger.IsDebugEnabled)
				{
					logger.Debug("GenerateRasterMedianMeasurement: object disposed or the MP configuration reference is null");
				}
				return;
			}
			try
			{
				double rasterMedian = double.NaN;
				double minValue = double.NaN;
				double maxValue = double.NaN;
				CalculateRasterMedianMeasurement(out rasterMedian, out minValue, out maxValue);

				OnNewMeasurements(new Measurement[] {new MedianMeasurement(ID, args.EventTime, QualityEnum.Valid, rasterMedian, minValue, maxValue, MeasurementTypeEnum.MedianRaster)});
			}
			catch (Exception ex)
			{
				logger.Fatal(ex.Message, ex);
			}
		}		

		/// <summary>
		/// raster median measurement calculation.
		/// <param name="rasterMedian"></param>
		/// <param name="minValue"></param>
		/// <param name="maxValue"></param>
		/// </summary>
		private void CalculateRasterMedianMeasurement(out double rasterMedian, out double minValue, out double maxValue)
		{
			rasterMedian = Double.NaN;
			minValue = Double.NaN;
			maxValue = Double.NaN;
			lock(runtimeMedianBuffer)
			{
				if (runtimeMedianBuffer != null && runtimeMedianBuffer.Count > 0)
				{
					rasterMedian = 0;
					// Only MEDIAN_RUNTIME measurements that passed the type check reach this
					// buffer, so the cast in foreach holds.
					foreach(MedianMeasurement measurement in runtimeMedianBuffer)
					{
						rasterMedian += measurement.Value;
						if (Double.IsNaN(minValue) || measurement.MinimumValue < minValue)
						{
							minValue = measurement.MinimumValue;
						}
						if (Double.IsNaN(maxValue) || measurement.MaximumValue > maxValue)
						{
							maxValue = measurement.MaximumValue;
						}
					}
					// This is the mean of the runtime averages, with each 10-second average
					// weighted equally whatever its sample count. Min and max come from the
					// per-interval extremes, not from the averages themselves.
					rasterMedian = rasterMedian / runtimeMedianBuffer.Count;
					runtimeMedianBuffer.Clear();
				}
			}
		}

		/// <summary>
		/// on UnitDeactivate, current measurement must be handle as BAD-quality (subsititute value).
		/// </summary>
		private void SubstituteCurrentMeasurement()
		{      
			// These start as the fixed substitute, which the default case keeps for unknown
			// substitute types.
			QualityEnum quality = QualityEnum.Invalid;
			double valueDbl = (double)measPoint.SubstituteValueFixed;

				switch (measPoint.SubstituteValueType)
				{
					//Substitute with previous value if the quality is good.
					case SubstituteValueTypeEnum.LastValidValue:
						if ((currentMeasurement.Quality == QualityEnum.Valid) || (currentMeasurement.Quality == QualityEnum.LastValidValue))
						{
							quality = QualityEnum.LastValidValue;
							valueDbl = currentMeasurement.Value;
						}
						else
						{
							//Substitute with the configured fixed value.
							quality = QualityEnum.Invalid;
							valueDbl = measPoint.SubstituteValueFixed;
						}
						break;
					//Substitute with the configured fixed value.
					case SubstituteValueTypeEnum.SubstitueValue:
						quality = QualityEnum.Invalid;
						valueDbl = measPoint.SubstituteValueFixed;
						break;
					default:
						break;
				}
                        
			// The substitute goes through OnNewMeasurements, so it is buffered and published to
			// subscribers like a live reading, provided the point is active.
			OnNewMeasurements(new Measurement[] {new Measurement(ID, GetTimestamp(), quality, valueDbl)});
		}
		#endregion

		#region Datatypes.IRuntimeBase implementation
        /// <summary>
        /// indicates whether notifications of the given type are registred
        /// </summary>
		/// <param name="measurementType"></param>
		/// <returns></returns>
		public bool IsMeasurementNotificationRegisterred(MeasurementTypeEnum measurementType)
        {
			switch (measurementType)
			{
				case MeasurementTypeEnum.Current:
					if (measurementChanged == null)
					{
						return false;
					}
					return true;
				case MeasurementTypeEnum.MedianRuntime:
					if (runtimeMedianMeasurementChanged == null)
					{
						return false;
					}
					return true;
				case MeasurementTypeEnum.MedianRaster:
					if (rasterMedianMeasurementChanged == null)
					{
						return false;
					}
					return true;
				default:
					throw new ArgumentException("Invalid measurement type!(" + measurementType.ToString() + ")");
			}
        }
        
		public void UnregisterAllMeasurementNotifications()
        {
          
        }
        
		public void RegisterAllMeasurementNotifications()
        {
           
        }
        
		/// <summary>
		/// mandatory for meausuring point handling (destructor)
		/// </summary>
        public void Delete()
        {
            DeactivateTimerNotifications(MeasurementTypeEnum.MedianRaster);
            DeactivateTimerNotifications(MeasurementTypeEnum.MedianRuntime);
            try
            {
                if (messageProvider != null)
                {
                    // Delete removes the provider from the factory, whereas Dispose only clears
                    // it.
                    Siemens.Automation.PMC.Base.Runtime.Messages.MessageProviderRuntimeFactory.Instance.Delete(messageProvider);
                    messageProvider = null;
                }
            }
            catch (Exception error)
            {
                logger.Error("Problem deleting SEA-MPRT: "  + error);
                if (logger.IsDebugEnabled)
                {
                    logger.Debug(error);
                }
            }
        }


		/// <summary>
		/// mandatory called from driver manager when the active PMC 
		/// context is closed.
		/// </summary>
        public void OnShutdown()
        {
            DeactivateTimerNotifications(MeasurementTypeEnum.MedianRaster);
            DeactivateTimerNotifications(MeasurementTypeEnum.MedianRuntime);
        }
        #endregion    

        #region Private methods
        /// <summary>
        /// utility function for all drivers in the driver framework, 
        /// used to set the measurement timestamp (UTC) without milliseconds.
        /// </summary>
        /// <returns></returns>
		public static DateTime GetTimestamp()
        {
            DateTime result = System.DateTime.UtcNow;
            // Subtracting the millisecond part truncates to whole seconds. For example,
            // 12:00:05.731 becomes 12:00:05.000, while sub-millisecond ticks remain.
            return result.Subtract(new TimeSpan(0, 0, 0, 0, result.Millisecond));
        }
		
        /// <summary>
        /// method reinitialize the runtime media measurment values
        /// </summary>
		private void InitializeMeasurements()
        {
            if (currentMeasurement == null)
            {
                // At first creation there is no previous value, so the fixed substitute with
                // BAD_NO_VALUE is the baseline every later hold decision compares against.
                currentMeasurement = new Measurement(ID, GetTimestamp(), QualityEnum.Invalid, measPoint.SubstituteValueFixed);
            }
            else
			{
				// On re-initialisation, the existing current value is replaced by the substitute
				// rule instead of being reset, so hold-last-value can carry the previous good
				// reading across.
				SubstituteCurrentMeasurement();
			}
            medianRuntime = new MedianMeasurement(ID, GetTimestamp(), QualityEnum.Invalid, measPoint.SubstituteValueFixed,measPoint.SubstituteValueFixed,measPoint.SubstituteValueFixed, MeasurementTypeEnum.MedianRuntime);
            medianRaster = new MedianMeasurement(ID, GetTimestamp(), QualityEnum.Invalid, measPoint.SubstituteValueFixed, measPoint.SubstituteValueFixed, measPoint.SubstituteValueFixed, MeasurementTypeEnum.MedianRaster);
		}
        /// <summary>
        /// the method search for the message configuration by a provider id.
        /// </summary>
        /// <param name="idFromProvider"> the provider id </param>
        /// <returns></returns>
		private IMessageConfig GetMessageConfigFromProviderID(int idFromProvider)
        {
            IMessageConfig result = null;
            // This returns the first configuration whose IDFromProvider matches, or null. It does
            // not lock syncMsg, unlike GetMessage.
            foreach (IMessageConfig messageConfig in measPoint.MessageProvider.ConfiguredMessages.Values)
            {
                if (messageConfig.IDFromProvider == idFromProvider)
                {
                    result = messageConfig;
                    break;
                }
            }
            return result; 
        }

        /// <summary>
        /// Activate the measuring point cylic data processing, create cyclic
        /// messages if configured.
        /// </summary>
        /// <param name="type">  MeasurementType, type of communication channel</param>
        private void ActivateTimerNotifications(MeasurementTypeEnum type)
        {
			// Timers start only while both device and point are active. An existing timer is
			// reused, so repeated activation starts no second one.
			if (deviceConfig.Active && measPoint.Active)
            {
				switch (type)
				{
					case MeasurementTypeEnum.MedianRuntime:
						if (timerRuntimeMedian == null)
						{
							// The runtime period comes from RasterTimer.TIMER_FOR_MEDIAN_VALUES in
							// milliseconds; tsRuntimeMedian is not used here.
							timerRuntimeMedian = RasterTimer.CreateTimerMS(RasterTimer.TIMER_FOR_MEDIAN_VALUES, MeasurementTypeEnum.MedianRuntime);
							timerRuntimeMedian.TimerEvent += new RasterTimer.RasterTimerEventHandler(GenerateRuntimeMedianMeasurement);
							timerRuntimeMedian.Start();
						}
						break;
					case MeasurementTypeEnum.MedianRaster:
						if (timerRasterMedian == null)
						{
							// The raster timer takes RasterValue directly, the same value that
							// tsRasterMedian treats as minutes.
							timerRasterMedian = RasterTimer.CreateTimer(measPoint.Medium.RasterValue, MeasurementTypeEnum.MedianRaster);
							timerRasterMedian.TimerEvent += new RasterTimer.RasterTimerEventHandler(GenerateRasterMedianMeasurement);
							timerRasterMedian.Start();
						}
						break;
					default:
						break;
				}
			}
        }

        /// <summary>
        /// Deactivate the measuring point cylic data processing, delete all cyclic
        /// messages if configured. 
        /// </summary>
        /// <param name="type"> MeasurementType,  type of communication channel</param>
        private void DeactivateTimerNotifications(MeasurementTypeEnum type)
        {
			switch (type)
			{
				case MeasurementTypeEnum.MedianRuntime:
					if (timerRuntimeMedian != null)
					{
						timerRuntimeMedian.Stop();
						// Removing a newly created delegate works because delegate equality
						// compares target and method.
						timerRuntimeMedian.TimerEvent -= new RasterTimer.RasterTimerEventHandler(GenerateRuntimeMedianMeasurement);
						timerRuntimeMedian = null;
					}
					// Deactivating the runtime timer empties the buffer of 10-second averages, so
					// the next raster average starts from nothing instead of mixing in values from
					// before the stop.
					lock (runtimeMedianBuffer)
					{
						runtimeMedianBuffer.Clear();
					}
					// After a stop, the last runtime average becomes the fixed substitute with
					// BAD_NO_VALUE. When hold-last-value later runs, it therefore falls back to
					// the fixed value rather than a value from before the stop.
					medianRuntime = new MedianMeasurement(ID, GetTimestamp(), QualityEnum.Invalid, measPoint.SubstituteValueFixed, measPoint.SubstituteValueFixed, measPoint.SubstituteValueFixed, MeasurementTypeEnum.MedianRuntime);
					break;
				case MeasurementTypeEnum.MedianRaster:
					if (timerRasterMedian != null)
					{
						timerRasterMedian.Stop();
						timerRasterMedian.TimerEvent -= new RasterTimer.RasterTimerEventHandler(GenerateRasterMedianMeasurement);
						timerRasterMedian = null;
					}
					// Deactivating the raster timer empties the buffer of raw current values. Each
					// buffer is cleared under the other timer's type, so stopping only one timer
					// still clears the buffer the other one reads.
					lock (currentValueBuffer)
					{
						currentValueBuffer.Clear();
					}
					medianRaster = new MedianMeasurement(ID, GetTimestamp(), QualityEnum.Invalid, measPoint.SubstituteValueFixed, measPoint.SubstituteValueFixed, measPoint.SubstituteValueFixed, MeasurementTypeEnum.MedianRaster);
					break;
				default:
					break;
			}
        }

		/// <summary>
		/// searches for the given message ID in the dictionary of configured messaages
		/// and if found, returns its message object. Returns null if no object is found
		/// with the given key.
		/// </summary>
		/// <param name="idMessage"></param>
		/// <returns></returns>
        public IMessageConfig GetMessage(int idMessage) 
        {        
            IMessageConfig msg = null;
            lock (syncMsg)
            {
                // A missing ID leaves msg null rather than throwing. ConfiguredMessages must be
                // non-null.
                this.Configuration.MessageProvider.ConfiguredMessages.TryGetValue(idMessage, out msg);
            }
            return msg; 
        }

        /// <summary>
        /// Get all message configure IDs
        /// </summary>
        /// <returns></returns>
        public IList<int> GetAllMessagesConfigIDs()
        {
            IList<int> result = null;
            lock (syncMsg)
            {
                result = CollectionHelpers.Collection2List<int>(
                            this.Configuration.MessageProvider.ConfiguredMessages.Keys);                        
            }
            return result;
        }
        #endregion  		
	}
}
