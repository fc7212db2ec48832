/*
 * Classifies a DataTransfer value: IsValidData accepts only ValidData, IsInvalidData accepts three
 * failure states, and any other value returns false from both.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
  public static class DataTransferExtensions
  {
    public static bool IsValidData(this DataTransfer dataTransfer)
    {
      return dataTransfer == DataTransfer.ValidData;
    }

    public static bool IsInvalidData( this DataTransfer dataTransfer )
    {
      return dataTransfer == DataTransfer.InvalidData || dataTransfer == DataTransfer.InvalidDataNoValue || dataTransfer == DataTransfer.Overflow;
    }
  }
}
