/*
 * Keeps one device's parameters keyed by StorageId, so adding a parameter whose StorageId already
 * exists replaces the earlier one. The device type is derived on demand from the parameter stored
 * under StorageId.TypeId, and a shared Empty device serves as the not-found result for collection
 * lookups.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.MassParameterization.Data
{
	public class MassParameterDevice: IEnumerable<MassParameter>
	{
		internal bool IsEmpty { get; private set; }
		internal int ParameterCount { get { return DataDictionary.Count; } }

		internal MassParameterCommunicationParameters CommunicationParameters { get; set; }
		
		/// <summary>
		/// Keys are unique, so ParameterCount is the number of distinct storage ids, not the number
		/// of AddParameter calls.
		/// </summary>
		protected readonly Dictionary<StorageId, MassParameter> DataDictionary = new Dictionary<StorageId, MassParameter>();

		public string DeviceName { get; private set; }
		public TypeId TypeId
		{
			get
			{
				// The sentinel and parameterless devices both yield TypeId.Empty without any
				// lookup.
				if ( IsEmpty || ParameterCount == 0 ) {
					return TypeId.Empty;
				}

				var typeIdParameter = GetParameter( StorageId.TypeId );
				if ( typeIdParameter.IsEmpty ) {
					return TypeId.Empty;
				}

				return TypeId.FromString( typeIdParameter.Value );
			}
		}

		public MassParameterDevice( string deviceName )
		{
			DeviceName = deviceName;
			IsEmpty = false;
		}

		public MassParameter GetParameter( StorageId storageId )
		{
			MassParameter parameter;
			if ( DataDictionary.TryGetValue( storageId, out parameter ) ) {
				return parameter;
			}
			// Returns a new default MassParameter instead of null, so callers can test IsEmpty
			// without a null check.
			return new MassParameter();
		}

		public void AddParameter( MassParameter parameter )
		{
			if ( parameter == null || parameter.IsEmpty ) {
				return;
			}

			// Indexer assignment overwrites any existing entry with the same StorageId.
			DataDictionary[ parameter.StorageId ] = parameter;
		}

		public IEnumerator<MassParameter> GetEnumerator()
		{
			// Order follows Dictionary enumeration, which is not guaranteed to match insertion
			// order.
			return DataDictionary.Values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		internal static MassParameterDevice Empty = new MassParameterDevice( "" ) { IsEmpty = true };
	}
}
