/*
 * Builds the LED alarm updaters for the ATC 6300 alarm tile. Each entry binds one LED on the tile
 * to one error-bit channel of the tile's device, so every alarm state shows on its own LED. The
 * mapper keeps no state. Each call creates a fresh array of new update objects, reading
 * tile.Display, tile.LedDisplays and tile.Device.ParameterSetChannels at that moment.
 * ATC6300ChannelUpdateMapperProvider hands this mapper out through GetAlarmTileMapper.
 */
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers
{
    using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates;
    using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles;

    /// <summary>
    /// Has no fields, so every call depends only on the tile passed in. The tile has to offer LEDs
    /// under exactly the keys used below: 18 device alarms keyed A01 to A18 and 4 user alarms keyed
    /// UA01 to UA04, 22 entries in all. Each key is used once and each channel name is read once,
    /// so no LED is driven by two channels.
    /// </summary>
    internal class ATC6300AlarmTileMapper : IATCAlarmTileMapper
    {
        public IATCOnlineChannelUpdate[] GetLedDisplayUpdateWrappers(IATCAlarmTile tile)
        {
            // The array follows the key order, A01 through A18 and then UA01 through UA04, and
            // callers get the updaters in that order. Battery voltage, breaker timeout, phase
            // sequence, load-not-powered, generator, emergency, breaker trip, maintenance and
            // auxiliary voltage errors all use Red, like the user alarms, so no LED here marks a
            // different severity by color. Adding an alarm takes a new entry here plus an LED on
            // the tile under the same key.
            return new IATCOnlineChannelUpdate[]
                       {
                           new ATCOnlineLEDDisplayUpdate(
                               tile.Display,
                               tile.LedDisplays["A01"],
                               tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                   "ErrorBit_BatteryVoltageTooLow"),
                               ATCOnlineLEDDisplayUpdate.Colors.Red,
                               0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["A02"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_BatteryVoltageTooHigh"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["A03"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_Line1CircuitBreakerTimeout"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["A04"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_Line2CircuitBreakerTimeout"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["A05"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_Line1WrongPhaseSequence"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["A06"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_Line2WrongPhaseSequence"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["A07"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_LoadNotPoweredTimeout"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["A08"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_GeneratorNotAvailable"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["A09"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_Emergency"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["A10"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_Breaker1Trip"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["A11"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_Breaker2Trip"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["A12"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_Line1GeneratorNotAvailable"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["A13"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_Line2GeneratorNotAvailable"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["A14"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_Line1MaintenanceHoursElapsed"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["A15"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_Line2MaintenanceHoursElapsed"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["A16"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_Line1MaintenanceOperations"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["A17"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_Line2MaintenanceOperations"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["A18"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_AuxiliaryVoltageFailure"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["UA01"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_UserAlarm1"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["UA02"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_UserAlarm2"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["UA03"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_UserAlarm3"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0),

                            new ATCOnlineLEDDisplayUpdate(
                                tile.Display,
                                tile.LedDisplays["UA04"],
                                tile.Device.ParameterSetChannels.Get<ICompoundElement>(
                                    "ErrorBit_UserAlarm4"),
                                ATCOnlineLEDDisplayUpdate.Colors.Red,
                                0)
                       };
        }
    }
}
