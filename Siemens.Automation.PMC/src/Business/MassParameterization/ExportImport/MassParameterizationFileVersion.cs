/*
 * File format versions for mass parameterization; Unset is the default value.
 */
namespace Siemens.Automation.PMC.Business.MassParameterization.ExportImport
{
    internal enum MassParameterizationFileVersion
    {
        Unset,
        Version_1_0,
        Version_1_1,
    }
}
