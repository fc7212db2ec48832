/*
 * Gives TD devices their explicit IFirmwareUpdateState implementation, returning fixed parameter
 * names. Each state name is the group name returned by GetFirmwareUpdateStateName followed by a
 * slash and the entry name, so callers can find firmware update states under one group.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices.TD.Action
{
   /// <summary>
   /// No fields, so every call returns the same constant string.
   /// </summary>
   class TDFirmwareUpdateState : IFirmwareUpdateState
   {
      string IFirmwareUpdateState.GetFirmwareUpdateStateName()
      {
         return "TD_FIRMWARE_UPDATE_STATE";
      }
      string IFirmwareUpdateState.GetPreparedName()
      {
         return "TD_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_PREPARED";
      }
      string IFirmwareUpdateState.GetPreparedErrorName()
      {
         return "TD_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_PREPARE_ERROR";
      }
      string IFirmwareUpdateState.GetVerifyErrorName()
      {
         return "TD_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_VERIFY_ERROR";
      }
      string IFirmwareUpdateState.GetUpdateErrorName()
      {
         return "TD_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_UPDATE_ERROR";
      }
      string IFirmwareUpdateState.GetSequenceErrorName()
      {
         return "TD_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_SEQUENCE_ERROR";
      }
   }
}
