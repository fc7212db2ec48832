/*
 * Finds project devices and their plug-in modules whose firmware is older than the latest versions
 * in a supplied list, and turns them into check messages. Check filters the handles and matches
 * each one against every list entry by product name: the device through GetProductName, and
 * modules in slots 2 to 5 through GetProductNameInSlot. It parses revision strings with
 * GetVersionFromString and compares them with Compare. Outdated matches are collected as
 * entry/handle pairs, then grouped into one message per entry, created by reflection from the
 * caller's message type and labelled through GetProductUserFriendlyName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Update;
using Siemens.Automation.PMC.Utils;


namespace Siemens.Automation.PMC.Business
{
  class CheckDeviceFirmware
  {
    /// <summary>
    /// Starts from the TypeId's string form; BDS types and Sentron3VA get fixed names, and because
    /// the 3VA test runs second it wins if both tests match.
    /// </summary>
    public static String GetProductName(IProjectItemHandle handle)
    {
      String productName = handle.TypeId.ToString();
      if (handle.TypeId.IsBds())
      {
        productName = "BDS";
      }
      if (handle.TypeId == TypeId.Sentron3VA)
      {
        productName = "COM060";
      }
      return productName;
    }

    /// <summary>
    /// Names without a case, including the empty string from GetProductNameInSlot, are returned
    /// unchanged.
    /// </summary>
    public static String GetProductUserFriendlyName(String name)
    {
      switch (name)
      {
        case "PACPBDP":
          return Siemens.Automation.PMC.Properties.Resource.ProfibusModule;
        case "DIDO":
          return Siemens.Automation.PMC.Properties.Resource.DIDOModule;
        case "PNIO":
          return Siemens.Automation.PMC.Properties.Resource.ProfinetModule2;
        case "NCONDUCTOR":
          return Siemens.Automation.PMC.Properties.Resource.NConductorModule;
        default:
          return name;
      }
    }

    /// <summary>
    /// Only codes 2 to 5 have names, the same range Check accepts for slots; any other code gives
    /// an empty string.
    /// </summary>
    public static String GetProductNameInSlot(int slotNumber)
    {
      switch(slotNumber)
      {
        case 2: return "PACPBDP";
        case 3: return "DIDO";
        case 4: return "PNIO";
        case 5: return "NCONDUCTOR";
        default: return "";
      }
    }

    /// <summary>
    /// gets the firmware type display string from the firmwareType enum passed
    /// </summary>
    public static String GetFirmwareType(UpdateChecker.FirmwareTypes firmwareType)
    {
      switch (firmwareType)
      {
        case UpdateChecker.FirmwareTypes.DeviceFirmware: return Siemens.Automation.PMC.Properties.Resource.FirmwareType_Device;
        case UpdateChecker.FirmwareTypes.LanguagePack: return Siemens.Automation.PMC.Properties.Resource.FirmwareType_LP;
        case UpdateChecker.FirmwareTypes.Bootloader: return Siemens.Automation.PMC.Properties.Resource.FirmwareType_BL;
        default: return String.Empty;
      }
    }

    /// <summary>
    /// Drops a leading V or D, so "V3.1.2" gives 3.1.2; null, empty or other strings give 0.0.0,
    /// which Check treats as no known firmware. A remainder that Version cannot parse makes the
    /// constructor throw.
    /// </summary>
    private static Version GetVersionFromString(String firmwareVersion)
    {
      if (!String.IsNullOrEmpty(firmwareVersion))
      {
        if (firmwareVersion.StartsWith("V") || firmwareVersion.StartsWith("D"))
        {
          return new Version(firmwareVersion.Substring(1));
        }
      }
      return new Version("0.0.0");
    }

    private static Version AddZeroEnding(Version v, int count)
    {
      String v2 = v.ToString();
      for (int i = 0; i < count; i++)
      {
        v2 += ".0";
      }
      return new Version(v2);
    }

    /// <summary>
    /// Pads the shorter version with zero parts through AddZeroEnding, because Version.CompareTo
    /// ranks an undefined part below 0: unpadded, 2.1 would come out older than 2.1.0; padded, both
    /// are 2.1.0 and the result is 0. A negative result means v1 is older.
    /// </summary>
    private static int Compare(Version v1, Version v2)
    {
      int v1ElementCount = v1.ToString().Split('.').Length;
      int v2ElementCount = v2.ToString().Split('.').Length;

      if (v1ElementCount > v2ElementCount)
      {
        v2 = AddZeroEnding(v2, v1ElementCount - v2ElementCount);
      }
      else if (v2ElementCount > v1ElementCount)
      {
        v1 = AddZeroEnding(v1, v2ElementCount - v1ElementCount);
      }
      return v1.CompareTo(v2);
    }

    /// <summary>
    /// Returns an empty list when latestFwList is null or the DeviceFwCheck setting is false.
    /// checkMessageClass needs a constructor taking the handle array, download location, product
    /// version, firmware type and display name, in that order; an instance that is not a
    /// CheckMessage is dropped.
    /// </summary>
    internal static IEnumerable<CheckMessage> Check(IEnumerable<IProjectItemHandle> handles, List<UpdateChecker.ProductLatestFwVersion> latestFwList, Type checkMessageClass)
    {
      var checkMessages = new List<CheckMessage>();
      var updatableDevices = new List<Tuple<UpdateChecker.ProductLatestFwVersion, IProjectItemHandle>>();

      if (latestFwList != null)
      {
        // A handle is kept if either revision string parses to something other than 0.0.0, or,
        // when both are 0.0.0, if either slot reports firmware with a major version above zero.
        foreach (IProjectItemHandle handle in handles.Where(x =>
        {
          if (GetVersionFromString(x.Communication.FirmwareRevision) == new Version("0.0.0") &&
              GetVersionFromString(x.Communication.FirmwareComRevision) == new Version("0.0.0"))
          {
            if (x.Communication.FirmwareSlot1.Version != null && x.Communication.FirmwareSlot1.Version.Major > 0)
            {
              return true;
            }
            else if (x.Communication.FirmwareSlot2.Version != null && x.Communication.FirmwareSlot2.Version.Major > 0)
            {
              return true;
            }

            return false;
          }
          return true;
        }))
        {
          foreach (UpdateChecker.ProductLatestFwVersion prod in latestFwList)
          {
            if (prod.FirmwareType != UpdateChecker.FirmwareTypes.None) //don't check when no firmware type is specified
            {
              if (prod.Name == GetProductName(handle))
              {
                // A PAC2200 whose MID property is true is skipped for this entry; continue also
                // skips its slot modules for this entry.
                if (handle.TypeId == TypeId.PAC2200 && handle.GetBody().GetProperty<IProperty>("MID").Value.ToBool() == true)
                { continue; }
                // Sentron3VA is judged by its communication revision instead. Only device firmware
                // entries count, and major version 0 means no usable revision was read, so such
                // devices are not reported.
                Version currFwVersion = GetVersionFromString(handle.Communication.FirmwareRevision);
                if (handle.TypeId == TypeId.Sentron3VA)
                {
                  currFwVersion = GetVersionFromString(handle.Communication.FirmwareComRevision);
                }
                if (currFwVersion.Major > 0 && prod.FirmwareType == UpdateChecker.FirmwareTypes.DeviceFirmware
                    && Compare(currFwVersion, prod.ProductVersion) < 0)
                  updatableDevices.Add(new Tuple<UpdateChecker.ProductLatestFwVersion, IProjectItemHandle>(prod, handle));
              }
              var slot1 = new Tuple<int, DeviceVersion>(handle.Communication.Slot1, handle.Communication.FirmwareSlot1);
              var slot2 = new Tuple<int, DeviceVersion>(handle.Communication.Slot2, handle.Communication.FirmwareSlot2);
              var slotDatas = new List<Tuple<int, DeviceVersion>>();

              // A slot counts only with a code of 2 to 5 and firmware whose major version is above
              // zero.
              if (handle.Communication.Slot1 > 1 && handle.Communication.Slot1 < 6)
              {
                if (handle.Communication.FirmwareSlot1.Version != null)
                {
                  if (handle.Communication.FirmwareSlot1.Version.Major > 0)
                  {
                    slotDatas.Add(slot1);
                  }
                }
              }
              if (handle.Communication.Slot2 > 1 && handle.Communication.Slot2 < 6)
              {
                if (handle.Communication.FirmwareSlot2.Version != null)
                {
                  if (handle.Communication.FirmwareSlot2.Version.Major > 0)
                  {
                    slotDatas.Add(slot2);
                  }
                }
              }
              foreach (var slotData in slotDatas)
              {
                if (prod.Name != null && prod.Name.Trim().IsNotNullOrEmpty())
                {
                  if (prod.Name == GetProductNameInSlot(slotData.Item1) && prod.FirmwareType == UpdateChecker.FirmwareTypes.DeviceFirmware)
                  {

                    Version currFwVersion = slotData.Item2.Version;

                    // DIDO modules below 2.0.0 are passed over, so a DIDO at 1.5.0 is never
                    // reported.
                    if (GetProductNameInSlot(slotData.Item1) == "DIDO")
                    {
                      if (Compare(currFwVersion, new Version("2.0.0")) < 0)
                        continue;
                    }
                    if (Compare(currFwVersion, prod.ProductVersion) < 0)
                    {
                      updatableDevices.Add(new Tuple<UpdateChecker.ProductLatestFwVersion, IProjectItemHandle>(prod, handle));
                      // Stops at the first outdated slot, so the slots add a handle at most once
                      // per entry.
                      break;
                    }
                  }
                }
              }
            }
          }
        }

        // If device firmware check is disabled
        if (KernelSettings.Default.DeviceFwCheck == false)
        {
          return checkMessages;
        }

        // Builds one message per list entry, carrying every handle found outdated against it, in
        // collection order.
        foreach (UpdateChecker.ProductLatestFwVersion prod in updatableDevices.GroupBy(x => x.Item1).Select(y => y.Key))
        {
          var listOfUpdatableHandles = updatableDevices.Where(x => x.Item1 == prod).Select(y => y.Item2).ToList();
          if (listOfUpdatableHandles.Count > 0)
          {
            var checkMessage = Activator.CreateInstance(checkMessageClass, new object[] { listOfUpdatableHandles.ToArray(), prod.DownloadLoaction, prod.ProductVersion, prod.FirmwareType, GetProductUserFriendlyName(prod.Name) }) as CheckMessage;
            if (checkMessage != null)
              checkMessages.Add(checkMessage);
          }
        }
      }
      return checkMessages;
    }

  }
}
