namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
	using System;
	using System.Collections.Generic;

	using Siemens.Automation.PMC.Base.DOM.Common.Entities;
	using Siemens.Automation.PMC.Base.Interfaces;
	using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
	using System.Windows.Forms;	
	using Siemens.Automation.PMC.Properties;
	using Siemens.Automation.PMC.Base.Datatypes.Enums;

	[CommandNames("Connect")]
	internal class ConnectStrategy : DeviceActionStrategy
	{
		#region Construction
		public ConnectStrategy(Siemens.Automation.PMC.Base.Interfaces.IDeviceAction action, Device dev)
            : base(action, dev)
        {                                    
		}
		#endregion

		#region Implementation of DeviceActionStrategy
		
		protected override bool PrepareAction()
		{     
			bool ret=base.PrepareAction();
			if(isConnected())
			{       
				if(ret==true)
				{             
					// Only runs when base preparation succeeded. The disconnect result replaces
					// the preparation result.
					bool retValue=ExecuteDisconnectStrategy();
					//The action would not be run by ActionController
					//if It's state was "Device is connected"
					//That's why set it to "Device is not connected"
					Action.State=DeviceActionStateEnum.Init;
					return retValue;
				}                                  
			}

			return ret;
		}
        
		protected override void FinalizeAction(bool Aborted)
		{
			//We don't have to react on the Completed event
			//because our execution is already done when we get a return value from the API (BeginInvoke)
			DisplayStatusBarText(Resources.PconfDeviceConnectedMessage,Aborted);
			if(wasSuccessful && !Aborted)
			{
				MessageBox.Show(Resources.PconfDeviceConnectedMessage,Resources.PconfConnectActionName,MessageBoxButtons.OK,MessageBoxIcon.Information);  
				//Check for calibration mode to inform user about new parameter range for voltage measurement
				if(CheckCalibrationMode())
				{
					MessageBox.Show(Resources.PconfCalibrationMode,Resources.PconfConnectActionName,MessageBoxButtons.OK,MessageBoxIcon.Information);  					
				}
			}
			else
			{
				// Shown both on failure and on abort.
				MessageBox.Show(GetFailedInfo(), Resources.PconfConnectActionName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			// Fired in every case, and only after the modal message boxes are closed.
			FinishedEventArgs eventDargs = new FinishedEventArgs(Action, wasSuccessful && !Aborted);
			Fire_ActionFinishedEvent(eventDargs);
		}		
		#endregion

		#region Private Functions
		/// <summary>
		/// Conditionally executes the DisconnectStrategy
		/// </summary>               
		/// <returns>if disconnecting was successful</returns>
		bool ExecuteDisconnectStrategy()
		{
			Device connDevice=this.pconfController.PconfTreePresenter.GetConnectedDevice();
			if(connDevice!=null)
			{
				IDeviceAction disconnectAction=GetDisconnectAction(connDevice.DeviceConfig.ActionProvider);
				if(disconnectAction!=null)
				{                               
					DeviceActionStrategy ds=PconfStrategyProvider.getStrategy("Disconnect",disconnectAction, connDevice );
					ds.Execute();
					return ds.WasSuccessful;
				}
				// A connected device without a "Disconnect" action cannot be released, so
				// preparing the connect fails.
				return false;
			}

			// Nothing connected means nothing to disconnect, which counts as success.
			return true;
		}

		/// <summary>
		/// Gets IDeviceAction "Disconnect" from calling device.
		/// </summary>        
		/// <returns>IDeviceAction "Disconnect"</returns>
		IDeviceAction GetDisconnectAction(IDeviceActionProvider provider)
		{
			//Get Disconnect action
			IEnumerator<IDeviceAction> enumerate=provider.GetActions();
			while(enumerate.MoveNext())
			{
				// Exact, case-sensitive match. The first action with this name wins.
				if(enumerate.Current.Name=="Disconnect")
				{
					return enumerate.Current;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets value of the <b>IDeviceActionParameter</b> of the "Connect" action.
		/// </summary>
		/// <param name="devParamName">Name of the device action parameter (<b>IDeviceActionParameter</b>)</param>	
		/// <returns>Parameter value</returns>
		private object GetDeviceActionParamValue(string devParamName) 
		{
			Device connDevice = this.pconfController.PconfTreePresenter.GetConnectedDevice();
			if(connDevice!=null)
			{
				IDeviceAction connectAction=GetConnectAction(connDevice.DeviceConfig.ActionProvider);
				if(connectAction!=null)
				{
					return connectAction.Parameters[devParamName].Value;
				}
			}
			return null;
		}

		
		/// <summary>
		/// Check for calibration mode to adopt parameter range of ADC for voltage measurement.
		/// </summary>                        
		private bool CheckCalibrationMode() 
		{
			Device connDevice = this.pconfController.PconfTreePresenter.GetConnectedDevice();
			int calibMode=500;
            bool bValue=false;

			// This is read before the null check. With no connected device the value is null and
			// converts to 0.
			int connCalibMode = ConvertByteArrayToInt(GetDeviceActionParamValue("CalibrationMode") as byte[]);
			
			if(connDevice!=null)
			{            
				if(calibMode.Equals(connCalibMode))
				{
					IDeviceParameterProvider paramsProv=connDevice.DeviceConfig.ParameterProvider;
					IDeviceParameter param=paramsProv.GetParameter("ParamMeasuredVoltage");
					IParameterStateProvider pStateProv=param.StateProvider;
                    // The bounds are ulong. The rules are checked only after the new range is set,
                    // so they see 1 to 500.
                    pStateProv.SetRange(new object[] { 1ul, 500ul });
					connDevice.CheckRules(true);                    
					bValue=true;
				}
			}
            return bValue;
		}

		/// <summary>
		/// Gets IDeviceAction "Connect" from calling device.
		/// </summary>        
		/// <returns>IDeviceAction "Connect"</returns>
		private IDeviceAction GetConnectAction(IDeviceActionProvider provider)
		{
			//Get Connect action
			IEnumerator<IDeviceAction> enumerate=provider.GetActions();
			while(enumerate.MoveNext())
			{
				if(enumerate.Current.Name=="Connect")
				{
					return enumerate.Current;
				}
			}
			return null;
		}

		/// <summary>
		/// Converts Bytes to Integer.
		/// <para>Executes byte reverse.</para>
		/// </summary>
		/// <param name="array">Byte array</param>
		private Int32 ConvertByteArrayToInt(byte[] array)
		{
			Int32 retValue=0;

            // A null array, as when no device is connected, yields 0 and so never matches
            // calibration mode.
            if (array != null)
            {
                // Reverse works in place, so the caller's array stays reversed afterwards. On a
                // little-endian host the bytes 00 00 01 F4 become F4 01 00 00 and read as 500.
                // Fewer than four bytes makes ToInt32 throw.
                Array.Reverse(array);
                retValue = BitConverter.ToInt32(array, 0);
            }
			return retValue; 
		}
		#endregion
	}
}
