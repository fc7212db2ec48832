/*
 * FrmWork has the same value as Post, so the two compare equal.
 */
namespace Siemens.Automation.PMC.Business
{
    public enum DispatchType
    {
        Post,
        Send,
        FrmWork = Post
    }
}
