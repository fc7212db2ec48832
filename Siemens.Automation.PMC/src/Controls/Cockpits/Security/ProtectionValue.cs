using Siemens.Automation.PMC.Business.Devices.PAC2200;
using Siemens.Automation.PMC.Business.Devices.UDC;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Devices.PAC3220;
using Siemens.Automation.PMC.Business.Devices.PAC3120;


namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    /// <summary>
    /// Protection levels use bit 0 for display and bit 1 for communication on PAC2200, PAC3220 and
    /// PAC3120 devices; other devices only know protected or not.
    /// </summary>
    public static class ProtectionValue
    {
      /// <summary>
      /// Returns thecorresponding enum based on the provided values.
      /// </summary>
      /// <param name="device">The device that holds the actual protection values</param>
      /// <param name="isCommunicationProtected">Whether the communication itself is protected</param>
      /// <param name="isDisplayProtected">Whether the display itself is protected (only used on PAC)</param>
      /// <returns>the corresponding enum value</returns>
      public static ushort GetValue(Business.Devices.Device device, bool isCommunicationProtected, bool isDisplayProtected = false)
      {
        // On PAC devices display protection adds 1 and communication adds 2, so both give 3; other
        // devices can only yield 0 or 2.
        ushort value = 0;
        if (device is PAC2200Device || device is PAC3220Device || device is PAC3120Device)
        {
          if (isDisplayProtected)
          {
            value += 1;
          }
        }
        //display only on PAC
        value += (ushort)(isCommunicationProtected ? 2 : 0);
        return value;
      }
      /// <summary>
      /// Returns the corresponding enum for the given protection level
      /// </summary>
      /// <param name="device">device holding the value</param>
      /// <param name="protectionValue">value that we have</param>
      /// <returns>corresponding enum value</returns>
      public static ushort GetValue(Business.Devices.Device device, double protectionValue)
      {
        // Any positive value on a non-PAC device becomes 2, the communication bit, e.g. 1 maps to
        // 2; PAC values and zero pass through, with fractions truncated by the cast.
        if (!(device is PAC2200Device || device is PAC3220Device ||  device is PAC3120Device) && protectionValue > 0)
        {
          return 2;
        }
        else
        {
          return (ushort)protectionValue;
        }
      }

      /// <summary>
      /// Gets the protection string corresponding to the protection status value
      /// </summary>
      /// <param name="device"></param>
      /// <param name="protectionValue"></param>
      /// <returns></returns>
      public static string GetProtectionString(Business.Devices.Device device, ushort protectionValue)
      {
        string value;
        // PAC values index the ProtectionType list directly; other devices use the YesNo list.
        if (device is PAC2200Device || device is PAC3220Device || device is PAC3120Device)
        {
          DropDownCollection protectionStatuses = (DropDownCollection)device.ParameterSet.DictionaryDropDown["ProtectionType"];
          value = protectionStatuses.FindItemByValueMember(protectionValue.ToString()).Text;
        }
        else
        {
          // Non-PAC values above 1, such as the normalised 2, are clamped to 1 so they match a
          // YesNo entry.
          if (protectionValue > 1)
          {
            protectionValue = 1;
          }
          DropDownCollection protectionStatuses = (DropDownCollection)device.ParameterSet.DictionaryDropDown["YesNo"];
          value = protectionStatuses.FindItemByValueMember(protectionValue.ToString()).Text;
        }
        return value;
      }

      /// <summary>
      /// Checks if the device has communication itself has some protection
      /// </summary>
      /// <param name="device"></param>
      /// <param name="protectionValue">protection enum value</param>
      /// <returns>True if communication protection is enabled, false otherwise</returns>
      public static bool IsCommunicationProtectionEnabled(Business.Devices.Device device, double protectionValue)
      {

        if (device is PAC2200Device || device is PAC3220Device || device is PAC3120Device)
        {
          // On PAC devices only values 2 and 3 carry the communication bit; 1 means display only.
          return protectionValue > 1;
        }
        else
        {
          return protectionValue > 0;
        }
      }

      /// <summary>
      /// Checks if the device has display itself having protection
      /// </summary>
      /// <param name="device"></param>
      /// <param name="protectionValue">protection enum value</param>
      /// <returns>True if display is protection is enabled, false otherwise</returns>
      public static bool IsDisplayProtectionEnabled(Business.Devices.Device device, double protectionValue)
      {
        // Unlike the other checks, UDC devices are included here, testing bit 0 after truncation
        // to int, e.g. 3 gives true, 2 gives false.
        return
          (device is PAC2200Device || device is UDCDevice || device is PAC3220Device || device is PAC3120Device) &&
            (((int)protectionValue & 1) == 1);
      }

      /// <summary>
      /// Checks if any of the protection is enabled on the device
      /// </summary>
      /// <param name="protectionValue">The protection enum value</param>
      /// <returns>True if one of protection values is set</returns>
      public static bool IsAnyProtectionEnabled(double protectionValue)
      {
        // Works for every device family, since any protection yields a positive value in either
        // encoding.
        return
          (protectionValue > 0);
      }
    }
}
