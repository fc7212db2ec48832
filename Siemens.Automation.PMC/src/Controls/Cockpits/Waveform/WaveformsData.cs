/*
 * Holds parsed waveform data. WaveformChannelsExtensions lists the channel identifiers in fixed
 * orders, and Waveforms keeps trigger metadata plus the Waveform objects for the channels. Each
 * Waveform turns raw integer samples into WaveformPoint pairs whose Argument is the sample's
 * 1-based position times a fixed factor. Waveform.Add continues that numbering after the existing
 * points, so appended samples follow the earlier ones on the same axis.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Utils.VersionedLanguagePacks;

namespace Siemens.Automation.PMC.Controls.Cockpits.Waveform
{
    public static class WaveformChannelsExtensions
    {
        /// <summary>
        /// Yields eight identifiers in the order of the yield statements, ending with the three
        /// that GetVoltageChannels returns.
        /// </summary>
        public static IEnumerable<WaveformChannels> GetAllChannels()
        {
            yield return WaveformChannels.IL1;
            yield return WaveformChannels.IL2;
            yield return WaveformChannels.IL3;
            yield return WaveformChannels.IN;
            yield return WaveformChannels.IG;
            yield return WaveformChannels.UL1N;
            yield return WaveformChannels.UL2N;
            yield return WaveformChannels.UL3N;
        }

        public static IEnumerable<WaveformChannels> GetVoltageChannels()
        {
            yield return WaveformChannels.UL1N;
            yield return WaveformChannels.UL2N;
            yield return WaveformChannels.UL3N;
        }
    }

    /// <summary>
    /// Container for internal model data (containing waveforms) of measured quality parameters.
    /// </summary>
    public class Waveforms : IEnumerable
    {
        public int PretriggerSetting { get; set; }

        public System.DateTime? TriggerTime { get; set; }

        public StringWithCultureInfo TriggerEvent { get; set; }

        /// <summary>
        /// Returns the first waveform whose Channel matches, or null when none does.
        /// </summary>
        public Waveform this[WaveformChannels channel] => m_Waveforms.FirstOrDefault(x => x.Channel == channel);

        /// <summary>
        /// Add a Waveform to the collection
        /// </summary>
        /// <param name="waveform">Waveform</param>
        public void Add(Waveform waveform)
        {
            // Neither null nor an already present channel is rejected, so a second waveform for a
            // channel is stored but hidden behind the first by the indexer.
            m_Waveforms.Add(waveform);
        }

        /// <summary>
        /// Remove a Waveform from the collection
        /// </summary>
        /// <param name="channel">channel identifier of the waveform</param>
        public void Remove(WaveformChannels channel)
        {
            // Only the first match is removed, so a channel added twice keeps one copy.
            var waveform = this[channel];

            if (waveform != null)
            {
                m_Waveforms.Remove(waveform);
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates over all the available Waveform-objects.
        /// </summary>
        /// <returns>Waveform Enumerator</returns>
        public IEnumerator GetEnumerator()
        {
            return m_Waveforms.GetEnumerator();
        }

        /// <summary>
        /// Remove all Waveforms from the collection
        /// </summary>
        public void Clear()
        {
            m_Waveforms.Clear();
        }

        private readonly List<Waveform> m_Waveforms = new List<Waveform>();
    }

    /// <summary>
    /// Argument is the scaled sample position and Value is the raw integer sample.
    /// </summary>
    public struct WaveformPoint
    {
        public float Argument { get; set; }
        public int Value { get; set; }
    }

    public class Waveform
    {
        public WaveformChannels Channel { get; private set; }
        /// <summary>
        /// Stays null when the constructor receives null samples and Add has not yet supplied any.
        /// </summary>
        public List<WaveformPoint> Values { get; private set; }

        public Waveform(WaveformChannels channel, IEnumerable<int> values)
        {
            Channel = channel;

            if (values != null)
            {
                // Example: samples {5, 7} give Arguments 0.60642815 and 1.2128563 (positions 1 and
                // 2 times the factor) with Values 5 and 7.
                Values = values.Select((x, i) => new WaveformPoint { Argument = (i + 1) * 0.60642815f, Value = x }).ToList();
            }
        }

        public void Add(IEnumerable<int> values)
        {
            // count is the number of points already held, so new positions continue the sequence;
            // with 3 existing points the first appended sample gets position 4.
            int count = 0;
            if (Values != null)
            {
                count = Values.Count;
            }

            if (values != null)
            {
                if (Values == null)
                {
                    Values = new List<WaveformPoint>();
                }

                // A null argument leaves Values untouched, including leaving it null.
                Values.AddRange(values.Select((x, i) => new WaveformPoint { Argument = (i + count + 1) * 0.60642815f, Value = x }).ToList());
            }
        }
    }
}
