/*
 * Lists driver parameter format kinds; Undefined is zero, so it is the default value.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Drivers
{
  public enum ParameterFormatType
  {
    Undefined,
    Password,
    ProposedValues,
    LocalizedStrings,
    ListIndexed
  }
}
