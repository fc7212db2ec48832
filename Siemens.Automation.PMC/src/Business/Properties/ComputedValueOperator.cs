/*
 * Arithmetic operator for computed channels; it is the key by which calculators are created and
 * stored.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    public enum ComputedValueOperator
    {
        Addition,
        Subtraction,
        Multiplication,
        Division
    }
}
