/*
 * Records where a serial search stopped: the port parameters, the Modbus address reached, and the
 * cause. The Empty instance starts at address 0 with cause None, which marks the absence of a
 * stored position.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    internal class SearchPosition
    {
        public static readonly SearchPosition Empty = new SearchPosition();
        
        public Cause StateCause { get; private set; }
        public int CurrentModbusAddress { get; private set; }
        public PortParameters PortParameters { get; private set; }

        public SearchPosition(PortParameters portParameters, int modbusAddress, Cause cause)
        {
            PortParameters = portParameters;
            CurrentModbusAddress = modbusAddress;
            StateCause = cause;
        }

        private SearchPosition()
        {
            PortParameters = PortParameters.Empty;
            CurrentModbusAddress = 0;
            StateCause = Cause.None;
        }

        /// <summary>
        /// The Cause tells whoever resumes the search why it halted: a pause, a cancel or a found
        /// device.
        /// </summary>
        public enum Cause
        {
            None,
            Pause, 
            Cancel,
            DeviceFound
        }
    }
}
