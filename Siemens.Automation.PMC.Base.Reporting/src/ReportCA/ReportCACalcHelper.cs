/*
 * Calculates consumption and costs for a cost-center tree over a requested time range. The static
 * Calc creates an instance that holds the runtime data supplier and starts a recursion. Each cost
 * center narrows the range to its own validity, builds one medium result per medium link, and adds
 * medium costs and prorated fixed costs. It then recurses into its children and merges them
 * through AddChild. A medium result takes its unit and a gap-filled list of tariff windows from
 * the valid supplier agreements. CalcWork then reads each measuring point's work per window,
 * converts and scales it, and adds both consumption and cost.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Interfaces;

namespace Siemens.Automation.PMC.Base.Reporting.ReportCA
{
	class ReportCACalcHelper
	{
		static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        IMeasuringPointRTDataSupplier dataSupplier;
        
        private ReportCACalcHelper(IMeasuringPointRTDataSupplier dataSupplier)
        {
            this.dataSupplier = dataSupplier;
        }

		public static  CCCostcenterResult Calc(Costcenter c, TimeRange inTr, IMeasuringPointRTDataSupplier dataSupplier)
		{
            ReportCACalcHelper helper = new ReportCACalcHelper(dataSupplier);
            return helper.Calc(c,inTr);
		}
            
        private CCCostcenterResult Calc(Costcenter c, TimeRange inTr)
        {
            logger.Info("Calculating for costcenter:" + c.Name);

            CCCostcenterResult cres = new CCCostcenterResult();
            cres.Name = c.Name;

            // Children are calculated with ccTr rather than inTr, so a child never covers time
            // outside its parent's overlap.
            TimeRange ccTr = c.TimeRange.CalcOverlap(inTr);

            /* calculate results for all mediums assigned to this 
                 * cost center*/
            foreach (MediumLink ml in c.MediumLinks)
            {
                logger.Info("   Calculating for the medium:" + ml.Medium.Name);
                cres.AddMediumResult(CalcResult(ml, ccTr));
            }

            /* Calc intermediate result for this costcenter.*/
            foreach (CCMediumResult mr in cres.MediumResults)
            {
                // Only costs are totalled across mediums; the cost center's own Consumption is not
                // set here.
                cres.Costs += mr.Costs;
            }

            logger.Info("   Summary costs for all mediums is:" + cres.Costs);

            // Any FixedCostsTimeFrame other than the two handled below leaves fixed costs at 0.
            double fixedCosts = 0;
            if (c.FixedCostsTimeFrame == Costcenter.FixedCostsTimeFrameEnum.ccValidity)
            {
                DateTime tgTim =  ccTr.End;
                // Fixed costs are prorated by the share of the validity period that the overlap
                // covers. With a 100-day validity, a 10-day overlap and FixedCosts of 1000, the
                // result is 10*1000/100 = 100. Multiplying by the double FixedCosts before
                // dividing keeps the division in floating point.
                fixedCosts =(
                    ((tgTim.Ticks)- ccTr.Start.Ticks)
                    *c.FixedCosts)
                    /
                    (c.ValidTo.Ticks - c.ValidFrom.Ticks);
            }
            else if (c.FixedCostsTimeFrame == Costcenter.FixedCostsTimeFrameEnum.oneYear)
            {
                DateTime tgTim = ccTr.End;
                // FixedCosts is treated as an amount per 365 days: a 73-day overlap gives 73/365 =
                // 0.2 of FixedCosts.
                double i = (tgTim.Ticks - ccTr.Start.Ticks);
                i /= TimeSpan.TicksPerDay;
                i /= 365;
                fixedCosts = i * c.FixedCosts;
            }
            
            
            cres.Costs += fixedCosts;
            logger.Info("   Fixed costs for the costcenter is:" + fixedCosts);

            // SumCosts starts at the own costs before children are merged, because AddChild
            // increments it by each child's SumCosts.
            cres.SumCosts = cres.Costs;

            /* add the result from all childs*/
            foreach (Costcenter child_cc in c.Children)
            {
                cres.AddChild(Calc(child_cc,ccTr));
            }

            logger.Info("Calculating costcenter:" + c.Name + " finished.");
            return cres;
        }
        private CCMediumResult CalcResult(MediumLink ml, TimeRange inTr)
        {
            logger.Info("CalcResult - ml:" + ml.Medium);
            CCMediumResult mr = new CCMediumResult();
            mr.Medium = ml.Medium;

            //pick first final unit from any siteAgreement
            if (ml.SupplyAgreementLinks.Count > 0)
                mr.Unit = ml.SupplyAgreementLinks[0].SupplierAgreement.Unit.WorkBaseUnitSafe;				
            else
            {
                // Without any supplier agreement, the unit falls back to the base unit of the
                // link's measuring points.
                mr.Unit = ml.GetBaseUnitOfContainedMPs().WorkBaseUnitSafe;
                logger.Warn("There is no supplier agreement for mediumlink " + ml);
                logger.Warn("Using " + mr.Unit);
            }
            
            logger.Info("   CalcResult - unit set to:" + mr);

            //get all valid sites...
            List<SupplierAgreementHolder> siteAgreements =
                SupplierAgreementHelpers.FindAllValid(ml, mr.Medium, mr.Unit, inTr);

            TimeRange actTr = inTr;
			
             //for each site agreement
             
            List<CostsWithValidity> siteCwvs = new List<CostsWithValidity>();
            foreach (SupplierAgreementHolder saw in siteAgreements)
            {
                /*Calculates the current timerange
				 * considering the priority*/
                TimeRange actTimRang = actTr.CalcOverlap(saw.TimeRange);

                IList<CostsWithValidity> satariffCwvs = 
                    TariffHelpers.CreateMinimalTariffList(saw.SupplierAgreement, actTimRang);

                foreach (CostsWithValidity cwv in satariffCwvs)
                {
                    cwv.Priority = saw.Priority;
                }
                siteCwvs.AddRange(satariffCwvs);
            }

            /*to avoid undefined situations set unit to 
             * the unit of the site agreement which is valid
             first*/
            if (siteCwvs.Count > 0)
            {
                // A found tariff window overrides the unit chosen above, so consumption is
                // converted into the tariff's unit.
                mr.Unit = siteCwvs[0].Unit;
                logger.Info("   CalcResult - unit set to " + mr.Unit);
            }
            
            IList<CostsWithValidity> neededCwvs = TariffHelpers.FillGaps(
                siteCwvs, inTr);
                        
            /* Send all measuring points related to this medium 
             * link through the calculator.*/
            foreach (MeasuringPointBaseLink mpl in ml.MeasuringPointBaseLinks)
            {
                // Each measuring point link is scaled by its own QuotaForMultiplication; formula
                // measuring points below use a quota of 1.
                CalcWork(this.dataSupplier, mr, inTr, mr.Unit, neededCwvs,  mpl, mpl.MeasuringPointBase.ID, mpl.QuotaForMultiplication);				
            }
            
            foreach (CostCenterFormulaMeasuringPoint ccmp in ml.CCFormulaMeasuringPoints)
            {
                CalcWork(this.dataSupplier, mr, inTr, mr.Unit, neededCwvs,  ccmp, ccmp.ID, 1);				
            }
            
			// The Sum fields start at the own values; child medium sums are added later through
			// AddChild.
			mr.SumCosts = mr.Costs;
			mr.SumConsumption = mr.Consumption;

            logger.Info("   CalcResult - result="+mr);

            return mr;
        }

        internal static void CalcWork(IMeasuringPointRTDataSupplier supplier,ICostSummer mr, TimeRange inTr,
            Unit destUnit, IList<CostsWithValidity> cwvs, IObjectWithValidity ownr, int mpID, double quota)
        {
            IMeasuringPointRTData mBase = supplier.GetMPRuntimeData(mpID);
            // A point that cannot supply median raster values is logged and skipped, adding
            // nothing to mr.
            if (!mBase.CanSupply(MeasurementTypeEnum.MedianRaster))
            {
                logger.Error("MP with id " + mpID + " cannot supply median raster values!");  
                return;
            }

            TimeRange tr = ownr.TimeRange.CalcOverlap(inTr);
           
            logger.Info("CalcWork - MP:" + mpID + ", unit:" + mBase.Unit + 
                ", tr:" + tr);

            /*calc execution time considering costs stairs..*/
            foreach (CostsWithValidity cwv in cwvs)
            {
                logger.Info("CalcWork - cost:" + cwv + ", destUnit:" + destUnit);
                // Work is read separately for each tariff window, limited to its overlap with the
                // owner's validity, so each portion is priced with its own window's tariff.
                TimeRange tr2 = cwv.TimeRange.CalcOverlap(tr);
                logger.Info("CalcWork - tr2:" + tr2);
                double work = mBase.GetWork(tr2);
                logger.Info("CalcWork - work before conversion:" + work);
				
                /*do any unit conversion (assume that only one assignment
                 * was found per medium, so the measuring units of the supplier 
                 * arrangement can be used.*/
                work = destUnit.Convert(mBase.Unit.MeasurementsUnit, work);
                logger.Info("CalcWork - work after conversion:" + work);
				
                /*apply the quota of the measuring point*/
                work *= quota;
					
                // Consumption and cost use the same converted, quota-scaled value. For example,
                // 200 units of work with a quota of 0.5 adds 100 units and the cost that the
                // window computes for 100 in destUnit.
                mr.AddToConsumption(work);
                mr.AddToCosts(cwv.GetCostForConsumption(work, destUnit));
            }
        }
    }
}
