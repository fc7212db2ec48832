/*
 * Reads and checks TD firmware versions for a device action. GetFwString reads the application
 * firmware identity from the device, decodes it through the parameter set and returns the version
 * text. The action's status is restored afterwards. CheckFwVersion compares the device's current
 * major.minor version with a target version, sets a typed error on the action status and returns
 * false at the first rule that fails.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.TD.Action;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;


namespace Siemens.Automation.PMC.Business.Devices.TD.Action._Helper
{
   class TDFwVersion : FwVersion, IFwVersion
   {
      internal TDFwVersion(DeviceAction deviceAction)
      {
         m_DeviceAction = deviceAction;
      }

      string IFwVersion.GetFwString(SystemFileStreamId streamId)
      {
         // Saves a clone of the status because the device read below can change it. The finally
         // block puts it back, so reading the version leaves the caller's progress display
         // unchanged.
         DeviceActionStatus savedProgressStatus = DeviceActionStatus.Clone(m_DeviceAction.Status);

         try
         {                       
            if (streamId == SystemFileStreamIds.TD500_APPLICATION)
            {
               var requestPropertyAddress = this.m_DeviceAction.Device.ParameterSetProperties.Get<IAddress>("TD_IDENT_FW");                
               ushort[] value;
               if (!m_DeviceAction.ReceiveFromDevice(requestPropertyAddress, out value))
               {
                  // A failed read returns an empty string, which differs from the null returned
                  // for stream IDs this method does not handle.
                  return "";
               }

               // Writes the raw received words into the TD_IDENT_FW compound so that its child
               // property can decode the version on the next line.
               m_DeviceAction.Device.ParameterSetProperties.Get<ICompound>("TD_IDENT_FW").TransportValue = value;

               if (streamId == SystemFileStreamIds.TD500_APPLICATION)
               {
                  return m_DeviceAction.Device.ParameterSetProperties.Get<IProperty>("TD_IDENT_FW_IDENT_FW_VERSION_FW_VERSION_APP_FW_VERSION").Value.ToString();
               }
            }
            
            // Every stream ID other than TD500_APPLICATION ends here with null. No device read is
            // made for them.
            return null;
         }
         catch (Exception ex)
         {
            logger.ErrorFormat("Exception in TD500 GetFwString(){0} method: {1}", streamId.ToByte(), ex);
            // An exception is logged together with the stream ID byte and returns an empty string,
            // the same result as a failed read.
            return "";
         }
         finally
         {
            m_DeviceAction.Status.SetFromOtherStatusObject(savedProgressStatus);
         }
      }

      bool IFwVersion.CheckFwVersion(DeviceVersion toVersion)
      {
         // The current device version is taken from the identity data's major.minor string.
         var ver = new Version(((TDDeviceAction)m_DeviceAction).ImData.SoftwareRevision.VersionStringMajMin);

         if (!CheckBackwardUpdate(ver, toVersion))
         {
            m_DeviceAction.Status.SetError<BackwardFirmwareUpdateError>();
            return false;
         }

         // The target must be listed in the FirmwareList drop-down. Otherwise the check fails with
         // UnknownFirmwareFileError.
         if (!IsItKnownVersion(toVersion, (DropDownCollection)m_DeviceAction.Device.ParameterSet.DictionaryDropDown["FirmwareList"]))
         {
            m_DeviceAction.Status.SetError<UnknownFirmwareFileError>();
            return false;
         }

         // The hardware line rules only apply when a target version is given.
         if (!toVersion.IsEmpty)
         {
            // For example, a device at 3.0 or 2.x with a target of 3.1 or higher sets
            // WrongTD500HardwareV3_0Error.
            bool isV30 = (ver.Major < 3) || ((ver.Major == 3) && (ver.Minor == 0));
            bool isV31 = (toVersion.Version.Major > 3) || ((toVersion.Version.Major == 3) && (toVersion.Version.Minor >= 1));

            if (isV30 && isV31)
            {
               m_DeviceAction.Status.SetError<WrongTD500HardwareV3_0Error>();
               return false;
            }

            // The names describe the current version, not the target. For example, a device at 3.1
            // with a target of 3.0 or 2.x sets WrongHardwareConfigurationError.
            bool isTo31 = (ver.Major > 3) || ((ver.Major == 3) && (ver.Minor >= 1));
            bool isTo30 = (toVersion.Version.Major < 3) || ((toVersion.Version.Major == 3) && (toVersion.Version.Minor == 0));
            if (isTo31 && isTo30)
            {
               m_DeviceAction.Status.SetError<WrongHardwareConfigurationError>();
               return false; 
            }
         }

         return true;
      }

      private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
      private readonly DeviceAction m_DeviceAction;
   }
}
