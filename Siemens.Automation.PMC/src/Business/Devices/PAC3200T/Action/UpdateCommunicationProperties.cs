using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200T.Action {
    /// <summary>
    /// Updates the values configured on a device.
    /// Currently network parameters are updated only.
    /// </summary>
    public class UpdateCommunicationProperties : PAC3200TDeviceAction {
        #region Fields (1) 

        /// <summary>
        /// The properties are read in this order. A failed one keeps its previous value.
        /// </summary>
        private string[] mCommParameters = new string[4] { "IPAddress", "SubnetMask", "Gateway", "MACAddress" };

        #endregion Fields 
        #region Constructors (1)
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateCommunicationProperties"/> class.
        /// 
        /// The one and only constructor.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public UpdateCommunicationProperties(Device device, string actionText)
            : base(device, actionText) {
        }

        #endregion Constructors 

        #region Methods (1) 

        // Public Methods (1) 

        /// <summary>
        /// Executes the action.
        /// </summary>
        public override void Execute() {
            foreach (string propName in mCommParameters) {
                IDeviceProperty prop = Device.ParameterSetProperties.Get<IDeviceProperty>(propName);
                ushort[] val;
                bool success = ReceiveFromDevice(prop, out val);
                if (!success) {
                    // A broken network stops the loop, since the later reads would fail too. Any
                    // other failure skips only that property.
                    if (Status.Error.Is<DeviceActionError.NetworkBrokenError>()) {
                        return;
                    }
                    continue;
                }
                // Updates the cached value only after a successful read.
                prop.TransportValue = val;
            }
        }

        #endregion Methods 
    }
}
