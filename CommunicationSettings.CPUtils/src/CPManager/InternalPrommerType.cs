/*
 * Lists the internal prommer types M3 and M4, plus None.
 */
namespace CommunicationSettings.CPUtils.CPManager
{
    public enum InternalPrommerType
    {
        M3,
        M4,
        None
    }
}
