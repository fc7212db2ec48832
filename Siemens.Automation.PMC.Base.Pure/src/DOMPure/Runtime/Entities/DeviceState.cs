using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using System.Globalization;

namespace Siemens.Automation.PMC.Base.DOMPure.Runtime.Entities
{
    /// <summary>
    /// A boolean state reading of a device with descriptive text, a state ID and an optional
    /// culture.
    /// </summary>
    public class DeviceState : RuntimeValue
    {

        private bool value;
        private String text;
        private Int32 stateID;
        private CultureInfo culture = null;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="stateID"></param>
        /// <param name="quality"></param>
        /// <param name="text"></param>
        /// <param name="value"></param>
        /// <param name="timestamp"></param>
        /// <param name="ci"></param>
        public DeviceState(Int32 deviceID, Int32 stateID,String text, bool value, CultureInfo ci, System.DateTime timestamp, QualityEnum quality)
            : base(deviceID, timestamp, quality)
        {
            this.stateID = stateID;
            this.text = text;
            this.value = value;
            // Culture may be null; ToString then prints an empty culture.
            this.culture = ci; //default: null
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="stateID"></param>
        /// <param name="quality"></param>
        /// <param name="text"></param>
        /// <param name="value"></param>
        /// <param name="ci"></param>
        public DeviceState(Int32 deviceID, Int32 stateID, String text, bool value, CultureInfo ci, QualityEnum quality)
            : this(deviceID, stateID, text, value, ci, System.DateTime.UtcNow, quality)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="quality"></param>
        /// <param name="text"></param>
        /// <param name="value"></param>
        /// <param name="ci"></param>
        public DeviceState(Int32 deviceID, String text, bool value, CultureInfo ci, QualityEnum quality)
            : this(deviceID, 0, text, value, ci, System.DateTime.UtcNow, quality)
        {
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="stateID"></param>
        /// <param name="text"></param>
        /// <param name="value"></param>
        /// <param name="ci"></param>
        public DeviceState(Int32 deviceID, Int32 stateID, string text, bool value, CultureInfo ci)
            : this(deviceID, stateID, text, value, ci, System.DateTime.UtcNow, QualityEnum.Valid)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="text"></param>
        /// <param name="value"></param>
        /// <param name="ci"></param>
        public DeviceState(Int32 deviceID, string text, bool value, CultureInfo ci)
            : this(deviceID, 0, text, value, ci, System.DateTime.UtcNow, QualityEnum.Valid)
        {
        }


        /// <summary>
        /// True wenn der Wert für den gesetzten Zustand true ist, ansonsten false.
        /// </summary>
        public bool Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
        /// <summary>
        /// Gets and sets the text which describes the state for this value: e.g. &lt; Kontakt1 geöffnet &gt; or &lt; Kontakt1 geschlossen &gt;
        /// </summary>
        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }
        /// <summary>
        /// Gets and sets the ID of this DeviceState
        /// </summary>
        public Int32 StateID
        {
            get { return this.stateID; }
            set { this.stateID = value; }
        }
        /// <summary>
        /// Gets and sets the culture of the send MPI/PROFIBUS answer
        /// </summary>
        public CultureInfo Culture
        {
            get { return this.culture; }
            set { this.culture = value; }
        }

        public override string ToString()
        {
            return "sourceID="+this.sourceID+", timestamp=" + this.timestamp + ", quality="+this.quality+", value="+this.value+", text="+this.text+", stateID="+this.stateID+", culture="+this.culture;
        }
    }
}
