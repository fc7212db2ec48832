using log4net;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200T.Action {
    /// <summary>
    /// Read only a device property (without device ident check).
    /// 
    /// After execute the result can be obtained using Results.
    /// </summary>
    internal class ReadSingleDeviceProperty : PAC3200TDeviceAction, IReadSingleDeviceProperty {
        #region Fields (1) 

        /// <summary>
        /// The logger is named after the declaring class.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().
                DeclaringType);

        #endregion Fields 

        #region Constructors (1) 
        /// <summary>
        /// Initializes a new instance of the <see cref="ReadSingleDeviceProperty"/> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public ReadSingleDeviceProperty(Device device, string actionText)
            : base(device, actionText) {
            // Reads one property quietly, with no progress dialog.
            DisableProgressBar = true;
            // Result is created up front, so callers never see null even before Execute runs.
            Result = new PropertyContent();
        }

        #endregion Constructors 

        #region Properties (3) 

        /// <summary>
        ///               Gets or sets the device property.
        ///              
        /// </summary>
        /// <value>
        ///               The device property.
        ///              
        /// </value>
        public IDeviceProperty DeviceProperty {
            get;
            set;
        }

        public IResult Result {
            get;
            private set;
        }

        #endregion Properties 

        #region Methods (2) 
        /// <summary>
        ///               Executes the action.
        ///              
        /// </summary>
        public override void Execute() {
            // DeviceProperty must be set before Execute; it is not checked for null.
            IDeviceProperty devProp = DeviceProperty;
            if (s_Logger.IsInfoEnabled) {
                s_Logger.Info(CreateDevicePropertyDump(new System.Collections.Generic.List<IDeviceProperty> { devProp }));
            }
            ushort[] result;
            // The read outcome is ignored, so on failure Content holds whatever the out parameter
            // returned and Status carries the error.
            ReceiveFromDevice(devProp, out result);
            Result.Content = result;
        }

        private class PropertyContent : IResult {
            public ushort[] Content { get; set; }
        }
        #endregion Methods 
    }
}
