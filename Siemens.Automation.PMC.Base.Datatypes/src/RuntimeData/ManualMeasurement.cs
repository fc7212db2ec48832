using System;
using System.Linq;
using System.Text;

using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Datatypes.RuntimeData
{
    /// <summary>
    /// Represents a manual measurement.
    /// </summary>
    [Serializable]
    public class ManualMeasurement : Measurement
    {
        /// <summary>
        /// Nothing changes databaseRowNumber after construction. The constructor without a row
        /// number leaves it at 0, and ToString then prints DBRowNumber=0.
        /// </summary>
        private int databaseRowNumber;
        private int userID;
        private string username;
        /// <summary>
        /// Protected, so derived classes may change it. In this class only the constructors assign
        /// it, and the Canceled property has no setter.
        /// </summary>
        protected bool canceled;
        private string comment;
        
        /// <summary>
        /// Gets the database row number.
        /// </summary>
        public int DatabaseRowNumber
        {
            get
            {
                return databaseRowNumber;
            }
        }

        /// <summary>
        /// Gets a UserID.
        /// </summary>
        public int UserID
        {
            get
            {
                return userID;
            }
        }

        /// <summary>
        /// Gets or sets a username.
        /// </summary>
        public string Username
        {
            get
            {
                return username;
            }
            set
            {
                username = value;
            }
        }

        /// <summary>
        /// Gets a value judping whether the measurement was casceled.
        /// </summary>
        public bool Canceled
        {
            get
            {
                return canceled;
            }
        }

        /// <summary>
        /// Gets or sets a comment.
        /// </summary>
        public string Comment
        {
            get
            {
                return comment;
            }
            set
            {
                comment = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the ManualMeasurement class.
        /// </summary>
        /// <param name="newSourceID">Holds the source id of the measurement.</param>
        /// <param name="databaseRowNumber">Holds the database row number.</param>
        /// <param name="currentUserID">Holds the currentUserID.</param>
        /// <param name="userName">Holds the user name.</param>
        /// <param name="cancel">Holds wheter the measurement is canceled.</param>
        /// <param name="newTimestamp">Holds the timestamp of the measurement.</param>
        /// <param name="newQuality">Holds the QualityEnum of the measurement.</param>
        /// <param name="newValue">Holds the value of the measurement.</param>
        /// <param name="comment">Holds the comment of the measurement.</param>
        public ManualMeasurement(int newSourceID, int databaseRowNumber, int currentUserID, string userName, bool cancel, DateTime newTimestamp, QualityEnum newQuality, double newValue, string comment)
            : base(newSourceID, newTimestamp, newQuality, newValue)
        {
            this.databaseRowNumber = databaseRowNumber;
            this.canceled = cancel;
            this.userID = currentUserID;
            this.username = userName;
            this.value = newValue;
            // Both value constructors always type a manual measurement as Current. Only the copy
            // constructor takes the type from its source.
            this.measurementType = MeasurementTypeEnum.Current;
            this.comment = comment;
        }

        /// <summary>
        /// Initializes a new instance of the ManualMeasurement class without a database row number.
        /// </summary>
        /// <param name="newSourceID">Holds the source id of the measurement.</param>
        /// <param name="currentUserID">Holds the currentUserID.</param>
        /// <param name="userName">Holds the user name.</param>
        /// <param name="cancel">Holds wheter the measurement is canceled.</param>
        /// <param name="newTimestamp">Holds the timestamp of the measurement.</param>
        /// <param name="newQuality">Holds the QualityEnum of the measurement.</param>
        /// <param name="newValue">Holds the value of the measurement.</param>
        /// <param name="comment">Holds the comment of the measurement.</param>
        public ManualMeasurement(int newSourceID, int currentUserID, string userName, bool cancel, DateTime newTimestamp, QualityEnum newQuality, double newValue, string comment)
            : base(newSourceID, newTimestamp, newQuality, newValue)
        {
            // databaseRowNumber is not assigned here and keeps its default of 0.
            this.canceled = cancel;
            this.userID = currentUserID;
            this.username = userName;
            this.value = newValue;
            this.measurementType = MeasurementTypeEnum.Current;
            this.comment = comment;
        }

         /// <summary>
        /// Initializes a new instance of the ManualMeasurement class.
        /// </summary>
        /// <param name="rv">Source for coping.</param>
        public ManualMeasurement(ManualMeasurement rv)
            : base(rv)
        {
            // rv must not be null, because its private fields are read directly. The strings are
            // shared with rv rather than copied, which is harmless since strings cannot change.
            this.databaseRowNumber = rv.databaseRowNumber;
            this.canceled = rv.canceled;
            this.userID = rv.userID;
            this.username = rv.username;
            this.value = rv.value;
            this.measurementType = rv.measurementType;
            this.comment = rv.comment;
        }

        /// <summary>
        /// Gets a string representation for this measurement.
        /// </summary>
        public override System.String ToString()
        {
            // "F" gives fixed-point output with the culture's default number of decimals. Under
            // the invariant culture, 3.14159 prints as "3.14". A null username or comment is
            // appended as empty text.
            StringBuilder sb = new StringBuilder();
            sb.Append(base.ToString());
            sb.Append(" value=");
            sb.Append(value.ToString("F"));
            sb.Append(" type=");
            sb.Append(measurementType);
            sb.Append(" userID=");
            sb.Append(userID);
            sb.Append(" username=");
            sb.Append(username);
            sb.Append(" canceled=");
            sb.Append(canceled);
            sb.Append(" DBRowNumber=");
            sb.Append(databaseRowNumber);
            sb.Append(" Comment=");
            sb.Append(comment);
            return sb.ToString();
        }
    }
}
