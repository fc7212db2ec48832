namespace Siemens.Automation.PMC.Protocols
{
  /// <summary>
  /// Values are fixed explicitly at 0 and 1, so reordering the members keeps the stored numbers.
  /// </summary>
  public enum Endianess
  {
    /// <summary>
    /// Little Endian: Bytes in non significant order(to big)
    /// </summary>
    LittleEndian = 0,
    /// <summary>
    /// Big Endian: Bytes in significant order (to little)
    /// </summary>
    BigEndian = 1
  }

}
