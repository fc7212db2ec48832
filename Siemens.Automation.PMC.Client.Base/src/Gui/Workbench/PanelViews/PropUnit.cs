using System.ComponentModel;

using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    /// <summary>
    /// Summary description for PropUnit.
    /// </summary>
    [TypeConverter(typeof(PropertyConverter))]
    internal class PropUnit
    {
        // define the attributs
        private double faktor = 1;

        /// <monitoringView>
        /// Unit base
        /// </monitoringView>
        private string baseUnit = "";

        /// <monitoringView>
        /// Unit measurement
        /// </monitoringView>
        private string unit = "";

        /// <summary>
        /// Constructor of class Unit.
        /// </summary>
        ///
        public PropUnit(Unit dOMUnit)
        {
            // Unit is always taken from the domain object, whereas BaseUnit stays empty when the
            // domain unit has no base unit.
            this.unit = dOMUnit.Name;

            if (dOMUnit.BaseUnit != null)
            {
                this.baseUnit = dOMUnit.BaseUnit.Name;
            }                       
        }

        /// <summary>
        /// Constructor of class Unit.
        /// </summary>
        ///
        public PropUnit()
        {            
            // A factor of 1 leaves values as they are, so an instance nobody configures changes
            // nothing.
            faktor   = 1; // set value 1
        }

        /// <summary>
        /// To get Unit Faktor
        /// </summary>
        ///
        /// <returns> Unit Faktor </returns>
        ///
        public double Faktor
        {
            // Faktor is exposed to the property grid through PropertyConverter, so a value typed
            // there is stored as it is.
            get
            {
                return faktor;
            }
            set
            {
                faktor = value;
            }
        }

        /// <summary>
        /// To set Unit BaseUnit
        /// </summary>
        ///
        /// <returns> Unit BaseUnit </returns>
        ///
        public string BaseUnit
        {
            get
            {
                return baseUnit;
            }
            set
            {
                baseUnit = value;
            }
        }

        /// <summary>
        /// To set Unit Measurement
        /// </summary>
        ///
        /// <returns> Unit Measurement </returns>
        ///
        public string Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
            }
        }


    }
}
