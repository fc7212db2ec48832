using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Base.DOM.MeasuringPoints
{
    /// <summary>
    /// MeasuringPoint for Gui
    /// </summary>
    [Serializable]
    public class HmiMp : IMPHmi
    {
        /// <summary>
        /// minimum value of the measuring point
        /// </summary>
        private double scaleMinValue;

        /// <summary>
        /// maximum value of the measuring point
        /// </summary>
        private double scaleMaxValue;

        private string name = string.Empty;
        private string description = string.Empty;
        /// <summary>
        /// is the measuring point active
        /// </summary>
        private bool active;

        /// <summary>
        /// whether the ringBuffer will be used
        /// </summary>
        private bool useRingBuffer;

        /// <summary>
        /// Unit of the measuring point.
        /// </summary>
        private Unit unit;

        /// <summary>
        /// Medium of the measuring point.
        /// </summary>
        private Medium medium;

        /// <summary>
        /// The id of the measuring point, which corresponds in the p20 to the measuring id.
        /// </summary>
        private int id;

        /// <summary>
        /// 
        /// Gets or sets ScaleMinValue.
        /// </summary>
        public double ScaleMinValue
        {
            get
            {
                return scaleMinValue;
            }

            set
            {
                scaleMinValue = value;
            }
        }

        /// <summary>
        /// 
        /// Gets or sets ScaleMaxValue.
        /// </summary>
        public double ScaleMaxValue
        {
            get
            {
                return scaleMaxValue;
            }

            set
            {
                scaleMaxValue = value;
            }
        }

        /// <summary>
        /// 
        /// Gets whether the measuringpoint is active.
        /// </summary>
        public bool Active
        {
            get
            {
                return active;
            }
        }

        /// <summary>
        /// Gets whether the RingBuffer will be used.
        /// </summary>
        public bool UseRingBuffer
        {
            get
            {
                return useRingBuffer;
            }
        }

        public Unit Unit
        {
            get { return unit; }
        }

        public Medium Medium
        {
            get { return medium; }
        }

        /// <summary>
        /// A GUI snapshot belongs to no project, so this is always null.
        /// </summary>
        public ProjectBase Project
        {
            get { return null; }
        }
        public string Name
        {
            get { return name; }
        }
        public string Description
        {
            get { return description; }
        }
        public int ID
        {
            get { return id; }
        }

        private string documentation = string.Empty;

        public string Documentation
        {
            get { return documentation; }
        }

        /// <summary>
        /// Copies every value from the source into a detached snapshot, so later changes to the
        /// source are not seen here.
        /// </summary>
        public HmiMp(IMPHmi from)
        {
            this.scaleMinValue = from.ScaleMinValue;
            this.scaleMaxValue = from.ScaleMaxValue;
            this.active = from.Active;
            this.useRingBuffer = from.UseRingBuffer;
            // The unit is copied only for capacity and work units; any other unit type, or a null
            // unit, leaves the field null.
            if (from.Unit != null)
            {
                if (from.Unit.Type == UnitTypeEnum.Capacity)
                {
                    this.unit = new CapacityUnit(from.Unit as CapacityUnit);
                }
                if (from.Unit.Type == UnitTypeEnum.Work)
                {
                    this.unit = new WorkUnit(from.Unit as WorkUnit);
                }
            }
            // The medium is always copied, so the source must have a non-null medium or this
            // constructor throws.
            this.medium = new Medium(from.Medium);
            this.name = from.Name;
            this.description = from.Description;
            this.id = from.ID;
            this.documentation = from.Documentation;
        }

    }
}
