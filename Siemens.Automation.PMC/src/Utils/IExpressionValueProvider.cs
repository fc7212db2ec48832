namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// Gives the value of a named variable in an expression.
    /// </summary>
    public interface IExpressionValueProvider
    {
        double GetValue(string name);
    }
}
