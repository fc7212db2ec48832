/*
 * Holds one serializable chart series: a legend title, its measurements, an optional unit, a
 * source ID and the time span it covers, all read-only after construction. The span is either
 * passed in or derived from the earliest and latest measurement timestamps. Properties based on
 * the unit fall back to fixed defaults when no unit is set.
 */
using System;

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
using Siemens.Automation.PMC.Base.Datatypes.Math;
namespace Siemens.Automation.PMC.Base.Reporting.Datatypes
{
[Serializable]
public class Curve
{
  private string legendTitle = ""; // the name shown in the chart legend
  private CurveStyle curveStyle = new CurveStyle(); // which style should be used to draw this curve
  private Measurement[] measurements;
  private DateTime start;
  private DateTime end;
  private int sourceID;
  /// <summary>
  /// Protected so CurveWithStats can derive its total work values from the unit.
  /// </summary>
  protected Unit unit;
  public int SourceID
  {
    get
    {
      return sourceID;
    }
  }
  public string UnitString
  {
    get
    {
      if (unit != null)
        return unit.Designation;
      return "";
    }
  }
  /// <summary>
  /// NormalizeCurves in CurveDiagramData multiplies this by TimeSpan.TicksPerMinute, so there it is
  /// used as a step in minutes.
  /// </summary>
  public int RasterValue
  {
    get
    {
      // With a unit, the value comes from its base unit's medium; without one, 15 is returned.
      if (unit != null)
        return unit.BaseUnitSafe.Medium.RasterValue;
      else
        return 15; //this is the magic number which is used, when no Unit is specified
    }
  }
  public Unit Unit
  {
    get
    {
      return unit;
    }
  }
  public CurveStyle CurveStyle
  {
    get
    {
      return curveStyle;
    }
  }
  public string LegendTitle
  {
    get
    {
      return legendTitle;
    }
  }
  public Measurement[] Measurements
  {
    get
    {
      return measurements;
    }
  }
  public DateTime Start
  {
    get
    {
      return start;
    }
  }
  public DateTime End
  {
    get
    {
      return end;
    }
  }

  public Curve(string inLegendTitle, Measurement[] inMeasurements, Unit unit, int sourceID)
  {
    this.legendTitle = inLegendTitle;
    this.measurements = inMeasurements;
    this.unit = unit;
    this.sourceID = sourceID;

    // Start begins at MaxValue and end at MinValue so the first measurement replaces both.
    // Timestamps 10:00, 09:00 and 11:00 give start 09:00 and end 11:00. An empty array leaves
    // start after end, and a null array throws in the loop.
    start = DateTime.MaxValue.ToUniversalTime();
    end = DateTime.MinValue.ToUniversalTime();
    foreach (Measurement measurement in measurements)
    {
      if (measurement.Timestamp < start)
      {
        start = measurement.Timestamp;
      }
      if (measurement.Timestamp > end)
      {
        end = measurement.Timestamp;
      }
    }
  }

  /// <summary>
  /// The given span is stored as is and is not checked against the measurement timestamps.
  /// </summary>
  public Curve(string inLegendTitle, Measurement[] inMeasurements, Unit unit, int sourceID, DateTime inStart, DateTime inEnd)
  {
    this.legendTitle = inLegendTitle;
    this.measurements = inMeasurements;
    this.unit = unit;
    this.sourceID = sourceID;
    this.start = inStart;
    this.end = inEnd;
  }
}
}
