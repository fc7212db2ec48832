namespace Siemens.Automation.PMC.Business.Devices.ATC6300
{
    /// <summary>
    /// Keys to be simulated by ATC6300 device
    /// </summary>
    public enum KeyStrokeSimType
    {
        /// <summary>keyUp</summary>
        KeyUp = 0x8001,
        /// <summary>manMode</summary>
        ManMode = 0x02,
        /// <summary>keyRight</summary>
        KeyRight = 0x8004,
        /// <summary>offMode</summary>
        OffMode = 0x20,
        /// <summary>autMode</summary>
        AutMode = 0x40,
        /// <summary>keyDown</summary>
        KeyDown = 0x8200,
        /// <summary>keyEnter</summary>
        KeyEnter = 0x8400,
        /// <summary>keyLeft</summary>
        KeyLeft = 0x8800,

    }
}
