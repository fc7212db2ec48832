/*
 * Collects measurement rows, one per timestamp, for a fixed set of measuring points, and can sum
 * them into per-timestamp totals. Each row is a valueData built from a Sample array with one entry
 * per point, all taken at the same time. addValue checks each row and appends it to the values
 * collection. The names and point count are either passed in directly or taken from report data,
 * whose curves an InitData overload turns into rows index by index. sumValues then folds every row
 * into one Sample whose average, min and max are sums across the points.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using System.Collections.ObjectModel;
using Siemens.Automation.PMC.Base.Reporting.Datatypes;

namespace Siemens.Automation.PMC.Base.Reporting.Common
{
   public class MeasuredValuesData
   {

      public class valueData
      {
         /// <summary>
         /// This is public and static, so changing it affects every later row; the constructor
         /// accepts arrays of up to this value plus one elements, which is 21 with the default of
         /// 20.
         /// </summary>
         public static int maxNumMeasuringPoints = 20;

         private DateTime when;
         private double[] averageValues;
         private double[] minValues;
         private double[] maxValues;

         /// <summary>
         /// The first element must be non-null, because its When is read before any check.
         /// </summary>
         public valueData(Sample[] samples, int numMeasuringPoints)
         {
            if (samples.Length == 0)
               throw new ArgumentException("Number of samples in the array must not be 0");

            if (samples.Length > maxNumMeasuringPoints + 1)
               throw new ArgumentException("Number of samples in the array must not be greater than maxNumMeasuringPoints");

            int i = 0;
            DateTime measureDateTime = samples[0].When;
            int curveLength = samples.Length;
            // Index 0 sets the reference time. The first null stops the scan and marks the used
            // length, so samples after it are neither time-checked nor copied. For example, [a, b,
            // c, null, null] gives curveLength 3, while a different time on b throws.
            for (i = 1; i < samples.Length; i++)
            {
               if (samples[i] == null)
               {
                  curveLength = i;
                  break;
               }

               if (measureDateTime != samples[i].When)
                  throw new ArgumentException("All samples in the array must be taken at the same time");
            }

            // The used length must match the point count fixed by the owning MeasuredValuesData.
            // This keeps every stored row the same size, so sumValues can index each of its arrays
            // up to that count.
            if (curveLength != numMeasuringPoints)
               throw new ArgumentException("All samples must have the same number of measuring points");

            averageValues = new double[curveLength];
            minValues = new double[curveLength];
            maxValues = new double[curveLength];

            when = measureDateTime;

            // The doubles are copied into the row's own arrays, which lets callers such as
            // InitData reuse one Sample array for every row.
            for (i = 0; i < curveLength; i++)
            {
               averageValues[i] = samples[i].AverageValue;
               minValues[i] = samples[i].MinValue;
               maxValues[i] = samples[i].MaxValue;
            }
         }

         public DateTime When
         {
            get { return when; }
         }

         public double[] AverageValues
         {
            get { return averageValues; }
         }

         public double[] MinValues
         {
            get { return minValues; }
         }

         public double[] MaxValues
         {
            get { return maxValues; }
         }
      }//sample data

      /// <summary>
      /// Copies only the first numMeasuringPoints names; the given array must have at least that
      /// many entries, each non-null, or the constructor throws. Rows are added later through
      /// addValue.
      /// </summary>
      public MeasuredValuesData(int numMeasuringPoints, string[] measuringPointsNames)
      {
         this.numMeasuringPoints = numMeasuringPoints;
         this.measuringPointsNames = new String[numMeasuringPoints];
         for (int i = 0; i < numMeasuringPoints; i++)
         {
            if (measuringPointsNames [i] == null)
               throw new ArgumentException("Invalid measuring point name");
            this.measuringPointsNames [i] = measuringPointsNames [i];
         }
      }

      /// <summary>
      /// Report A, B and D data each pass their Curves to the matching InitData overload, so the
      /// point count becomes the number of curves.
      /// </summary>
      public MeasuredValuesData(ReportA.ReportAData data)
      {
          InitData(data.Curves);
      }

      public MeasuredValuesData(ReportB.ReportBData data)
      {
          InitData(data.Curves);
      }

      public MeasuredValuesData(ReportD.ReportDData data)
      {
          InitData(data.Curves);
      }

      /// <summary>
      /// Builds one row per measurement index j from element j of every curve, with min and max set
      /// to the value minus 10 and plus 10. The first curve sets the loop length, so at least one
      /// curve is needed. Once any curve is shorter or holds a null at j, the method returns and
      /// keeps the rows already added. More than 21 curves makes every row fail the valueData size
      /// check.
      /// </summary>
      private void InitData(List<CurveWithStats> curves)
      {

          numMeasuringPoints = curves.Count;

          measuringPointsNames = new String[numMeasuringPoints];
          for (int i = 0; i < curves.Count; i++)
          {
              measuringPointsNames[i] = curves[i].LegendTitle;
          }

          Sample[] samples = new Sample[curves.Count];

          for (int j = 0; j < curves[0].Measurements.Length; j++)
          {
              for(int i = 0; i < curves.Count; i++)
              {
                  // This returns instead of skipping, so no later index is read even where other
                  // curves still have data.
                  if (curves[i].Measurements.Length - 1 < j)
                      return;

                  if(curves[i].Measurements[j] == null)
                      return;

                  samples[i] = new Sample(curves[i].Measurements[j].Timestamp, curves[i].Measurements[j].Value, curves[i].Measurements[j].Value - 10, curves[i].Measurements[j].Value + 10);
              }
              addValue(samples);
          }              
      }

      /// <summary>
      /// Rows are built the same way as in the CurveWithStats overload, except that min and max
      /// equal the measured value itself.
      /// </summary>
      private void InitData(IList<Curve> curves)
      {

          numMeasuringPoints = curves.Count;

          measuringPointsNames = new String[numMeasuringPoints];
          for (int i = 0; i < curves.Count; i++)
          {
              measuringPointsNames[i] = curves[i].LegendTitle;
          }

          Sample[] samples = new Sample[curves.Count];

          for (int j = 0; j < curves[0].Measurements.Length; j++)
          {
              for (int i = 0; i < curves.Count; i++)
              {
                  if (curves[i].Measurements.Length - 1 < j)
                      return;

                  if (curves[i].Measurements[j] == null)
                      return;

                  samples[i] = new Sample(curves[i].Measurements[j].Timestamp, curves[i].Measurements[j].Value, curves[i].Measurements[j].Value, curves[i].Measurements[j].Value);
              }
              addValue(samples);
          }
      }

      /// <summary>
      /// When the array fails the valueData checks, the constructor throws and nothing is appended.
      /// </summary>
      public void addValue(Sample[] samples)
      {
            values.Add(new valueData(samples, numMeasuringPoints));
      }

      /// <summary>
      /// Returns one Sample per stored row in insertion order, with each column summed over all
      /// points. For example, averages [1, 2, 3], mins [0, 1, 2] and maxes [2, 3, 4] give average
      /// 6, min 3 and max 9 at the row's time. With no rows, the result is an empty collection.
      /// </summary>
      public Collection<Sample> sumValues()
      {
            Collection<Sample> myReturn = new Collection<Sample>();

            double average = 0, min = 0, max = 0;
            foreach (valueData sampleSet in values)
            {
                average = 0;
                min = 0;
                max = 0;

                for (int i = 0; i < numMeasuringPoints; i++)
                {
                        average += sampleSet.AverageValues[i];
                        min += sampleSet.MinValues[i];
                        max += sampleSet.MaxValues[i];
                }
                myReturn.Add(new Sample(sampleSet.When, average, min, max));
            }

            return myReturn;
      }

      public int NumMeasuringPoints
      {
         get { return numMeasuringPoints; }
      }

      public Collection<valueData> Values
      {
         get { return values; }
      }

      /// <summary>
      /// Indexes straight into the names array, so an ID outside 0 to NumMeasuringPoints-1 throws
      /// IndexOutOfRangeException.
      /// </summary>
      public string getMeasuringPointName(int ID)
      {
         return measuringPointsNames[ID];
      }
      int numMeasuringPoints;
      string[] measuringPointsNames;
      /// <summary>
      /// Starts empty and grows only through addValue; Values returns this same instance, so
      /// callers see later additions.
      /// </summary>
      Collection<valueData> values = new Collection<valueData>();
   }
}
