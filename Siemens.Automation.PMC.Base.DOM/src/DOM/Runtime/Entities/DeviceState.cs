/*
 * Runtime value holding a boolean state of a device together with its display text, a state number
 * and the culture of that text; device ID, timestamp and quality go to RuntimeValue. The shorter
 * constructors all chain to the first. Where arguments are omitted, they fill in DateTime.UtcNow
 * at construction for the timestamp, 0 for the state ID and Valid for the quality. The properties
 * are plain read-write fields with no checks.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using System.Globalization;

namespace Siemens.Automation.PMC.Base.DOM.Runtime.Entities
{
    [Serializable]
    public class DeviceState : RuntimeValue
    {
        bool value;
        string text;
        int stateID;

        /// <summary>
        /// No null check anywhere; a null culture prints as empty text in ToString.
        /// </summary>
        CultureInfo culture;

        /// <summary>
        /// The timestamp is stored as passed, whatever its Kind; only the shorter overloads supply
        /// UTC.
        /// </summary>
        public DeviceState( int deviceID, int stateID, string text, bool value, CultureInfo ci, DateTime timestamp, QualityEnum quality )
            : base( deviceID, timestamp, quality )
        {
            this.stateID = stateID;
            this.text = text;
            this.value = value;
            culture = ci;
        }

        public DeviceState( int deviceID, int stateID, string text, bool value, CultureInfo ci, QualityEnum quality )
            : this( deviceID, stateID, text, value, ci, DateTime.UtcNow, quality)
        {
        }

        public DeviceState( int deviceID, string text, bool value, CultureInfo ci, QualityEnum quality )
            : this( deviceID, 0, text, value, ci, DateTime.UtcNow, quality )
        {
        }

        public DeviceState( int deviceID, int stateID, string text, bool value, CultureInfo ci )
            : this( deviceID, stateID, text, value, ci, DateTime.UtcNow, QualityEnum.Valid)
        {
        }

        public DeviceState( int deviceID, string text, bool value, CultureInfo ci)
            : this( deviceID, 0, text, value, ci, DateTime.UtcNow, QualityEnum.Valid)
        {
        }

        public bool Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                text = value;
            }
        }

        public int StateID
        {
            get
            {
                return this.stateID;
            }
            set
            {
                this.stateID = value;
            }
        }

        public CultureInfo Culture
        {
            get
            {
                return culture;
            }
            set
            {
                culture = value;
            }
        }

        /// <summary>
        /// Combines the base's sourceID, timestamp and quality fields with this class's own; the
        /// timestamp uses DateTime's default formatting for the current culture, not the stored
        /// culture.
        /// </summary>
        public override string ToString()
        {
            return "sourceID=" + sourceID + ", timestamp=" + timestamp + ", quality=" + quality
                + ", value=" + value + ", text=" + text + ", stateID=" + stateID + ", culture=" + culture;
        }
    }
}
