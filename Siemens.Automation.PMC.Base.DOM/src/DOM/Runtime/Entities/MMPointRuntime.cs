using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using log4net;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.Runtime.Util;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Runtime.Archiving;
using Siemens.Automation.PMC.Base.Runtime.Messages;
using Siemens.Automation.PMC.Base.Runtime;
using Siemens.Automation.PMC.Base.Util;


namespace Siemens.Automation.PMC.Base.DOM.Runtime.Entities
{
    /// <summary>
    /// Represents the logic of a MMP at runtime.
    /// </summary>
    public class MMPointRuntime : IMeasuringPointRuntime, IRuntimeBase, IMessageSender, IMeasuringPointRTData, IMessageConfigHolder
    {
        #region Members
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Provider IDs of the limit messages.
        /// </summary>
        private const int LowerAlarmLimitMessageID = 0;
        private const int LowerWarningLimitMessageID = 1;
        private const int UpperAlarmLimitMessageID = 2;
        private const int UpperWarningLimitMessageID = 3;

        /// <summary>
        /// this variable: We store information about the last limit state when a change to the tag value is processed.
        /// Because of performance reason we don't want to recalculate the limit status when a limit message occurs, so
        /// we store this information as reference for the next calculation.
        /// </summary>
        private LimitStateEnum lastLimitState = LimitStateEnum.OK;

        /// <summary>
        /// Contains all last processed runtime value per medium; satisfying the medium mapping
        /// (we take the moment of prioritization rule application to harvest these).
        /// These values are used to calculate aggregated runtime values per tag range for
        /// arithmetical media like energy.
        /// </summary>
        private ArrayList runtimeMedianBuffer = new ArrayList();

        /// <summary>
        /// Flag to hint that values have changed and that we need to recalculate the current measurement.
        /// Use this in the archive timer thread routine!
        /// </summary>
        private bool UpdateNeeded = true;

        /// <summary>
        /// We use this for locking on message raising
        /// </summary>
        private object syncMsg = new object();

        #region internal references

        private double alarmValue;
        private double warningValue;

        private ManualMeasuringPoint manualMeasuringPoint;
        private IMessageProviderRuntimeSendable runtimeMessageProvider;
        private ManualMeasurement manualMeasurment;
        private CounterChange counterChange;
        private IManualMeasurmentFullAccessArchive archive;
        private MedianMeasurement medianRaster;
        private RasterTimer timerRasterMedians;

        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MMPointRuntime"/> class.
        /// </summary>
        /// <param name="mmp">The MMP.</param>
        /// <param name="inArchive">The in archive.</param>
        public MMPointRuntime(ManualMeasuringPoint mmp, IManualMeasurmentFullAccessArchive inArchive)
        {
            archive = inArchive;
            manualMeasuringPoint = mmp;

            alarmValue = manualMeasuringPoint.AlarmLimit.LimitValue;
            warningValue = manualMeasuringPoint.WarningLimit.LimitValue;

            //we always have a runtime message storage
            runtimeMessageProvider = MessageProviderRuntimeFactory.Instance.LoadOrCreate(this);
        }

        #endregion

        #region configuration


        public Medium Medium
        {
            get { return manualMeasuringPoint.Medium; }
            set { manualMeasuringPoint.Medium = value; }
        }
        public Unit Unit
        {
            get { return manualMeasuringPoint.Unit; }
            set { manualMeasuringPoint.Unit = value; }
        }

        /// <summary>
        /// Gets or sets the factor.
        /// </summary>
        /// <value></value>
        public double Factor
        {
            get { return manualMeasuringPoint.Factor; }
            set { manualMeasuringPoint.Factor = value; }
        }
        /// <summary>
        /// Gets or sets the counter overflow at.
        /// </summary>
        /// <value></value>
        public double CounterOverflowAt
        {
            get { return manualMeasuringPoint.CounterOverflowAt; }
            set { manualMeasuringPoint.CounterOverflowAt = value; }
        }
        /// <summary>
        /// Gets or sets the counter start.
        /// </summary>
        /// <value></value>
        public double CounterStart
        {
            get { return manualMeasuringPoint.CounterStart; }
            set { manualMeasuringPoint.CounterStart = value; }
        }
        /// <summary>
        /// Gets or sets the installation time value.
        /// </summary>
        /// <value></value>
        public double InstallationTimeValue
        {
            get { return manualMeasuringPoint.InstallationTimeValue; }
            set { manualMeasuringPoint.InstallationTimeValue = value; }
        }
        /// <summary>
        /// Gets or sets the installation timestamp.
        /// </summary>
        /// <value></value>
        public DateTime InstallationTimestamp
        {
            get { return manualMeasuringPoint.InstallationTimestamp; }
            set { manualMeasuringPoint.InstallationTimestamp = value; }
        }

        /// <summary>
        /// Gets or sets the location information.
        /// </summary>
        /// <value></value>
        public string LocationInformation
        {
            get { return manualMeasuringPoint.LocationInformation; }
            set { manualMeasuringPoint.LocationInformation = value; }
        }

