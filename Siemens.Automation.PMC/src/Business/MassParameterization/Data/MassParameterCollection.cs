/*
 * Stores parsed or collected devices in insertion order and also indexes them by device name, so
 * lookups by name and by position stay consistent. Add silently drops null devices, empty sentinel
 * devices and repeated names, so the first device with a given name wins. Failed lookups return
 * MassParameterDevice.Empty instead of throwing. The builder wraps a non-empty collection: callers
 * create it with header data, call AddDevice once per device, then take the result from Build.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Siemens.Automation.PMC.Utils;
using DevExpress.XtraPrinting.Native;
using log4net;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.MassParameterization.Data
{
	public class MassParameterCollection: IEnumerable<MassParameterDevice>
	{
		internal string ProjectName { get; private set; }
		internal CultureInfo Culture { get; private set; }
		internal DateTime CreationTime { get; private set; }

		/// <summary>
		/// True only for collections made with the parameterless constructor; the header
		/// constructor always sets it to false.
		/// </summary>
		internal bool IsEmpty { get; private set; }

		public int ParameterCount
		{
			// Reports the widest device, e.g. devices holding 3 and 5 parameters give 5; the Any
			// check avoids Max throwing on an empty list.
			get { return !m_DataList.Any() ? 0 : m_DataList.Max( x => x.ParameterCount ); }
		}

		public int DeviceCount
		{
			get { return m_DataList.Count; }
		}

		public MassParameterDevice this[ int index ]
		{
			get
			{
				if ( index < 0 || index >= m_DataList.Count ) {
					return MassParameterDevice.Empty;
				}

				return m_DataList[ index ];
			}
		}

		readonly List<MassParameterDevice> m_DataList = new List<MassParameterDevice>();
		/// <summary>
		/// Mirrors m_DataList entry for entry; it serves duplicate checks and name lookup, while
		/// the list fixes enumeration and index order.
		/// </summary>
		readonly Dictionary<string, MassParameterDevice> m_DataDictionary = new Dictionary<string, MassParameterDevice>();

		public MassParameterCollection()
		{
			IsEmpty = true;
		}

		public MassParameterCollection( string projectName, DateTime creationTime,CultureInfo culture = null )
		{
			ProjectName = projectName;
			CreationTime = creationTime;
			IsEmpty = false;
			// A null culture falls back to the calling thread's current culture at construction
			// time.
			Culture = culture ?? System.Threading.Thread.CurrentThread.CurrentCulture;
		}

		internal void Add( MassParameterDevice device )
		{
			if(device == null || device.IsEmpty) {
				return;
			}

			// A later device with an already stored name is discarded without notice, not merged
			// or replaced.
			if( m_DataDictionary.ContainsKey( device.DeviceName ) ) {
				return;
			}

			m_DataDictionary.Add( device.DeviceName, device );
			m_DataList.Add( device );
		}

		internal MassParameterDevice Get( string deviceName )
		{
			MassParameterDevice device;
			if ( m_DataDictionary.TryGetValue( deviceName, out device ) ) {
				return device;
			}

			return MassParameterDevice.Empty;
		}

		public IEnumerator<MassParameterDevice> GetEnumerator()
		{
			return m_DataList.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	/// <summary>
	/// Assembles one collection instance; Build hands out that same instance, so AddDevice calls
	/// made after Build still change the returned collection.
	/// </summary>
	internal class MassParameterCollectionBuilder
	{
		readonly MassParameterCollection m_Collection;

		internal MassParameterCollectionBuilder( string projectName, DateTime creationTime, CultureInfo culture )
		{
			m_Collection = new MassParameterCollection( projectName, creationTime, culture );
		}

		internal void AddDevice( string deviceName, IEnumerable<MassParameter> parameters, MassParameterCommunicationParameters communicationParameters )
		{
			var deviceParameterCollection = new MassParameterDevice( deviceName );
			// Enumerates the parameter sequence here, so lazily yielded parser iterators run at
			// this point; the device drops null or empty parameters and lets a later StorageId
			// replace an earlier one.
			parameters.ForEach( deviceParameterCollection.AddParameter );
			deviceParameterCollection.CommunicationParameters = communicationParameters;
			// The device may still be rejected here if its name is already present.
			m_Collection.Add( deviceParameterCollection );
		}

		internal MassParameterCollection Build()
		{
			return m_Collection;
		}
	}
}
