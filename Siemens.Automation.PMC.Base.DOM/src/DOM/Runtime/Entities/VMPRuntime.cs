/*
 * Derives a virtual measuring point's values by feeding the latest measurements of the measuring
 * points its formula uses into the shared formula engine, and republishes the results as current,
 * runtime-median and raster-median events. Update reads the configuration: the input IDs, the
 * formula ID, the limit thresholds and a seeded value for each input. ActivateMPRegistrations and
 * DeActivateMPRegistrations subscribe to each input's runtime only while outside listeners or the
 * limit check need that stream. Current values are recomputed on every input change, while median
 * values are buffered per timestamp until every input has reported, then computed once. Results of
 * the configured stream go through a LimitHandler whose callback sends limit messages, and most
 * shared state is guarded by lock(this).
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Runtime.Archiving;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Util.Collections;
using Siemens.Automation.PMC.Base.Math;
using Siemens.Automation.PMC.Base.Runtime.Messages;
using System.Diagnostics;

namespace Siemens.Automation.PMC.Base.DOM.Runtime.Entities
{
    /// <summary>
    /// Serves as the runtime of a measuring point whose values are computed from other points, and
    /// also supplies message configurations for its own message provider.
    /// </summary>
    public class VMPRuntime : IMeasuringPointRuntime, IMessageConfigHolder
    {
        /// <summary>
        /// Selects which computed stream, if any, is passed to the limit handler: Current checks
        /// each recomputed current value, Median checks each completed runtime median, and Off
        /// checks nothing.
        /// </summary>
        private enum LimitCheckType
        {
            Off,
            Current,
            Median
        }

        /// <summary>
        /// Pending-timestamp threshold for the median buffers: past it the runtime-median buffer is
        /// discarded entirely, while the raster buffer only logs a warning.
        /// </summary>
        private static readonly int WARN_ARRAY_MAX_COUNT = 100;

        private static readonly log4net.ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Resolves input IDs to their runtimes whenever subscriptions are added or removed.
        /// </summary>
        private RuntimeProject rtProject;
        /// <summary>
        /// Archive queried by GetMeasurements and GetWork, always with this point's own ID.
        /// </summary>
        private IMeasurementsArchive archive;

        /// <summary>
        /// IDs of the formula's used objects, rebuilt by Update. Its Count is the number of inputs
        /// that every calculation requires, and every completeness check compares against it.
        /// </summary>
        List<int> usedMeasuringPoints = new List<int>();
        /// <summary>
        /// Formula passed to the formula engine. It stays at -1 only until the constructor's Update
        /// call sets it.
        /// </summary>
        int formulaID = -1;
        LimitCheckType limitCheckType;
        /// <summary>
        /// Keeps the four limit thresholds and the limit state, and calls SendMessage when a
        /// checked value changes state.
        /// </summary>
        LimitHandler limitHandler;


        VirtualMeasuringPoint virtualMeasuringPoint;

        /// <summary>
        /// Obtained from the factory with this object as the config holder, so the provider can
        /// look up messages through GetMessage.
        /// </summary>
        IMessageProviderRuntimeSendable runtimeMessageProvider;

        /// <summary>
        /// Latest current measurement per input ID. Update keeps it holding exactly one entry per
        /// used ID, which is what lets Calc pass its count check before every input has reported.
        /// </summary>
        Dictionary<int, Measurement> currentValueMeasuringPoints = new Dictionary<int, Measurement>();
        /// <summary>
        /// Raster medians waiting for the rest of the inputs, keyed by Timestamp.Ticks and then by
        /// source ID. Each inner dictionary is one bucket.
        /// </summary>
        ObservableDictionary<long, ObservableDictionary<int, MedianMeasurement>> timestampDepencedRasterValueMeasuringPoints;
        /// <summary>
        /// Runtime medians waiting for the rest of the inputs, structured like the raster buffer
        /// and recreated empty by every Update.
        /// </summary>
        ObservableDictionary<long, ObservableDictionary<int, MedianMeasurement>> timestampDepencedMedianValueMeasuringPoints;
        /// <summary>
        /// Last computed results. They are returned as-is by the getters and reset to MinValue
        /// timestamps with value 0 by Update.
        /// </summary>
        Measurement currentMeasurement;
        MedianMeasurement medianRuntime;
        MedianMeasurement medianRaster;

        /// <summary>
        /// Guards only the message configuration lookups, so those do not contend with lock(this).
        /// </summary>
        private object syncMsg = new object();
        
        /// <summary>
        /// Makes Dispose run its deactivation at most once, whether called explicitly or from the
        /// finalizer.
        /// </summary>
        bool disposed;

        /// <summary>
        /// True while this object is subscribed to that event on the inputs. It lets Activate and
        /// DeActivate return early when called repeatedly.
        /// </summary>
        bool registrationActiveForCurrent;
        bool registrationActiveForMedian;
        bool registrationActiveForRaster;

        /// <summary>
        /// True while this object's own event has subscribers. DownloadEnd reads these flags to
        /// restore subscriptions after DownloadStart dropped them.
        /// </summary>
        bool haveListenersForCurrent;
        bool haveListenersForMedian;
        bool haveListenersForRaster;

        #region Constructor

        /// <summary>
        /// Construction leaves all input subscriptions inactive. They start only when a listener
        /// subscribes to one of the events or DownloadEnd runs.
        /// </summary>
        public VMPRuntime(RuntimeProject inRTProject, VirtualMeasuringPoint vmp, IMeasurementsArchive inArchive)
        {
            this.rtProject = inRTProject;
            this.archive = inArchive;
            this.virtualMeasuringPoint = vmp;

            /* Initialise Message and Limit-related objects */
            this.runtimeMessageProvider = MessageProviderRuntimeFactory.Instance.LoadOrCreate(this);

            
            try {
                // Try to get userstate to load data from datastore
                int data = (int)runtimeMessageProvider.UserState;
            }
            catch (Exception) {
            }

            // Must be created before Update, because Update calls SetLimits on it. The handler
            // starts in the Unknown state.
            this.limitHandler = new LimitHandler(this.SendMessage, LimitStateEnum.Unknown);

            // Performs all the configuration-dependent setup, so construction and reconfiguration
            // share a single path.
            this.Update(vmp);
       }

        #endregion
        
        #region Destructor

        /// <summary>
        /// Finalizer that routes into Dispose, which removes the input subscriptions.
        /// </summary>
        ~VMPRuntime()
        {
            Dispose();
        }

        #endregion

        /// <summary>
        /// Only unsubscribes from the inputs. Unlike Delete, it leaves the cached values and the
        /// message provider in place.
        /// </summary>
        public void Dispose()
        {
            if (this.disposed == false)
            {
                this.disposed = true;

                this.DeActivateMPRegistrations(MeasurementTypeEnum.Current);
                this.DeActivateMPRegistrations(MeasurementTypeEnum.MedianRuntime);
                this.DeActivateMPRegistrations(MeasurementTypeEnum.MedianRaster);
            }
        }

        /// <summary>
        /// Unsubscribes from the inputs, empties the input state and removes the message provider
        /// from its factory, so this instance should not be used afterwards.
        /// </summary>
        public void Delete()
        {
            logger.Info("Deleting a VMP with ID: " + this.ID);

            lock (this)
            {
                this.DeActivateMPRegistrations(MeasurementTypeEnum.Current);
                this.DeActivateMPRegistrations(MeasurementTypeEnum.MedianRuntime);
                this.DeActivateMPRegistrations(MeasurementTypeEnum.MedianRaster);

                this.currentValueMeasuringPoints.Clear();
                this.usedMeasuringPoints.Clear();

                MessageProviderRuntimeFactory.Instance.Delete(this.runtimeMessageProvider);
            }
        }

        /// <summary>
        /// Same as Delete except that the message provider is kept.
        /// </summary>
        public void OnShutdown()
        {
            lock (this)
            {
                this.DeActivateMPRegistrations(MeasurementTypeEnum.Current);
                this.DeActivateMPRegistrations(MeasurementTypeEnum.MedianRuntime);
                this.DeActivateMPRegistrations(MeasurementTypeEnum.MedianRaster);

                this.currentValueMeasuringPoints.Clear();
                this.usedMeasuringPoints.Clear();
            }
        }

        /// <summary>
        /// Reconfigures from vmp without resubscribing. Subscriptions come back only through the
        /// event add accessors or DownloadEnd. Pending median buckets and the last results are
        /// discarded.
        /// </summary>
        public void Update(VirtualMeasuringPoint vmp)
        {
            lock (this)
            {
                // Unsubscribing must happen before usedMeasuringPoints is cleared, because
                // DeActivateMPRegistrations walks that list. Clearing it first would leave
                // handlers attached to the old inputs.
                this.DeActivateMPRegistrations(MeasurementTypeEnum.Current);
                this.DeActivateMPRegistrations(MeasurementTypeEnum.MedianRuntime);
                this.DeActivateMPRegistrations(MeasurementTypeEnum.MedianRaster);
            }

            usedMeasuringPoints.Clear();
            // virtualMeasuringPoint is replaced here, before the substitute values below are
            // computed, so GetSubstituteValue reads the new configuration.
            formulaID = vmp.EntityFormula.FormulaID;
            virtualMeasuringPoint = vmp;

            // With no inputs, no median bucket can ever complete and no current event ever
            // arrives.
            if (vmp.EntityFormula.UsedObjects.Keys.Count == 0)
            {
                logger.Warn(vmp.ToShortString() + ": Does not depend on other MPs. THIS WILL NEVER GENERATE VALUES.");
            }

            // Any ValueType other than Current or MedianRuntime leaves the check Off even when
            // limit checks are switched on.
            limitCheckType = LimitCheckType.Off;

            if (virtualMeasuringPoint.AreLimitChecksOn())
            {
                if (virtualMeasuringPoint.ValueType == LimitCheckAgainst.Current)
                {
                    limitCheckType = LimitCheckType.Current;
                }
                else if (virtualMeasuringPoint.ValueType == LimitCheckAgainst.MedianRuntime)
                {
                    limitCheckType = LimitCheckType.Median;
                }
                else
                {
                    logger.Warn(vmp.ToShortString() + ": Limit check type not supported. WILL NEVER GENERATE LIMIT MESSAGES.");
                }
            }

            /* Update limits in 'limitHandler' */
            limitHandler.SetLimits(
                virtualMeasuringPoint.LimitSet.UpperAlarm.LimitValue,
                virtualMeasuringPoint.LimitSet.UpperWarning.LimitValue,
                virtualMeasuringPoint.LimitSet.LowerWarning.LimitValue,
                virtualMeasuringPoint.LimitSet.LowerAlarm.LimitValue);

            /* Proceed new or updated MPs */
            foreach (MeasuringPointBase observedObject in vmp.EntityFormula.UsedObjects.Values)
            {
                usedMeasuringPoints.Add(observedObject.ID);
            }

            // Each newly used input is seeded with BAD quality and the substitute value. Until a
            // real value arrives, any current result is therefore BAD, since Calc keeps the lesser
            // quality.
            foreach (int measuringpointID in usedMeasuringPoints)
            {
                if (!this.currentValueMeasuringPoints.ContainsKey(measuringpointID))
                {
                    this.currentValueMeasuringPoints.Add(
                        measuringpointID,
                        new Measurement(measuringpointID, DateTime.UtcNow, QualityEnum.BAD, GetSubstituteValue()));
                }
            }

            // Removal is collected into a separate list first, because the dictionary cannot be
            // modified while its keys are being enumerated.
            List<int> invalidMixedInMeasuringpointIDs = new List<int>();

            foreach (int key in currentValueMeasuringPoints.Keys)
            {
                if (!usedMeasuringPoints.Contains(key))
                {
                    invalidMixedInMeasuringpointIDs.Add(key);
                }
            }

            foreach (int key in invalidMixedInMeasuringpointIDs)
            {
                currentValueMeasuringPoints.Remove(key);
            }

            // Fresh empty buffers drop any half-filled buckets from the previous configuration
            // together with their CollectionChanged hooks.
            timestampDepencedRasterValueMeasuringPoints = new ObservableDictionary<long, ObservableDictionary<int, MedianMeasurement>>();
            timestampDepencedMedianValueMeasuringPoints = new ObservableDictionary<long, ObservableDictionary<int, MedianMeasurement>>();

            // default(QualityEnum) and a MinValue timestamp mark results that have not been
            // computed since the last Update.
            currentMeasurement = new Measurement(
                ID,
                DateTime.MinValue,
                default(QualityEnum),
                0);

            medianRuntime = new MedianMeasurement(
                ID,
                DateTime.MinValue,
                default(QualityEnum),
                0,
                0,
                0,
                MeasurementTypeEnum.MedianRuntime);

            medianRaster = new MedianMeasurement(
                ID,
                DateTime.MinValue,
                default(QualityEnum),
                0,
                0,
                0,
                MeasurementTypeEnum.MedianRaster);
        }
       
        #region VirtualMeasuringPoint Management

        /// <summary>
        /// Drops all three input subscriptions while the project is being replaced. The
        /// haveListeners flags stay untouched so DownloadEnd can restore them.
        /// </summary>
        public void DownloadStart()
        {
            lock (this)
            {
                this.DeActivateMPRegistrations(MeasurementTypeEnum.Current);
                this.DeActivateMPRegistrations(MeasurementTypeEnum.MedianRuntime);
                this.DeActivateMPRegistrations(MeasurementTypeEnum.MedianRaster);
            }
        }

        /// <summary>
        /// Resubscribes each stream that has outside listeners, and also the stream that feeds the
        /// limit check, even when nobody listens to it. Repeated activation of the same type
        /// returns early.
        /// </summary>
        public void DownloadEnd()
        {
            lock (this)
            {
                if (this.haveListenersForCurrent)
                {
                    this.ActivateMPRegistrations(MeasurementTypeEnum.Current);
                }

                if (this.haveListenersForMedian)
                {
                    this.ActivateMPRegistrations(MeasurementTypeEnum.MedianRuntime);
                }

                if (this.haveListenersForRaster)
                {
                    this.ActivateMPRegistrations(MeasurementTypeEnum.MedianRaster);
                }

                // This keeps limit monitoring running without subscribers. For example, with
                // limitCheckType Median and no listeners, MedianRuntime is still activated.
                if (this.limitCheckType == LimitCheckType.Current)
                {
                    this.ActivateMPRegistrations(MeasurementTypeEnum.Current);
                }

                if (this.limitCheckType == LimitCheckType.Median)
                {
                    this.ActivateMPRegistrations(MeasurementTypeEnum.MedianRuntime);
                }
            }
        }

        public IMeasuringPointConfig Configuration
        {
            get { return this.virtualMeasuringPoint; }
        }

        public Measurement GetCurrentMeasurement()
        {
            return currentMeasurement;
        }

        /// <summary>
        /// Only the two median types are valid here. Passing MeasurementTypeEnum.Current throws
        /// ArgumentException.
        /// </summary>
        public MedianMeasurement GetCurrentMedianMeasurement(MeasurementTypeEnum measurementTypeEnum)
        {
            switch (measurementTypeEnum)
            {
                case Datatypes.Enums.MeasurementTypeEnum.MedianRuntime:
                    return medianRuntime;
                case Datatypes.Enums.MeasurementTypeEnum.MedianRaster:
                    return medianRaster;
                default:
                    throw new System.ArgumentException("Invalid measurement type!");
            }
        }

        /// <summary>
        /// Every branch returns SubstituteValueFixed. The LastValidValue branch and any unknown
        /// type only add a warning to the log.
        /// </summary>
        public double GetSubstituteValue()
        {
            switch (virtualMeasuringPoint.SubstituteValueType)
            {
                case SubstituteValueTypeEnum.SubstitueValue:
                    return virtualMeasuringPoint.SubstituteValueFixed;
                case SubstituteValueTypeEnum.LastValidValue:
                    // Supporting last valid value does no longer make positive sense
                    // Better solution: Last valid value calculation
                    logger.Warn("Substitute values: Last valid value is unsupported for now. Using the fixed value: " + virtualMeasuringPoint.SubstituteValueFixed);
                    return virtualMeasuringPoint.SubstituteValueFixed;
                default:
                    logger.Warn("Substitute values: Unsupported enum type: " + virtualMeasuringPoint.SubstituteValueType + ". Using the fixed value: " + virtualMeasuringPoint.SubstituteValueFixed);
                    return virtualMeasuringPoint.SubstituteValueFixed;
            }
        }

        /// <summary>
        /// Subscribes this object's handler for one stream to every used input. It does nothing
        /// when the configured point is inactive or the stream is already registered, so it is safe
        /// to call repeatedly.
        /// </summary>
        private void ActivateMPRegistrations(MeasurementTypeEnum forType)
        {
            lock (this)
            {
                if (virtualMeasuringPoint.Active == false)
                {
                    return;
                }

                if (forType == MeasurementTypeEnum.Current && registrationActiveForCurrent == true)
                {
                    return;
                }

                if (forType == MeasurementTypeEnum.MedianRuntime && registrationActiveForMedian == true)
                {
                    return;
                }

                if (forType == MeasurementTypeEnum.MedianRaster && registrationActiveForRaster == true)
                {
                    return;
                }

                logger.Info("VMP: " + this.Name + "(" + this.ID + "): Activating MP registrations for type: " + forType);

                IMeasuringPointRuntime mp;

                switch (forType)
                {
                    case MeasurementTypeEnum.Current:
                        // The flag is set inside the loop, so with an empty input list it stays
                        // false and the stream counts as not registered.
                        foreach (int usedRuntimeMPID in usedMeasuringPoints)
                        {
                            mp = rtProject.GetMeasuringPointRuntime(usedRuntimeMPID);
                            mp.MeasurementChanged += this.OnMeasurementChanged;

                            registrationActiveForCurrent = true;
                        }
                        break;
                    case MeasurementTypeEnum.MedianRuntime:
                        foreach (int usedRuntimeMPID in usedMeasuringPoints)
                        {
                            mp = rtProject.GetMeasuringPointRuntime(usedRuntimeMPID);

                            mp.RuntimeMedianMeasurementChanged += this.OnMedianMeasurementChanged;

                            registrationActiveForMedian = true;
                        }
                        break;
                    case MeasurementTypeEnum.MedianRaster:
                        foreach (int usedRuntimeMPID in usedMeasuringPoints)
                        {
                            mp = rtProject.GetMeasuringPointRuntime(usedRuntimeMPID);

                            mp.RasterMedianMeasurementChanged += this.OnRasterMedianMeasurementChanged;

                            registrationActiveForRaster = true;
                        }
                        break;

                }
            }
        }

        /// <summary>
        /// Removes this object's handler for one stream from every input that still resolves. It
        /// returns early when that stream is not registered.
        /// </summary>
        private void DeActivateMPRegistrations(MeasurementTypeEnum forType)
        {
            lock (this)
            {
                if (forType == MeasurementTypeEnum.Current && registrationActiveForCurrent == false)
                {
                    return;
                }

                if (forType == MeasurementTypeEnum.MedianRuntime && registrationActiveForMedian == false)
                {
                    return;
                }

                if (forType == MeasurementTypeEnum.MedianRaster && registrationActiveForRaster == false)
                {
                    return;
                }

                logger.Info("VMP: " + this.Name + "(" + this.ID + "): Deactivating MP registrations for type: " + forType);

                IMeasuringPointRuntime mp;

                // The same usedMeasuringPoints that Activate walked must still be in place here,
                // or some inputs keep their handler.
                foreach (int observedObjectID in usedMeasuringPoints)
                {
                    mp = rtProject.GetMeasuringPointRuntime(observedObjectID);

                    // Points that no longer resolve to a runtime are skipped. The flag is cleared
                    // after the loop either way.
                    if (mp != null)
                    {
                        switch (forType)
                        {
                            case MeasurementTypeEnum.Current:
                                mp.MeasurementChanged -= this.OnMeasurementChanged;

                                registrationActiveForCurrent = false;
                                break;
                            case MeasurementTypeEnum.MedianRuntime:
                                mp.RuntimeMedianMeasurementChanged -= this.OnMedianMeasurementChanged;

                                registrationActiveForMedian = false;
                                break;
                            case MeasurementTypeEnum.MedianRaster:
                                mp.RasterMedianMeasurementChanged -= this.OnRasterMedianMeasurementChanged;

                                registrationActiveForRaster = false;
                                break;
                        }

                    }
                }

                // Clearing the flag after the loop marks the stream as unregistered even when the
                // list was empty or every runtime was null.
                if (forType == MeasurementTypeEnum.Current)
                {
                    registrationActiveForCurrent = false;
                }
                else if (forType == MeasurementTypeEnum.MedianRuntime)
                {
                    registrationActiveForMedian = false;
                }
                else if (forType == MeasurementTypeEnum.MedianRaster)
                {
                    registrationActiveForRaster = false;
                }
            }
        }

        #endregion

        #region Event forwarding

        /// <summary>
        /// Backing delegate for the public event. OnMeasurementChanged invokes it directly while
        /// holding lock(this).
        /// </summary>
        private event EventHandler<MeasurementChangedEventArgs> _MeasurementChanged;
        public event EventHandler<MeasurementChangedEventArgs> MeasurementChanged
        {
            // After the add, the invocation list is non-empty whenever a non-null handler was
            // added, so activation is requested on every add. ActivateMPRegistrations ignores the
            // repeats.
            add
            {
                lock (this)
                {
                    _MeasurementChanged += value;

                    if (this._MeasurementChanged.GetInvocationList().Length > 0)
                    {
                        this.haveListenersForCurrent = true;
                        this.ActivateMPRegistrations(MeasurementTypeEnum.Current);
                    }
                }
            }

            // When the last handler goes, the listener flag drops. Input subscriptions stay only
            // if the current-value limit check still needs them.
            remove
            {
                lock (this)
                {
                    _MeasurementChanged -= value;

                    if (this._MeasurementChanged == null || this._MeasurementChanged.GetInvocationList().Length == 0)
                    {
                        this.haveListenersForCurrent = false;

                        // With limitCheckType Current, the inputs keep sending current values so
                        // limit messages continue without listeners.
                        if (this.limitCheckType != LimitCheckType.Current)
                        {
                            this.DeActivateMPRegistrations(MeasurementTypeEnum.Current);
                        }
                    }
                }
            }
        }

        private event EventHandler<MedianMeasurementChangedEventArgs> _RuntimeMedianMeasurementChanged;
        /// <summary>
        /// Raised from medianMeasurements_CollectionChanged each time a runtime-median bucket
        /// completes.
        /// </summary>
        public event EventHandler<MedianMeasurementChangedEventArgs> RuntimeMedianMeasurementChanged
        {
            add
            {
                lock (this)
                {
                    _RuntimeMedianMeasurementChanged += value;

                    // Activation happens only when the list grows to exactly one handler, that is,
                    // for the first subscriber.
                    if (this._RuntimeMedianMeasurementChanged.GetInvocationList().Length == 1)
                    {
                        this.haveListenersForMedian = true;
                        this.ActivateMPRegistrations(MeasurementTypeEnum.MedianRuntime);
                    }
                }
            }

            remove
            {
                lock (this)
                {
                    _RuntimeMedianMeasurementChanged -= value;

                    if (this._RuntimeMedianMeasurementChanged == null || this._RuntimeMedianMeasurementChanged.GetInvocationList().Length == 0)
                    {
                        this.haveListenersForMedian = false;

                        if (this.limitCheckType != LimitCheckType.Median)
                        {
                            this.DeActivateMPRegistrations(MeasurementTypeEnum.MedianRuntime);
                        }
                    }
                }
            }
        }

        private event EventHandler<MedianMeasurementChangedEventArgs> _RasterMedianMeasurementChanged;
        /// <summary>
        /// Raised from rasterMedianMeasurements_CollectionChanged. Raster medians never feed the
        /// limit check.
        /// </summary>
        public event EventHandler<MedianMeasurementChangedEventArgs> RasterMedianMeasurementChanged
        {
            add
            {
                lock (this)
                {
                    _RasterMedianMeasurementChanged += value;

                    if (this._RasterMedianMeasurementChanged.GetInvocationList().Length > 0)
                    {
                        this.haveListenersForRaster = true;
                        this.ActivateMPRegistrations(MeasurementTypeEnum.MedianRaster);
                    }
                }
            }

            remove
            {
                lock (this)
                {
                    _RasterMedianMeasurementChanged -= value;

                    if (this._RasterMedianMeasurementChanged == null || this._RasterMedianMeasurementChanged.GetInvocationList().Length == 0)
                    {
                        this.haveListenersForRaster = false;
                        // Because raster medians are never limit-checked, the last removal always
                        // unsubscribes from the inputs.
                        this.DeActivateMPRegistrations(MeasurementTypeEnum.MedianRaster);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Handles a current value from any input. It replaces that input's cached value,
        /// recomputes from all cached values, optionally checks limits and raises the event, all
        /// under lock(this).
        /// </summary>
        private void OnMeasurementChanged(object source, MeasurementChangedEventArgs measurementChangedEventArgs)
        {
            lock (this)
            {
                // The indexer overwrites the existing entry that Update seeded, so the cache keeps
                // exactly one entry per input.
                currentValueMeasuringPoints[measurementChangedEventArgs.Measurement.SourceID] = measurementChangedEventArgs.Measurement;

                currentMeasurement = Calc(currentValueMeasuringPoints.Values);
                // Calc stamps the result with the first cached entry's time. This line restamps it
                // with the time of the measurement that triggered the recomputation.
                currentMeasurement = new Measurement(ID, measurementChangedEventArgs.Measurement.Timestamp, currentMeasurement.Quality, currentMeasurement.Value);

                // The limit is checked before listeners are notified, so any limit message is sent
                // first.
                if (this.limitCheckType == LimitCheckType.Current)
                {
                    this.limitHandler.Check(currentMeasurement.Value);
                }

                if (_MeasurementChanged != null)
                {
                    _MeasurementChanged(this, new MeasurementChangedEventArgs(currentMeasurement));
                }
            }
        }

        /// <summary>
        /// Combines one current value per input into a measurement. The values are placed in the
        /// formula's argument order, evaluated, and a failure is turned into a BAD substitute
        /// result.
        /// </summary>
        private Measurement Calc(ICollection<Measurement> vars)
        {
            // Requires exactly one value per used input. Any other count throws PMCException
            // instead of returning a substitute.
            if (vars.Count != this.usedMeasuringPoints.Count)
            {
                throw new PMCException("Not enough variables in array.");
            }

            IEnumerator<Measurement> enumerator = vars.GetEnumerator();
            enumerator.MoveNext();

            // The first element enumerated supplies the timestamp. OnMeasurementChanged replaces
            // it afterwards anyway.
            DateTime timestamp = enumerator.Current.Timestamp;
            QualityEnum quality = QualityEnum.Valid;
            double[] doubleVars = new double[usedMeasuringPoints.Count];

            // Quality starts at Valid and can only get worse. Each value's slot is chosen by the
            // formula's ID-to-index map, not by the dictionary's enumeration order.
            foreach (Measurement measurement in vars)
            {
                // In all cases the worser quality is calculated
                quality = QualityHelper.GetLesserQuality(quality, measurement.Quality);

                // For example, inputs 7 and 9 mapped to indexes 0 and 1 with values 2 and 3 give
                // doubleVars {2, 3}; for a formula a+b, the result is 5.
                doubleVars[virtualMeasuringPoint.EntityFormula.ObjectIDsToArrayIndexes[measurement.SourceID]] = measurement.Value;
            }

            try
            {
                double calcValue = Siemens.Automation.PMC.Base.Math.FormulaManager.Instance.CalcByID(formulaID, doubleVars);

                // NaN or an infinite result, for example from a division by zero, becomes BAD
                // quality carrying the substitute value.
                if (Double.IsNaN(calcValue) || Double.IsInfinity(calcValue))
                {
                    double substituteValue = GetSubstituteValue();
                    return new Measurement(ID, timestamp, QualityEnum.BAD, substituteValue);
                }

                return new Measurement(ID, timestamp, quality, calcValue);
            }
            catch (Exception)
            {
                // Any exception from the formula engine is handled like an invalid value: BAD
                // quality with the substitute value.
                double substituteValue = GetSubstituteValue();
                return new Measurement(ID, timestamp, QualityEnum.BAD, substituteValue);
            }
        }

        /// <summary>
        /// Combines one median per input. The same formula is evaluated three separate times, once
        /// over the means, once over the minimums and once over the maximums.
        /// </summary>
        private MedianMeasurement Calc(ICollection<MedianMeasurement> vars)
        {
            if (vars.Count != this.usedMeasuringPoints.Count)
            {
                throw new PMCException("Not enough variables in array.");
            }

            IEnumerator<MedianMeasurement> enumerator = vars.GetEnumerator();
            enumerator.MoveNext();

            MedianMeasurement firstMeasurement = enumerator.Current;

            DateTime timestamp = firstMeasurement.Timestamp;
            // All members of a bucket share one timestamp tick, so taking the timestamp and the
            // type from the first element represents the whole bucket.
            MeasurementTypeEnum type = firstMeasurement.MeasurementType;
            QualityEnum quality = QualityEnum.Valid;

            double[] doubleVarsMean = new double[usedMeasuringPoints.Count];
            double[] doubleVarsMin = new double[usedMeasuringPoints.Count];
            double[] doubleVarsMax = new double[usedMeasuringPoints.Count];

            foreach (MedianMeasurement measurement in vars)
            {
                // In all cases the worser quality is calculated
                quality = QualityHelper.GetLesserQuality(quality, measurement.Quality);

                doubleVarsMean[virtualMeasuringPoint.EntityFormula.ObjectIDsToArrayIndexes[measurement.SourceID]] = measurement.Value;
                doubleVarsMin[virtualMeasuringPoint.EntityFormula.ObjectIDsToArrayIndexes[measurement.SourceID]] = measurement.MinimumValue;
                doubleVarsMax[virtualMeasuringPoint.EntityFormula.ObjectIDsToArrayIndexes[measurement.SourceID]] = measurement.MaximumValue;
            }

            // Each of the three results comes from its own array, filled in the formula's argument
            // order by the loop above.
            try
            {
                double valueMean = Siemens.Automation.PMC.Base.Math.FormulaManager.Instance.CalcByID(formulaID, doubleVarsMean);
                double valueMin = Siemens.Automation.PMC.Base.Math.FormulaManager.Instance.CalcByID(formulaID, doubleVarsMin);
                double valueMax = Siemens.Automation.PMC.Base.Math.FormulaManager.Instance.CalcByID(formulaID, doubleVarsMax);

                // If any of the three results is invalid, all three fields of the output receive
                // the substitute value with BAD quality.
                bool validityOfResult = this.CheckResult(valueMean, valueMin, valueMax);

                if (validityOfResult == false)
                {
                    double substituteValue = GetSubstituteValue();
                    return new MedianMeasurement(ID, timestamp, QualityEnum.BAD, substituteValue, substituteValue, substituteValue, type);
                }

                return new MedianMeasurement(ID, timestamp, quality, valueMean, valueMin, valueMax, type);
            }
            catch (Exception)
            {
                double substituteValue = GetSubstituteValue();
                return new MedianMeasurement(ID, timestamp, QualityEnum.BAD, substituteValue, substituteValue, substituteValue, type);
            }
        }

        /// <summary>
        /// Files an incoming runtime median into the bucket for its exact timestamp. The bucket's
        /// CollectionChanged hook performs the calculation once the bucket holds every input.
        /// </summary>
        private void OnMedianMeasurementChanged(object source, MedianMeasurementChangedEventArgs medianMeasurementChangedEventArgs)
        {
            lock (this)
            {

                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Retrived Measurments: " + medianMeasurementChangedEventArgs.MedianMeasurement.ToString());
                }

                // Buckets are matched on exact Ticks, so medians from different inputs combine
                // only when their timestamps are identical.
                if (timestampDepencedMedianValueMeasuringPoints.ContainsKey(medianMeasurementChangedEventArgs.MedianMeasurement.Timestamp.Ticks))
                {
                    ObservableDictionary<int, MedianMeasurement> medianMeasurements = timestampDepencedMedianValueMeasuringPoints[medianMeasurementChangedEventArgs.MedianMeasurement.Timestamp.Ticks];
                    // A second median from the same input for the same timestamp is ignored, and
                    // the first value is kept.
                    if (!medianMeasurements.ContainsKey(medianMeasurementChangedEventArgs.MedianMeasurement.SourceID))
                        timestampDepencedMedianValueMeasuringPoints[medianMeasurementChangedEventArgs.MedianMeasurement.Timestamp.Ticks].Add(medianMeasurementChangedEventArgs.MedianMeasurement.SourceID, medianMeasurementChangedEventArgs.MedianMeasurement);
                }
                else
                {
                    // The bucket is hooked before its first Add. With a single input, that Add
                    // completes the bucket and computes immediately.
                    ObservableDictionary<int, MedianMeasurement> medianMeasurements = new ObservableDictionary<int, MedianMeasurement>(this.usedMeasuringPoints.Count);
                    medianMeasurements.CollectionChanged += new System.EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.DictionaryChangeEventArgs>(medianMeasurements_CollectionChanged);

                    timestampDepencedMedianValueMeasuringPoints.Add(medianMeasurementChangedEventArgs.MedianMeasurement.Timestamp.Ticks, medianMeasurements);
                    medianMeasurements.Add(medianMeasurementChangedEventArgs.MedianMeasurement.SourceID, medianMeasurementChangedEventArgs.MedianMeasurement);

                    // The check runs after the new bucket is added, so the 101st pending timestamp
                    // discards every pending bucket, including the one just created, and unhooks
                    // each one first.
                    if (timestampDepencedMedianValueMeasuringPoints.Count > WARN_ARRAY_MAX_COUNT)
                    {
                        foreach (ObservableDictionary<int, MedianMeasurement> measurements in timestampDepencedMedianValueMeasuringPoints.Values)
                        {
                            measurements.CollectionChanged -= medianMeasurements_CollectionChanged;
                        }

                        timestampDepencedMedianValueMeasuringPoints.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Triggered by the collection timestampDepencedMedianValueMeasuringPoints[medianMeasurementChangedEventArgs.MedianMeasurement.Timestamp.Ticks]
        /// </summary>
        private void medianMeasurements_CollectionChanged(object sender, DictionaryChangeEventArgs e)
        {
            lock (this)
            {
                ObservableDictionary<int, MedianMeasurement> sourceMedianDictionary = (ObservableDictionary<int, MedianMeasurement>)sender;
                // Partial buckets are skipped. For example, with inputs 7 and 9, the median from 7
                // at 10:00 leaves a count of 1 of 2, and the one from 9 at 10:00 reaches 2 and
                // triggers the calculation.
                if (sourceMedianDictionary.Count != this.usedMeasuringPoints.Count)
                {
                    return;
                }
                // Runs on the thread that added the last median and still holds lock(this). The
                // nested lock in this handler re-enters the same monitor.
                medianRuntime = Calc(sourceMedianDictionary.Values);

                if (this.limitCheckType == LimitCheckType.Median)
                {
                    this.limitHandler.Check(medianRuntime.Value);
                }

                if (this._RuntimeMedianMeasurementChanged != null)
                {
                    this._RuntimeMedianMeasurementChanged(this, new MedianMeasurementChangedEventArgs(medianRuntime));
                }

                DateTime timestamp = medianRuntime.Timestamp;
                // The completed bucket is removed by its tick, which equals the key it was filed
                // under because Calc takes the timestamp from its members.
                timestampDepencedMedianValueMeasuringPoints.Remove(timestamp.Ticks);

                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Removed Timestamp from Median RT: " + timestamp.ToString() + timestamp.Millisecond.ToString() + " verbleiben noch " + timestampDepencedMedianValueMeasuringPoints.Count.ToString());
                }
            }
        }

        /// <summary>
        /// Buffers raster medians per timestamp in the same way as OnMedianMeasurementChanged, with
        /// the same duplicate handling and the same completion hook.
        /// </summary>
        private void OnRasterMedianMeasurementChanged(object source, MedianMeasurementChangedEventArgs medianMeasurementChangedEventArgs)
        {
            lock (this)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Retrived Measurments: " + medianMeasurementChangedEventArgs.MedianMeasurement.ToString());
                }

                if (timestampDepencedRasterValueMeasuringPoints.ContainsKey(medianMeasurementChangedEventArgs.MedianMeasurement.Timestamp.Ticks))
                {
                    ObservableDictionary<int, MedianMeasurement> medianMeasurements = timestampDepencedRasterValueMeasuringPoints[medianMeasurementChangedEventArgs.MedianMeasurement.Timestamp.Ticks];
                    if (!medianMeasurements.ContainsKey(medianMeasurementChangedEventArgs.MedianMeasurement.SourceID))
                        timestampDepencedRasterValueMeasuringPoints[medianMeasurementChangedEventArgs.MedianMeasurement.Timestamp.Ticks].Add(medianMeasurementChangedEventArgs.MedianMeasurement.SourceID, medianMeasurementChangedEventArgs.MedianMeasurement);
                }
                else
                {
                    ObservableDictionary<int, MedianMeasurement> medianMeasurements = new ObservableDictionary<int, MedianMeasurement>(this.usedMeasuringPoints.Count);
                    medianMeasurements.CollectionChanged += new System.EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.DictionaryChangeEventArgs>(rasterMedianMeasurements_CollectionChanged);

                    timestampDepencedRasterValueMeasuringPoints.Add(medianMeasurementChangedEventArgs.MedianMeasurement.Timestamp.Ticks, medianMeasurements);
                    medianMeasurements.Add(medianMeasurementChangedEventArgs.MedianMeasurement.SourceID, medianMeasurementChangedEventArgs.MedianMeasurement);

                    // Unlike the runtime-median buffer, pending raster buckets are only reported
                    // in the log, so they keep accumulating.
                    if (timestampDepencedRasterValueMeasuringPoints.Count > WARN_ARRAY_MAX_COUNT)
                    {
                        logger.Warn("The raster runtime array is bigger than " + WARN_ARRAY_MAX_COUNT);
                    }
                }
            }
        }

        /// <summary>
        /// Triggered by the collection timestampDepencedRasterValueMeasuringPoints[medianMeasurementChangedEventArgs.MedianMeasurement.Timestamp.Ticks]
        /// </summary>
        private void rasterMedianMeasurements_CollectionChanged(object sender, DictionaryChangeEventArgs e)
        {
            lock (this)
            {
                ObservableDictionary<int, MedianMeasurement> sourceMedianDictionary = (ObservableDictionary<int, MedianMeasurement>)sender;
                // Computation waits until every used input has contributed to this timestamp.
                if (sourceMedianDictionary.Count != this.usedMeasuringPoints.Count)
                {
                    return;
                }
                // Raster results are published and stored, but never passed to the limit handler.
                medianRaster = Calc(sourceMedianDictionary.Values);

                if (this._RasterMedianMeasurementChanged != null)
                {
                    this._RasterMedianMeasurementChanged(this, new MedianMeasurementChangedEventArgs(medianRaster));
                }

                DateTime timestamp = medianRaster.Timestamp;
                // Removing the completed bucket keeps the buffer limited to timestamps that are
                // still waiting for inputs.
                timestampDepencedRasterValueMeasuringPoints.Remove(timestamp.Ticks);

                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Removed Timestamp from Raster: " + timestamp.ToString() + timestamp.Millisecond.ToString() + " verbleiben noch " + timestampDepencedRasterValueMeasuringPoints.Count.ToString());
                }
            }
        }

        #region Sending messages

        /// <summary>
        /// Callback handed to LimitHandler. It stores the handler's current state as the provider's
        /// UserState, then sends a message whose provider ID is the limit type cast to int.
        /// </summary>
        private void SendMessage(double value, double limit, LimitTypeEnum lte, Siemens.Automation.PMC.Base.Datatypes.Enums.Messages.MessageStateTypeEnum mste)
        {
            // Update State in Datastore
            runtimeMessageProvider.UserState = (int)limitHandler.State;

            // The message time is the moment of sending in UTC, not the timestamp of the
            // measurement that crossed the limit.
            runtimeMessageProvider.SendNewMessageByProviderID(
                (int)lte,
                mste,
                System.DateTime.UtcNow,
                QualityEnum.Valid,
                CreateLimitPlaceholderDict(limit, value));
        }

        /// <summary>
        /// Builds the text substitutions for the limit message. For example, a limit of 80 and a
        /// value of 85.5 yield %4 "80" and %5 "85.5", formatted with the current culture.
        /// </summary>
        private Dictionary<string, string> CreateLimitPlaceholderDict(double limit, double currentValue)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("%2", "-");
            dict.Add("%3", this.Name);
            dict.Add("%4", limit.ToString());
            dict.Add("%5", currentValue.ToString());

            return dict;
        }

        #endregion

        #region ILimitableRuntime Members

        /// <summary>
        /// Name and ID come straight from the current configuration, so they change after Update
        /// with a different vmp.
        /// </summary>
        public string Name
        {
            get { return this.virtualMeasuringPoint.Name; }
        }
        public int ID
        {
            get { return this.virtualMeasuringPoint.ID; }
        }

        #endregion

        #region IRuntimeBase Members


        public RuntimeState RuntimeState
        {
            get { throw new Exception("VMPRuntime.RuntimeState: The method or operation is not implemented."); }
        }

        /// <summary>
        /// The same provider that SendMessage writes to and that Delete removes from the factory.
        /// </summary>
        public IMessageProviderRuntime MessageProvider
        {
            get { return this.runtimeMessageProvider; }
        }

        public event EventHandler<RuntimeStateChangedEventArgs> RuntimeStateChanged;
        #endregion

        #region IRuntimeMedianSource Members

        public bool CanSupply(MeasurementTypeEnum e)
        {
            return true;
        }

        /// <summary>
        /// Delegates entirely to the archive, using this point's ID and the caller's type and
        /// range.
        /// </summary>
        public MedianMeasurement[] GetMeasurements(MeasurementTypeEnum e, TimeRange range, bool exclusive)
        {
            // The exclusive argument is forwarded to the archive.
            return this.archive.GetMeasurements(this.ID, e, range, exclusive);
        }

        /// <summary>
        /// Always reads raster medians with exclusive set to true, then passes them with the
        /// medium's raster value to FMPRuntime.GetWorkFlat.
        /// </summary>
        public double GetWork(TimeRange range)
        {
            MedianMeasurement[] values = this.archive.GetMeasurements(this.ID, MeasurementTypeEnum.MedianRaster, range, true);
            return FMPRuntime.GetWorkFlat(values, range, this.Medium.RasterValue);
        }

        public Medium Medium
        {
            get { return this.virtualMeasuringPoint.Medium; }
        }

        public Unit Unit
        {
            get { return this.virtualMeasuringPoint.Unit; }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Returns false if any of the three values is NaN or infinite in either direction, and
        /// true otherwise.
        /// </summary>
        private bool CheckResult(double valueMean, double valueMin, double valueMax)
        {
            if (Double.IsNaN(valueMean) || Double.IsNaN(valueMin) || Double.IsNaN(valueMax))
            {
                return false;
            }

            if (Double.IsNegativeInfinity(valueMean) || Double.IsNegativeInfinity(valueMin) || Double.IsNegativeInfinity(valueMax))
            {
                return false;
            }

            if (Double.IsPositiveInfinity(valueMean) || Double.IsPositiveInfinity(valueMin) || Double.IsPositiveInfinity(valueMax))
            {
                return false;
            }

            return true;
        }

        #endregion


        #region IMessageConfigHolder Members

        /// <summary>
        /// Returns null when the ID is not configured, because TryGetValue leaves msg at its
        /// default.
        /// </summary>
        public IMessageConfig GetMessage(int idMessage)
        {
            lock (this.syncMsg)
            {
                IMessageConfig msg;
                this.virtualMeasuringPoint.ConfiguredMessages.TryGetValue(idMessage, out msg);
                return msg;
            }
        }

        /// <summary>
        /// Lists the configured message IDs read from the current configuration while holding
        /// syncMsg.
        /// </summary>
        public IList<int> GetAllMessagesConfigIDs()
        {
            lock (this.syncMsg)
            {
                return CollectionHelpers.Collection2List(this.virtualMeasuringPoint.ConfiguredMessages.Keys);
            }
        }
        #endregion
    }
}
