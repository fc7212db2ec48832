/*
 * Read-only event arguments reporting a download state change for one device entity: the source
 * ID, entity type, new state and a 16-bit error code. All four are fixed in the constructor and
 * only exposed through getters.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Datatypes.Events
{
	/// <summary>
	/// Class for event arguments representing a change of the download runtime data.
	/// </summary>
	public class DownloadChangedEventArgs : EventArgs
	{
		private int sourceID;
		private DeviceEntityTypeEnum entityType;
		private DownloadStateEnum state;
		private ushort errCode;

		#region Constructor

		public DownloadChangedEventArgs(int sourceID, DeviceEntityTypeEnum type, DownloadStateEnum state, ushort errCode)
		{
			this.sourceID = sourceID;
			this.entityType = type;
			this.state = state;
			this.errCode = errCode;
		}

		#endregion
		
		#region Attributes

	    /// <summary>
	    /// Exposes the constructor's sourceID under the shorter name ID.
	    /// </summary>
	    public int ID
	    {
	        get { return sourceID; }
	    }

	    public DeviceEntityTypeEnum EntityType
	    {
	        get { return entityType; }
	    }

	    public DownloadStateEnum State
	    {
	        get { return state; }
	    }

	    public ushort ErrCode
	    {
	        get { return errCode; }
	    }

	    #endregion

		/// <summary>
		/// Produces comma-separated key=value pairs such as
		/// sourceID=7,entityType=...,state=...,errCode=0, with each enum written through its
		/// ToString.
		/// </summary>
		public override string ToString()
		{
			return "sourceID=" + sourceID.ToString() + 
				",entityType=" + entityType.ToString() +
				",state=" + state.ToString() +
				",errCode=" + errCode.ToString();
		}
		
	}
}
