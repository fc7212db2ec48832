using System;
using System.Collections.Generic;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Framework;
using System.Threading;

namespace Siemens.Automation.PMC.Base.DOM.MeasuringPoints
{
	/// <summary>
	/// MeasuringPointSlot implements a single slot on a measuring point. Since
	/// a measuring point can hold a variety of measuring values, the concrete set
	/// or subset of measuring values should be stored in MeasuringPointSlot objects.
	/// 
	/// MeasuringPointSlot objects are assigned to MeasuringPoint as a map, where the
	/// exact reading of the MeasuringPointSlot is used as key.
	/// 
	/// Note that it is assumed that you declare class-instances, which serve as singletons,
	/// as static!
	/// </summary>
	[Serializable()]
	public class MeasuringPointSlot
	{
		#region static members

		/*
		 * Concrete instances of MeasuringPointSlot objects
		 * can be obtained from here. The values are typed
		 * from MeasuringPointSlotEnum.
		 */
		static readonly MeasuringPointSlot SlotV1;

		static readonly MeasuringPointSlot SlotV2;

		static readonly MeasuringPointSlot SlotV3;

		static readonly MeasuringPointSlot SlotI1;

		static readonly MeasuringPointSlot SlotI2;

		static readonly MeasuringPointSlot SlotI3;

        static readonly MeasuringPointSlot SlotIN;
			
		static readonly MeasuringPointSlot SlotPowerFactor1;

		static readonly MeasuringPointSlot SlotPowerFactor2;

		static readonly MeasuringPointSlot SlotPowerFactor3;

		static readonly MeasuringPointSlot SlotPowerFactor;

		static readonly MeasuringPointSlot SlotActivePower;

		static readonly MeasuringPointSlot SlotReactivePower;

		static readonly MeasuringPointSlot SlotApparentPower;

		static readonly MeasuringPointSlot SlotActiveEnergy;

		static readonly MeasuringPointSlot SlotReactiveEnergy;

		/*
		 * All routines refer to this map to get concrete
		 * instances of pre-defined MeasuringPointSlot objects.
		 * It's actually used by GetPredefinedSlot().
		 * 
		 * All singletons must be registered in this map!
		 */
		static Dictionary<MeasuringPointSlotEnum, MeasuringPointSlot> predefinedSlots;
	
		/// <summary>
		/// Return singleton instance of specified MeasuringPointSlot.
		/// </summary>
		/// <param name="slot">The MeasuringPointSlotEnum of the searched MeasuringPointSlot.</param>
		/// <returns>The MeasuringPointSlot-object of the defined MeasuringPointSlotEnum.</returns>
		public static MeasuringPointSlot GetPredefinedSlot(MeasuringPointSlotEnum slot)
		{
			return (MeasuringPointSlot) predefinedSlots[slot];
		}

		#endregion
		
		#region member variables
		MeasuringPointSlotEnum slotType;

		private ResourceText label;

		private ResourceText labelWye;
		private ResourceText labelDelta;
		#endregion

