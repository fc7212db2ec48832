using System;

namespace Siemens.Automation.PMC.Base.Util.IO
{
	/// <summary>
	/// PlaceHolder is used to identify certain parts of the String
	/// that can be replaced by other Strings.
	/// </summary>
	public abstract class PlaceHolder
	{
				
		/// <summary>
		/// Token that is searched for in a string, such as "%Y".
		/// </summary>
		public abstract string Definition { get; }

	    /// <summary>
	    /// A new array of new instances is created on every call, so callers may change it freely.
	    /// </summary>
	    public static PlaceHolder[] GetPlaceHolderList()
	    {
		    PlaceHolder[] placeHolders  = new PlaceHolder[]{
															new YearPlaceHolder(),
															new MonthPlaceHolder(),
															new DayPlaceHolder(),
															new HourPlaceHolder(),
															new MinutePlaceHolder(),
															new SecondPlaceHolder(),
															new TimePlaceHolder()
														   };

		    return(placeHolders);
	    }

        /// <summary>
        /// The text that replaces the token for the given timestamp.
        /// </summary>
        public abstract string Value(DateTime withTime);
	}

	/// <summary>
	/// Represents the actual year.
	/// </summary>
	public class YearPlaceHolder : PlaceHolder
	{
		public override string Definition
		{
			get
			{
				return("%Y");
			}
		}

        public override string Value(DateTime withTime)
        {
            return(withTime.Year.ToString());
        }
	}

	/// <summary>
	/// Represents the actual month.
	/// </summary>
	public class MonthPlaceHolder : PlaceHolder
	{
		public override string Definition
		{
			get
			{
				return("%M");
			}
		}

        public override string Value(DateTime withTime)
        {
            // Not zero-padded: March gives "3", not "03".
            return(withTime.Month.ToString());		
        }
	}
}
