/*
 * Sets the device clock from the PC clock by writing the current UTC time, as whole seconds since
 * 1970-01-01, to one device register. Execute computes that count and turns it into 16-bit
 * big-endian words through the shared converter. It then hands four words to the inherited
 * SendToDevice and returns that call's bool result.
 */
using System;
using System.Reflection;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Driver.Helpers.Converter;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using log4net;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions
{
    /// <summary>
    /// This action is used to adjust the device time to PC system time.
    /// </summary>
    internal class DateTimeSettingAction : PAC4200DeviceAction
    {
        #region Members
        #region Log
        /// <summary>
        /// Logging utility
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion      // Log
        /// <summary>
        /// Each action instance has its own converter, which Execute uses for both conversion
        /// steps.
        /// </summary>
        private readonly BigEndianConverter converter = new BigEndianConverter();
        #endregion		// Members

        #region Constructors
        public DateTimeSettingAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type) : base(name, localizedName, menuName, type)
        {
        }

        public DateTimeSettingAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }
        
        #endregion		// Constructors

        #region Methods

        public override bool Execute()
        {
            // UtcNow keeps the count independent of the PC's time zone, and the subtraction
            // compares only the ticks of the two values.
            TimeSpan tt = DateTime.UtcNow - new DateTime(1970, 1, 1);
            // The cast drops the fractional part, so 90.7 elapsed seconds becomes 90.
            int secondsSinceGivenDate = (int)(tt.TotalSeconds);
            
            object input = converter.ConvertFrom(secondsSinceGivenDate);
            BigEndianUShortArray timeInDeviceArray = (BigEndianUShortArray)converter.ConvertTo(input, typeof(BigEndianUShortArray));
            
            // Only the first two converted words carry the time; the two trailing words are always
            // written as zero.
            var valuesToWrite = new ushort[4] { timeInDeviceArray[0], timeInDeviceArray[1], 0x0, 0x0};
            return SendToDevice(0x31D, valuesToWrite);
        }
       

        
        #endregion		 //Methods
    }
}
