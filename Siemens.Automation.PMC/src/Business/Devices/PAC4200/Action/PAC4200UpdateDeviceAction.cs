/*
 * Base for PAC4200 firmware update actions; subclasses must supply the confirmation text and may
 * override file loading, the expected device code, the file version and the result messages. The
 * update file path is stored in one field, set either by SelectUpdateFile or by FileCheck. The
 * mTimeout and mFailed flags choose the message shown by ShowResultDialog. After an update,
 * GetUpdatedFWVersion copies the new revision for the slot picked by DetectUpdateSlot out of
 * mNewSlotInfo into the device properties.
 */
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
  public abstract class PAC4200UpdateDeviceAction : PAC4200DeviceAction, IFirmwareFileProvider, IFirmwareFilePath, IFirmwareLanguagePackProvider
  {
    protected bool mTimeout;
    protected bool mFailed;
    protected string mUpdateFilePath = string.Empty;
    /// <summary>
    /// Slot number that GetUpdatedFWVersion looks up in mNewSlotInfo; this class's DetectUpdateSlot
    /// always sets it to 1.
    /// </summary>
    protected int mUpdateAtSlot = 1;
    /// <summary>
    /// Keyed by slot number; when no timeout occurred it must hold the key for mUpdateAtSlot, or
    /// the indexer in GetUpdatedFWVersion throws KeyNotFoundException.
    /// </summary>
    protected Dictionary<int, PacDeviceAction.SlotInfo> mNewSlotInfo;
    protected ushort UpdateCommand;

    public ushort UpdateCommandEnd { get; set; }

    protected abstract string ConfirmationText
    {
      get;
    }

    protected virtual string FWVersionInFWFile
    {
      get { return ""; }
    }

    protected virtual string SuccessfullyFinishedMessage
    {
      get { return Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE; }
    }

    protected virtual string TimeoutFinishedMessage
    {
      get { return Resource.ErrorMsgUpdateFinishedTimeout_CAT_MESSAGE; }
    }

    public PAC4200UpdateDeviceAction( Device device, string actionText )
      : base( device, actionText )
    {
    }

    public override bool IsStoppable
    {
      get { return false; }
    }

    public string FilePath
    {
      get { return mUpdateFilePath; }
      set { mUpdateFilePath = value; }
    }

    public PacDeviceAction Action
    {
      set { }
    }

    /// <summary>
    /// A null or empty path keeps the stored path; the result comes from LoadFirmwareFile, which is
    /// always true in this base class.
    /// </summary>
    public bool FileCheck(string path = "")
    {
      if (!string.IsNullOrEmpty(path))
      {
        mUpdateFilePath = path;
      } 
      
      return LoadFirmwareFile();
    }

    /// <summary>
    /// Only the extension decides: "x.fwp" gives NoLanguagePackPath and "x.bin" gives
    /// HasLanguagPackPath. EndsWith is case-sensitive here, so "x.FWP" also counts as having a
    /// language pack path.
    /// </summary>
    public FirmwareFileCheckResult FileCheck(string firmwareFilePath, string languagePackFilePath)
    {
      if (firmwareFilePath.EndsWith(".fwp"))
      {
        return FirmwareFileCheckResult.NoLanguagePackPath;
      }

      return FirmwareFileCheckResult.HasLanguagPackPath;
    }

    public virtual bool SelectUpdateFile( string filterType, string selectedPath = "" )
    {

      IParameterSetItemValue orderNumberSlot1 = Device.ParameterSetProperties.Get<ICompoundElement>("Slot1_ModuleInfo_OrderNumber").Value;
      IParameterSetItemValue orderNumberSlot2 = Device.ParameterSetProperties.Get<ICompoundElement>("Slot2_ModuleInfo_OrderNumber").Value;
      // If either slot's trimmed order number matches MLFB_PROFINETMODULE_V1_2, the dialog filters
      // for .fwp files; otherwise it filters for .bin. Both calls pass "fwp" as the fourth
      // argument.
      if (orderNumberSlot1.ToString().Trim() == MLFB_PROFINETMODULE_V1_2 || orderNumberSlot2.ToString().Trim() == MLFB_PROFINETMODULE_V1_2)
      {
        return SelectUpdateFile(filterType, selectedPath, out mUpdateFilePath, "fwp", "(*.fwp)|*.fwp");
      }
      return SelectUpdateFile( filterType, selectedPath, out mUpdateFilePath ,"fwp", " (*.bin) | *.bin");
    }

    protected virtual bool LoadFirmwareFile()
    {
      return true;
    }

    protected virtual string ExpectedDeviceCode
    {
      get { return ""; }
    }

    protected virtual void ShowResultDialog()
    {
      if (IsQuiet)
      {
        return;
      }

      // Timeout is tested before failure, so when both flags are set only the timeout warning
      // appears.
      if ( mTimeout )
      {
        FeedbackHandler.Show(TimeoutFinishedMessage, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning);
      }
      else if ( mFailed )
      {
        FeedbackHandler.Show( Resource.ActUpdDev_Finished_Failed, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning );
      }
      else
      {
        FeedbackHandler.Show(SuccessfullyFinishedMessage, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info);
      }
    }

    protected virtual void GetUpdatedFWVersion()
    {
      if (mTimeout)
      {
        return;
      }

      // Slots other than 1 or 2 write no revision.
      switch ( mUpdateAtSlot )
      {
        case 1:
          Device.ParameterSetProperties.Get<IProperty>("Slot1_ModuleInfo_FirmwareRevision").SetValueRaw( mNewSlotInfo[1].Im0Data.SoftwareRevision.SalesVersionString );
          break;
        case 2:
          Device.ParameterSetProperties.Get<IProperty>("Slot2_ModuleInfo_FirmwareRevision").SetValueRaw( mNewSlotInfo[2].Im0Data.SoftwareRevision.SalesVersionString );
          break;
      }
    }

    /// <summary>
    /// Determines the detailed slot information of the physical
    /// device.
    /// Slot1: internal Information
    /// Slot2: external Information
    /// </summary>
    protected virtual bool DetectUpdateSlot()
    {
      // PAC4200 has no separate slots, update information always points to slot 1
      mUpdateAtSlot = 1;
      return true;
    }

    protected bool ConfirmationDialog()
    {
      String confirmMsgText = ConfirmationText;
      // An empty text returns false without setting IsCancelled, while answering No does set it.
      if (confirmMsgText == string.Empty)
      {
        return false;
      }

      DialogResult confirmationResult = FeedbackHandler.Show(confirmMsgText, Text, PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question);
      if (confirmationResult != DialogResult.Yes)
      {
        Status.IsCancelled = true;
      }
      return confirmationResult == DialogResult.Yes;
    }
  }
}