        /// <summary>
        /// Gets or sets the reading cycle start.
        /// </summary>
        /// <value></value>
        public DateTime ReadingCycleStart
        {
            get { return manualMeasuringPoint.ReadingCycleStart; }
            set { manualMeasuringPoint.ReadingCycleStart = value; }
        }
        /// <summary>
        /// Gets or sets the reading cycle period.
        /// </summary>
        /// <value></value>
        public ManualMeasuringPoint.ReadingCyclePeriodEnum ReadingCyclePeriod
        {
            get { return manualMeasuringPoint.ReadingCyclePeriod; }
            set { manualMeasuringPoint.ReadingCyclePeriod = value; }
        }
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value></value>
        public string Description
        {
            get { return manualMeasuringPoint.Description; }
            set { manualMeasuringPoint.Description = value; }
        }
        /// <summary>
        /// Downloads the end.
        /// </summary>
        public void DownloadEnd()
        {
            if (manualMeasuringPoint.ModifedCCBehavior)
            {
                CounterChange[] counterChanges = GetCounterChanges();
                if (counterChanges == null)
                {
                    logger.Error("Could not get counter changes from archive! Bailing out...");
                    return;
                }
                // This queries the archive a second time instead of reusing counterChanges. An
                // initial counter change is only inserted when the archive holds none, so repeated
                // downloads do not duplicate it. Its value still goes through
                // InsertCounterChange's range checks and Factor scaling.
                if (GetCounterChanges().Length == 0)
                    InsertCounterChange(new CounterChange(ID, "DeviceManager", manualMeasuringPoint.InstallationTimestamp.ToUniversalTime(), DateTime.MinValue, manualMeasuringPoint.InstallationTimeValue, 0, string.Empty, 0, string.Empty, " initial counter change during the download", false));
                // The flag is only cleared after the initial counter change exists or already
                // existed. When the archive read fails, the flag stays set so the next download
                // retries.
                manualMeasuringPoint.ModifedCCBehavior = false;
            }
            
            manualMeasurment = GetLastEnteredManualMeasurement();
            if (manualMeasurment != null)
            {
                //If the factor was changed, because of sensor exchange
                (manualMeasurment as Measurement).Value = (manualMeasurment as Measurement).Value * manualMeasuringPoint.Factor;
            }
            // This can be null when no counter change exists. The rollover path in
            // CheckIsSystemCounterChangeNeeded then uses an empty counter number.
            counterChange = GetLastEnteredCounterChange();
        }

        /// <summary>
        /// Updates the MMP from  NDM
        /// </summary>
        /// <param name="mmp">The MMP.</param>
        public void Update(ManualMeasuringPoint mmp)
        {
            // Only the configuration reference and the limit values are replaced. The current
            // measurement, the counter change and the timer are left as they are.
            manualMeasuringPoint = mmp;

            alarmValue = manualMeasuringPoint.AlarmLimit.LimitValue;
            warningValue = manualMeasuringPoint.WarningLimit.LimitValue;
        }

        #endregion

        #region IMeasuringPointRuntime interface

        /// <summary>
        /// Gets the counter changes.
        /// </summary>
        /// <returns></returns>
        public CounterChange[] GetCounterChanges()
        {
            return archive.GetCounterChanges(ID);
        }

        /// <summary>
        /// Gets the MMP and counter changes combined.
        /// </summary>
        /// <returns></returns>
        public List<MMPandCounterChangesCombined> GetMMPandCounterChangesCombined()
        {
              return archive.GetMMPandCounterChangesCombined(ID);
        }

        /// <summary>
        /// Gets the manual measurements.
        /// </summary>
        /// <returns></returns>
        public ManualMeasurement[] GetManualMeasurements()
        {
            return archive.GetManualMeasurments(ID); 
        }

        /// <summary>
        /// Inserts the counter change.
        /// </summary>
        /// <param name="cc">The cc.</param>
        public void InsertCounterChange(CounterChange cc)
        {
            // The raw value is checked against the counter range before anything is archived. A
            // value below CounterStart after modulo is rejected, and so is a value above
            // CounterOverflowAt. A value exactly equal to CounterOverflowAt passes the second
            // check.
            if (cc.RawValueInstallation % manualMeasuringPoint.CounterOverflowAt < manualMeasuringPoint.CounterStart)
            {
                throw new PMCException("it´s not possible to enter the value, because counter start at " + manualMeasuringPoint.CounterStart);
            }
            if (cc.RawValueInstallation > manualMeasuringPoint.CounterOverflowAt)
            {
                throw new PMCException("it´s not possible to enter the value, because it´s greater then " + manualMeasuringPoint.CounterOverflowAt);
            }

            archive.InsertCounterChange(cc);
            counterChange = cc;
            UpdateNeeded = true;
            //If the factor was changed, because of sensor exchange
            manualMeasurment = new ManualMeasurement(cc.SourceID, cc.UserID, cc.UserName, false, cc.InstallTimeStamp, cc.Quality, cc.RawValueInstallation = ((cc.RawValueInstallation) * manualMeasuringPoint.Factor), cc.Comment);

            if (MeasurementChanged != null)
                MeasurementChanged(this, new MeasurementChangedEventArgs(manualMeasurment));
        }

        /// <summary>
        /// Inserts the manual measurment.
        /// </summary>
        /// <param name="mm">The mm.</param>
        public void InsertManualMeasurment(ManualMeasurement mm)
        {
            if (mm.Value > manualMeasuringPoint.CounterOverflowAt)
            {
                throw new PMCException("it´s not possible to enter the value, because it´s greater then " + manualMeasuringPoint.CounterOverflowAt);
            }

            // This must run before manualMeasurment is replaced. It reads the previous
            // measurement, if there is one.
            CounterChange CC = CheckIsSystemCounterChangeNeeded(mm);
            if (CC != null)
            {
                //Each time a system Counter Change will be inserted in order to process the calculation for the replaced Counter
                archive.InsertCounterChange(CC);
                //If the factor was changed, because of sensor exchange
                manualMeasurment = new ManualMeasurement(CC.SourceID, CC.UserID, CC.UserName, false, CC.InstallTimeStamp, CC.Quality, CC.RawValueInstallation, CC.Comment);
            }
            else
            {
                //Each time a manual meassurment will be inserted if there is no counter change needed
                archive.InsertManualMeasurement(mm);
                manualMeasurment = mm;
            }
            //If the factor was changed, because of sensor exchange
            (manualMeasurment as Measurement).Value = (manualMeasurment as Measurement).Value * manualMeasuringPoint.Factor;
            UpdateNeeded = true;

            if (MeasurementChanged != null)
                MeasurementChanged(this, new MeasurementChangedEventArgs(manualMeasurment));
        }

