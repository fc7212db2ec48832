namespace Siemens.Automation.PMC.Base.Util.IO
{
	using System;

	/// <summary>Diese Klasse enthält die implementierten Platzhalter.</summary>
	public abstract class PlaceHolder
	{
		/// <summary>Gibt eine Liste der implementierten Platzhalter zurück.</summary>
		/// <returns>Eine Liste der implementierten Platzhalter.</returns>
		public static PlaceHolder[] GetPlaceHolderList()
		{
			// All seven supported placeholders, each defined by a '%' token. Case matters: "%M" is
			// the month and "%m" is the minute.
			PlaceHolder[] placeHolders = new PlaceHolder[7];
			placeHolders[0] = new YearPlaceHolder();
			placeHolders[1] = new MonthPlaceHolder();
			placeHolders[2] = new DayPlaceHolder();
			placeHolders[3] = new HourPlaceHolder();
			placeHolders[4] = new MinutePlaceHolder();
			placeHolders[5] = new SecondPlaceHolder();
			placeHolders[6] = new TimePlaceHolder();
			
			return placeHolders;
		}

		/// <summary>Gibt den Wert dieses Platzhalters zurück.</summary>
		/// <param name="withTime">Die Zeit aus der der Wert gewonnen werden soll.</param>
		/// <returns>Den Wert des Platzhalters.</returns>
		public abstract string Value(DateTime withTime);
		
		/// <summary>Gibt eine Definition dieses Platzhalters zurück, eingeleitet mit '%'.</summary>
		/// <returns>Definition dieses Platzhalters.</returns>
		/// <example>
		/// PlaceHolder YearPlaceHolder = new YearPlaceHolder();
		/// DateTime time = new DateTime(2005, 4, 1);
		/// string SomeString = "Year='%Y'";
		/// SomeString = SomeString.Replace( YearPlaceHolder.Definition, YearPlaceHolder.Value(time) );
		/// Console.Write( SomeString );
		/// output: Year='2005'
		/// </example>
		public abstract string Definition { get; }
	}

	public class YearPlaceHolder		: PlaceHolder
	{
		#region PlaceHolder Members

		/// <summary>
		/// The number is not padded. For example, for 2005-04-01 09:05:03 the month is "4", not
		/// "04", so file names built from it may not sort in date order.
		/// </summary>
		public override string Value(System.DateTime withTime)
		{
			return withTime.Year.ToString();
		}

		public override string Definition
		{
			get
			{
				return "%Y";
			}
		}

		#endregion
	}
	

	public class MonthPlaceHolder		: PlaceHolder
	{
		#region PlaceHolder Members

		public override string Value(System.DateTime withTime)
		{
			return withTime.Month.ToString();
		}

		public override string Definition
		{
			get
			{
				return "%M";
			}
		}

		#endregion
	}

	public class DayPlaceHolder			: PlaceHolder
	{
		#region PlaceHolder Members

		public override string Value(System.DateTime withTime)
		{
			return withTime.Day.ToString();
		}

		public override string Definition
		{
			get
			{
				return "%D";
			}
		}

		#endregion
	}

	public class HourPlaceHolder		: PlaceHolder
	{

		#region PlaceHolder Members

		public override string Value(System.DateTime withTime)
		{
			return withTime.Hour.ToString();
		}

		public override string Definition
		{
			get
			{
				return "%h";
			}
		}

		#endregion
	}

	public class MinutePlaceHolder		: PlaceHolder
	{

		#region PlaceHolder Members

		public override string Value(System.DateTime withTime)
		{
			return withTime.Minute.ToString();
		}

		public override string Definition
		{
			get
			{
				return "%m";
			}
		}

		#endregion
	}

	public class TimePlaceHolder		: PlaceHolder
	{
		#region PlaceHolder Members

		public override string Value(System.DateTime withTime)
		{
			// Hour, minute and second are joined with underscores and not padded. For example,
			// 09:05:03 becomes "9_5_3".
			return withTime.Hour.ToString()+"_"+withTime.Minute+"_"+withTime.Second;
		}

		public override string Definition
		{
			get
			{
				return "%t";
			}
		}

		#endregion
	}
	
	public class SecondPlaceHolder		: PlaceHolder
	{

		#region PlaceHolder Members

		public override string Value(System.DateTime withTime)
		{
			return withTime.Second.ToString();
		}

		public override string Definition
		{
			get
			{
				return "%s";
			}
		}

		#endregion
	}

}
