/*
 * Lookup of imported parameters by name, with a generic TryGet that returns the found value as T.
 */
namespace Siemens.Automation.PMC.Business.SimarisImport
{
    public interface ISimarisParameters
    {
        bool Contains(SimarisParameterNames parameterName);

        bool TryGet<T>(SimarisParameterNames parameterName, out T foundValue);
    }
}
