using System;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Common;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    /// <summary>
    /// Session-level access to runtime values and messages, identified by entity or point ID.
    /// </summary>
    public interface IRuntimeData
    {
        IRuntimeDataListener Listener { get; set; }
        Measurement GetCurrentMeasurement(int idMeasuringPoint);
        MedianMeasurement GetCurrentMedianMeasurement(int idMeasuringPoint, MeasurementTypeEnum measurementType);

        /// <summary>
        /// Gets all manual measurments and counter changes for the given manual measuring point.
        /// </summary>
        /// <param name="idMMP">The id of the manual measuring point.</param>
        ManualMeasurement[] GetManualMeasurments(int idMMP);

        /// <summary>
        /// Store a new value for an Manual Measuring Point.
        /// </summary>
        /// <param name="manualMeasurment">The manual measurement holding the new value and the time it was entered.</param>
        void SetManualMeasurmentValue(ManualMeasurement manualMeasurment);

        /// <summary>
        /// Insert a new counter change to the archive for the given manual measuring point.
        /// </summary>
        /// <param name="counterChange">The counter change to insert.</param>
        void InsertCounterChange(CounterChange counterChange);

        /// <summary>
        /// Returns the same counter changes that InsertCounterChange adds.
        /// </summary>
        CounterChange[] GetCounterChanges(int idMMP);

        /// <summary>
        /// Updates the manual measurements and counter changes of one manual measuring point in a
        /// single call.
        /// </summary>
        void UpdateMMAndCCChanges(int mmID, List<ManualMeasurement> mmList, List<CounterChange> ccList);
        /// <summary>
        /// No notifications arrive for a point until this is called with activate set to true;
        /// calling it with false stops them again.
        /// </summary>
        void ActivateMeasurementNotifications(int idMeasuringPoint, MeasurementTypeEnum measurementType, bool activate);
        IList<ManualMeasurement> GetManualMedianMeasurments(DateTime startInterval, DateTime endInterval, int idMMP);
        IList<MMPandCounterChangesCombined> GetMMPandCounterChangesCombined(IList<int> listOfIDs);
        MessageRuntime[] GetCurrentMessages(int idEntity);
        MessageRuntime GetMostSignificantMessage(int idEntity);
        void AcknowledgeMessage(MessageRuntime message);
        /// <summary>
        /// This overload needs both IDs, because message IDs are only unique within their source.
        /// </summary>
        void AcknowledgeMessage(int messageID, int sourceID);
        /// <summary>
        /// Takes user and password, so each forced removal is checked against those credentials.
        /// </summary>
        void ForceRemoveMessage(int messageID, int sourceID, string user, string password);
        void ActivateMessageNotifications(int idEntity, bool activate);
        void ActivateMostSignificantMessageNotifications(int idEntity, bool activate);
        /// <summary>
        /// Returns the new collector's ID; pass that ID to DestroyMessageCollector when the
        /// collector is no longer needed.
        /// </summary>
        int CreateNewMessageCollector(int[] encapsulatedEntities);
        void DestroyMessageCollector(int messageCollectorID);
        IMessageProviderRuntime FindMessageProvider(int idEntity);
        RuntimeState GetCurrentRuntimeState(int idEntity);
        /// <summary>
        /// Runtime state and switch state notifications each have their own switch and are turned
        /// on and off separately.
        /// </summary>
        void ActivateRuntimeStateNotifications(int idEntity, bool activate);
        SwitchState GetCurrentSwitchState(int idSwitch);
        void ActivateSwitchStateNotifications(int idSwitch, bool activate);
    }
}
