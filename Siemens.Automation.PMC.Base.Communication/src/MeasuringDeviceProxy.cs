namespace Siemens.Automation.PMC.Base.Communication
{
	using System;
	using System.Collections.Generic;
	using Siemens.Automation.PMC.Base.DOM;
	using Siemens.Automation.PMC.Base.DOM.Framework;
	using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
	using Siemens.Automation.PMC.Base.DOM.Runtime;
	using Siemens.Automation.PMC.Base.DOM.Runtime.Entities;
	using Siemens.Automation.PMC.Base.Datatypes;
	using Siemens.Automation.PMC.Base.Datatypes.Enums;
	using Siemens.Automation.PMC.Base.DOM.Common.Entities;

	/// <summary>
	/// MeasuringDeviceProxy
	/// </summary>
	public class MeasuringDeviceProxy : BaseProxy
	{
		#region private variables

		/// <summary>
		/// Cached device configuration; null means it is fetched again on the next Configuration
		/// access.
		/// </summary>
		private IHmiDevice mdConfiguration = null;
		private Int32 mdID = IDGenerator.Empty;

		#endregion private variables

		#region Constructor

		/// <summary>
		/// Parameterized Constructor
		/// </summary>
		protected MeasuringDeviceProxy(Int32 id, SessionDataDistributor sessionDataDistributor)
			: base(sessionDataDistributor)
		{
			this.mdID = id;
			this.mdConfiguration = null;
		}

		#endregion Constructor

		#region Protected events

		/// <summary>
		/// On Project status changed events
		/// </summary>
		public override void OnProjectStatusChanged(ProjectStatus projectStatus)
		{
			base.OnProjectStatusChanged(projectStatus);

			switch (projectStatus)
			{
				case ProjectStatus.DownloadEnd:
				case ProjectStatus.ServerOnline:
				case ProjectStatus.UserLoggedOff:
					{
						// These statuses can mean the device configuration on the server changed
						// or no longer applies, so the cache is cleared and reloaded lazily.
						this.mdConfiguration = null;
					}
					break;
			}
		}

		#endregion Protected events

		#region Public Methods

		/// <summary>
		/// Get instance for a measuring device proxy based upon passed ID.
		/// </summary>
		/// <param name="mdID">Integer value that must be an mdId present in dictionary</param>
		/// <param name="sessionDataDistributor">SessionDataDistributor in which
		/// measuring device dataproviders and config are to be searched.</param>
		public static MeasuringDeviceProxy GetInstance(
			IHmiDataObject dataObject,
			SessionDataDistributor sessionDataDistributor,
			Int32 mdID)
		{
			MeasuringDeviceProxy measuringDeviceProxy = null;

			// Returns null when any argument is missing or mdID is IDGenerator.Empty; callers must
			// check for null.
			if ((mdID != IDGenerator.Empty) && (sessionDataDistributor != null) && (dataObject != null)
				)
			{
				// One proxy per device ID and distributor, shared by all data objects; a later
				// call for the same ID attaches another data object to the existing proxy.
				if (sessionDataDistributor.MeasuringDeviceProxyDictionary.
					TryGetValue(mdID, out measuringDeviceProxy) == true)
				{
					//We found it...now attach data object to it...
					measuringDeviceProxy.AttachDataObject(dataObject);
				}
				else
				{
					//Not found....create a new one...add to dictionary and return...
					measuringDeviceProxy = new MeasuringDeviceProxy(mdID, sessionDataDistributor);

					measuringDeviceProxy.AttachDataObject(dataObject);

					// The proxy is registered only after its first data object is attached, so a
					// proxy found in the dictionary always has one.
					sessionDataDistributor.MeasuringDeviceProxyDictionary[mdID] = measuringDeviceProxy;
				}
			}

			return measuringDeviceProxy;
		}

		/// <summary>
		/// Get a IHmiDevice Object for a this proxy.
		/// </summary>
		public IHmiDevice Configuration
		{
			get
			{
				if (mdConfiguration != null)
				{
					// A cached value is returned without checking mdID or the distributor again.
					return mdConfiguration;
				}

				if ((mdID != IDGenerator.Empty) && (this.SessionDataDistributor != null))
				{
					// A null result is not cached, so a failed lookup is retried on every access.
					mdConfiguration = this.SessionDataDistributor.GetMeasuringDeviceConfig(mdID, false);

					return mdConfiguration;
				}

				return null;
			}
		}

		/// <summary>
		/// Get measuring point ids in a particular slot for this measuring device object.
		/// </summary>
		public Int32 GetMeasuringPointInSlot(MeasuringPointSlotEnum slot)
		{
			Int32 mpId = IDGenerator.Empty;      // By default, set to invalid ID.

			// Configuration may hit the distributor here, and a second time below if the first
			// lookup returned null.
			if (this.Configuration != null)
			{
				//Found an IHmiDevice object...
				//Get mpId relevant to passed slot
				mpId = this.Configuration.GetMeasuringPointIDInSlot(slot);
			}

			//Returns an invalid ID if no config object is available
			//or if no MP object is found in slot.

			return mpId;
		}

		/// <summary>
		/// Method to find out a list of measuring points whose update rate is equal to slowest
		/// update rate of the device and are non-safety in the device which corresponds to this
		/// proxy. Returns an empty list if none are found.
		/// </summary>
		public List<Int32> GetAssociatedMeasuringPointIDs()
		{
			// Unlike the other members this does not check SessionDataDistributor for null.
			return this.SessionDataDistributor.GetAssociatedMeasuringPointIDsForDevice(this.mdID);
		}

		#endregion Public Methods
	}
}
