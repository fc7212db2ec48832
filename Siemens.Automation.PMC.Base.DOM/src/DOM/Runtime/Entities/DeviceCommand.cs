/*
 * Holds the text, numeric ID, user-rights type and culture of a device command as a serializable
 * data object with plain settable properties and no validation.
 */
using System;
using System.Globalization;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.DOM.Runtime.Entities
{
    [Serializable()]
    public class DeviceCommand
    {
        #region Members

        private string text;
        private int id;
        private DeviceCommandUserRightsEnum type;
        private CultureInfo culture;

        #endregion

        #region Properties

        public string Text
        {
            set { this.text = value; }
            get { return this.text; }
        }

        public int ID
        {
            set { this.id = value; }
            get { return this.id; }
        }

        public DeviceCommandUserRightsEnum Type
        {
            set { this.type = value; }
            get { return this.type; }
        }

        public CultureInfo Culture
        {
            set { this.culture = value; }
            get { return this.culture; }
        }
        #endregion


        /// <summary>
        /// Builds a flat debug string; for example, text "Start", ID 4 and a null culture give
        /// "text=Start, id=4, type=&lt;enum name&gt;, culture=", because a null concatenates as
        /// empty.
        /// </summary>
        public override string ToString()
        {
            return "text=" + this.text + ", id=" + this.id +
                ", type=" + this.type +", culture=" + this.culture;
        }


    }
}
