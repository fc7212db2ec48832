namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Values of the Slot1/Slot2 communication parameters: the module plugged into a slot.
    /// </summary>
    public static class ModuleType
    {
        public const int Rs485 = 1;

        public const int Profibus = 2;

        public const int Profinet = 4;
    }
}
