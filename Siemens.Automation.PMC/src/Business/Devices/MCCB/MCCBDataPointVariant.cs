namespace Siemens.Automation.PMC.Business.Devices.MCCB
{
    using Siemens.Automation.PMC.Copacabana;

    /// <summary>
    /// Default, limits and display settings of one data point (by its mnemonic) for one breaker
    /// variant, as the variant catalogue lists them.
    /// </summary>
    public class MCCBDataPointVariant
    {
        public string Mnemonic { get; set; }
        public ValueList Default { get; set; }
        public string DefaultExpression { get; set; }
        public ValueList Min { get; set; }
        public string MinExpression { get; set; }
        public ValueList Max { get; set; }
        public string MaxExpression { get; set; }
        public int Resolution { get; set; }
        public double Step { get; set; }
        public bool Visible { get; set; }
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Expressions of the values the rotary switch (jim) offers, and their display texts.
        /// </summary>
        public string[] JimProperties { get; set; }
        public string[] JimPropertiesDisplay { get; set; }

        public MotorProtectionTrippingClasses MotorProtectionTrippingClasses { get; set; }
    }
}
