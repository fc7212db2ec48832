/*
 * Lists parameter states numbered 0 to 4; having no Flags attribute, Active is the default.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Drivers
{
  public enum ParameterState
  {
    Active,
    ReadOnly,
    Inactive,
    Enabled,
    Modifiable
  }
}
