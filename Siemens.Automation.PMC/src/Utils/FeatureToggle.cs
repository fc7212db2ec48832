using System;
using Siemens.Automation.PMC.Utils.ModbusLogger;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Utils
{
	public class FeatureToggle
	{
		private readonly List<Feature> m_Features = new List<Feature> ( );

		private static readonly string m_Separator = ";";

		private static readonly FeatureToggle s_Instance = new FeatureToggle ( );

		public static FeatureToggle Instance
		{
			get
			{
				return s_Instance;
			}
		}

		public static bool IsEnabled {
			get;
			set;
		}

		public static Feature Internal
		{
			get
			{
				return Instance.GetFeature ( "Internal" );
			}
		}

		public static Feature SaveParameterSet
		{
			get
			{
				return Instance.GetFeature ( "SaveParameterSet" );
			}
		}

		public static Feature LoadSaveLogs
		{
			get
			{
				return Instance.GetFeature ( "LoadSaveLogs" );
			}
		}

		public static Feature Step7Mode
		{
			get
			{
				return Instance.GetFeature ( "Step7Mode" );
			}
		}

		public static Feature SkipAndLogReadWriteErrors
		{
			get
			{
				return Instance.GetFeature ( "SkipAndLogReadWriteErrors" );
			}
		}

		public static Feature SkipFWCheck
		{
			get
			{
				return Instance.GetFeature ( "SkipFWCheck" );
			}
		}

		public static Feature MeasuredValuesShowRegisterAddresses
		{
			get
			{
				return Instance.GetFeature ( "MeasuredValuesShowRegisterAddresses" );
			}
		}

		public static Feature LogModbusSend
		{
			get
			{
				return Instance.GetFeature ( "LogModbusSend" );
			}
		}

		public static Feature LogModbusReceive
		{
			get
			{
				return Instance.GetFeature ( "LogModbusReceive" );
			}
		}

		public static Feature EnableAnyFirmwareUpdate
		{
			get
			{
				return Instance.GetFeature ( "EnableAnyFirmwareUpdate" );
			}
		}

		public static Feature Enable3VA27
		{
			get
			{
				return Instance.GetFeature ( "Enable3VA27" );
			}
		}

		public static Feature Enable3WL10ProfibusModule
		{
			get
			{
				return Instance.GetFeature ( "Enable3WL10ProfibusModule" );
			}
		}

		public static Feature SkipDeviceValidation
		{
			get
			{
				return Instance.GetFeature ( "SkipDeviceValidation" );
			}
		}

		public static Feature EnableCDC
		{
			get
			{
				return Instance.GetFeature ( "EnableCDC" );
			}
		}

		public static Feature EnableAUXCOM
		{
			get
			{
				return Instance.GetFeature ( "EnableAUXCOM" );
			}
		}

		public static Feature EnableSMARTFUSE
		{
			get
			{
				return Instance.GetFeature ( "EnableSMARTFUSE" );
			}
		}

		public static Feature EnableMCBEM
		{
			get
			{
				return Instance.GetFeature ( "EnableMCBEM" );
			}
		}

		public static Feature EnableMCBAFDDEM
		{
			get
			{
				return Instance.GetFeature ( "EnableMCBAFDDEM" );
			}
		}

		public static Feature Enable3VA37
		{
			get
			{
				return Instance.GetFeature ( "Enable3VA37" );
			}
		}

		public static Feature EnableAllTD
		{
			get
			{
				return Instance.GetFeature ( "EnableAllTD" );
			}
		}

		public FeatureToggle ( )
		{
		}

		static FeatureToggle ( )
		{
			// The registry is filled here, so every static accessor works from first use; a name
			// used by an accessor but absent from this list makes that accessor throw. Names
			// should stay unique, since lookup returns the visitor's result for a match and Load
			// activates every feature carrying a listed name.
			Instance.AddFeature ( new Feature[]
			{
				new Feature("Internal", "Internal", ""),
				new FeatureAction("SaveParameterSet", "Save the actual parameters to file", null),
				new FeatureCategory("EnableDevicesModules", "Enable devices...")
					.Add(new Feature("Enable3WL10ProfibusModule", "Enable 3WL10 Profibus Module", ""))
					.Add(new Feature("Enable3VA27", "Enable 3VA2 3VA7", ""))
					.Add(new Feature("Enable3VA37", "Enable 3VA3 3VA7", ""))
					.Add(new Feature("EnableCDC", "Enable CDC", ""))
					.Add(new Feature("EnableAUXCOM", "Enable AUXCOM", ""))
					.Add(new Feature("EnableSMARTFUSE", "Enable SMARTFUSE", ""))
					.Add(new Feature("EnableMCBEM", "Enable MCBEM", ""))
					.Add(new Feature("EnableMCBAFDDEM", "Enable MCBAFDDEM", "")),

				new Feature("LoadSaveLogs", "Load, Save Logs", ""), 
				new FeatureCategory("LogModbusCommunication", "Log Modbus Communication")
					.Add(new Feature("LogModbusSend", "Log modbus sending to ModbusLog.txt", ""))
					.Add(new Feature("LogModbusReceive", "Log modbus receiving to ModbusLog.txt", ""))
					.Add(new FeatureAction("LogModbusOpen", "Open ModbusLog.txt", ModbusLogger.ModbusLogger.Open)),
				new Feature("Step7Mode", "Step7 Mode", ""),
				new Feature("SkipAndLogReadWriteErrors", "Skip and log read/write errors for 3VA (MCCB) && COM800 (BDS) && TD500 (TD)", ""),
				new Feature("SkipFWCheck",  "Skip firmware check at Device Validation", ""),
				new Feature("SkipDeviceValidation", "Skip Device Validation", ""),
				new Feature("CheckInternalUpdates", "Check for internal updates", ""),
				new Feature("MeasuredValuesShowRegisterAddresses", "Measured values: Show register addresses", ""),
				new Feature("EnableAnyFirmwareUpdate",  "Enable any firmware update", ""),
				new Feature("EnableAllTD",  "Enable any TD", ""),
                
                new FeatureCategory("EnableFirmwareVersion",  "Enable firmware version")
					.Add(new Feature("EnableFirmwareVersionV4_4For3VA_COMx00",  "Enable firmware version v4.4 for 3VA (MCCB) && COMx00 (BDS)", "")),
			} );
		}

		public static void Accept ( IFeatureVisitor visitor )
		{
			Instance.AcceptFeature ( visitor );
		}

		public static void Load ( string features )
		{
			Instance.LoadFeatures ( features );
		}

		public static string Save ( )
		{
			return Instance.SaveFeatures ( );
		}

		public static bool Toggle ( string feature )
		{
			return Instance.ToggleFeature ( feature );
		}

		internal void AcceptFeature ( IFeatureVisitor visitor )
		{
			foreach ( Feature feature in this.m_Features )
			{
				feature.Accept ( visitor );
			}
		}

		internal FeatureToggle AddFeature ( params Feature[] feature )
		{
			this.m_Features.AddRange ( feature );
			return this;
		}

		public Feature GetFeature ( string feature )
		{
			// Search goes through the visitor, so features nested inside categories are found, not
			// only top-level entries.
			FindFeatureVisitor findFeatureVisitor = new FindFeatureVisitor ( ( Feature x ) => x.Name == feature );
			this.AcceptFeature ( findFeatureVisitor );
			if ( !findFeatureVisitor.IsFound )
			{
				// Unknown names throw instead of returning null, so every static accessor and
				// Toggle fails loudly on a misspelled name.
				throw new Exception ( "Feature '" + feature + "' not found" );
			}
			return findFeatureVisitor.Result;
		}

		internal bool IsActiveFeature ( params string[] features )
		{
			// Duplicate names in the argument make ToDictionary throw. With no names, All over an
			// empty set returns true.
			Dictionary<string, bool> dict = ((IEnumerable<string>)features).ToDictionary ( ( string x ) => x, ( string x ) => false );
			DoFeatureVisitor doFeatureVisitor = new DoFeatureVisitor ( delegate ( Feature x )
			{
				// A name counts as active if any visited feature with that name is active.
				if ( dict.ContainsKey ( x.Name ) && x.IsActive )
				{
					dict [ x.Name ] = true;
				}
				return true;
			}, null, null, null );
			this.AcceptFeature ( doFeatureVisitor );
			// True only when every requested name was found active; a name matching no feature
			// stays false.
			return dict.Values.All ( ( bool x ) => x );
		}

		internal void LoadFeatures ( string features )
		{
			// Empty entries are dropped, so "A;;B;" loads A and B, and an empty string activates
			// nothing. A null string throws on Split.
			HashSet<string> set = new HashSet<string> ( features.Split ( new string[]
			{
				FeatureToggle.m_Separator
			}, StringSplitOptions.RemoveEmptyEntries ) );
			DoFeatureVisitor doFeatureVisitor = new DoFeatureVisitor ( ( Feature x ) =>
			{
				// Loading only switches features on; anything already active stays active, so call
				// ResetFeatures first to replace the state rather than merge into it.
				if ( set.Contains ( x.Name ) )
				{
					// Unknown names in the text are ignored without error, so saved text
					// containing names removed from the registry still loads.
					x.IsActive = true;
				}
				return true;
			}, null, null, null );
			this.AcceptFeature ( doFeatureVisitor );
		}

		public void ResetFeatures ( )
		{
			DoFeatureVisitor doFeatureVisitor = new DoFeatureVisitor ( delegate ( Feature x )
			{
				x.IsActive = false;
				return true;
			}, null, null, null );
			this.AcceptFeature ( doFeatureVisitor );
		}

		/// <summary>
		/// Produces the form LoadFeatures reads, e.g. active A and C give "A;C", so a save followed
		/// by a load after ResetFeatures restores the same set.
		/// </summary>
		internal string SaveFeatures ( )
		{
			List<string> names = new List<string> ( );
			DoFeatureVisitor doFeatureVisitor = new DoFeatureVisitor ( delegate ( Feature x )
			{
				if ( x.IsActive )
				{
					names.Add ( x.Name );
				}
				return true;
			}, null, null, null );
			this.AcceptFeature ( doFeatureVisitor );
			return IEnumerableExtensions.ToString ( names, FeatureToggle.m_Separator, null );
		}

		internal bool ToggleFeature ( string feature )
		{
			Feature feature2 = this.GetFeature ( feature );
			// Flips the stored state and returns the new value, e.g. an inactive feature becomes
			// active and true is returned.
			feature2.IsActive = !feature2.IsActive;
			return feature2.IsActive;
		}
	}
}
