/*
 * Holds a price per unit that applies over a validity period with a priority. CompareTo orders
 * entries by start, then end, then priority, and FindMinimalPriority scans any prioritized list
 * for its lowest priority number. GetCostForConsumption converts a consumption through this
 * entry's unit and multiplies it by Cost, returning 0 when no unit is set. The copy constructor
 * copies every field and shares the same Unit reference. TimeRange is a view over ValidFrom and
 * ValidTo that is rebuilt on each read.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Reflection;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Common;

namespace Siemens.Automation.PMC.Base.DOM.CostCenters
{
    /// <summary>
    /// Represents cost for a time period - like 10€ per kWh betwee january 2007 and february 2007
    /// </summary>
    public class CostsWithValidity : IComparable<CostsWithValidity>, IObjectWithValidity, IObjectWithTimeRange, IObjectWithPriority
    {
        #region Public Variables
        /// <summary>
        /// Price per unit of the unit field. The field is public and writable, so it can change
        /// after construction.
        /// </summary>
        public double Cost;

        private Unit unit = null;
        #endregion

        #region Private Variables
        private string displayText = "";
        #endregion

        #region Construction
        /// <summary>
        /// Start and end are stored as given, without checking that start comes first; unit may be
        /// null, which makes GetCostForConsumption return 0.
        /// </summary>
        public CostsWithValidity(DateTime start, DateTime end, double inCost, int inPrio, Unit unit)
        {
            this.validFrom = start;
            this.validTo = end;
            this.priority = inPrio;
            this.Cost = inCost;
            this.unit = unit;
        }

        public CostsWithValidity(CostsWithValidity from)
        {
            validFrom = from.validFrom;
            validTo = from.validTo;
            Cost = from.Cost;
            displayText = from.displayText;
            priority = from.priority;
            unit = from.unit;

        }
        #endregion

        /// <summary>
        /// Example: two entries with equal start and end and priorities 2 and 5 compare as negative
        /// through the priority step. other must not be null, because its fields are read directly.
        /// </summary>
        public int CompareTo(CostsWithValidity other)
        {
            int result = validFrom.CompareTo(other.validFrom);
            if (result == 0)
            {
                result = validTo.CompareTo(other.validTo);
            }
            if (result == 0)
            {
                result = priority.CompareTo(other.priority);
            }
            return result;
        }

        public override string ToString()
        {
            StringBuilder S = new StringBuilder();
            S.Append(validFrom.ToString());
            S.Append(" -> ");
            S.Append(validTo.ToString());
            S.Append(" | cost: ");
            S.Append(Cost);
            S.Append(" | prio: ");
            S.Append(priority);
            S.Append(" | unit: ");
            S.Append(unit);
            return S.ToString();
        }

        /// <summary>
        /// Calculate the cost for an consumption using the cost values held by this CostsWithValidity object.
        /// </summary>
        /// <param name="consumption"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        public double GetCostForConsumption(double consumption, Unit unit)
        {
            log4net.ILog logger = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

            if (this.unit != null)
            {
                // The caller's unit is dereferenced here for logging, so a null unit argument
                // throws whenever this entry has a unit.
                logger.Info("GetCostForConsumption - consumption:" + consumption + ", this.unit:" + this.unit.ToString()
                    + ", unit:" + unit.ToString());

                // The Convert result is multiplied by Cost. For example, a converted amount of
                // 1500 with Cost 0.2 gives 300.
                double result = this.unit.Convert(unit, consumption) * this.Cost;

                logger.Info("GetCostForConsumption - returning:" + result);

                return result;
            }
            else
            {
                logger.Info("GetCostForConsumption - returning 0");
                // With no unit no conversion can be made, so the cost is reported as 0 instead of
                // raising an error.
                return 0;
            }
        }


        public Unit Unit
        {
            get { return this.unit; }
        }

        public string DisplayText
        {
            // Built from ToString on every read; the displayText field is not used here.
            get { return this.ToString(); }
        }

        /// <summary>
        /// Starts at int.MaxValue, so an empty list returns int.MaxValue and a null list throws.
        /// Example: priorities 3, 1 and 4 give 1.
        /// </summary>
        public static int FindMinimalPriority<T>(IList<T> fromList) where T : IObjectWithPriority
        {
            int result = int.MaxValue;
            foreach (T item in fromList)
            {
                if (item.Priority < result)
                {
                    result = item.Priority;
                }
            }
            return result;
        } 

        #region IObjectWithValidity Members
        private System.DateTime validFrom;

        /// <summary>
        /// Start of the validity
        /// </summary>
        public System.DateTime ValidFrom
        {
            get { return validFrom; }
            set { validFrom = value; }
        }

        private System.DateTime validTo;

        /// <summary>
        /// End of the validity
        /// </summary>
        public System.DateTime ValidTo
        {
            get { return validTo; }
            set { validTo = value; }
        }
        #endregion

        #region IConfigurableElement Members


        public int ID
        {
            // Reading ID always throws Exception for this type.
            get { throw new Exception("The method or operation is not implemented."); }
        }



        #endregion

        #region IObjectWithTimeRange Members

        public TimeRange TimeRange
        {
            get
            {
                // A new TimeRange is created per read, so changing the returned value does not
                // alter this entry; assign the property to change the period.
                return new TimeRange(validFrom, validTo);
            }
            set
            {
                // Setting goes through the ValidFrom and ValidTo setters, copying Start and End
                // separately.
                ValidFrom = value.Start;
                ValidTo = value.End;
            }
        }
        #endregion

        #region IObjectWithPriority Members


        /// <summary>
        /// Defaults to 0 when not given; lower values sort first in CompareTo.
        /// </summary>
        private int priority = 0;

        public int Priority
        {
            get
            {
                return this.priority;
            }
            set
            {
                this.priority = value;
            }
        }
        #endregion
    }
}
