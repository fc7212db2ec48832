/*
 * Extends Curve with precomputed statistics and derives a total work value and its unit label from
 * them. CurveDiagramData.NormalizeCurves builds these from resampled measurements.
 */
using System;
using System.Text;

using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportD;
using Siemens.Automation.PMC.Base.Datatypes.Math;
namespace Siemens.Automation.PMC.Base.Reporting.Datatypes
{
 [Serializable]
public class CurveWithStats : Curve
{
  private BaseStatisticsValues stats;
  public BaseStatisticsValues Stats
  {
    get
    {
      return stats;
    }
  }
  public double TotalWork
  {
    get
    {
      if (unit != null && unit.WorkBaseUnitSafe != null)
      {
        // WorkValue is multiplied by 3600 and converted by the work base unit from this curve's
        // unit. For example, a WorkValue of 2 passes 7200 to Convert.
        return unit.WorkBaseUnitSafe.Convert(unit, stats.WorkValue * 3600.0);
      }
      else
      {
        return 0;
      }
    }
  }
  public string TotalWorkUnitString
  {
    get
    {
      // Returns an empty label in exactly the cases where TotalWork returns 0.
      if (unit != null && unit.WorkBaseUnitSafe != null)
      {
        return unit.WorkBaseUnitSafe.Designation;
      }
      else
      {
        return "";
      }
    }
  }

  /// <summary>
  /// The base constructor derives start and end from the measurements. The statistics are stored as
  /// given and are not recomputed.
  /// </summary>
  public CurveWithStats(string inLegendTitle, Measurement[] inMeasurements, Unit unit, int sourceID, BaseStatisticsValues inStats)
    : base(inLegendTitle, inMeasurements, unit, sourceID)
  {
    this.stats = inStats;
  }

  /// <summary>
  /// The start and end passed here are used as they are, not derived from the measurements.
  /// </summary>
  public CurveWithStats(string inLegendTitle, Measurement[] inMeasurements, Unit unit, int sourceID, DateTime inStart, DateTime inEnd, BaseStatisticsValues inStats)
    : base(inLegendTitle, inMeasurements, unit, sourceID, inStart, inEnd)
  {
    this.stats = inStats;
  }
}
}
