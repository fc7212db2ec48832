#region Using Directives

using System;
using System.Linq;

#endregion


namespace Siemens.Automation.PMC.Base.Datatypes.Enums {
	/// <summary>
	/// Defines the possible properties of an entity that are used in the generic
	/// EntityNotification for multicalc.
	/// </summary>
	public enum EntityPropertyEnum {
		/// <summary>
		/// None is the zero value. Every member after it is numbered by position, so order fixes
		/// its numeric value.
		/// </summary>
		None,
		Name,
		Image,
		Description,
		TypeName,
		ProjectGuid,
		Path,
		UserVersion,
		Version,
		MediumList,
		LimitList,
		MeasuringPointList,
		FolderList,
		ReadOnlyFolderList,
		TreeModelList,
		PLCList,
		SwitchingDeviceList,
		MeasuringDeviceList,
		TaskList,
		EntityFormulaList,
		Author,
		CreationTime,
		Creator,
		LastModificationTime,
		LimitValue,
		LimitType,
		MinValue,
		MaxValue,
		NormValue,
		IsInPercentage,
		Active,
		Suppressed,
		AcquisitionPriority,
		SubstituteValueType,
		SubstituteValueFixed,
		LimitSet,
		Type,
		BaseUnit,
		ID,
		ProjectBase,
		TextList,
		TextEN,
		TextDE,
		Text,
		Factor,
		Configuration,
		/// <summary>
		/// These members hold values too; removing them shifts every later member's number.
		/// </summary>
		TestString,
		TestInteger,
		TestDouble,
		Port,
		IPAddress,
		Unit,
		Medium,
		HysteresisType,
		HysteresisValue,
		Device,
		MeasurementType,
		MessageCategory,
		Modified,
		DemoMode,
		UseRingBuffer,
		FormulaString,
		Priority,
		OwnerInfo,
		DriverInfo,

		// Medium-related
		RasterValue,
		WorkToCapacity,
		CapacityUnit,
		FactorToWorkUnit,
		WorkBaseUnit,

		/// <summary>
		/// Only the list position, not the owning entity, sets this numeric value.
		/// </summary>
		AssemblyTechnique,		// Moved from DeviceEntity to SwitchingDeviceEntity
		SwitchingDeviceType,	// Moved from DeviceEntity to SwitchingDeviceEntity

		WiringType,
		FactorToBaseUnit,
		IsBaseUnit,
		Designation,
		CounterOverflowAt,
		CounterStart,
		InstallationTimeValue,
		InstallationTimestamp,
		LocationInformation,
		ReadingCycleStart,
		ReadingCyclePeriod,

		// tarif related
		Parent,
		Children,
		ValidFrom,
		ValidTo,
		EndDateTime,
		RepeatIntervalStartTime,
		StartDateTime,
		TariffPriority,
		FixCosts,
		Tariffs,
		Occurence,
		RepeatIntervalValidities,
		MpLink,
		Successor,

		MeasuringPoint,
		SupplierAgreement,
		UsePrinter,
		TriggerType,
		ActivateTask,
		FirstExecutionDate,
		LastExecutionDate,
		MessageGuid,
		MessageState,
		OutputFilePath,
		TimeFrameStart,
		TimeFrameEnd,
		TimeFrame,
		MPDataProcessMedium,

		// Report related
		ReportDoStatistics,			// True = do statistics

		ReportAScalingEnum,
		ReportAPlotEnum,
		ReportAScaleMin,			// optional min scale y-achsis
		ReportAScaleMax,			// optional max scale y-achsis
		ReportAOverlayEnum,			// plot overlay mode

		PrintTitle,
		/// <summary>
		/// Stored as a ';' separated string of IDs, not as a list.
		/// </summary>
		ReportMPList,				// Measuring point list, ';' seperated list of IDs

        ReportCCList,               // CC list

		ReportBDemandEnum,
		ReportBDemandManualValue,
		ReportBDemandIntervalStart,
		ReportBScalingXAxis,
		ReportBScalingYAxis,
		ReportDScalingXAxis,
		ReportEMeanCapacity,		// Mean Capacity (in E)
        ReportEUnit,		        // Unit (in E)
		ReportCARepresentation,
		ReportCAShow,

		// data export related
		DataExportCAOutputFormat,
		DataExportAOutputFormat,
		DataExportMAOutputFormat,

		StoragePath,
		StorageName,

        // Supplier agreement related
        AddTax,
        Tax,
        FixedCosts,
        FixedCostsTimeFrame,
        SupplyAgreementLink,
        Quota,
		Documentation,

		// Data export task related
		DataExportMATaskPathToExecutable,
		DataExportCATaskPathToExecutable,
		DataExportATaskPathToExecutable,
		SuppressedMessagesList,
        /// <summary>
        /// Last member; new members appended after it leave existing numeric values unchanged.
        /// </summary>
        Archived,
        Plc,
        PLC,
        PROP_PROJECT_TIMEZONE,
        CostcenterList,
        MsgIDTotalString,
        ProjectType,
        PhaseID,
        NotDefined,
        DeviceAssignedDocumentation,
        DeviceAssignedActive,
        DeviceDemoMod,
        DeviceDriverInfo,
        DeviceWiringType,
        ConfigurationFolderInfo,
    }
}
