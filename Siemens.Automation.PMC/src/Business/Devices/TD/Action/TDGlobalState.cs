/*
 * Gives TD devices their explicit IGlobalState implementation, returning fixed parameter names
 * under the TD_STATE_AND_RESULT group.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices.TD.Action
{
   class TDGlobalState : IGlobalState
   {
      string IGlobalState.GetGlobalStateName()
      {
         return "TD_STATE_AND_RESULT";
      }
      string IGlobalState.GetUpdateModeName()
      {
         return "TD_STATE_AND_RESULT/TD_DEVICE_STATUS_UPDATE_MODE";
      }
      /// <summary>
      /// Unlike the other members, this returns an empty name rather than a path under the group.
      /// </summary>
      string IGlobalState.GetBootloaderModeName()
      {
         return "";
      }
      string IGlobalState.GetIsReadyName()
      {
         return "TD_STATE_AND_RESULT/TD_DEVICE_STATUS_TD_READY";
      }
   }
}
