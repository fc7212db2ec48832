/*
 * Looks up an item handle by TypeId, with an optional name that defaults to null.
 */
namespace Siemens.Automation.PMC.Business.Conversion.ProjectConversionHelper
{
    internal interface IInMemoryProjectHelper
    {
        IProjectItemHandle GetItemHandle(TypeId typeId, string name = null);
    }
}
