/*
 * On and AsLastChild share AsChild's value and Invalid shares None's, so at runtime they cannot be
 * told apart.
 */
namespace Siemens.Automation.PMC.Business
{
    public enum InsertPosition
    {
        None,
        Above,
        AsChild,
        Below,
        On = AsChild,
        AsLastChild = AsChild,
        Invalid = None
    }
}
