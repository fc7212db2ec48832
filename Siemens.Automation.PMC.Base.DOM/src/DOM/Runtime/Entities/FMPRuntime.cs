using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Math;
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Runtime.Archiving;


namespace Siemens.Automation.PMC.Base.DOM.Runtime.Entities
{
    /// <summary>
    /// Class for formula measuring point runtime entities.
    /// </summary>
    public class FMPRuntime : IMeasuringPointRTData
    {
        Siemens.Automation.PMC.Base.DOM.MeasuringPoints.FormulaMeasuringPoint formulaMPConfig;

        IMeasurementsArchive dbArchive = null;
        /// <summary>True if unit conversion is necessary</summary>
        bool makeValuesConversion = false;

        /// <summary>Unit of an measuring point needed for unit conversion</summary>
        private Unit[] mpUnitsArray = null;
        
        /// <summary>
        /// Common unit of the formula measuring point object measuring points
        /// match the formula base unit of.</summary>
        /// <remarks>Meaningful only if makeValuesConversion is true</remarks>
        private Unit unitCommon;

        /// <summary>
        /// This constructor calls the update function. In addition
        /// it saves the reference to the archive.
        /// </summary>
        /// <param name="inConfig">formula configuration</param>
        /// <param name="inArchive">archive</param>
        public FMPRuntime(
            FormulaMeasuringPoint inConfig,
            IMeasurementsArchive inArchive
            )
        {
            // The archive reference is stored before Update runs so the object is usable once
            // construction finishes; Update itself never touches the archive.
            dbArchive = inArchive;
            Update(inConfig);
        }
        
        /// <summary>
        /// This method updates the static configuration of the runtime object. It
        /// initializes all structures for an efficient calculation at runtime
        /// </summary>
        /// <param name="inConfig"></param>
        public void Update(FormulaMeasuringPoint inConfig)
        {
            if (inConfig == null)
            {
                throw new System.ArgumentNullException("FMPConfig must not be null");
            }
            this.formulaMPConfig = inConfig;
            
            // see whether used objects use same medium and same unit as formula MP
            makeValuesConversion = true;
            // Conversion is only considered when every used object shares the formula point's
            // medium and base unit; one mismatch switches it off for all inputs.
            foreach (MeasuringPointBase mp in formulaMPConfig.EntityFormula.UsedObjects.Values)
            {
                if (mp.Medium != formulaMPConfig.Medium)
                {
                    makeValuesConversion = false;
                    break;
                }

                if (mp.Unit.MeasurementsUnit.BaseUnitSafe != formulaMPConfig.Unit.MeasurementsUnit.BaseUnitSafe)
                {
                    makeValuesConversion = false;
                    break;
                }
            }

            // if conversion will be necessary collect required data
            if (this.makeValuesConversion == true)
            {
                this.mpUnitsArray = new Unit[formulaMPConfig.EntityFormula.UsedObjects.Count];
                foreach (MeasuringPointBase mp in formulaMPConfig.EntityFormula.UsedObjects.Values)
                {
                    // Units are stored at the formula's array index for each object, so
                    // mpUnitsArray lines up with the value arrays passed to the formula.
                    mpUnitsArray[formulaMPConfig.EntityFormula.ObjectIDsToArrayIndexes[mp.ID]] = mp.Unit.MeasurementsUnit;
                }



                // decide whether we need to make unit conversion at all
                makeValuesConversion = false;
                unitCommon = formulaMPConfig.Unit.MeasurementsUnit;
                foreach (Unit unit in mpUnitsArray)
                {
                    // This compares a Unit with the formula point's Unit object rather than its
                    // MeasurementsUnit, so the result depends on how Unit defines inequality.
                    if (unit != formulaMPConfig.Unit)
                    {
                        makeValuesConversion = true;
                        break;
                    }
                }
            }
        } // end Update
        
