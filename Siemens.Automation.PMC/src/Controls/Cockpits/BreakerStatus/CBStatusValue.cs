/*
 * Holds one calculated snapshot of a breaker current bar: the current, limit, phase and
 * time-to-trip values, each with its description, unit and data quality, plus the breaker status
 * flags and the display mode. The bar logic creates a new instance on each calculation and fills
 * only the fields whose data is available.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    using Business.Devices;

    public class CBStatusValue
    {
        /// <summary>
        /// The defaults show just the current bar with offline qualities, zeros and empty strings.
        /// Any field the logic does not fill keeps these values.
        /// </summary>
        public CBStatusValue()
        {
            DisplayMode = CBStatusCurrentBar.ShowJustCurrentBar;
            CBStatus = CBStatus.StatusEmpty;
            CurrentValue = 0;
            CurrentDescription = "";
            CurrentUnit = "";
            CurrentQuality = DataTransfer.Offline;
            LimitEnabled = true;
            LimitValue = 0;
            LimitDescription = "";
            LimitUnit = "";
            LimitQuality = DataTransfer.Offline;
            PhaseValue = "";
            PhaseQuality = DataTransfer.Offline;
            TimeToTrip100Percent = 0.0f;
            TimeToTripActPercent = 0.0f;
            TimeToTripValue = 0.0f;
            TimeToTripDescription = "";
            TimeToTripUnit = "";
            TripText = "";
        }

        /// <summary>
        /// Becomes ShowCurrentAndTimeBar or ShowCurrentAndTimeToTrip only when time-to-trip data is
        /// accepted.
        /// </summary>
        public CBStatusCurrentBar DisplayMode { get; set; }
        public CBStatus CBStatus { get; set; }
        public long CurrentValue { get; set; }
        public string CurrentDescription { get; set; }
        public string CurrentUnit { get; set; }
        public DataTransfer CurrentQuality { get; set; }
        public bool LimitEnabled { get; set; }
        public long LimitValue { get; set; }
        public string LimitDescription { get; set; }
        public string LimitUnit { get; set; }
        public DataTransfer LimitQuality { get; set; }
        public string PhaseValue { get; set; }
        public DataTransfer PhaseQuality { get; set; }
        /// <summary>
        /// These hold time values, not percentages: the scale maximum and the current time-to-trip,
        /// in the channel's unit.
        /// </summary>
        public float TimeToTrip100Percent { get; set; }
        public float TimeToTripActPercent { get; set; }
        public float TimeToTripValue { get; set; }
        public string TimeToTripDescription { get; set; }
        public string TimeToTripUnit { get; set; }
        public string TripText { get; set; }
    }
}
