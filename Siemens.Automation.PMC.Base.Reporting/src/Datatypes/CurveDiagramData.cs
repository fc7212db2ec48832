using System;
using System.Collections.Generic;

using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Util.IO;
using Siemens.Automation.PMC.Base.Util.Logging;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Runtime.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportD;
 
using Siemens.Automation.PMC.Base.Math.Statistics;
namespace Siemens.Automation.PMC.Base.Reporting.Datatypes
{
  /// <summary>
  /// Chart input: curves plus axis ranges and titles; NormalizeCurves replaces the curve list in
  /// place.
  /// </summary>
  public class CurveDiagramData
  {
    public enum DiagramType { Unspecified, SimpleLine, CumulativeLine };
    private DiagramType type;
    private IList<CurveWithStats> curves;
    private DateTime xMin;
    private DateTime xMax;
    private double yMin;
    private double yMax;
    private string xAxisLegend;
    private string yAxisLegend;
    private string chartTitle;
    public DiagramType Type
    {
      get
      {
        return type;
      }
    }
    public IList<CurveWithStats> Curves
    {
      get
      {
        return curves;
      }
    }
    public DateTime XMin
    {
      get
      {
        return xMin;
      }
    }
    public DateTime XMax
    {
      get
      {
        return xMax;
      }
    }
    public double YMin
    {
      get
      {
        return yMin;
      }
    }
    public double YMax
    {
      get
      {
        return yMax;
      }
    }
    public string XAxisLegend
    {
      get
      {
        return xAxisLegend;
      }
    }
    public string YAxisLegend
    {
      get
      {
        return yAxisLegend;
      }
    }
    public string ChartTitle
    {
      get
      {
        return chartTitle;
      }
    }

    /// <summary>
    /// wird der memberdata XMax verwendet benutze RealXMax um den wirklichen Wert zu erhalten
    /// </summary>
    public DateTime RealXMax
    {
      get
      {
        // With no curves, or no curve having at least two measurements, the configured XMax is
        // returned.
        if (curves.Count == 0) return xMax;

        DateTime retValue = DateTime.MinValue;

        foreach (Curve curve in curves)
        {
          // Requires more than one measurement and assumes the last element is the latest, so the
          // array must be in time order.
          if (curve.Measurements.Length > 1  && curve.Measurements[curve.Measurements.Length - 1].Timestamp > retValue)
          {
            retValue = curve.Measurements[curve.Measurements.Length - 1].Timestamp;
          }
        }
        if (retValue == DateTime.MinValue)
        {
          return xMax;
        }
        return retValue;
      }
    }

    /// <summary>
    /// wird der memberdata XMin verwendet benutze RealXMIN um den wirklichen Wert zu erhalten
    /// </summary>
    public DateTime RealXMin
    {
      get
      {
        if (curves.Count == 0) return xMin;

        DateTime retValue = DateTime.MaxValue;

        foreach (Curve curve in curves)
        {
          // Assumes the first element is the earliest; curves with no measurements are skipped.
          if (curve.Measurements.Length > 0 && curve.Measurements[0].Timestamp < retValue)
          {
            retValue = curve.Measurements[0].Timestamp;
          }
        }
        if (retValue == DateTime.MaxValue)
        {
          return xMin;
        }
        return retValue;
      }
    }

    public CurveDiagramData(DiagramType inType, IList<CurveWithStats> inCurves, DateTime inXMin, DateTime inXMax, double inYMin, double inYMax, string inChartTitle, string inXAxisLegend, string inYAxisLegend)
    {
      type = inType;
      curves = inCurves;
      xMin = inXMin;
      xMax = inXMax;
      yMin = inYMin;
      yMax = inYMax;
      chartTitle = inChartTitle;
      xAxisLegend = inXAxisLegend;
      yAxisLegend = inYAxisLegend;
    }

    /// <summary>
    /// missing timestamps are filled with the last known value with reason bad
    /// </summary>
    public void NormalizeCurves()
    {
      // Nothing to align; also guards the read of newCurves[0] below.
      if (curves.Count == 0)
      {
        return;
      }
      IList<CurveWithStats> newCurves = curves;
      curves = new List<CurveWithStats>();
      // The grid step comes only from the first curve's raster, e.g. 15 minutes gives 15 *
      // 600,000,000 ticks; all curves share this grid.
      List<DateTime> timestamps = new List<DateTime>(DateTimeHelpers.FindAllPointsInTime(this.XMin, this.XMin, this.XMax, newCurves[0].RasterValue * TimeSpan.TicksPerMinute));
      DateTime[] times = timestamps.ToArray();
      // The last grid point is dropped, so the result has one fewer entry than the found points.
      int timeLength = times.Length - 1; //somehow the value at end is included twice so we cut one off

      foreach (CurveWithStats curve in newCurves)
      {
        Measurement[] newMeas = new Measurement[timeLength];
        Measurement[] measures = curve.Measurements;

        // Measurements are scanned forward only, so they must be sorted by timestamp and match
        // grid points exactly to be kept.
        int measidx = 0;
        // Holds the last matched value; a gap before any match gets 0.0.
        double value = 0.0;
        for (int timeIndex = 0; timeIndex < timeLength; timeIndex++)
        {
          int measureIndex;
          for (measureIndex = measidx; measureIndex < measures.Length; measureIndex++)
          {
            if (measures[measureIndex].Timestamp == times[timeIndex])
            {
              //same timestamp -> add the measurement to merged and save this value for later
              newMeas[timeIndex] = measures[measureIndex];
              value = measures[measureIndex].Value;
              measidx = measureIndex + 1;
              break;
            }
            else if (measures[measureIndex].Timestamp > times[timeIndex])
            {
              //measure.Timestamp is bigger, so add it with the previous value and quality Bad
              newMeas[timeIndex] = new Measurement(curve.SourceID, times[timeIndex], QualityEnum.Invalid, value);
              // The measurement is not consumed, since it may match a later grid point.
              measidx = measureIndex; //save the index of measure (we still need to check this measure against the next timestamp
              break;
            }
          }

          // Past the end of the measurements, remaining grid points get 0.0 rather than the last
          // value.
          if (measureIndex == measures.Length)
          {
            //no matching timestamp and at end of measures array -> create value 0 with quality Bad
            newMeas[timeIndex] = new Measurement(curve.SourceID, times[timeIndex], QualityEnum.Invalid, 0.0);  
          }
          
        }

        // Statistics are recomputed over the aligned points with the raster in hours, e.g. 15
        // minutes gives 0.25.
        curves.Add(new CurveWithStats(curve.LegendTitle, newMeas, curve.Unit, curve.SourceID, BaseStatistics.CalcStatistics(newMeas, curve.RasterValue / 60.0)));
      }
    }
  }
}
