namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.UpdateMappers
{
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates;

    /// <summary>
    /// defines all updates for a ATCLineTileWithHeader independend of the ATC type
    /// </summary>
    public class DefaultATCLineTileMapper : IATCLineTileMapper
    {
        /// <summary>
        /// gets the updaters for the seven digital displays
        /// </summary>
        /// <param name="atcLineTileWithHeader">the ATCLineTile with Header belonging to the displays </param>
        /// <returns>an array with the updaters for the display</returns>
        public IATCOnlineChannelUpdate[] GetUpdatersForLineDigitalDisplays(ATCLineTileWithHeader atcLineTileWithHeader)
        {
            // LineNumber becomes text and is spliced into the line-to-neutral and frequency names.
            // For example, LineNumber 2 gives "V_LN/Inst/Value/L1N_L2" and "FrequencyOfL2". The
            // number is not checked, so any value produces a name.
            var line = atcLineTileWithHeader.LineNumber.ToString();
            var isLine1 = atcLineTileWithHeader.LineNumber == 1;
            var voltageL1L2 = isLine1 ? "V_LL/Inst/Value/L1L2" : "V_LL/Inst/Value/L1L2_L2";
            var voltageL2L3 = isLine1 ? "V_LL/Inst/Value/L2L3" : "V_LL/Inst/Value/L2L3_L2";
            var voltageL3L1 = isLine1 ? "V_LL/Inst/Value/L3L1" : "V_LL/Inst/Value/L3L1_L2";

            // The array order is L1-N, L2-N, L3-N, L1-L2, L2-L3, L3-L1, then frequency. Each entry
            // pairs one display control on the tile with one channel, and all seven share the
            // tile's Display.
            return new IATCOnlineChannelUpdate[]
                       {
                           new ATCOnlineDigitalDisplayUpdate(
                               atcLineTileWithHeader.Display,
                               atcLineTileWithHeader.DDL1,
                               atcLineTileWithHeader.Device.ParameterSetChannels.Get<Siemens.Automation.PMC.Runtime.IRuntimeInfo>($"V_LN/Inst/Value/L1N_L{line}")),

                           new ATCOnlineDigitalDisplayUpdate(
                               atcLineTileWithHeader.Display,
                               atcLineTileWithHeader.DDL2,
                               atcLineTileWithHeader.Device.ParameterSetChannels.Get<Siemens.Automation.PMC.Runtime.IRuntimeInfo>($"V_LN/Inst/Value/L2N_L{line}")),

                           new ATCOnlineDigitalDisplayUpdate(
                               atcLineTileWithHeader.Display,
                               atcLineTileWithHeader.DDL3,
                               atcLineTileWithHeader.Device.ParameterSetChannels.Get<Siemens.Automation.PMC.Runtime.IRuntimeInfo>($"V_LN/Inst/Value/L3N_L{line}")),

                           new ATCOnlineDigitalDisplayUpdate(
                               atcLineTileWithHeader.Display,
                               atcLineTileWithHeader.DDL1L2,
                               atcLineTileWithHeader.Device.ParameterSetChannels.Get<Siemens.Automation.PMC.Runtime.IRuntimeInfo>(voltageL1L2)),

                           new ATCOnlineDigitalDisplayUpdate(
                               atcLineTileWithHeader.Display,
                               atcLineTileWithHeader.DDL2L3,
                               atcLineTileWithHeader.Device.ParameterSetChannels.Get<Siemens.Automation.PMC.Runtime.IRuntimeInfo>(voltageL2L3)),

                           new ATCOnlineDigitalDisplayUpdate(
                               atcLineTileWithHeader.Display,
                               atcLineTileWithHeader.DDL3L1,
                               atcLineTileWithHeader.Device.ParameterSetChannels.Get<Siemens.Automation.PMC.Runtime.IRuntimeInfo>(voltageL3L1)),

                           new ATCOnlineDigitalDisplayUpdate(
                               atcLineTileWithHeader.Display,
                               atcLineTileWithHeader.DDFreq,
                               atcLineTileWithHeader.Device.ParameterSetChannels.Get<Siemens.Automation.PMC.Runtime.IRuntimeInfo>($"FrequencyOfL{line}")),
                       };
        }

        /// <summary>
        /// gets the updaters for the headers generator led displays
        /// </summary>
        /// <param name="atcLineTileWithHeader">the ATCLineTile with Header belonging to the displays </param>
        /// <returns>an array with the updaters for the display</returns>
        public IATCOnlineChannelUpdate[] GetUpdatersForLineHeaderGeneratorLedDisplays(
            ATCLineTileWithHeader atcLineTileWithHeader)
        {
            // The two header LED names place the line number differently. LineNumber 1 gives
            // "Generator1Start" and "GeneratorStatus_Cooling1", so the two patterns cannot be
            // unified into one format string.
            var line = atcLineTileWithHeader.LineNumber.ToString();
            // The start LED is green with the last argument 1, and the cooling LED is yellow with
            // 0. The start LED is the only updater in these mappers that passes 1 there.
            return new IATCOnlineChannelUpdate[]
                       {
                           new ATCOnlineLEDDisplayUpdate(
                               atcLineTileWithHeader.Display,
                               atcLineTileWithHeader.LedDisplayGeneratorStart,
                               atcLineTileWithHeader.Device.ParameterSetChannels.Get<ICompoundElement>($"Generator{line}Start"),
                               ATCOnlineLEDDisplayUpdate.Colors.Green,
                               1),

                           new ATCOnlineLEDDisplayUpdate(
                               atcLineTileWithHeader.Display,
                               atcLineTileWithHeader.LedDisplayGeneratorCooling,
                               atcLineTileWithHeader.Device.ParameterSetChannels.Get<ICompoundElement>(
                                   $"GeneratorStatus_Cooling{line}"),
                               ATCOnlineLEDDisplayUpdate.Colors.Yellow,
                               0)
                       };
        }

        /// <summary>
        /// gets the updaters for the eight led displays
        /// </summary>
        /// <param name="atcLineTileWithHeader">the ATCLineTile with Header belonging to the displays </param>
        /// <returns>an array with the updaters for the display</returns>
        public IATCOnlineChannelUpdate[] GetUpdatersForLineLedDisplays(ATCLineTileWithHeader atcLineTileWithHeader)
        {
            // All eight names follow "Line{n}_...", so LineNumber 2 gives "Line2_VoltageAboveMax".
            // "Line{n}_LineValuesIntoLimits" and "Line{n}_Voltage ok" are the same channels that
            // ATCTwoLineLoadTileMapper reads for the load picture.
            var line = atcLineTileWithHeader.LineNumber.ToString();
            // The array order is limit, line OK, Vmax, Vmin, Vasy, Vphi, fmax, fmin, which is not
            // the numeric order of the LED_DESIGN tags. The limit and line-OK LEDs are green, and
            // the six out-of-range LEDs are red, all with the last argument 0.
            return new IATCOnlineChannelUpdate[]
                       {
                           // #LED_DESIGN # 2. Auswertung des Limits
                           new ATCOnlineLEDDisplayUpdate(
                               atcLineTileWithHeader.Display,
                               atcLineTileWithHeader.LedDisplayLimit,
                               atcLineTileWithHeader.Device.ParameterSetChannels.Get<ICompoundElement>(
                                   $"Line{line}_LineValuesIntoLimits"),
                               ATCOnlineLEDDisplayUpdate.Colors.Green,
                               0),

                           // #LED_DESIGN # 3. Auswertung der Linie
                           new ATCOnlineLEDDisplayUpdate(
                               atcLineTileWithHeader.Display,
                               atcLineTileWithHeader.LedDisplayLineOK,
                               atcLineTileWithHeader.Device.ParameterSetChannels.Get<ICompoundElement>(
                                   $"Line{line}_Voltage ok"),
                               ATCOnlineLEDDisplayUpdate.Colors.Green,
                               0),

                            // #LED_DESIGN # 7. Auswertung der Linie U max
                           new ATCOnlineLEDDisplayUpdate(
                               atcLineTileWithHeader.Display,
                               atcLineTileWithHeader.LedDisplayVmax,
                               atcLineTileWithHeader.Device.ParameterSetChannels.Get<ICompoundElement>(
                                   $"Line{line}_VoltageAboveMax"),
                               ATCOnlineLEDDisplayUpdate.Colors.Red,
                               0),

                           // #LED_DESIGN # 6. Auswertung der Linie U min
                           new ATCOnlineLEDDisplayUpdate(
                               atcLineTileWithHeader.Display,
                               atcLineTileWithHeader.LedDisplayVmin,
                               atcLineTileWithHeader.Device.ParameterSetChannels.Get<ICompoundElement>(
                                   $"Line{line}_VoltageBelowMin"),
                               ATCOnlineLEDDisplayUpdate.Colors.Red,
                               0),

                            // #LED_DESIGN # 5. Auswertung der Linie Vasy
                           new ATCOnlineLEDDisplayUpdate(
                               atcLineTileWithHeader.Display,
                               atcLineTileWithHeader.LedDisplayVasy,
                               atcLineTileWithHeader.Device.ParameterSetChannels.Get<ICompoundElement>(
                                   $"Line{line}_VoltageAsymmetry"),
                               ATCOnlineLEDDisplayUpdate.Colors.Red,
                               0),

                            // #LED_DESIGN # 4. Auswertung der Linie Vphi
                           new ATCOnlineLEDDisplayUpdate(
                               atcLineTileWithHeader.Display,
                               atcLineTileWithHeader.LedDisplayVphi,
                               atcLineTileWithHeader.Device.ParameterSetChannels.Get<ICompoundElement>(
                                   $"Line{line}_VoltagePhaseLoss"),
                               ATCOnlineLEDDisplayUpdate.Colors.Red,
                               0),

                            // #LED_DESIGN # 8. Auswertung der Linie f max
                           new ATCOnlineLEDDisplayUpdate(
                               atcLineTileWithHeader.Display,
                               atcLineTileWithHeader.LedDisplayFmax,
                               atcLineTileWithHeader.Device.ParameterSetChannels.Get<ICompoundElement>(
                                   $"Line{line}_FrequencyAboveMax"),
                               ATCOnlineLEDDisplayUpdate.Colors.Red,
                               0),

                            // #LED_DESIGN # 9. Auswertung der Linie f min
                           new ATCOnlineLEDDisplayUpdate(
                               atcLineTileWithHeader.Display,
                               atcLineTileWithHeader.LedDisplayFmin,
                               atcLineTileWithHeader.Device.ParameterSetChannels.Get<ICompoundElement>(
                                   $"Line{line}_FrequencyBelowMin"),
                               ATCOnlineLEDDisplayUpdate.Colors.Red,
                               0),
                       };
        }
    }
}