        /// <summary>
        /// This method will get the required values of each involved measuring point
        /// from the local archive and will apply the medians according to the
        /// formula measuring point's configuration. Result are the median 
        /// measurements of the formula measuring point. .
        /// </summary>
        /// <param name="e"></param>
        /// <param name="tr"></param>
        /// <returns></returns>
        public MedianMeasurement[] GetMeasurements(
            MeasurementTypeEnum e, TimeRange tr, bool includeBorderValues
            )
        {
            // Get all relevant measurements from the archive
            MedianMeasurement[] measurements;
            // Create a dictionary for every timestamp, which holds measurements of the source measuring point obejects
            // as key , value pairs.
            Dictionary<DateTime, Dictionary<int, MedianMeasurement>> medianMeasurmentDict 
                = new Dictionary<DateTime, Dictionary<int, MedianMeasurement>>();
            List<MedianMeasurement> resultList = new List<MedianMeasurement>();
            
            try
            {
                Dictionary<int, MedianMeasurement> meanValuesForTimeStampDict;
                // get data
                foreach (int id in formulaMPConfig.EntityFormula.UsedObjects.Keys)
                {
                    // Each source point is read separately; readings are then grouped by timestamp
                    // so the formula is applied once per instant.
                    measurements = dbArchive.GetMeasurements(id, e, tr, includeBorderValues);

                    foreach (MedianMeasurement measurement in measurements)
                    {
                        //Prepare the structure with source id as key and corresponding measurement instance.
                        // if dictionary already contains a timestamp key add new value measuring point object key,
                        if (medianMeasurmentDict.ContainsKey(measurement.Timestamp))
                        {
                            // Add throws if the same id already has a value at this timestamp; the
                            // exception is rewrapped as a PMCException below.
                            medianMeasurmentDict[measurement.Timestamp].Add(id, measurement);
                        }
                        else//else create a new dictionary an add it with current timestamp key
                        {
                            meanValuesForTimeStampDict = new Dictionary<int, MedianMeasurement>();
                            meanValuesForTimeStampDict.Add(id, measurement);
                            medianMeasurmentDict.Add(measurement.Timestamp, meanValuesForTimeStampDict);
                        }
                    }
                }

                resultList = CalculateMedianMeasurments(medianMeasurmentDict, tr, e);

            }
            catch (Exception ex)
            {
                // Only the message is kept; the original exception type and stack trace are lost.
                throw new PMCException(ex.Message);
            }

            return resultList.ToArray();
        } // end GetMeasurements

        /// <summary>
        /// Converts the values in the specified double array using the unit information
        /// of the corresponding measuring point in <see cref="mpUnitsArray"/>.
        /// </summary>
        /// <param name="values">array to be converted</param>
        /// <returns>
        /// conversion result is returned as a new array, if no conversion was applied then
        /// the array referenced by parameter values will be return.
        /// </returns>
        private double[] ConvertValuesIfNecessary(double[] values)
        {
            // When no conversion is needed the caller's array is returned as is, not a copy.
            if (makeValuesConversion == false)
            {
                return values;
            }

            double[] convertedValues = new double[values.Length];
            for (int i = 0; i < values.Length; i++)
            {                
                // Index i matches mpUnitsArray, so each input is converted from its own point's
                // unit into the formula point's unit.
                convertedValues[i] = formulaMPConfig.Unit.MeasurementsUnit.Convert( 
                    mpUnitsArray[i], values[i]
                    );
            }

            return convertedValues;
        }

        #region Calculation of Median measurements


