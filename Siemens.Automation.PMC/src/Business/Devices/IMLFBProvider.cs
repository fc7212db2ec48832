/*
 * Lists MLFB variants and gets the first MLFB for a given start string.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Devices
{
    public interface IMLFBProvider
    {
        IEnumerable<IMLFB> Variants { get; }

        string GetFirstMlfb(string newMLFBStart);
    }
}