        private CounterChange CheckIsSystemCounterChangeNeeded(ManualMeasurement mm)
        {
            if (manualMeasurment == null)
                return null;
            //If the factor was not changed, zu hoch hitting
            double raw_val = (manualMeasurment.Value / manualMeasuringPoint.Factor);

            // A raw reading lower than the previous one is treated as a rollover. A system counter
            // change is built with removal at CounterOverflowAt and installation at the new raw
            // value, timestamped one minute apart so that removal precedes installation. Example:
            // the previous reading is 9990, the overflow is at 10000, and the entry is 20, which
            // gives removal 10000 and install 20.
            if (raw_val > mm.Value)
            {
                // The modulo check rejects readings below CounterStart. With CounterStart 0 this
                // check can never fail for non-negative values.
                if (mm.Value % manualMeasuringPoint.CounterOverflowAt < manualMeasuringPoint.CounterStart)
                {
                    throw new PMCException("it´s not possible to enter the value, because counter start at " + manualMeasuringPoint.CounterStart);
                }
                //Die maximal mögliche Wert des Zählers wird überschritten
                return new CounterChange(ID, counterChange != null ? counterChange.CounterNumber : string.Empty, mm.Timestamp, mm.Timestamp.AddMinutes(-1), 
                    mm.Value, manualMeasuringPoint.CounterOverflowAt, counterChange != null ? counterChange.CounterNumber : string.Empty, 0, "by " + this.Name, "Counter overflow", false);
            }
            else if (manualMeasuringPoint.CounterOverflowAt < mm.Value)
            {
                if (mm.Value % manualMeasuringPoint.CounterOverflowAt < manualMeasuringPoint.CounterStart)
                {
                    throw new PMCException("it´s not possible to enter the value, because counter start at " + manualMeasuringPoint.CounterStart);
                }
                return new CounterChange(ID, counterChange.CounterNumber, mm.Timestamp, mm.Timestamp.AddMinutes(-1), mm.Value - manualMeasuringPoint.CounterOverflowAt,
                    manualMeasuringPoint.CounterOverflowAt, counterChange.CounterNumber, 0, "by " + this.Name, "Counter overflow", false);
            }

            // No rollover was detected, so the reading is stored as a plain manual measurement.
            return null;
        }

