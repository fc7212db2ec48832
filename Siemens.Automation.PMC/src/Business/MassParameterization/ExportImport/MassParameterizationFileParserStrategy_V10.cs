/*
 * Reads a version 1.0 mass parameterization CSV through an ICsvImporter and turns it into a
 * MassParameterCollection. Row 1 holds culture, creation time and project name in columns 0 to 2;
 * the device-name row lists one device per column from column 2; communication rows tagged C_n
 * follow, and parameter rows carry a numeric storage id in column 0, a path in column 1 and each
 * device's value in that device's column. Parse reads the culture first because the creation time
 * is parsed with it. Row positions come from the coordinate provider and the members are virtual,
 * so a derived parser can change the layout or single steps.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using log4net;
using Siemens.Automation.PMC.Business.CsvExportImport;
using Siemens.Automation.PMC.Business.MassParameterization.Data;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.MassParameterization.ExportImport
{
	internal class MassParameterizationFileParserStrategy_V10
	{
		protected ICsvImporter Importer;
		/// <summary>
		/// Protected and mutable so a derived parser can supply another row layout.
		/// </summary>
		protected ICoordinateProvider m_CoordinateProvider = new CoordinateProviderV10();

		private class CoordinateProviderV10 : ICoordinateProvider
		{
			/// <summary>
			/// With 14 communication rows starting at row 3, rows 3 to 16 are used and parameter
			/// rows start at 3 + 14 = 17.
			/// </summary>
			public int DeviceNameRow { get { return 2; } }
			public int CommunicationParametersRowStart { get { return 3; } }
			public int PropertiesRowStart { get { return 17; } }
		}

		public static string FileFilter
		{
			// Uses the "caption|pattern" filter format of file dialogs, with the caption taken
			// from resources.
			get { return string.Format( "{0}|*.csv", Resource.MassParameterFileFilter ); }
		}

		internal MassParameterizationFileVersion FileVersion { get; private set; }
		internal CultureInfo Culture { get; private set; }
		
		internal MassParameterizationFileParserStrategy_V10( ICsvImporter importer )
		{
			Importer = importer;
			FileVersion = MassParameterizationFileVersion.Version_1_0;
		}

		internal MassParameterCollection Parse()
		{
			// Must come first: ReadCreationTime parses with this culture, and the builder stores
			// it with the collection.
			Culture = ReadCulture();
			var creationTime = ReadCreationTime( Culture );

			var massParameterCollectionBuilder = new MassParameterCollectionBuilder( ReadCreatorProjectName(), creationTime, Culture );

			foreach ( var deviceName in EnumerateDeviceNames() ) {
				massParameterCollectionBuilder.AddDevice( deviceName, EnumerateParametersOfDevice( deviceName ), ParseCommunicationParameters( deviceName ) );
			}

			return massParameterCollectionBuilder.Build();
		}

		internal virtual CultureInfo ReadCulture()
		{
			try {
				// Only CultureNotFoundException is handled here; any other exception thrown while
				// creating the culture propagates to Parse.
				Culture = CultureInfo.CreateSpecificCulture( Importer.GetCellValue( 1, 0 ) );
			} catch ( CultureNotFoundException exception ) {
				s_Logger.ErrorFormat( @"MassParameterizationFileParserStrategy_V10.ReadCulture: could not parse culture, string was: '{0}', exception: {1}", Importer.GetCellValue( 1, 0 ), exception );
				// The invariant culture is returned without being stored, but Parse assigns the
				// result to Culture anyway.
				return CultureInfo.InvariantCulture;
			}

			return Culture;
		}

		internal virtual DateTime ReadCreationTime( CultureInfo culture )
		{
			var result = DateTime.Now;
			// An unparsable time cell is logged and replaced by the current local time, so parsing
			// continues.
			if ( DateTime.TryParse( Importer.GetCellValue( 1, 1 ), culture, DateTimeStyles.None, out result ) ) {
				return result;
			}

			s_Logger.ErrorFormat( @"MassParameterizationFileParserStrategy_V10.ReadCreationTime: could not parse creation time, string was: '{0}'", Importer.GetCellValue( 1, 1 ) );
			return DateTime.Now;
		}

		internal virtual string ReadCreatorProjectName()
		{
			return Importer.GetCellValue( 1, 2 );
		}

		internal virtual IEnumerable<string> EnumerateDeviceNames()
		{
			// Skip(2) passes over the two label columns, and TakeWhile stops at the first blank
			// cell: cells x, y, A, B, blank, C yield only A and B.
			return Importer.GetRow( m_CoordinateProvider.DeviceNameRow ).Skip( 2 ).TakeWhile( x => !string.IsNullOrEmpty( x ) );
		}

		internal virtual IEnumerable<MassParameter> EnumerateParametersOfDevice( string deviceName )
		{
			// Runs lazily, so the column search happens when AddDevice enumerates the sequence; an
			// unknown name yields nothing.
			var deviceColumn = FindDevice( deviceName );
			if ( deviceColumn == -1 ) {
				yield break;
			}

			// Scans from the first parameter row to the end; rows whose column 0 is not a number
			// from 0 to 65535 are skipped, including header lines.
			for ( int row = m_CoordinateProvider.PropertiesRowStart; row < Importer.RowCount; row++ ) {
				ushort id;
				if ( UInt16.TryParse( Importer.GetCellValue( row, 0 ), out id ) ) {
					yield return new MassParameter( StorageId.FromId( id ), Importer.GetCellValue( row, 1 ), Importer.GetCellValue( row, deviceColumn ) );
				}
			}
		}

		protected virtual int FindDevice( string name )
		{
			// Returns the first column holding the name, so a repeated device name always maps to
			// its leftmost column, and -1 if none matches.
			for ( int column = 2; column < Importer.GetRow( m_CoordinateProvider.DeviceNameRow ).Length; ++column ) {
				if ( Importer.GetCellValue( m_CoordinateProvider.DeviceNameRow, column ) == name ) {
					return column;
				}
			}
			return -1;
		}

		protected virtual MassParameterCommunicationParameters ParseCommunicationParameters( string deviceName )
		{
			var deviceColumn = FindDevice( deviceName );
			var row = m_CoordinateProvider.CommunicationParametersRowStart;

			var communicationParameters = new MassParameterCommunicationParameters();
			// Reading stops at the first row whose column 0 lacks "C_"; tags outside C_1 to C_14
			// match no case and are ignored, and settings without a row stay null.
			while ( row < Importer.RowCount && Importer.GetCellValue( row, 0 ).Contains( "C_" ) ) {
				switch ( Importer.GetCellValue( row, 0 ) ) {
					case "C_1":
						communicationParameters.PCInterface = Importer.GetCellValue( row, deviceColumn );
						break;
					case "C_2":
						communicationParameters.ModbusAddress = Importer.GetCellValue( row, deviceColumn );
						break;
					case "C_3":
						communicationParameters.ProfibusAddress = Importer.GetCellValue( row, deviceColumn );
						break;
					case "C_4":
						communicationParameters.Rs485BaudRate = Importer.GetCellValue( row, deviceColumn );
						break;
					case "C_5":
						communicationParameters.Rs485Bits = Importer.GetCellValue( row, deviceColumn );
						break;
					case "C_6":
						communicationParameters.Rs485Protocol = Importer.GetCellValue( row, deviceColumn );
						break;
					case "C_7":
						communicationParameters.TcpHostAddress = Importer.GetCellValue( row, deviceColumn );
						break;
					case "C_8":
						communicationParameters.TcpPort = Importer.GetCellValue( row, deviceColumn );
						break;
					case "C_9":
						communicationParameters.TcpGateway = Importer.GetCellValue( row, deviceColumn );
						break;
					case "C_10":
						communicationParameters.TcpGatewayPort = Importer.GetCellValue( row, deviceColumn );
						break;
					case "C_11":
						communicationParameters.TcpSubnetMask = Importer.GetCellValue( row, deviceColumn );
						break;
					case "C_12":
						communicationParameters.TcpMacAddress = Importer.GetCellValue( row, deviceColumn );
						break;
					case "C_13":
						communicationParameters.TcpProtocol = Importer.GetCellValue( row, deviceColumn );
						break;
					case "C_14":
						communicationParameters.DeviceInterface = Importer.GetCellValue( row, deviceColumn );
						break;
				}
				++row;
			}

			return communicationParameters;
		}

		/// <summary>
		/// One log4net logger per class, named after the declaring type.
		/// </summary>
		private static readonly ILog s_Logger = LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );
	}
}
