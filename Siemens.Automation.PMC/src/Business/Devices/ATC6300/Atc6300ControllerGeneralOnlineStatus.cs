/*
 * Tracks a device's operating mode by listening to its controller general status channel and
 * raises an event when the decoded mode changes. The constructor looks up the status channel and
 * three bit elements from the device's channels. CheckIn subscribes OnStatusReceived and CheckOut
 * removes it, so no updates arrive before CheckIn. Each received value is decoded and written
 * through the OperativeMode setter, which fires OperativeModeChanged only on a real change.
 */
namespace Siemens.Automation.PMC.Business.Devices.ATC6300 {
   using System;
   using Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus;
   using Siemens.Automation.PMC.Business.Properties;
   using Siemens.Automation.PMC.Runtime;

   public class Atc6300ControllerGeneralOnlineStatus : IControllerGeneralOnlineStatus {
      private Device m_Device;
      private IRuntimeInfo m_ControllerGeneralStatus;
      private ICompoundElement m_OperativeModeMan;
      private ICompoundElement m_OperativeModeAut;
      private ICompoundElement m_OperativeModeOff;
      private OperativeMode m_OperativeMode;

      public event EventHandler OperativeModeChanged;

      /// <summary>
      /// Initializes a new instance of the <see cref="Atc6300ControllerGeneralOnlineStatus"/> class.
      /// </summary>
      /// <param name="device">Device to check state</param>
      public Atc6300ControllerGeneralOnlineStatus(Device device) {
         m_Device = device;

         // Get Controller General Status
         m_ControllerGeneralStatus = m_Device.ParameterSetChannels.Get<IRuntimeInfo>("ControllerGeneralStatus");
         // Each element reads one bit of the raw status value in OnStatusReceived.
         m_OperativeModeMan = m_Device.ParameterSetChannels.Get<ICompoundElement>("OperativeModeMAN");
         m_OperativeModeAut = m_Device.ParameterSetChannels.Get<ICompoundElement>("OperativeModeAUT");
         m_OperativeModeOff = m_Device.ParameterSetChannels.Get<ICompoundElement>("OperativeModeOFFReset");

      }

      public OperativeMode OperativeMode {
         get {
            return m_OperativeMode;
         }
         private set {
            // Repeated status values that decode to the same mode raise no event.
            if(m_OperativeMode != value) {
               m_OperativeMode = value;
               FireOperativeModeChanged();
            }
         }
      }

      public void CheckIn() {
         m_ControllerGeneralStatus.CheckIn(new ChannelValueEventHandler(OnStatusReceived), false);
      }

      public void CheckOut() {
         m_ControllerGeneralStatus.CheckOut(new ChannelValueEventHandler(OnStatusReceived));
      }

      private void FireOperativeModeChanged() {
         // Copying the delegate to a local means a handler removed between the null check and the
         // call cannot cause a null invocation.
         EventHandler handler = OperativeModeChanged;
         if(handler != null) {
            handler(this, EventArgs.Empty);
         }
      }

      private void OnStatusReceived(Object sender, ChannelValueEventArgs e) {
         // If none of the three bits is 1, the mode becomes Unknown, which fires the event when
         // leaving a known mode.
         OperativeMode tmpOperativeMode = OperativeMode.Unknown;

         // Type of operation
         if(m_OperativeModeMan.GetBitCrumbValue(e.Value) == 1) {
            tmpOperativeMode = OperativeMode.Man;
         } else if(m_OperativeModeAut.GetBitCrumbValue(e.Value) == 1) {
            tmpOperativeMode = OperativeMode.Aut;
         } else if(m_OperativeModeOff.GetBitCrumbValue(e.Value) == 1) {
            tmpOperativeMode = OperativeMode.Off;
         }
         OperativeMode = tmpOperativeMode;
      }
   }
}