        /// <summary>
        /// Calculates the median of all values of the 
        /// given measurements for each timestamp and stores
        /// them into a MedianMeasurement instance. These
        /// are stored in a list which is returned by this method.
        /// </summary>
        /// <param name="medianMeasurmentDict"> A container holding timestamp
        /// as key and another dictionary as value. this dictionary has measuring point
        /// id as key and measurement instance as value</param>
        /// <param name="tr">Timerange for which medians have to be calculated</param>
        /// <returns>list of MedianMeasurement instances</returns>
        private List<MedianMeasurement> CalculateMedianMeasurments(Dictionary<DateTime, 
            Dictionary<int, MedianMeasurement>> medianMeasurmentDict, TimeRange tr, MeasurementTypeEnum e)
        {
            //used in calculation
            double mean = 0;
            double min = 0;
            double max = 0;
            DateTime ts = DateTime.UtcNow;
            List<MedianMeasurement> resultList = new List<MedianMeasurement>();
            // These arrays are reused for every timestamp and are not cleared, so a source missing
            // at one timestamp keeps its value from the previously processed timestamp (zero if
            // none); such a timestamp therefore gets the substitute value below.
            double[] meanValues = new double[formulaMPConfig.EntityFormula.UsedObjects.Count];
            double[] minValues = new double[formulaMPConfig.EntityFormula.UsedObjects.Count]; // holds min values of all measurements for a single timestamp.
            double[] maxValues = new double[formulaMPConfig.EntityFormula.UsedObjects.Count]; // holds max values of all measurements for a single timestamp.
            //iterate through the dictionary and build meanvalues list
            foreach (Dictionary<int, MedianMeasurement> measurements in medianMeasurmentDict.Values)
            {
                foreach (MedianMeasurement m in measurements.Values)
                {
                    meanValues[formulaMPConfig.EntityFormula.ObjectIDsToArrayIndexes[m.SourceID]] = m.Value;
                    minValues[formulaMPConfig.EntityFormula.ObjectIDsToArrayIndexes[m.SourceID]] = m.MinimumValue;
                    maxValues[formulaMPConfig.EntityFormula.ObjectIDsToArrayIndexes[m.SourceID]] = m.MaximumValue;
                    // The timestamp of the last measurement in the group is used; all entries in a
                    // group share the same key timestamp.
                    ts = m.Timestamp;
                }

                mean = FormulaManager.Instance.CalcByID(formulaMPConfig.EntityFormula.FormulaID, ConvertValuesIfNecessary(meanValues));
                min = FormulaManager.Instance.CalcByID(formulaMPConfig.EntityFormula.FormulaID, ConvertValuesIfNecessary(minValues));
                max = FormulaManager.Instance.CalcByID(formulaMPConfig.EntityFormula.FormulaID, ConvertValuesIfNecessary(maxValues));

                if (makeValuesConversion)
                {
                    // The formula result is converted back into unitCommon, which Update set to
                    // the formula point's own measurement unit.
                    mean = formulaMPConfig.Unit.MeasurementsUnit.Convert(unitCommon, mean);
                    min = formulaMPConfig.Unit.MeasurementsUnit.Convert(unitCommon, min);
                    max = formulaMPConfig.Unit.MeasurementsUnit.Convert(unitCommon, max);
                }

                // Substitute value if result is not acceptable. 
                bool resultIsOk = CheckResult(mean, min, max)
                    && measurements.Count == formulaMPConfig.EntityFormula.UsedObjects.Count;

                // if result is not acceptable use substitute value
                if (resultIsOk == false)
                {
                    // Calc substitute value
                    double subValue = GetSubstituteValue();
                    // Set up a substitue MedianMeasurement
                    resultList.Add(new MedianMeasurement(
                        this.ID,
                        ts,
                        QualityEnum.SubstitueValue, // Set type to substitute
                        subValue, subValue, subValue,
                        e)
                        );
                }
                else // if result is ok -> store calculated medians
                {
                    // Set up a MedianMeasurement
                    resultList.Add(new MedianMeasurement(
                        this.formulaMPConfig.ID,
                        ts,
                        QualityEnum.Valid,
                        mean, min, max, e
                        )
                        );
                }                
            }

            return resultList;
        } // end CalculateMedianMeasuements
        
        /// <summary>
        /// this method is used when formula can't be calculated with the usual way
        /// e.g. invalid formula operation applied, invalid agrguments applied.
        /// </summary>
        /// <returns></returns>
        public double GetSubstituteValue()
        {
            // Every branch, LAST included, ends up returning the fixed substitute value.
            switch (formulaMPConfig.SubstituteValueType)
            {
                case SubstituteValueTypeEnum.DISABLED:
                    return formulaMPConfig.SubstituteValueFixed;
                case SubstituteValueTypeEnum.SubstitueValue:
                    return formulaMPConfig.SubstituteValueFixed;
                case SubstituteValueTypeEnum.LastValidValue:
                    break;
                default:
                    return formulaMPConfig.SubstituteValueFixed;
            }

            return formulaMPConfig.SubstituteValueFixed;
        } // end GetSubstituteValue        

        #endregion // Calculation of Median measurements
        #region Implementation of IMeasuringPointRTData
        public int ID
        {
            get { return formulaMPConfig.ID; }
        }

        public bool CanSupply(MeasurementTypeEnum e)
        {
            return true;
        }

        public MedianMeasurement[] GetMeasurements(MeasurementTypeEnum e, TimeRange range)
        {
            // This overload reads stored values of the formula point itself from the archive and
            // always includes border values; it does not recompute from the formula.
            return dbArchive.GetMeasurements(this.ID, e, range, true);            
        }