        /// <summary>
        /// Checks the plausibility.
        /// </summary>
        /// <param name="mmList">The MM list.</param>
        /// <returns></returns>
        private bool UpdateMMChanges(List<ManualMeasurement> mmList)
        {
            if (mmList.Count > 0)
            {
                ManualMeasurement[] measurements = GetManualMeasurements();

                // The archive rows are keyed by DatabaseRowNumber, so edited entries replace their
                // stored counterparts. A duplicate row number in the archive result makes Add
                // throw.
                Dictionary<int, ManualMeasurement> counterDictionary = new Dictionary<int, ManualMeasurement>();
                foreach (ManualMeasurement measurment in measurements)
                {
                    counterDictionary.Add(measurment.DatabaseRowNumber, measurment);
                }
                foreach (ManualMeasurement measurment in mmList)
                {
                    counterDictionary[measurment.DatabaseRowNumber] = measurment;
                }

                Dictionary<int, ManualMeasurement>.ValueCollection valueColl = counterDictionary.Values;

                ManualMeasurement[] allMMCValues = new ManualMeasurement[counterDictionary.Values.Count];
                valueColl.CopyTo(allMMCValues, 0);

                // Neighbours are compared in dictionary enumeration order, which the shown code
                // does not sort. An out-of-order pair only fails when the earlier entry also lies
                // in the future. Every element is checked against CounterOverflowAt.
                for (int i = 0; i < allMMCValues.Length; i++)
                {
                    // Wenn noch zwei aufeinanderfolgende Zählerstände vorhanden sind...
                    if (i + 1 < allMMCValues.Length && allMMCValues[i].Timestamp >= allMMCValues[i + 1].Timestamp)
                    {
                        if (allMMCValues[i].Timestamp.ToUniversalTime() >= DateTime.UtcNow)
                        {
                            throw new PMCException("Timestamp invalid in ManualMeasurement DBRowNumber: " + allMMCValues[i].DatabaseRowNumber);
                        }
                    }
                    if (allMMCValues[i].Value > manualMeasuringPoint.CounterOverflowAt)
                    {
                        throw new PMCException("Entered Value are greater then " + manualMeasuringPoint.CounterOverflowAt);
                    }
                    else
                    {
                        logger.Debug("Update of the manual measurement with DBRowNumber: " + allMMCValues[i].DatabaseRowNumber);
                    }
                }
            }
            // True is returned whenever no exception is thrown, including for an empty list.
            return true;
        }
        private bool UpdateCCChanges(List<CounterChange> ccList)
        {
            if (ccList.Count > 0)
            {
                CounterChange[] counterChange = GetCounterChanges();

                Dictionary<int, CounterChange> counterDictionary = new Dictionary<int, CounterChange>();
                foreach (CounterChange cc in counterChange)
                {
                    counterDictionary.Add(cc.DatabaseRowNumber, cc);
                }

                foreach (CounterChange cc in ccList)
                {
                    counterDictionary[cc.DatabaseRowNumber] = cc;
                }

                Dictionary<int, CounterChange>.ValueCollection valueColl = counterDictionary.Values;

                CounterChange[] allCCValues = new CounterChange[counterDictionary.Values.Count];
                valueColl.CopyTo(allCCValues, 0);

                for (int i = 0; i < allCCValues.Length; i++)
                {
                    // Wenn noch zwei aufeinanderfolgende Zählerstände vorhanden sind...
                    if (i + 1 < allCCValues.Length && allCCValues[i].InstallTimeStamp >= allCCValues[i + 1].InstallTimeStamp)
                    {
                        if (allCCValues[i].Timestamp >= DateTime.UtcNow)
                        {
                            throw new PMCException("Timestamp invalid in Counter Change DBRowNumber: " + allCCValues[i].DatabaseRowNumber);
                        }
                    }                   
                    // Entweder Aus und Einbauwert oder Aus und Einbauwert müssen immer zusammenpassen
                    if (i + 1 < allCCValues.Length && !(allCCValues[i].RawValueInstallation <= allCCValues[i + 1].RawValueRemoval))
                    {
                        logger.Debug("Update of the counter change with DBRowNumber: " + allCCValues[i].DatabaseRowNumber);
                    }
                    if (allCCValues[i].RawValueInstallation > manualMeasuringPoint.CounterOverflowAt)
                    {
                        throw new PMCException("Entered Value are greater then " + manualMeasuringPoint.CounterOverflowAt);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Both lists must be non-null for anything to be written. If either one is null, its flag
        /// stays false and the update is skipped. Validation of both lists completes before any
        /// archive update, so a throw leaves the archive untouched.
        /// </summary>
        public void PlausibilityChecks(List<ManualMeasurement> mmList, List<CounterChange> ccList)
        {
            bool mmValid = false;
            bool ccValid = false;
            if (mmList != null)
                mmValid = UpdateMMChanges(mmList);
            if (ccList!= null)
                ccValid = UpdateCCChanges(ccList);

            if (mmValid)
                if (ccValid)
                {
                    foreach (ManualMeasurement mm in mmList)
                    {
                        archive.UpdateManualMeasurement(mm);
                    }

                    foreach (CounterChange cc in ccList)
                    {
                        archive.UpdateCounterChange(cc);
                    }
                }
        }

        /// <summary>
        /// Gets the manual measurments.
        /// </summary>
        /// <param name="startInterval">The start interval.</param>
        /// <param name="endInterval">The end interval.</param>
        /// <param name="idMMP">The id MMP.</param>
        /// <param name="userID"></param>
        /// <param name="username"></param>
        /// <returns></returns>
        public IList<ManualMeasurement> GetManualMedianMeasurments(DateTime startInterval, DateTime endInterval, int idMMP, int userID, string username)
        {
            TimeRange interval = new TimeRange(startInterval, endInterval, TimeRangeKind.EndInclusive);

            List<ManualMeasurement> manualMeasurements = new List<ManualMeasurement>();

            manualMeasurements = archive.GetManualMeasurements(interval, idMMP);
            return manualMeasurements;
        }

        #endregion

        #region limit message methods
        /// <summary>
        /// This is a state machine over five limit states. On each transition it clears the
        /// messages that no longer apply and raises the ones that now apply, including the
        /// intermediate warning when jumping straight to an alarm. lastLimitState is updated before
        /// sending, so a failed send is not retried on the next call. Transitions whose target
        /// state has no case here send nothing.
        /// </summary>
        private void CheckLimits()
        {
            //we issue the messages that are required on this transition..
            try
            {
                //look at the transition.

                LimitStateEnum newLimitState = GetLimitState();

                //we do this get and set to keep the time required to access the attribute short
                LimitStateEnum oldLimitState = lastLimitState;
                lastLimitState = newLimitState;

                switch (oldLimitState)
                {
                    case LimitStateEnum.LowerAlarm:
                        switch (newLimitState)
                        {
                            case LimitStateEnum.LowerAlarm:
                                {
                                    //this was called spuriously. Ignore this, we don't need to do anything if
                                    //there is no transition on our state-machine
                                    break;
                                }
                            case LimitStateEnum.LowerWarning:
                                {
                                    //remove lower alarm
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerAlarmLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, null);
                                    break;
                                }
                            case LimitStateEnum.OK:
                                {
                                    //remove lower alarm
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerAlarmLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, null);
                                    //remove lower warning
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerWarningLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, null);
                                    break;
                                } 
                            case LimitStateEnum.UpperWarning:
                                {
                                    //remove lower alarm
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerAlarmLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, null);
                                    //remove lower warning
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerWarningLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, null);
                                    //upper warning limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperWarningLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(warningValue));
                                    break;
                                }
                            case LimitStateEnum.UpperAlarm:
                                {
                                    //remove lower alarm
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerAlarmLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, null);
                                    //remove lower warning
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerWarningLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, null);
                                    //upper warning limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperWarningLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(warningValue));

                                    //upper alarm limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperAlarmLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(alarmValue));
                                    break;
                                } 
                        }
                        break;
                    case LimitStateEnum.LowerWarning:
                        switch (newLimitState)
                        {
                            case LimitStateEnum.LowerAlarm:
                                {
                                    //lower alarm limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerAlarmLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(alarmValue));
                                    break;
                                }
                            case LimitStateEnum.OK:
                                {
                                    //remove lower warning
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerWarningLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, null);
                                    break;
                                } 
                            case LimitStateEnum.UpperWarning:
                                {
                                    //remove lower warning
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerWarningLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, null);
                                    //upper warning limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperWarningLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(warningValue));
                                    break;
                                } 
                            case LimitStateEnum.UpperAlarm:
                                {
                                    //remove lower warning
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerWarningLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, null);
                                    //upper warning limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperWarningLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(warningValue));
                                    //upper alarm limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperAlarmLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(alarmValue));
                                    break;
                                } 
                        }
                        break;
                    case LimitStateEnum.OK:
                        switch (newLimitState)
                        {
                            case LimitStateEnum.LowerAlarm:
                                {
                                    //lower warning limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerWarningLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(warningValue));

                                    //lower alarm limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerAlarmLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(alarmValue));
                                    break;
                                }
                            case LimitStateEnum.LowerWarning:
                                {
                                    //lower warning limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerWarningLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(warningValue));
                                    break;
                                } 
                            case LimitStateEnum.UpperWarning:
                                {
                                    //upper warning limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperWarningLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(warningValue));

                                    break;
                                } 
                            case LimitStateEnum.UpperAlarm:
                                {
                                    //upper warning limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperWarningLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(warningValue));

                                    //upper alarm limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperAlarmLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(alarmValue));

                                    break;
                                }
                        }
                        break;
                    case LimitStateEnum.UpperWarning:
                        switch (newLimitState)
                        {
                            case LimitStateEnum.LowerAlarm:
                                {
                                    //remove upper warning
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperWarningLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, null);
                                    //lower warning limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerWarningLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(warningValue));
                                    //lower alarm limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerAlarmLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(alarmValue));
                                    break;
                                }
                            case LimitStateEnum.LowerWarning:
                                {
                                    //remove upper warning
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperWarningLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(warningValue));
                                    //lower warning limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerWarningLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(warningValue));
                                    break;
                                } 
                            case LimitStateEnum.OK:
                                {
                                    //remove upper warning
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperWarningLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, null);
                                    break;
                                } 
                            case LimitStateEnum.UpperWarning:
                                {
                                    //no transition, nothing to do
                                    break;
                                } 
                            case LimitStateEnum.UpperAlarm:
                                {
                                    //upper alarm limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperAlarmLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(alarmValue));
                                    break;
                                }
                        }
                        break;
                    case LimitStateEnum.UpperAlarm:
                        switch (newLimitState)
                        {
                            case LimitStateEnum.UpperAlarm:
                                {
                                    //this was called spuriously. Ignore this, we don't need to do anything if
                                    //there is no transition on our state-machine
                                    break;
                                }
                            case LimitStateEnum.LowerAlarm:
                                {
                                    //remove upper alarm
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperAlarmLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, null);
                                    //remove upper warning
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperWarningLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, null);
                                    //lower warning limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerWarningLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(warningValue));
                                    //lower alarm limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerAlarmLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(alarmValue));
                                    break;
                                }
                            case LimitStateEnum.LowerWarning:
                                {
                                    //remove upper alarm
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperAlarmLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, null);
                                    //remove upper warning
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperWarningLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, null);
                                    //lower warning limit exceeded
                                    runtimeMessageProvider.SendNewMessageByProviderID(LowerWarningLimitMessageID, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, CreateLimitPlaceholderDict(warningValue));
                                    break;
                                } 
                            case LimitStateEnum.OK:
                                {
                                    //remove upper alarm
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperAlarmLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, null);
                                    //remove upper warning
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperWarningLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, null);
                                    break;
                                } 
                            case LimitStateEnum.UpperWarning:
                                {
                                    //remove upper alarm
                                    runtimeMessageProvider.SendNewMessageByProviderID(UpperAlarmLimitMessageID, MessageStateTypeEnum.MsgGood, DateTime.UtcNow, QualityEnum.Valid, null);
                                    break;
                                } 
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                logger.Fatal(e.Message, e);
            }
        }

        /// <summary>
        /// The thresholds are two-sided but use a single alarmValue and warningValue for both
        /// sides. A value is below the warning limit on the low side and above it on the high side,
        /// and it is OK only when it exactly equals warningValue. Example: warning 50 and alarm 20
        /// give 10 as LowerAlarm, 30 as LowerWarning, 60 as UpperAlarm and 50 as OK.
        /// manualMeasurment must be non-null.
        /// </summary>
        private LimitStateEnum GetLimitState()
        {
            LimitStateEnum limitState = LimitStateEnum.OK;

            if (manualMeasurment.Value < warningValue)
            {
                if (manualMeasurment.Value < alarmValue)
                {
                    limitState = LimitStateEnum.LowerAlarm;
                }
                else
                {
                    limitState = LimitStateEnum.LowerWarning;
                }
            }
            else if (manualMeasurment.Value > warningValue)
            {
                if (manualMeasurment.Value > alarmValue)
                {
                    limitState = LimitStateEnum.UpperAlarm;
                }
                else
                {
                    limitState = LimitStateEnum.UpperWarning;
                }
            }
            else
            {
                limitState = LimitStateEnum.OK;
            }

            return limitState;
        }

        #endregion

        #region IMeasuringPointRuntime Member

        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<MeasurementChangedEventArgs> UpdateMeasurement;

        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<MeasurementChangedEventArgs> UpdateCounterChange;

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        /// <value></value>
        public IMeasuringPointConfig Configuration
        {
            get { return manualMeasuringPoint; }
        }

        /// <summary>
        /// Gets the current measurement. if a more efficent form of retrieval is available
        /// a type cast can be performed to IMeasuringPointRuntimeAdvanced. this interface
        /// supports multiple update targets.
        /// </summary>
        /// <returns></returns>
        public Measurement GetCurrentMeasurement()
        {
            if (manualMeasurment != null)
            {
                return manualMeasurment;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the type of the current measurement.
        /// </summary>
        /// <param name="measurementTypeEnum">The measurement type enum.</param>
        /// <returns></returns>
        public MedianMeasurement GetCurrentMedianMeasurement(MeasurementTypeEnum measurementTypeEnum)
        {
            if (manualMeasurment == null)
                return null;
            return new MedianMeasurement(manualMeasurment.SourceID, manualMeasurment.Timestamp,
                manualMeasurment.Quality, manualMeasurment.Value, manualMeasurment.Value, manualMeasurment.Value, manualMeasurment.MeasurementType);
        }

        /// <summary>
        /// Occurs when [measurement changed].
        /// </summary>
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<MeasurementChangedEventArgs> MeasurementChanged;

        /// <summary>
        /// Occurs when [raster median measurement changed].
        /// </summary>
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<MedianMeasurementChangedEventArgs> RasterMedianMeasurementChanged;

        /// <summary>
        /// Occurs when [runtime median measurement changed].
        /// </summary>
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<MedianMeasurementChangedEventArgs> RuntimeMedianMeasurementChanged;

        /// <summary>
        /// Gets the name.  if a more efficent form of retrieval is available
        /// a type cast can be performed to IMeasuringPointRuntimeAdvanced
        /// </summary>
        /// <value></value>
        public string Name
        {
            get { return manualMeasuringPoint.Name; }
        }

        public int ID
        {
            get { return manualMeasuringPoint.ID; }
        }

        public RuntimeState RuntimeState
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public IMessageProviderRuntime MessageProvider
        {
            get { return runtimeMessageProvider; }
        }

        public void Delete()
        {
            try
            {
                DeactivateTimerNotifications();
                MessageProviderRuntimeFactory.Instance.Delete(runtimeMessageProvider);
            }
            catch (Exception e)
            {
                logger.Error("Problem deleting the MMP: " + ID +": "+e);
                logger.Debug(e);
            }
        }

        public void OnShutdown()
        {
            try
            {
                //release reference
                DeactivateTimerNotifications();
                //NOTE: we don't kill our subscribers, this is a weak association
            }
            catch (Exception e)
            {
                logger.Error("Problem shutting down the MMP: " + ID + ": " + e);
                logger.Debug(e);
            }
        }


        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<RuntimeStateChangedEventArgs> RuntimeStateChanged;
        #endregion 

        #region IMessageProviderRuntimeSendable Member

        public void SendNewMessageByProviderID(int providerID, MessageStateTypeEnum newState, DateTime newTimestamp, QualityEnum newQuality, Dictionary<string, string> newPlaceholders)
        {
            runtimeMessageProvider.SendNewMessageByProviderID(providerID, newState, newTimestamp, newQuality, newPlaceholders);
        }
        #endregion

        #region utilities
        /// <summary>
        /// The placeholder keys must match the configured message texts. %4 carries the limit and
        /// %5 carries the current scaled value.
        /// </summary>
        private Dictionary<string, string> CreateLimitPlaceholderDict(double limit)
        {
            //the %2/%3 are left as legacy since the messages are configured already. N.B. %4 is also used in those messages
            Dictionary<string, string> placeholders = new Dictionary<string, string>();
            placeholders.Add("%2", "-");
            placeholders.Add("%3", this.Name);
            placeholders.Add("%4", limit.ToString());
            placeholders.Add("%5", manualMeasurment.Value.ToString());

            return placeholders;
        }
        #endregion

        #region Implementation of IMeasurementsSource
        public bool CanSupply(MeasurementTypeEnum e)
        {
            return true;
        }

        public MedianMeasurement[] GetMeasurements(MeasurementTypeEnum e, TimeRange range, bool exclusive)
        {
            // The exclusive argument is ignored, and true is always passed to the archive.
            return archive.GetMeasurements(this.ID, e, range, true);
        }
        #endregion

        #region Implementation of IWorkSource
        /// <summary>
        /// This returns the counter difference over the range, converted from this point's Unit
        /// into the base capacity unit.
        /// </summary>
        public double GetWork(TimeRange range)
        {
            double workInCubed = 0;

            workInCubed = GetWorkFromMMP(range, this.ID);
            workInCubed = this.Unit.BaseUnitSafe.CapacityUnitProp.Convert(this.Unit, workInCubed);

            return workInCubed;

        }
        #endregion

        #region raster timer and notifications management

        #region configure

        //called on activation and change of configuration while this mp anyway is active
        public void ActivateTimerNotifications(DeviceDemoModeEnum mode)
        {
            //Always create an timer:
            //the median measurement fetch and 
            //the current measurement are coupled via this timer!
            if (manualMeasuringPoint.Active)
            {
                // The timer is only created once. A later call with a changed RasterValue keeps
                // the old timer until it has been deactivated.
                if (timerRasterMedians == null)
                {
                    timerRasterMedians = RasterTimer.CreateTimer(manualMeasuringPoint.Medium.RasterValue, MeasurementTypeEnum.MedianRaster);
                    timerRasterMedians.TimerEvent += new RasterTimer.RasterTimerEventHandler(GenerateRasterMedianMeasurement);
                    timerRasterMedians.Start();
                }  
            }
            else
            {
                DeactivateTimerNotifications();
            }
        }

        //called on shutdown and active status change
        public void DeactivateTimerNotifications()
        {
            //shutdown the raster timers
            if (timerRasterMedians != null)
            {
                timerRasterMedians.Stop();
                // The handler is unsubscribed with a new delegate instance. This works because
                // delegate equality compares the target and the method.
                timerRasterMedians.TimerEvent -= new RasterTimer.RasterTimerEventHandler(GenerateRasterMedianMeasurement);
                timerRasterMedians = null;
            }
            
            //clear the buffer
            lock (runtimeMedianBuffer)
            {
                runtimeMedianBuffer.Clear();
            }
        }
        #endregion

        #region GenerateRasterMedianMeasurement

        /// <summary>
        /// Generates the raster median measurement from the recorded counter readings and archives it
        /// for each raster point in time.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void GenerateRasterMedianMeasurement(object sender, RasterTimerEventArgs args)
        {
            // The timer event can still fire after shutdown, so a missing configuration ends the
            // handler quietly.
            if (manualMeasuringPoint == null)
            {
                logger.Debug("GenerateRasterMedianMeasurement: object disposed or the MP configuration reference is null");
                return; // object disposed in the meantime
            }
            try
            {
                double rasterMedian = 0, minValue = 0, maxValue = 0;

                // The placeholder has values of 0. It is what gets raised when no update is
                // pending or too few readings exist.
                medianRaster = new MedianMeasurement(ID, args.EventTime, QualityEnum.Valid, rasterMedian, minValue, maxValue,
                    MeasurementTypeEnum.MedianRaster);

                // UpdateNeeded is set when a reading or counter change is entered and cleared
                // here, so the archive recalculation runs once per change.
                if (UpdateNeeded)
                {
                    List<MMPandCounterChangesCombined> measurements = GetMMPandCounterChangesCombined();

                    // Two or more readings give an average over the last interval between
                    // readings. Only one reading gives zero values from the first reading up to
                    // now.
                    if (measurements != null && measurements.Count > 1)
                    {
                        CalculateRasterMedianMeasurement(out rasterMedian, out minValue, out maxValue);
                        medianRaster = new MedianMeasurement(ID, args.EventTime, QualityEnum.Valid, rasterMedian, minValue, maxValue,
                            MeasurementTypeEnum.MedianRaster);
                        // The end time comes from the in-memory current measurement, which must be
                        // non-null here.
                        UpdateRasterMedianMeasurement(measurements[measurements.Count-2].LastReadingDateTime, manualMeasurment.Timestamp, rasterMedian, maxValue, minValue);
                    }
                    else if (measurements != null && measurements.Count == 1)
                    {
                        UpdateRasterMedianMeasurement(measurements[0].LastReadingDateTime, DateTime.UtcNow, rasterMedian, maxValue, minValue);
                    }
                    UpdateNeeded = false;
                    logger.Debug("New raster-median measurement: " + medianRaster);
                }

                // The event is raised only on ticks whose minute is a multiple of RasterValue.
                // Example: with a RasterValue of 15, this happens at minutes 0, 15, 30 and 45. A
                // RasterValue of 0 throws DivideByZeroException, which is then logged.
                if(args.EventTime.Minute % manualMeasuringPoint.Medium.RasterValue == 0)
                {
                    if (RasterMedianMeasurementChanged != null)
                    {
                        RasterMedianMeasurementChanged(this, new MedianMeasurementChangedEventArgs(medianRaster));
                    }
                }
            }
            catch (Exception e)
            {
                logger.Fatal(e.Message, e);
            }
        }

        /// <summary>
        /// Updates the raster median measurement.
        /// </summary>
        /// <param name="startTime">The start time.</param>
        /// <param name="ToEndTime">To end time.</param>
        private void UpdateRasterMedianMeasurement(DateTime startTime, DateTime ToEndTime, double rasterMedian, double maxValue, double minValue)
        {
            DateTime rasterStartTime = DateTime.UtcNow;
            // Every minute in the span is enumerated, and only the raster-aligned minutes are
            // kept. Each one gets the same constant average.
            IList<DateTime> startProdTimes = PeriodicalHelpers.FindAllPointsInTime(startTime, startTime, ToEndTime, PeriodTypeEnum.RunMinutely);
            IList<MedianMeasurement> rasterMedianMeasurements = new List<MedianMeasurement>();
            foreach (DateTime t in startProdTimes)
            {
                if (t.Minute % this.manualMeasuringPoint.Medium.RasterValue == 0)
                {
                    // Seconds and milliseconds are removed so that the archive key falls on the
                    // whole minute.
                    rasterStartTime = t.AddMilliseconds(-t.Millisecond);
                    rasterStartTime = rasterStartTime.AddSeconds(-rasterStartTime.Second);
                    rasterMedianMeasurements.Add(new MedianMeasurement(ID, rasterStartTime, QualityEnum.Valid, rasterMedian, minValue, maxValue, MeasurementTypeEnum.MedianRaster));
                }
            }
            foreach (MedianMeasurement medianMeasurement in rasterMedianMeasurements)
            {
                // This tries an insert first. When the archive reports that the row exists, the
                // same raster point is overwritten instead.
                if (!archive.InsertMedianMeasurement(medianMeasurement))
                {
                    archive.UpdateMedianMeasurement(medianMeasurement);
                }
            }
        }

        /// <summary>
        /// Calculates the raster median measurement.
        /// </summary>
        /// <param name="rasterMedian">The raster median.</param>
        /// <param name="minValue">The min value.</param>
        /// <param name="maxValue">The max value.</param>
        private void CalculateRasterMedianMeasurement(out double rasterMedian, out double minValue, out double maxValue)
        {
            rasterMedian = double.NaN;
            minValue = double.NaN;
            maxValue = double.NaN;

            lock (runtimeMedianBuffer)
            {
                List<MMPandCounterChangesCombined> measurements = GetMMPandCounterChangesCombined();
                // At least two combined entries are required. The interval runs between the last
                // two readings.
                TimeRange dataValid = new TimeRange(measurements[measurements.Count - 2].LastReadingDateTime, measurements[measurements.Count - 1].LastReadingDateTime);
                double work =  GetWorkFromMMP(dataValid, this.ID);

                // Work divided by seconds gives an average rate. Example: 360 units over 3600 s
                // give 0.1 per second before the unit conversion and the Factor scaling. Equal
                // timestamps divide by zero and give Infinity or NaN.
                rasterMedian = this.Unit.BaseUnitSafe.CapacityUnitProp.Convert(this.Unit, work / dataValid.ToEndExclusiveKind().Timespan.TotalSeconds);
                //The value in Watt must be multiplied by the factor 
                rasterMedian = rasterMedian * this.manualMeasuringPoint.Factor;
                minValue = rasterMedian;
                maxValue = rasterMedian;                 

                logger.Debug("GenerateRasterMedianMeasurement.UpdateNeeded: work: " + work +
                    "; duration: " + dataValid.ToEndExclusiveKind().Timespan.TotalSeconds);

            }
        }

        #endregion

        #region liveCounterReading
        private ManualMeasurement GetLastEnteredManualMeasurement()
        {
            DateTime dt = DateTime.MinValue;
            // The interval starts far in the past and ends now, so future-dated readings are
            // excluded. The last list element is taken as the latest, which relies on the archive
            // returning rows in time order.
            TimeRange interval = new TimeRange(dt.AddYears(1800).ToUniversalTime(), DateTime.UtcNow, TimeRangeKind.EndInclusive);

            List<ManualMeasurement> manualMeasurements = archive.GetManualMeasurements(interval, ID);

            if (manualMeasurements != null && manualMeasurements.Count > 0)
            {
                return manualMeasurements[manualMeasurements.Count - 1];
            }
            else
                return null;
        }

        private CounterChange GetLastEnteredCounterChange()
        {
            CounterChange[] CCCList = archive.GetCounterChanges(ID);

            if (CCCList != null && CCCList.Length > 0)
            {
                // The last array element is taken as the most recent change, which relies on the
                // archive's ordering.
                return CCCList[CCCList.Length - 1];
            }
            else
            {
                logger.Error(" The Initial Counter Change for MMP " + ID + " not found !!! ");
                return null;
            }
        }
        #endregion
        #region MMPandCounterChanges

        /// <summary>
        /// Gets the work from the counter changes of this MMP within the range.
        /// </summary>
        /// <param name="range"></param>
        /// <param name="mmpID"></param>
        /// <returns></returns>
        public double GetWorkFromMMP(TimeRange range, int mmpID)
        {
            List<CounterChange> counterChanges = archive.GetCounterChanges(range, this.ID);
            double counterDifference = 0;

            // Consecutive counter changes are summed in pairs. When the next entry has a removal
            // value, the consumption is that removal minus the previous installation. When the
            // counter number equals the replaced number, as for a rollover, the run from
            // CounterStart up to the new installation is added too. Otherwise the difference
            // between the two installations is used. Example: install 9990, removal 10000,
            // reinstall 20 with CounterStart 0 gives 10 + 20 = 30. The mmpID parameter is not
            // used; this.ID is.
            for (int i = 0; i < counterChanges.Count - 1; i++)
            {
                // The counter value of a new counter element (installation value) is not taken into consideration for the median calculation

                if (!double.IsNaN(counterChanges[i + 1].RawValueRemoval))
                {
                    counterDifference += counterChanges[i + 1].RawValueRemoval - counterChanges[i].RawValueInstallation;

                    if (counterChanges[i + 1].CounterNumber.Equals(counterChanges[i + 1].ReplacedCounterNumber))
                    {
                        counterDifference += counterChanges[i + 1].RawValueInstallation - this.manualMeasuringPoint.CounterStart;
                    }
                }
                else
                {
                    counterDifference += counterChanges[i + 1].RawValueInstallation - counterChanges[i].RawValueInstallation;
                }

            }
            return counterDifference;
        }
        #endregion

        private ManualMeasurement ConvertCounterChangeToManualMeasurement(CounterChange cc)
        {
            return new ManualMeasurement(cc.SourceID, cc.UserID, cc.UserName, false, cc.InstallTimeStamp, cc.Quality, cc.RawValueInstallation,  cc.Comment);
        }

        #endregion

        #region Message Config

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <param name="idMessage">The id message.</param>
        /// <returns></returns>
        public IMessageConfig GetMessage(int idMessage)
        {
            // The lock is taken so that reads of ConfiguredMessages from several threads go
            // through this object's syncMsg.
            lock (syncMsg)
            {
                IMessageConfig m;
                if (manualMeasuringPoint.ConfiguredMessages.TryGetValue(idMessage, out m))
                {
                    return m;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets all messages.
        /// </summary>
        /// <returns></returns>
        public IList<int> GetAllMessagesConfigIDs()
        {
            lock (syncMsg)
            {
                return CollectionHelpers.Collection2List<int>(manualMeasuringPoint.ConfiguredMessages.Keys);
            }
        }



        #endregion

        /// <summary>
        /// The numeric order runs from low alarm through OK to high alarm. MinValue and MaxValue
        /// are never produced by GetLimitState.
        /// </summary>
        private enum LimitStateEnum
        {
            MinValue = 0,
            LowerAlarm = 1,
            LowerWarning = 2,
            OK = 3,
            UpperWarning = 4,
            UpperAlarm = 5,
            MaxValue = 6,
        }
    }

}
