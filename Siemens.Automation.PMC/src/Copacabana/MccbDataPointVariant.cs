namespace Siemens.Automation.PMC.Copacabana
{
    /// <summary>
    /// Variant specific data of one data point of a breaker variant.
    /// </summary>
    public class MccbDataPointVariant
    {
    }
}
