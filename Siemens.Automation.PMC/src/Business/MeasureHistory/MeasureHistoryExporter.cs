/*
 * Writes a device's measurement history to a CSV file in the given culture. The first row is a
 * 20-column separator row with "#" and the device text; when a repository is given, a column-name
 * row and one row per history entry follow. Nullable measurement values that are missing are
 * written as the localized "NotAvailable" resource text instead of a number.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using Siemens.Automation.PMC.Business.CsvExportImport.CsvExport;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;
using MeasureHistoryFormatVersion = Siemens.Automation.PMC.Business.MeasureHistory.MeasureHistoryParsedValues.MeasureHistoryFormatVersion;

namespace Siemens.Automation.PMC.Business.MeasureHistory
{
	public static class MeasureHistoryExporter
	{
		private const string c_SepRow = "#";

		public static void Export( IMeasureHistoryRepository repo, System.Globalization.CultureInfo culture, string fileName, Device device )
		{
			// This needs to pass the 'header' information for "#;;Project.ldev;;;;;;;;;;;;;;;;;;" in front of the CSV data.
			const int DATA_COLUMN_COUNT = 20;
			// Need to touch resources to instanciate the global IDE resource manager as it depends on thread locale.
			new System.Resources.ResourceManager( "Siemens.Automation.PMC.Properties.Resource", typeof( Siemens.Automation.PMC.Properties.Resource ).Assembly );
			CsvExporter csvFile = new CsvExporter( MeasureHistoryFormatVersion.MeasureHistories_V3_10.ToString(), culture, null, true );

			// Two filled cells plus the 18 blanks added below make the 20 columns: 2 + 18 = 20.
			var rowHeaderSep = new List<string>( DATA_COLUMN_COUNT ) { c_SepRow, device.Text };
			for ( int i = 0; i < DATA_COLUMN_COUNT - 2; i++ ) {
				rowHeaderSep.Add( string.Empty );
			}

			csvFile.AddRow( rowHeaderSep );

			// A null repository still produces a file holding only the separator row.
			if ( repo != null ) {
				csvFile.AddRow( ReadMeasureHistoryColumns.GetColumnNames() );

				foreach ( MeasureHistoryParsedValues measureHistEntry in repo.Entries ) {
					csvFile.AddRow( GetData( measureHistEntry, culture ) );
				}
			}

			csvFile.Export( fileName, false );
		}

		/// <summary>
		/// Yields four cells: "#", the data type text, and two blanks; string.ToString with a
		/// provider returns the string unchanged.
		/// </summary>
		private static IEnumerable<string> GetSepRowData( string dataType, System.Globalization.CultureInfo culture )
		{
			yield return c_SepRow;
			yield return dataType.ToString( culture );
			yield return "";
			yield return "";
		}

		/// <summary>
		/// Emits cells in a fixed order: item number, four period fields, current min and max with
		/// phases, voltage min and max with phases, six power values, then the two mean current
		/// values.
		/// </summary>
		private static IEnumerable<string> GetData( MeasureHistoryParsedValues historyItem, System.Globalization.CultureInfo culture )
		{
			yield return historyItem.ItemNumber.ToString( culture );

			yield return historyItem.Period.ValidityMarker.ToString( culture );
			yield return historyItem.Period.Type.ToString( culture );
			yield return historyItem.Period.Length.ToString( culture );
			yield return historyItem.Period.Timestamp.ToString( culture );

			yield return historyItem.Current.PhaseMinValue.ToString( culture );
			yield return GetValueForPossiblyNotAvailableValue( historyItem.Current.MinValue, culture );
			yield return historyItem.Current.PhaseMaxValue.ToString( culture );
			yield return GetValueForPossiblyNotAvailableValue( historyItem.Current.MaxValue, culture );

			yield return historyItem.Voltage.PhaseMinValue.ToString( culture );
			yield return GetValueForPossiblyNotAvailableValue( historyItem.Voltage.MinValue, culture );
			yield return historyItem.Voltage.PhaseMaxValue.ToString( culture );
			yield return GetValueForPossiblyNotAvailableValue( historyItem.Voltage.MaxValue, culture );

			yield return GetValueForPossiblyNotAvailableValue( historyItem.Power.MeanActivePower, culture );
			yield return GetValueForPossiblyNotAvailableValue( historyItem.Power.MaxActivePower, culture );
			yield return GetValueForPossiblyNotAvailableValue( historyItem.Power.MeanReactivePower, culture );
			yield return GetValueForPossiblyNotAvailableValue( historyItem.Power.MaxReactivePower, culture );
			yield return GetValueForPossiblyNotAvailableValue( historyItem.Power.MeanAppPower, culture );
			yield return GetValueForPossiblyNotAvailableValue( historyItem.Power.MaxAppPower, culture );

			yield return historyItem.MeanCurrent.MeanValuesL1_3.ToString( culture );
			yield return historyItem.MeanCurrent.MeanValueNe.ToString( culture );
		}

		/// <summary>
		/// Null becomes the localized "NotAvailable" text; otherwise the culture decides the
		/// format, e.g. 1234.5 under a German culture gives "1234,5".
		/// </summary>
		private static string GetValueForPossiblyNotAvailableValue( double? value, System.Globalization.CultureInfo culture )
		{
			if ( value == null ) {
				return Resource.ResourceManager.GetString( "NotAvailable" );
			}

			return value.Value.ToString( culture );
		}
	}
}
