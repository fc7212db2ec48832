/*
 * Converts timestamps between strings and DateTime using eight fixed formats keyed 0 to 7, where a
 * device's date-format value picks the key. SupportedDateTimeFormats rebuilds the table on each
 * access; ToDateTime tries each full pattern in turn to parse a string, and the ToString and
 * ToShortDateString methods format the given or parsed value with the pattern the device selects.
 * Strings that match no pattern parse to a fixed fallback value instead of failing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Siemens.Automation.PMC.Business.Devices
{
  public class DateTimeFormater
  {
    /// <summary>
    /// Keys 0, 1, 2 and 6 hold date-and-time patterns, and keys 3, 4, 5 and 7 their date-only
    /// counterparts with empty time patterns. Each get creates a new dictionary and new
    /// DateTimeFormatInfo objects, so no instance is shared between callers.
    /// </summary>
    private static Dictionary<int, DateTimeFormatInfo> SupportedDateTimeFormats
    {
      get
      {
        Dictionary<int, DateTimeFormatInfo> formats = new Dictionary<int, DateTimeFormatInfo>();

        DateTimeFormatInfo myDateTimeFormat = new DateTimeFormatInfo();
        myDateTimeFormat.ShortDatePattern = "dd.MM.yyyy";
        myDateTimeFormat.LongDatePattern = "dd.MM.yyyy";
        myDateTimeFormat.ShortTimePattern = "HH:mm:ss";
        myDateTimeFormat.LongTimePattern = "HH:mm:ss";
        myDateTimeFormat.DateSeparator = ".";
        myDateTimeFormat.FullDateTimePattern = "dd.MM.yyyy HH:mm:ss";
        formats.Add( 0, myDateTimeFormat );

        myDateTimeFormat = new DateTimeFormatInfo();
        myDateTimeFormat.ShortDatePattern = "MM/dd/yy";
        myDateTimeFormat.LongDatePattern = "MM/dd/yy";
        myDateTimeFormat.ShortTimePattern = "HH:mm:ss";
        myDateTimeFormat.LongTimePattern = "HH:mm:ss";
        // The methods here format and parse with FullDateTimePattern only, and in those custom
        // patterns each '/' is replaced by the DateSeparator, so the slash formats set it to '/'
        // to keep a slash in the output.
        myDateTimeFormat.DateSeparator = "/";
        myDateTimeFormat.FullDateTimePattern = "MM/dd/yy HH:mm:ss";
        formats.Add( 1, myDateTimeFormat );

        myDateTimeFormat = new DateTimeFormatInfo();
        myDateTimeFormat.ShortDatePattern = "yyyy-MM-dd";
        myDateTimeFormat.LongDatePattern = "yyyy-MM-dd";
        myDateTimeFormat.ShortTimePattern = "HH:mm:ss";
        myDateTimeFormat.LongTimePattern = "HH:mm:ss";
        myDateTimeFormat.DateSeparator = "-";
        myDateTimeFormat.FullDateTimePattern = "yyyy-MM-dd HH:mm:ss";
        formats.Add( 2, myDateTimeFormat );

        myDateTimeFormat = new DateTimeFormatInfo();
        myDateTimeFormat.ShortDatePattern = "dd.MM.yyyy";
        myDateTimeFormat.LongDatePattern = "dd.MM.yyyy";
        myDateTimeFormat.ShortTimePattern = "";
        myDateTimeFormat.LongTimePattern = "";
        myDateTimeFormat.DateSeparator = ".";
        myDateTimeFormat.FullDateTimePattern = "dd.MM.yyyy";
        formats.Add( 3, myDateTimeFormat );

        myDateTimeFormat = new DateTimeFormatInfo();
        myDateTimeFormat.ShortDatePattern = "MM/dd/yy";
        myDateTimeFormat.LongDatePattern = "MM/dd/yy";
        myDateTimeFormat.ShortTimePattern = "";
        myDateTimeFormat.LongTimePattern = "";
        myDateTimeFormat.DateSeparator = "/";
        myDateTimeFormat.FullDateTimePattern = "MM/dd/yy";
        formats.Add( 4, myDateTimeFormat );

        myDateTimeFormat = new DateTimeFormatInfo();
        myDateTimeFormat.ShortDatePattern = "yyyy-MM-dd";
        myDateTimeFormat.LongDatePattern = "yyyy-MM-dd";
        myDateTimeFormat.ShortTimePattern = "";
        myDateTimeFormat.LongTimePattern = "";
        myDateTimeFormat.DateSeparator = "-";
        myDateTimeFormat.FullDateTimePattern = "yyyy-MM-dd";
        formats.Add( 5, myDateTimeFormat );

        myDateTimeFormat = new DateTimeFormatInfo();
        myDateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
        myDateTimeFormat.LongDatePattern = "dd/MM/yyyy";
        myDateTimeFormat.ShortTimePattern = "HH:mm:ss";
        myDateTimeFormat.LongTimePattern = "HH:mm:ss";
        myDateTimeFormat.DateSeparator = "/";
        myDateTimeFormat.FullDateTimePattern = "dd/MM/yyyy HH:mm:ss";
        formats.Add( 6, myDateTimeFormat );

        myDateTimeFormat = new DateTimeFormatInfo();
        myDateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
        myDateTimeFormat.LongDatePattern = "dd/MM/yyyy";
        myDateTimeFormat.ShortTimePattern = "";
        myDateTimeFormat.LongTimePattern = "";
        myDateTimeFormat.DateSeparator = "/";
        myDateTimeFormat.FullDateTimePattern = "dd/MM/yyyy";
        formats.Add( 7, myDateTimeFormat );

        return ( formats );
      }
    }

    /// <summary>
    /// A null device uses key 0. A GetDateFormatValue result outside 0 to 7 makes the dictionary
    /// lookup throw KeyNotFoundException, which this method does not catch.
    /// </summary>
    public static string ToString( Device device, DateTime timestamp )
    {
      DateTime tmpTimestamp = timestamp;
      int df = 0;
      if ( device != null )
      {
        df = device.GetDateFormatValue();
      }

      DateTimeFormatInfo info = SupportedDateTimeFormats[df];

      return ( tmpTimestamp.ToString( info.FullDateTimePattern, info ) );
    }


    /// <summary>
    /// Parses first with ToDateTime, so an unparsable string is formatted as the fallback value
    /// instead of throwing; text in one supported pattern comes back in the pattern the device
    /// selects, e.g. input in pattern 2 is rewritten in pattern 0.
    /// </summary>
    public static string ToString(Device device, string dateAndTime)
    {
      DateTime tmpTimestamp = ToDateTime(dateAndTime);
      int df = 0;
      if (device != null)
      {
        df = device.GetDateFormatValue();
      }

      DateTimeFormatInfo info = SupportedDateTimeFormats[df];

      return (tmpTimestamp.ToString(info.FullDateTimePattern, info));
    }

    /// <summary>
    /// Converts the dateAndTime string given in one of the supported formats to a string given in local culture shortDateFormat.
    /// </summary>
    /// <param name="dateAndTime">The datetime that must be converted</param>
    public static string ToCultureShortDateString( string dateAndTime )
    {
      // Uses the current culture's short date pattern, not any of the eight fixed formats.
      return ( DateTimeFormater.ToDateTime( dateAndTime ).ToShortDateString() );
    }

    public static string ToShortDateString( Device device, string dateAndTime )
    {
      // Any exception, including a lookup of an unknown format key, yields an empty string.
      try
      {
        DateTime tmpTimestamp = ToDateTime( dateAndTime );
        int df;
        if ( device != null )
        {
          df = device.GetDateFormatValue();
          // Maps the full patterns 0, 1, 2 and 6 to their date-only versions 3, 4, 5 and 7.
          if ( df == 0 ) // DDMMYYYY
          {
            df = 3;
          }
          if ( df == 1 ) //MMDDYY
          {
            df = 4;
          }
          if ( df == 2 ) //YYYMMDD
          {
            df = 5;
          }
          if ( df == 6 ) //DD/MM/YYYY
          {
            df = 7;
          }
        }
        else
        {
          df = 0;
        }

        DateTimeFormatInfo info = SupportedDateTimeFormats[df];

        return ( tmpTimestamp.ToString( info.FullDateTimePattern, info ) );
      }
      catch ( Exception )
      {
        return ( "" );
      }
    }

    /// <summary>
    /// An unparsable input falls back to ToDateTime's midnight value and gives "00:00:00";
    /// date-only input also gives midnight.
    /// </summary>
    public static string ToShortTimeString( string dateAndTime )
    {
      return ( ToDateTime( dateAndTime ).ToString( "HH:mm:ss" ) );
    }

    /// <summary>
    /// Converts the dateAndTime string given in one of the supported FullDateTimePatterns to a DateTime value
    /// </summary>
    /// <param name="dateAndTime">The datetime that must be converted</param>
    public static DateTime ToDateTime( string dateAndTime )
    {
      // Exact parsing is tried with every full pattern and the first success returns, so a string
      // that fits more than one pattern is read by whichever pattern the dictionary enumerates
      // first; date-only patterns parse to midnight.
      foreach ( DateTimeFormatInfo format in DateTimeFormater.SupportedDateTimeFormats.Values )
      {
        DateTime value;
        if ( DateTime.TryParseExact( dateAndTime, format.FullDateTimePattern, format, System.Globalization.DateTimeStyles.None, out value ) )
        {
          DateTime timestamp = DateTime.ParseExact( dateAndTime, format.FullDateTimePattern, format );
          return ( timestamp );
        }
      }
      // if no format could parse the sting input then return the DatetTime for 01.01.1970
      return new DateTime( 1970, 1, 1 );
    }
  }
}
