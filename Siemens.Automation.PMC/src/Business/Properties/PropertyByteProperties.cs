/*
 * Property byte states; Unknown is -1, so the zero value means Visible.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    public enum PropertyByteProperties
    {
        Unknown = -1,

        Visible = 0,

        Unvisible = 1,

        Readonly = 2,
    }
}
