/*
 * Represents a Crumb definition on one device as a whole-byte element of a compound value. Its bit
 * offset and bit count are the crumb's byte offset and byte count times eight, which is what the
 * compound's packing and unpacking use. Its Content is read and written through Crumb helpers
 * against the device. Most channel queries return fixed values, and the element has no runtime
 * info of its own.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;
using System.Runtime.CompilerServices;

namespace Siemens.Automation.PMC.Business.Devices
{
	[System.Diagnostics.DebuggerDisplay("{Crumb.Name}")]
	public class ParameterSetItemInstanceCrumb : ParameterSetItemInstanceProperty, ICompoundElement
	{
		public Crumb Crumb
		{
			get { return (Crumb)ParameterSetItem; }
		}

		public ParameterSetItemInstanceCrumb(ParameterSetInstances parameterSetInstances, Crumb crumb)
			: base(parameterSetInstances, crumb)
		{
			((IChannel)this).Active = crumb.Active;
		}

		#region IChannel
		/// <summary>
		/// One flag backs both IChannel.Active and ICompoundElement.Active, and the constructor
		/// seeds it from the crumb definition.
		/// </summary>
		bool IChannel.Active { get; set; }

		bool IChannel.CanReceive
		{
			get { return Crumb.CanReceive; }
		}

		bool IChannel.CanSend
		{
			get { return Crumb.CanSend; }
		}

		DisplayFormatType IChannel.DisplayFormat
		{
			get { return DisplayFormatType.Scale; }
			set { }
		}

		string IChannel.DropDownListName
		{
			get { return Crumb.DropDownListName; }
		}

		DropDownCollection IChannel.DropDownCollection
		{
			get { return Crumb.ParameterSet.GetDropDownCollection(Crumb.DropDownListName); }
		}

		bool IChannel.LimitMonitoring
		{
			get { return false; }
		}

		MeasurementFormatType IChannel.MeasurementFormatType
		{
			get { return MeasurementFormatType.None; }
		}

		MeasurementType IChannel.MeasurementType
		{
			get { return MeasurementType.None; }
		}

		int IChannel.MinLimit
		{
			get { return (int)((IProperty)this).MinValue; }
			set { ((IProperty)this).MinValue = value; }
		}

		int IChannel.MaxLimit
		{
			get { return (int)((IProperty)this).MaxValue; }
			set { ((IProperty)this).MaxValue = value; }
		}

		PhaseType IChannel.PhaseType
		{
			get { return PhaseType.None; }
		}

		int IChannel.Scale
		{
			get { return 0; }
		}

		int IChannel.SourceID
		{
			get { return 0; }
		}

		string IChannel.Unit
		{
			get { return Crumb.Unit; }
			set {  }
		}

		IRuntimeInfo IChannel.GetRuntimeInfoBase()
		{
			return new RuntimeInfoNullObject();
		}

		/// <summary>
		/// Unlike GetRuntimeInfoBase, which returns a RuntimeInfoNullObject, this returns null, so
		/// callers that use the result have to test for null.
		/// </summary>
		IRuntimeInfo IChannel.GetRuntimeInfoDetails()
		{
			return null;
		}
		#endregion

		#region ICompoundElement
		bool ICompoundElement.Active
		{
			get { return ((IChannel)this).Active; }
			set { ((IChannel)this).Active = value; }
		}

		int ICompoundElement.BitOffset
		{
			// Crumbs are byte-aligned: CrumbOffset 2 with CrumbCount 1 gives BitOffset 16 and
			// BitCount 8, so DistributeBitCrumb shifts by 0 and applies no mask.
			get { return Crumb.CrumbOffset * 8; }
		}

		int ICompoundElement.BitCount
		{
			get { return Crumb.CrumbCount * 8; }
		}

		int ICompoundElement.ByteOffset
		{
			get { return Crumb.CrumbOffset; }
		}

		int ICompoundElement.ByteCount
		{
			get { return Crumb.CrumbCount; }
		}

		Properties.ICompound ICompoundElement.Compound
		{
			// Resolves the owning compound instance by the crumb's CrumbProperty among this
			// device's parameter set instances.
			get { return ParameterSetInstances.Get<ICompound>(Crumb.CrumbProperty); }
		}

		byte[] ICompoundElement.Content
		{
			get { return Properties.Crumb.GetContent(ParameterSetInstances.Device, this); }
			set { Properties.Crumb.SetContent(ParameterSetInstances.Device, this, value); }
		}

		long ICompoundElement.GroupMask
		{
			get { return 0; }
		}

		bool ICompoundElement.IsEvaluationOnUploadNeeded
		{
			get { return Crumb.IsEvaluationOnUploadNeeded; }
			set { Crumb.IsEvaluationOnUploadNeeded = value; }
		}

		void ICompoundElement.SetValueWithCheckIsEvaluationOnUploadNeeded(object value, int scale)
		{
			// When upload evaluation is flagged, the value goes through SetValue and scale is not
			// passed; otherwise it is stored directly into Value with scale.
			if (((ICompoundElement)this).IsEvaluationOnUploadNeeded)
			{
				((ICompoundElement)this).SetValue(value);
			}
			else
			{
				((ICompoundElement)this).Value.SetValue(value, scale);
			}
		}

		/// <summary>
		/// All three GetBitCrumbValue overloads return 0 for a crumb, as does GroupMask.
		/// </summary>
		double ICompoundElement.GetBitCrumbValue()
		{
			return 0;
		}

		double ICompoundElement.GetBitCrumbValue(ushort[] transportValue)
		{
			return 0;
		}

		long ICompoundElement.GetBitCrumbValue(double value)
		{
			return 0;
		}
		#endregion
	}
}