        /// <summary>
        /// This Method calculates an interval for work calculation.
        /// Interval is not rounded to seconds, it is calculated with ticks and
        /// converted to seconds. This is necessary to receive an good
        /// approximation of the work value. Never change this to
        /// int or any other datatype.
        /// </summary>
        /// <param name="ts"></param>
        /// <returns></returns>
        private static double GetTimeIntervalForWorkCalculation(TimeSpan ts)
        {
            // TotalSeconds keeps fractions, so 1.5 s counts as 1.5, not 1.
            return ts.TotalSeconds;
        }
        /// <summary>
        /// same as above, but array must be sorted
        /// </summary>
        /// <param name="measurements"></param>
        /// <returns></returns>
        public static double GetWorkFlat(MedianMeasurement[] measurements, TimeRange range, int rasterValue)
        {
            // at least two values must be available
            if (measurements.Length < 2)
                return 0d;
            // find last element 
            int last = measurements.Length - 1;
            // The scan stops at index 0, so index 0 is never checked here; the check
            // after the loop catches a final position still past range.End.
            for (; last > 0; last--)
            {
                if (measurements[last].Timestamp.Ticks <= range.End.Ticks)
                    break;
            }
            // if last element is after range.End, then there are no values in range!
            if (measurements[last].Timestamp.Ticks > range.End.Ticks)
                return 0d;
            TimeSpan deltaFront = new TimeSpan(0);
            TimeSpan deltaBack = new TimeSpan(0);
            int start = 0;

            // if first element is befor range.Start, then start at element [1]
            if (measurements[0].Timestamp.Ticks < range.Start.Ticks)
            {
                // The part of the range before the second reading is weighted with the first
                // reading's value. Example: start 10:00, readings 09:58 and 10:01 give 60 s times
                // the 09:58 value.
                deltaFront = measurements[1].Timestamp - range.Start;
                start = 1;
            }
            // if last element is befor range.End, then calc the time interval
            if (measurements[last].Timestamp.Ticks < range.End.Ticks)
            {
                deltaBack = range.End - measurements[last].Timestamp;
                // The tail after the last reading is capped at one raster period. Example: raster
                // 15 gives at most 900 s.
                if (deltaBack.TotalSeconds > rasterValue * 60)
                    deltaBack = new TimeSpan(0, 0, rasterValue * 60);
            }
            double value = 0;
            // deltaFront is zero unless the first reading lies before range.Start, so this adds
            // nothing in the normal case.
            value += measurements[0].Value * GetTimeIntervalForWorkCalculation(deltaFront);
            // Rectangle rule: each value is held until the next timestamp, so the result is value
            // times seconds. This needs the array sorted by time.
            for (int i = start; i < last; i++)
                value += measurements[i].Value
                    * GetTimeIntervalForWorkCalculation(measurements[i+1].Timestamp - measurements[i].Timestamp);
            value += measurements[last].Value * GetTimeIntervalForWorkCalculation(deltaBack);

            return value;
        }
        #region calculating work in a time range
        public double GetWork(TimeRange range)
        {
            // Border values are requested so readings around the range edges can be used for the
            // front and back intervals.
            MedianMeasurement[] measurements = GetMeasurements(MeasurementTypeEnum.MEAN, range, true);
            // which routine to call depends on calculation method, at the moment only:
            return GetWorkFlat(measurements, range, Medium.RasterValue);
        }
        #endregion // calculating work in a time range
        #endregion // implementation of interface IMeasuringPointRTData
        #region implementation of IMeasuringPoint
        public Medium Medium
        {
            get { return formulaMPConfig.Medium; }
        }

        public Unit Unit
        {
            get { return formulaMPConfig.Unit; }
        }
        #endregion // Implementation of IMeasuringPoint
        #region Validation

        /// <summary>
        /// Checks the specified results values, which are returned when
        /// a formula was applied for values.
        /// </summary>
        /// <param name="valueMean"></param>
        /// <param name="valueMin"></param>
        /// <param name="valueMax"></param>
        /// <returns></returns>
        private bool CheckResult(double valueMean, double valueMin, double valueMax)
        {
            #region check for NaN
            if (Double.IsNaN(valueMean) || Double.IsNaN(valueMin) || Double.IsNaN(valueMax))
                return false;
            #endregion

            #region check for NegativeInfinity
            if (Double.IsNegativeInfinity(valueMean) || Double.IsNegativeInfinity(valueMin) || Double.IsNegativeInfinity(valueMax))
                return false;
            #endregion

            #region check for PositiveInfinity
            if (Double.IsPositiveInfinity(valueMean) || Double.IsPositiveInfinity(valueMin) || Double.IsPositiveInfinity(valueMax))
                return false;
            #endregion

            return true;
        }

        #endregion // Validation
    }
}
