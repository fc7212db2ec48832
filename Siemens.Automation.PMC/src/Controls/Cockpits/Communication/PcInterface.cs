namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    /// <summary>
    /// One entry of the PC interface list: its kind, the text shown and the value stored in the
    /// device's PCInterface parameter. The default entry is the undefined serial interface "---".
    /// </summary>
    public class PcInterface
    {
        public PcInterface()
            : this(InterfaceKind.SerialUndefined, "---", "---")
        {
        }

        public PcInterface(InterfaceKind interfaceKind, string name, string value)
        {
            InterfaceKind = interfaceKind;
            Name = name;
            Value = value;
        }

        public InterfaceKind InterfaceKind { get; private set; }

        public string Name { get; private set; }

        public string Value { get; private set; }

        public PropertyGridProperties GetProperties()
        {
            return new PropertyGridProperties("Properties");
        }
    }
}
