/*
 * Records one counter exchange at a measuring point: raw readings and timestamps at installation
 * and removal, the old and new counter numbers, the user who entered it, a comment and a canceled
 * flag. It extends RuntimeValue, passing the measuring point ID, the installation timestamp and a
 * fixed Valid quality to the base, so inherited equality and the start of ToString rest on those
 * three values. Most fields are set only in the constructors; the raw values, the timestamps and
 * the user name can also be changed later.
 */
using System;
using System.Text;

using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Datatypes.RuntimeData
{
	[System.Serializable()]
	public class CounterChange : RuntimeValue
	{
		private int databaseRowNumber;
		private double rawValueInstallation;
		private double rawValueRemoval;
		private DateTime installTimeStamp;
		private DateTime removalTimeStamp;
		private string replacedCounterNumber;
		private string counterNumber;
		private int userID;
		private string userName;
		private string comment;
		private bool canceled;

		/// <summary>
		/// Has no setter; it stays 0 for instances built with the constructor that takes no row
		/// number.
		/// </summary>
		public int DatabaseRowNumber
		{
			get { return databaseRowNumber; }
		}

		public double RawValueInstallation
		{
			get { return rawValueInstallation; }
			set { rawValueInstallation = value; }
		}

		public double RawValueRemoval
		{
			get { return rawValueRemoval; }
			set { rawValueRemoval = value; }
		}

		/// <summary>
		/// Setting this does not update the base Timestamp, which keeps the install time given at
		/// construction, so the two can differ afterwards.
		/// </summary>
		public DateTime InstallTimeStamp
		{
			get { return installTimeStamp; }
			set { installTimeStamp = value; }
		}

		public DateTime RemovalTimeStamp
		{
			get { return removalTimeStamp; }
			set { removalTimeStamp = value; }
		}

		public string ReplacedCounterNumber
		{
			get { return replacedCounterNumber; }
		}

		public string CounterNumber
		{
			get { return counterNumber; }
		}

		public int UserID
		{
			get { return userID; }
		}

		public string UserName
		{
			get
			{
				return userName;
			}

			set
			{
				userName = value;
			}
		}

		public string Comment
		{
			get
			{
				return comment;
			}
		}

		public bool Canceled
		{
			get
			{
				return canceled;
			}
		}

		/// <summary>
		/// mmpID becomes the base SourceID and installTimeStamp the base Timestamp; a new record
		/// always starts with quality Valid.
		/// </summary>
		public CounterChange(int mmpID, int databaseRowNumber, string counterNumber, DateTime installTimeStamp, DateTime removalTimeStamp, double rawValueInstallation, double rawValueRemoval, string replacedCounterNumber, int userID, string userName, string Comment, bool Canceled)
			: base(mmpID, installTimeStamp, QualityEnum.Valid)
		{
			this.databaseRowNumber = databaseRowNumber;
			this.rawValueInstallation = rawValueInstallation;
			this.rawValueRemoval = rawValueRemoval;
			this.counterNumber = counterNumber;
			this.replacedCounterNumber = replacedCounterNumber;
			this.installTimeStamp = installTimeStamp;
			this.removalTimeStamp = removalTimeStamp;

			this.userID = userID;
			this.userName = userName;
			comment = Comment;
			canceled = Canceled;
		}

		/// <summary>
		/// Same as the first constructor but without a row number, so databaseRowNumber keeps its
		/// default of 0.
		/// </summary>
		public CounterChange(int mmpID, string counterNumber, DateTime installTimeStamp, DateTime removalTimeStamp, double rawValueInstallation, double rawValueRemoval, string replacedCounterNumber, int userID, string userName, string Comment, bool Canceled)
			: base(mmpID, installTimeStamp, QualityEnum.Valid)
		{
			this.rawValueInstallation = rawValueInstallation;
			this.rawValueRemoval = rawValueRemoval;
			this.counterNumber = counterNumber;
			this.replacedCounterNumber = replacedCounterNumber;
			this.installTimeStamp = installTimeStamp;
			this.removalTimeStamp = removalTimeStamp;
			this.userID = userID;
			this.userName = userName;
			comment = Comment;
			canceled = Canceled;
		}

		/// <summary>
		/// The base is built from the source's installTimeStamp and quality, not its Timestamp. A
		/// copy whose original had its Timestamp changed gets the install time back, while a
		/// quality other than Valid is carried over.
		/// </summary>
		public CounterChange(CounterChange counterChange)
			: base(counterChange.sourceID, counterChange.installTimeStamp, counterChange.quality)
		{
			this.databaseRowNumber = counterChange.databaseRowNumber;
			this.rawValueInstallation = counterChange.rawValueInstallation;
			this.rawValueRemoval = counterChange.rawValueRemoval;
			this.counterNumber = counterChange.counterNumber;
			this.replacedCounterNumber = counterChange.replacedCounterNumber;
			this.installTimeStamp = counterChange.installTimeStamp;
			this.removalTimeStamp = counterChange.removalTimeStamp;
			this.userID = counterChange.userID;
			this.userName = counterChange.userName;
			this.comment = counterChange.Comment;
			this.canceled = counterChange.canceled;
		}

		/// <summary>
		/// Appends to the base text, so the output starts like "SID=7 t=... quality=Valid
		/// dbRowNumber=...". Both timestamps here are cut to the short date, dropping the time of
		/// day, and null strings append nothing.
		/// </summary>
		public override string ToString()
		{
			StringBuilder tmpSB = new StringBuilder();
			tmpSB.Append(base.ToString());
			tmpSB.Append(" dbRowNumber=");
			tmpSB.Append(databaseRowNumber.ToString());
			tmpSB.Append(" rawValueInstall=");
			tmpSB.Append(rawValueInstallation.ToString());
			tmpSB.Append(" rawValueRemoval=");
			tmpSB.Append(rawValueRemoval.ToString());
			tmpSB.Append(" counterNumber=");
			tmpSB.Append(counterNumber);
			tmpSB.Append(" replacedCounterNumber=");
			tmpSB.Append(replacedCounterNumber);
			tmpSB.Append(" installTimeStamp=");
			tmpSB.Append(installTimeStamp.ToShortDateString());
			tmpSB.Append(" removalTimeStamp=");
			tmpSB.Append(removalTimeStamp.ToShortDateString());
			tmpSB.Append(" userID=");
			tmpSB.Append(userID.ToString());
			tmpSB.Append(" userName=");
			tmpSB.Append(userName);
			tmpSB.Append(" comment=");
			tmpSB.Append(comment);
			tmpSB.Append(" canceled=");
			tmpSB.Append(canceled.ToString());

			return tmpSB.ToString();
		}
	}
}
