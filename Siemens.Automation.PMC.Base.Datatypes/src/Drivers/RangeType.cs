/*
 * Names range kinds numbered 0 to 3 in order; Simple is the default value.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Drivers
{
  public enum RangeType
  {
    Simple,
    Interval,
    Range,
    Explicit
  }
}
