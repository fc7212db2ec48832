/*
 * Adds a check to the difference collection for a device that can carry a PROFINET module: it
 * records the IP addresses seen online on the device and on the module. It always marks the result
 * as different, and it flags an IP collision when both addresses are equal and are not the
 * configured default address.
 */
using System;
using System.Configuration;
using System.Net;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
   public class ProfinetModuleCapableDeviceValidationQuestion : DeviceValidationQuestion
   {
      /// <summary>
      /// Parsed once from the "DefaultIP" app setting when the type is first used. A device still
      /// on this address does not count as colliding.
      /// </summary>
      private static readonly IPAddress s_WrongIp = IPAddress.Parse(ConfigurationManager.AppSettings["DefaultIP"]);
      private IPAddress m_OnlineDeviceIPAddress;
      private IPAddress m_OlineModuleIPAddress;
      protected bool m_HasIpCollisionBetweenDeviceAndModule;

      internal ProfinetModuleCapableDeviceValidationQuestion(string deviceText, string deviceActionText, ParameterSetInstances parameterSetProperties, ParameterSetInstances parameterSetPropertiesShadow = null)
          : base(deviceText, deviceActionText, parameterSetProperties, parameterSetPropertiesShadow)
      {
      }

      internal IPAddress OnlineDeviceIPAddress
      {
         get { return m_OnlineDeviceIPAddress; }
      }

      internal IPAddress OnlineModuleIPAddress
      {
         get { return m_OlineModuleIPAddress; }
      }

      internal bool HasIpCollisionBetweenDeviceAndModule
      {
         get { return m_HasIpCollisionBetweenDeviceAndModule; }
      }

      internal void AddDeviceInterfaceWarning(IPAddress ipAddress, IPAddress ipAddressOnDevice, IPAddress ipAddressOnModule)
      {
         m_IsDifferent = true;
         m_OnlineDeviceIPAddress = ipAddressOnDevice;
         m_OlineModuleIPAddress = ipAddressOnModule;
         string errorMsgIpCollision = string.Empty;
         // Example: device and module both report the same non-default address, so the collision
         // flag is set and the message naming the device is inserted into the details line.
         if (!ipAddressOnDevice.Equals(s_WrongIp) && ipAddressOnDevice.Equals(ipAddressOnModule))
         {
            m_HasIpCollisionBetweenDeviceAndModule = true;
            errorMsgIpCollision = Resource.ErrorMsgDeviceProfinetModuleIpCollision_CAT_MESSAGE.Replace("{DeviceName}", m_DeviceText);
         }
         // This line is appended even without a collision; in that case the inserted message is
         // empty.
         m_DetailsTextDifferenceBuilder.AppendFormat(Resource.DetatilsDeviceProfinetModuleIpCannotBeVerified_CAT, errorMsgIpCollision);
         m_DetailsTextDifferenceBuilder.AppendLine();
      }
   }
}
