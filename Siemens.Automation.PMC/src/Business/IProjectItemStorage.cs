/*
 * Loads an item's communication parameters or its full ProjectItem by ObjectId.
 */
namespace Siemens.Automation.PMC.Business
{
    public interface IProjectItemStorage
    {
        CommunicationParameters LoadCommunicationParameter(TypeId typeId, ObjectId objectId);
        ProjectItem LoadProjectItem(ObjectId objectId);
    }
}
