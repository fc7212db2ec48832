/*
 * Holds consumption and cost figures for cost centers and their mediums, and rolls them up through
 * a tree of cost centers. Each result keeps its own Consumption and Costs, which are filled
 * through the ICostSummer adders. Its SumConsumption and SumCosts also include descendants and are
 * set by the code that builds the tree. A cost-center result lists its medium results and its
 * child cost-center results. AddChild merges a child's medium sums into the matching parent
 * medium, converting one side first when the two units share a base unit but differ.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.Tasks;

namespace Siemens.Automation.PMC.Base.Reporting.ReportCA
{


	/* this class holds worked time and cost for
	 * one test*/
	abstract class CCCalcResult: ICostSummer
	{
		protected static readonly ILog logger = 
			LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		public double Consumption = 0;//please never use namespace Datatpes.Runtime.Consumption here as variable name as it overlaps with the namespace!
		public double Costs = 0;
		/// <summary>
		/// The adders below never touch the Sum fields; callers first set them from the own values
		/// and then add child totals, as AddChild does.
		/// </summary>
		public double SumConsumption = 0;
		public double SumCosts = 0;
		public abstract bool HasConsumption { get; }

        public override string ToString()
        {
            return "Consumption=" + Consumption + ",Costs=" + Costs + ",SumConsumption=" + SumConsumption + ",SumCosts=" + SumCosts;
        }

	    //ICostSummer
        public void AddToCosts(double addCosts)
        {
            this.Costs += addCosts;
        }

        public void AddToConsumption(double addConsumption)
        {
            this.Consumption += addConsumption;
        }
        public double GetSumConsumption()
        {
            return this.SumConsumption;
        }
        public double GetSumCosts()
        {
            return this.SumCosts;
        }
        public double GetConsumption()
        {
            return this.Consumption;
        }
        public double GetCosts()
        {
            return this.Costs;
        }
		//End ICostSummer

	}

	/*This class holds worked time, cost
	 * and the unit of the result
	 * for a medium.*/

	class CCMediumResult : CCCalcResult
	{
		public Medium Medium;
        /*the unit might have converted*/
		public Unit Unit;

		/// <summary>
		/// Medium results report true here, while cost-center results return false.
		/// </summary>
		public override bool HasConsumption
		{
			get { return true; }
		}

        public void ConvertToUnit(Siemens.Automation.PMC.Base.DOM.Common.Entities.Unit destUnit)
        {
            logger.Info("ConvertToUnit - this=" + this + ", destUnit=" + destUnit);

            // With the same unit, only SumConsumption is reset to the own value, so the caller
            // can re-add the child totals.
            if (destUnit.PMCEquals(this.Unit))
            {
                this.SumConsumption = this.Consumption;
                return;
            }

            // The converted value replaces the own consumption, and SumConsumption is reset to it.
            // Child totals are not included and must be re-added by the caller, as
            // CCCostcenterResult.ConvertToUnit does. Costs and SumCosts are not changed.
            this.Consumption = destUnit.Convert(this.Unit, this.Consumption);
            this.SumConsumption = this.Consumption;
            // The unit is replaced only after Convert, because the old unit is passed to it as the
            // source.
            this.Unit = destUnit;

            logger.Info("ConvertToUnit end - this=" + this);
        }

        public override string ToString()
        {
            return "medium=" + Medium + ",unit=" + Unit + base.ToString();
        }
    }

    /*this class holds worked time and cost for
	 * a costcenre along with all of its childs
	 ** CCMediumResult*/
	class CCCostcenterResult: CCCalcResult
	{
		public String Name = "";
		public List<CCCostcenterResult> CostcenterResults = 
			new List<CCCostcenterResult>();
		public List<CCMediumResult> MediumResults = 
			new List<CCMediumResult>();

        /// <summary>
        /// Takes the first medium result whose medium type matches, converts it, then recurses into
        /// every child and adds each child's converted sum. The returned SumConsumption therefore
        /// covers the whole subtree in destUnit. It returns null when this cost center has no
        /// result for the medium, and its children are then not visited.
        /// </summary>
        private CCMediumResult ConvertToUnit(Medium medium, Unit destUnit)
        {
            logger.Info("ConvertToUnit - this=" + this + ", medium=" + medium + ", destUnit=" + destUnit);

            CCMediumResult medResCurr = null;
            foreach (CCMediumResult mr in this.MediumResults)
            {
                if (mr.Medium.Type == medium.Type)
                {
                    medResCurr = mr;
                    break;
                }
            }

            if (medResCurr == null)
                return null;

            medResCurr.ConvertToUnit(destUnit);

            foreach (CCCostcenterResult child in this.CostcenterResults)
            {
                CCMediumResult medResChild = child.ConvertToUnit(medium, destUnit);
                if (medResChild != null)
                    medResCurr.SumConsumption += medResChild.GetSumConsumption();
            }
            
            logger.Info("ConvertToUnit end - medResCurr=" + medResCurr);
            return medResCurr;
        }

        public override string ToString()
        {
            return "Name=" + Name + ", " + base.ToString();
        }

		/// <summary>
		/// For each child medium, it looks for a parent medium of the same type whose unit has the
		/// same base unit and aligns the units. It then adds the child medium's sums. A child
		/// medium with no match gets a new, empty parent entry that receives only the child's sums.
		/// Finally, the child's overall sums are added to this result's sums.
		/// </summary>
		public void AddChild(CCCostcenterResult other)
		{
            logger.Info("AddChild - child:" + other);

			foreach (CCMediumResult othMedRes in other.MediumResults)
			{
                CCMediumResult thisMedRes = null;

				// if same medium and same unit
				//if one is ph and the other only a factor to the ph, then they can also
				//be summarized
				foreach( CCMediumResult cmr in MediumResults)
				{
					if (cmr.Medium.Type == othMedRes.Medium.Type &&
                        cmr.Unit.BaseUnitSafe.PMCEquals(othMedRes.Unit.BaseUnitSafe))
					{
						if (!cmr.Unit.PMCEquals(othMedRes.Unit))
						{
							// Both sides end up in the unit with the smaller FactorToBaseUnit.
							// With a parent factor of 1000 and a child factor of 1, this subtree
							// is converted to the child's unit. When the factors are equal, the
							// child's unit also wins.
							if (cmr.Unit.FactorToBaseUnit < othMedRes.Unit.FactorToBaseUnit)
							{
                                other.ConvertToUnit(cmr.Medium, cmr.Unit);
							}
							else
							{
                                this.ConvertToUnit(cmr.Medium, othMedRes.Unit);
							}
						}
                        // After this.ConvertToUnit, cmr already carries the child's unit, so the
                        // sums added below are in one unit.
                        thisMedRes = cmr;
						break;
					}
				}
                
                if (thisMedRes == null)
				{
                    thisMedRes = new CCMediumResult();
                    thisMedRes.Medium = othMedRes.Medium;
                    thisMedRes.Unit = othMedRes.Unit;
                    this.AddMediumResult(thisMedRes);
                    logger.Info("   AddChild - new CCMediumResult created:" + thisMedRes);
				}

                thisMedRes.SumConsumption += othMedRes.GetSumConsumption();
                thisMedRes.SumCosts += othMedRes.GetSumCosts();
			}
			// The child is kept in CostcenterResults so that later unit conversions and
			// GetAllMediumLinks can reach it.
			CostcenterResults.Add(other);
			SumConsumption += other.GetSumConsumption();
			SumCosts += other.GetSumCosts();
            
		}
		public void AddMediumResult(CCMediumResult medRes)
		{
			MediumResults.Add(medRes);
		}
		public override bool HasConsumption
		{
			get { return false; }
		}

        /// <summary>
        /// Builds a depth-first flat list: this node's medium results first, then each child's list
        /// in order. The same medium type can appear once per cost center.
        /// </summary>
        public IList<CCMediumResult> GetAllMediumLinks()
        {
            List<CCMediumResult> l = new List<CCMediumResult>();
            l.AddRange(this.MediumResults);
            foreach (CCCostcenterResult child in this.CostcenterResults)
            {
                l.AddRange(child.GetAllMediumLinks());
            }
            return l;
        }
	}
}
