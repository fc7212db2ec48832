namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    /// <summary>
    /// Index of a test type's picture in the cockpit's test result image list.
    /// </summary>
    public enum TestDataImage
    {
        LTest = 0,
        STest = 1,
        ITest = 2,
        NTest = 3,
        GTest = 4,
        TransformerTest = 5,
        MeterTest = 6
    }

    /// <summary>
    /// Index of a result's picture in the cockpit's status image list.
    /// </summary>
    public enum TestDataResultImage
    {
        Pass = 0,
        Fail = 1,
        Unknown = 2
    }
}
