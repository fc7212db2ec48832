/*
 * Exposes two read-only register addresses, RegisterAddress and RegisterAddress2.
 */
namespace Siemens.Automation.PMC.Protocols
{
  public interface IRegisterAddress
  {
    ushort RegisterAddress { get; }
    ushort RegisterAddress2 { get;}
  }
}
