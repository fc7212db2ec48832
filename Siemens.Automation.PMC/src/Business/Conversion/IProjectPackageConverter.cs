/*
 * Converts a Package forward or back; both methods return nothing and act on the Package passed
 * in.
 */
using System.IO.Packaging;

namespace Siemens.Automation.PMC.Business.Conversion
{
    internal interface IProjectPackageConverter
    {
        void Convert(Package package);
        void ConvertBack(Package package);
    }
}
