namespace Siemens.Automation.PMC.Controls.Cockpits.Waveform {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Business.Devices;
    using Business.Devices.Sentron3WL.Action;
    using DevExpress.XtraCharts;
    using Properties;
    using Runtime;
    using Siemens.Automation.PMC.Business.Properties;

    /// <summary>
    /// Waveform display control for Sentron3WL.
    /// </summary>
    public partial class WaveformDisplayControl : DisplayControl {
        #region sender methods

        /// <summary>
        /// Update axes titles
        /// </summary>
        /// <param name="selector">The display control selector</param>
        private static void UpdateAxesTitle(WaveformSelector selector) {
            ((SwiftPlotDiagram) selector.ChartControl.Diagram).AxisX.Title.Text = Resource.WaveformDisplayControl_XAxisTitle;
            ((SwiftPlotDiagram) selector.ChartControl.Diagram).AxisY.Title.Text = Resource.WaveformDisplayControl_YAxisTitle;
            ((SwiftPlotDiagram) selector.ChartControl.Diagram).SecondaryAxesY[0].Title.Text = Resource.WaveformDisplayControl_SecondaryYAxisTitle;
        }

        #endregion

        #region Update methods

        /// <summary>
        /// Update the tab page blink modus
        /// </summary>
        /// <param name="sender">Represents the source of the event</param>
        /// <param name="e">Represents the event data, that indicates whether recording on or triggered</param>
        private void UpdateBlinkingModus(object sender, PMC.Utils.EventArgs<ushort> e) {
            // The status word packs four flags: bit 0 = A recording, bit 1 = B recording, bit 2 =
            // A triggered, bit 3 = B triggered. For example 5 means A is recording and A has
            // triggered, B is idle.
            m_WaveformARecording = (e.Value & 1) == 1;
            m_WaveformBRecording = (e.Value & 2) == 2;
            m_WaveformATriggered = (e.Value & 4) == 4;
            m_WaveformBTriggered = (e.Value & 8) == 8;
            // The timer is only started here, never stopped, so repeated status updates do not
            // restart it; the four flags set above are what the blinking reacts to.
            if (!m_BlinkTimer.Enabled) {
                m_BlinkTimer.Start();
            }
        }

        /// <summary>
        /// Update the duration text annotation
        /// </summary>
        /// <param name="duration">Text annotation element</param>
        private void UpdateDurationText(TextAnnotation duration) {
            if (duration != null) {
                // The annotation is matched by reference: only m_DurationA shows range A, any
                // other annotation shows range B. A range from 10 to 35.5 prints as 25.50ms after
                // the resource label.
                duration.Text =
                    string.Format("{0}:{1:f2}ms", Resource.WaveformChartAnnotationDuration, duration == m_DurationA ? m_MaxRangeA - m_MinRangeA : m_MaxRangeB - m_MinRangeB);
            }
        }

        /// <summary>
        /// Update the legend
        /// </summary>
        /// <param name="selector">The display control selector</param>
        /// <param name="setCheck">Whether set the check</param>
        private static void UpdateLegend(WaveformSelector selector, bool setCheck = true) {
            // The legend lists only series with ShowInLegend set; it is refreshed at the end so
            // visibility changes below are shown too.
            selector.Legend.DataSource = selector.ChartControl.Series.Cast<Series>().Where(x => x.ShowInLegend);
            if (setCheck) {
                foreach (WaveformChannels value in Enum.GetValues(typeof(WaveformChannels))) {
                    // Series are looked up by the numeric value of each channel, so the enum
                    // values must match the series order in the chart.
                    var series = selector.ChartControl.Series[(int) value];
                    if (series != null) {
                        // A series without a data source is hidden, so channels with no captured
                        // data do not appear.
                        series.Visible = series.DataSource != null;
                    }
                }
            }
            selector.Legend.RefreshDataSource();
        }

        /// <summary>
        /// Updates the trigger annotation
        /// </summary>
        /// <param name="selector">The display control selector</param>
        private static void UpdateTriggerAnnotation(WaveformSelector selector) {
            // TriggerTime is read with .Value, so it must be set whenever the trigger annotation
            // is visible.
            if (selector.TriggerAnnotation != null && selector.TriggerAnnotation.Visible) {
                selector.TriggerAnnotation.Text = $"Trigger: {selector.Waveforms.TriggerTime.Value:d} {selector.Waveforms.TriggerTime.Value:T}";
            }
        }
        #endregion

        /// <summary>
        /// Gets the check in channels.
        /// </summary>
        /// <param name="firstIsKeepAliveChannel">if set to <c>true</c> [it is keep alive].</param>
        /// <returns>Check in channels</returns>
        public override IEnumerable<IRuntimeInfo> GetCheckedInChannels(out bool firstIsKeepAliveChannel) {
            firstIsKeepAliveChannel = false;
            // The StatusMetering channel always comes first, followed by one channel per config
            // updater wrapper.
            var channels = new List<IRuntimeInfo> { m_Device.ParameterSetChannels.Get<IRuntimeInfo>("StatusMetering") };
            channels.AddRange(
                m_ConfigUpdaterWrappers.Select(x => x.Channel).Cast<ICompoundElement>().Select(x => x.GetRuntimeInfoBase()));
            return channels;
        }

        /// <summary>
        /// Resolves the macros, which can be used in annotation of the diagram in style sheet edit
        /// via TextHandler in RendererInitializer.
        /// </summary>
        /// <param name="macro">The macro which will be resolved</param>
        /// <returns>
        /// The result of resolving macro.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if WaveformIndex is out of definition</exception>
        private static string WaveformTextHandler(string macro) {
            // The macro argument is ignored; the result depends only on the shared static index,
            // which gives the waveform name A or B.
            switch (s_CurrentIndex) {
                case WaveformIndex.A: return $"{WaveformIndex.A}";
                case WaveformIndex.B: return $"{WaveformIndex.B}";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
