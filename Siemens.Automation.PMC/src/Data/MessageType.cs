/*
 * Distinguishes messages by three levels: Info, Warning and Alert.
 */
namespace Siemens.Automation.PMC.Data
{
  public enum MessageType
  {
    Info,
    Warning,
    Alert,

  }
}