		#region construction
		/// <summary>
		/// This static constructor initializes all default singletons
		/// </summary>
		static MeasuringPointSlot()
		{
			SlotV1 = new MeasuringPointSlot(MeasuringPointSlotEnum.V1);
			SlotV2 = new MeasuringPointSlot(MeasuringPointSlotEnum.V2);
			SlotV3 = new MeasuringPointSlot(MeasuringPointSlotEnum.V3);
			SlotI1 = new MeasuringPointSlot(MeasuringPointSlotEnum.I1);
			SlotI2 = new MeasuringPointSlot(MeasuringPointSlotEnum.I2);
			SlotI3 = new MeasuringPointSlot(MeasuringPointSlotEnum.I3);
            SlotIN = new MeasuringPointSlot(MeasuringPointSlotEnum.IN);
			SlotPowerFactor1 = new MeasuringPointSlot(MeasuringPointSlotEnum.PowerFactor1);
			SlotPowerFactor2 = new MeasuringPointSlot(MeasuringPointSlotEnum.PowerFactor2);
			SlotPowerFactor3 = new MeasuringPointSlot(MeasuringPointSlotEnum.PowerFactor3);
			SlotPowerFactor = new MeasuringPointSlot(MeasuringPointSlotEnum.PowerFactor);
			SlotActivePower = new MeasuringPointSlot(MeasuringPointSlotEnum.ActivePower);
			SlotReactivePower = new MeasuringPointSlot(MeasuringPointSlotEnum.ReactivePower);
			SlotApparentPower = new MeasuringPointSlot(MeasuringPointSlotEnum.ApparentPower);
			SlotActiveEnergy = new MeasuringPointSlot(MeasuringPointSlotEnum.ActiveEnergy);
			SlotReactiveEnergy = new MeasuringPointSlot(MeasuringPointSlotEnum.ReactiveEnergy);

			// register all singletons in helper-map
			predefinedSlots = new System.Collections.Generic.Dictionary<MeasuringPointSlotEnum, MeasuringPointSlot>();
			predefinedSlots.Add(SlotV1.SlotType, SlotV1);
			predefinedSlots.Add(SlotV2.SlotType, SlotV2);
			predefinedSlots.Add(SlotV3.SlotType, SlotV3);
			predefinedSlots.Add(SlotI1.SlotType, SlotI1);
			predefinedSlots.Add(SlotI2.SlotType, SlotI2);
			predefinedSlots.Add(SlotI3.SlotType, SlotI3);
		    predefinedSlots.Add(SlotIN.SlotType, SlotIN);
			predefinedSlots.Add(SlotPowerFactor1.SlotType, SlotPowerFactor1);
			predefinedSlots.Add(SlotPowerFactor2.SlotType, SlotPowerFactor2);
			predefinedSlots.Add(SlotPowerFactor3.SlotType, SlotPowerFactor3);
			predefinedSlots.Add(SlotPowerFactor.SlotType, SlotPowerFactor);
			predefinedSlots.Add(SlotActivePower.SlotType, SlotActivePower);
			predefinedSlots.Add(SlotReactivePower.SlotType, SlotReactivePower);
			predefinedSlots.Add(SlotApparentPower.SlotType, SlotApparentPower);
			predefinedSlots.Add(SlotActiveEnergy.SlotType, SlotActiveEnergy);
			predefinedSlots.Add(SlotReactiveEnergy.SlotType, SlotReactiveEnergy);
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="MeasuringPointSlot"/> class.
		/// </summary>
		/// <param name="slotType">The MeasuringPointSlotEnum of the new MeasuringPointSlot.</param>
		public MeasuringPointSlot(MeasuringPointSlotEnum slotType)
		{
			this.slotType = slotType;
		    
			label = new Framework.ResourceText("MeasuringPointSlot_" + Enum.GetName(typeof(MeasuringPointSlotEnum), slotType));

		    if (slotType == MeasuringPointSlotEnum.V1
                || slotType == MeasuringPointSlotEnum.V2
                || slotType == MeasuringPointSlotEnum.V3)
		    {
		        labelWye = new ResourceText(label.ID + "_" + Enum.GetName(typeof(DeviceWiringTypeEnum), DeviceWiringTypeEnum.Wye));
		        labelDelta = new ResourceText(label.ID + "_" + Enum.GetName(typeof(DeviceWiringTypeEnum), DeviceWiringTypeEnum.Delta));
		    }
		    else
		    {
		        labelDelta = labelWye = label;
		    }
		}
		#endregion

		#region properties
		public MeasuringPointSlotEnum SlotType
		{
			get { return slotType; }
		}
		#endregion

		#region public methods
        /// <summary>
        /// Returns the text which shall be displayed for that slot
        /// </summary>
        /// <param name="wiringType">the wiring type of the measuring point to which the slot belongs to</param>
        /// <returns>the displayname, which shall be used for that slot</returns>
        public ResourceText GetLabel(DeviceWiringTypeEnum wiringType)
        {
            if (slotType == MeasuringPointSlotEnum.V1
                || slotType == MeasuringPointSlotEnum.V2
                || slotType == MeasuringPointSlotEnum.V3)
            {
                return (wiringType == DeviceWiringTypeEnum.Wye) ? labelWye : labelDelta;
            }
            else
            {
                return label;
            }
        }

		/// <summary>
		/// Returns a log-able representation of this object as string.
		/// </summary>
		/// <returns>String-representation of whole object-tree.</returns>
		public override string ToString()
		{
			return this.label.GetText(Thread.CurrentThread.CurrentCulture);
		}
		#endregion
	}
}
