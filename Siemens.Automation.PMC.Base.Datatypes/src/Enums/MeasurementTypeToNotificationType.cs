/*
 * Maps measurement types to notification types and back, for the four types that have a
 * counterpart on both sides. The two Convert overloads differ only in parameter type, so the
 * compiler picks one by the argument's enum type. The mappings are not symmetric for unmatched
 * values: one direction falls back to None and the other to Current.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums {
	public class MeasurementTypeToNotificationType {
		/// <summary>
		/// Checks each measurement type in turn; any type not listed here yields
		/// NotificationTypeEnum.None.
		/// </summary>
		public static NotificationTypeEnum Convert( MeasurementTypeEnum measurementType ) {
			if( measurementType == MeasurementTypeEnum.Current )
				return NotificationTypeEnum.MeasurementCurrent;

			if( measurementType == MeasurementTypeEnum.MedianRuntime )
				return NotificationTypeEnum.MeasurementMedianRuntime;

			if( measurementType == MeasurementTypeEnum.MedianRaster )
				return NotificationTypeEnum.MeasurementMedianRaster;

			if( measurementType == MeasurementTypeEnum.MedianDay )
				return NotificationTypeEnum.MeasurementMedianDay;

			// no match
			return NotificationTypeEnum.None;
		}

		/// <summary>
		/// Reverse mapping: any notification type outside the four measurement ones, None included,
		/// yields MeasurementTypeEnum.Current, so the result alone cannot tell a real Current from
		/// no match.
		/// </summary>
		public static MeasurementTypeEnum Convert( NotificationTypeEnum notificationType ) {
			if( notificationType == NotificationTypeEnum.MeasurementCurrent )
				return MeasurementTypeEnum.Current;

			if( notificationType == NotificationTypeEnum.MeasurementMedianRuntime )
				return MeasurementTypeEnum.MedianRuntime;

			if( notificationType == NotificationTypeEnum.MeasurementMedianRaster )
				return MeasurementTypeEnum.MedianRaster;

			if( notificationType == NotificationTypeEnum.MeasurementMedianDay )
				return MeasurementTypeEnum.MedianDay;

			// no match
			return MeasurementTypeEnum.Current;
		}
	}
}
