/*
 * Values start at Active 1, so default(License), which is 0, has no name.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    internal enum License
    {
        Active = 1,
        InActive,
        NotSupported
    };
}
