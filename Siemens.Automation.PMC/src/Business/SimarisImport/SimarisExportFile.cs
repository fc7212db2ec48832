/*
 * Provides a file-dialog filter, description|pattern, that matches *.sx files.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.SimarisImport
{
    public static class SimarisExportFile
    {
        public static readonly string FileFilter = "SIMARIS design (*.sx)|*.sx";
    }
}
