/*
 * Toggles password protection on the device. Prepare must run first: it reads two holding
 * registers at 63009 and sets PasswordProtected from the second one. Execute then picks the
 * register address and values from that flag and hands them to SendToDevice.
 */
using System.Reflection;

using log4net;

using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions
{
   internal class EnableDisablePasswordAction : PAC4200DeviceAction
   {
      public static readonly ILog logger =
         LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      public EnableDisablePasswordAction(string name, string localizedName, string menuName,
          DeviceActionTypeEnum type)
          : base(name, localizedName, menuName, type)
      { }

      public EnableDisablePasswordAction(string name, string localizedName, string menuName,
          DeviceActionTypeEnum type, System.TimeSpan timeout)
         : base(name, localizedName, menuName, type, timeout)
      { }

      public override bool Prepare()
      {
         const ushort wRegAddrCFGPASSWORDPROT = 63009;
         IModbusResponseWithData<ushort[]> respGC = Master.ReadHoldingRegisters(wRegAddrCFGPASSWORDPROT, 2);
         // The call state is recorded even when the read fails.
         CommunicationState = respGC.CallState;
         if (respGC.CallState != CallStateEnum.Finished)
         {
            return false;
         }
         // Any non-zero value counts as protected.
         PasswordProtected = System.Convert.ToBoolean(respGC.Result[1]);
         return true;
      }

      public override bool Execute()
      {
         ushort wRegAddr;
         ushort[] ArrnewState;

         if (PasswordProtected)
         {
            wRegAddr = 65294;

            // Six registers, all zero except indices 1 and 3, which both carry the current
            // password; with password 1234 this writes 0,1234,0,1234,0,0.
            ArrnewState = new ushort[6];
            ArrnewState[01] = ModbusRequestProcessor.CurrentPassword;
            ArrnewState[03] = ModbusRequestProcessor.CurrentPassword;
         }
         else
         {
            wRegAddr = 65298;

            ArrnewState = new ushort[2];
            // Two registers written as 0,1 to the other address.
            ArrnewState[01] = 0x0001;
         }
         return SendToDevice(wRegAddr, ArrnewState);
      }
   }
}
