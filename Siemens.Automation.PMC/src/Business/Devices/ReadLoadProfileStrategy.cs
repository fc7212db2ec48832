/*
 * Reads the load profile records of a PAC device into a LoadProfiles collection. Execute reads the
 * device identity and time zone first, then the oid of the last stored record. It then requests
 * blocks of up to 200 records until the last oid is passed or a block yields nothing new.
 * LastReadOid and IdOfLastReadOid, set by the caller, make the read incremental. They are dropped
 * when the device reports a different profile id. Failures are shown, logged or reflected in the
 * action status rather than thrown.
 */
using System;
using System.Linq;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Business.LoadProfile;
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Devices.PAC4200;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
using Siemens.Automation.PMC.Business.Devices.PAC2200;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Business.Devices
{
  public class ReadLoadProfileStrategy
  {
    #region Fields

    private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Progress maximum used only when the last record oid reads as UInt32.MaxValue.
    /// </summary>
    private const int c_MaxNumberOfRecordsInDevice = 4000;

    private readonly PacDeviceAction m_DeviceAction;
    private readonly Device m_Device;
    private readonly string m_LastLoadProfileOidChannelName;
    private uint m_NextReceivedOid;
    private uint m_LastRecordOid;
    private LoadProfiles m_LoadProfiles;

    #endregion

    #region Properties

    /// <summary>
    /// Looks up the address by channel name on every access.
    /// </summary>
    protected IAddress LastLoadProfileOid
    {
      get { return m_Device.ParameterSetChannels.Get<IAddress>(m_LastLoadProfileOidChannelName); }
    }

    public LoadProfiles Profiles
    {
      get
      {
        return m_LoadProfiles;
      }
    }

    public UInt32 LastReadOid { get; set; }
    /// <summary>
    /// When null, LastReadOid is used as given without any identity check.
    /// </summary>
    public LoadProfileId IdOfLastReadOid { get; set; }
    #endregion

    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="ReadLoadProfileStrategy" /> class.
    /// </summary>
    /// <param name="action">The action to execute.</param>
    /// <param name="lastLoadProfileOidChannelName">The load profile channel.</param>
    public ReadLoadProfileStrategy(PacDeviceAction action, string lastLoadProfileOidChannelName)
    {
      m_DeviceAction = action;
      m_Device = m_DeviceAction.Device;
      m_LastLoadProfileOidChannelName = lastLoadProfileOidChannelName;
    }
    #endregion

    #region Methods

    public void Execute()
    {
      IMData im0Data = m_DeviceAction.GetDeviceIM0Data();
      TimeZoneInfo timeZoneInfo = TimeZoneReaderFactory.CreateTimeZoneReader(m_DeviceAction).ReadTimeZoneInfo();

      if (m_Device.Handle.TypeId == TypeId.PAC2200)
      {
        // PAC2200 devices produce energy profiles; every other device type gets power profiles.
        m_LoadProfiles = new LoadProfiles(new LoadProfileId(im0Data), LoadProfileSourceType.Device, LoadProfileType.LoadProfileEnergy);

      }
      else
      {
        m_LoadProfiles = new LoadProfiles(new LoadProfileId(im0Data), LoadProfileSourceType.Device,
          LoadProfileType.LoadProfilePower);
      }
    

      if (IdOfLastReadOid != null && !m_LoadProfiles.LoadProfileId.HasSameId(IdOfLastReadOid))
      {
        // This is not the same load profile as the last read one, so do not use the LastReadOid
        LastReadOid = 0;
      }

      ICustomMaster master = (ICustomMaster)m_DeviceAction.Master;
      try
      {
        m_LastRecordOid = 0;
        m_NextReceivedOid = 0;

        UInt32 recordsToRead = 0;
        // Starts at 1 only so that the loop condition passes on the first pass.
        UInt32 numberOfRecordsReadInLastTelegram = 1;

        // First read the last record oid, so we can read from the memory in blocks of maximum 200 records.
        var response = m_DeviceAction.Master.ReadHoldingRegisters(LastLoadProfileOid);
        m_DeviceAction.Status.SetFromCallStateEnum(response.CallState);

        // Any state other than Finished ends the read. The status was already set from that state.
        if (response.CallState != CallStateEnum.Finished)
          return;

        m_LastRecordOid = ConvertToUInt32(response.Result);

        // Example: LastReadOid 150 resumes at oid 151. A value of 0 means reading from oid 0.
        m_NextReceivedOid = (uint)(LastReadOid != 0 ? LastReadOid + 1 : 0);

        // request load profiles from PAC device
        byte requestType = GetRequestType(m_LoadProfiles.LoadProfileId.FirmwareRevision);
        while ( (m_NextReceivedOid <= m_LastRecordOid) &&
               (numberOfRecordsReadInLastTelegram > 0))
        {
          IModbusResponseWithData<System.Collections.Generic.IList<byte[]>> telegram = master.ReadLoadProfileMemory(m_NextReceivedOid,
                                                                                                                    200,
                                                                                                                    requestType);
          m_DeviceAction.Status.SetFromCallStateEnum(telegram.CallState);

          // These states stop the read immediately. Other unsuccessful states reach the
          // null-result handling below.
          if (telegram.CallState == CallStateEnum.NetworkBroken
            || telegram.CallState == CallStateEnum.StoppedByUser
            || telegram.CallState == CallStateEnum.Timeout
            || telegram.CallState == CallStateEnum.CorruptedDataReceived)
          {
            return;
          }

          if (telegram.Result == null)
          {
            // No data at oid 0 means the device holds no profile, so the status is cleared and
            // nothing is reported.
            if (m_NextReceivedOid == 0)
            {
              m_DeviceAction.Status.Reset();
              return;
            }
            // Sometimes a PAC4200 device reports WrongDataReceived although the last record was correctly written.
            if (!m_LoadProfiles.Any())
            {
              // Restarting at 0 works even with LastReadOid set, because the check below always
              // accepts blocks read from oid 0.
              m_NextReceivedOid = 0;
              continue;
            }

            // Otherwise the error is shown and logged, and the records collected so far stay in
            // Profiles.
            FeedbackHandler.Show(
              String.Format(Resource.DataTransferCommunicationFault),
              "",
              PmcFeedbackBoxButton.OK,
              PmcFeedbackBoxIcon.Error,
              PmcFeedbackBoxAcceptButton.OK);

            s_Logger.ErrorFormat("Error: LoadProfile read error for device {0} with oid {1} firmware version {2}",
                m_Device.Name,
                m_NextReceivedOid,
                (m_LoadProfiles.LoadProfileId != null)? 
                  m_LoadProfiles.LoadProfileId.FirmwareRevision.ToString(): 
                  Resource.Unknown);
            return;
          }

          // Only records after LastReadOid are added, or records from a restart at oid 0.
          if (m_NextReceivedOid > LastReadOid || (m_NextReceivedOid == 0))
          {
            m_LoadProfiles.AddRange(telegram.Result, GetLoadProfileVersion(m_LoadProfiles.LoadProfileId.FirmwareRevision), timeZoneInfo);
          }
          
          // Example: the read starts at 151 and the collection's LastOid becomes 350, so 200
          // records were read and the next request starts at 351. A block that adds nothing gives
          // 0 and ends the loop.
          numberOfRecordsReadInLastTelegram = m_LoadProfiles.LastOid + 1 - m_NextReceivedOid;
          m_NextReceivedOid = m_LoadProfiles.LastOid + 1;
          // recordsToRead is 0 only on the first pass, when SetProgressBarState fixes the maximum.
          // It is reused after that.
          recordsToRead = SetProgressBarState(recordsToRead, (UInt32)m_LoadProfiles.Count);
        }
      }
      catch (Exception ex)
      {
        // Any exception is logged and Execute returns normally, keeping whatever records were
        // read.
        s_Logger.ErrorFormat("Caught exception when reading 3Va load profile: {0}", ex.Message);
      }
    }

    /// <summary>
    /// Combines two 16-bit registers into one uint through the big-endian converters. Any other
    /// register count returns 0.
    /// </summary>
    private uint ConvertToUInt32(ushort[] array)
    {
      if (array.Length != 2)
        return 0;

      var bigEndianConverter = new BigEndianConverter();
      var ushortConverter = new BigEndianUShortArray(array);
      var tmp = bigEndianConverter.ConvertFrom(ushortConverter);
      var tmp2 = bigEndianConverter.ConvertFrom(tmp);
      return (uint)bigEndianConverter.ConvertTo(tmp2, typeof(uint));
    }

    /// <summary>
    /// Chooses the record layout to request. PAC4200 devices below V1.3.0 get the layout without
    /// power factor. PAC2200 devices get the CLP identifier. All other devices get the layout with
    /// power factor.
    /// </summary>
    private byte GetRequestType(PmcVersion currentVersion)
    {
      if (m_Device is PAC4200Device)
      {
        if (currentVersion.CompareTo(PmcVersion.Parse("V1.3.0")) < 0)
        {
          return PAC4200LoadProfileMemoryRequest.DATA_IDENTIFIER_WITHOUT_POWERFACTOR;
        }
        else
        {
          return PAC4200LoadProfileMemoryRequest.DATA_IDENTIFIER_WITH_POWERFACTOR;
        }
      }
      else if (m_Device is PAC2200Device)
      {
        return PAC4200LoadProfileMemoryRequest.DATA_IDENTIFIER_CLP;
      }

      return PAC4200LoadProfileMemoryRequest.DATA_IDENTIFIER_WITH_POWERFACTOR;
    }

    /// <summary>
    /// Must stay in step with GetRequestType so the records are parsed with the layout that was
    /// requested.
    /// </summary>
    private LoadProfileDataVersion GetLoadProfileVersion(PmcVersion currentVersion)
    {
      if (m_Device is PAC4200Device)
      {
        if (currentVersion.CompareTo(PmcVersion.Parse("V1.3.0")) < 0)
        {
          return LoadProfileDataVersion.PAC4200_1_0;
        }
        else
        {
          return LoadProfileDataVersion.PAC4200_1_3;
        }
      }
      else if (m_Device is PAC2200Device)
      {
        return LoadProfileDataVersion.PAC2200_3_2;
      }

      return LoadProfileDataVersion.PAC4200_1_3;
    }
    #endregion

    #region ProgressBarDialogHandling
    /// <summary>
    /// Set the progress bar state of the dialog.
    /// </summary>
    /// <param name="recordsToRead">The number of records to read</param>
    /// <param name="recordsReadSoFar">The number of records read so far.</param>
    private uint SetProgressBarState(uint recordsToRead, uint recordsReadSoFar)
    {
      // Example: last oid 999, with 200 records read and the next oid 200, gives a maximum of 798.
      // The position is max(0, 798-799) = 0 at that point, and 199 after the next block.
      if (recordsToRead == 0)
      {
        // The real number of records may be 4000 if the pac device got the full range, but this is not mandatory.
        recordsToRead = (m_LastRecordOid == UInt32.MaxValue) ? c_MaxNumberOfRecordsInDevice
          : (m_LastRecordOid > m_NextReceivedOid) ? m_LastRecordOid - (m_NextReceivedOid + 1) : recordsReadSoFar;
        m_DeviceAction.ProgressBarDialog.SetMaximum((int)recordsToRead);
      }
      double currentPosition = (recordsToRead > recordsReadSoFar) ? Math.Max(0.0, Convert.ToDouble(recordsToRead) - (Convert.ToDouble(m_LastRecordOid) - Convert.ToDouble(m_NextReceivedOid))) : recordsToRead;
      m_DeviceAction.ProgressBarDialog.SetCurrentProgress(currentPosition, Resource.ActReadLoadProfile_Msg);
      return recordsToRead;
    }
    #endregion
  }
}
