namespace CommunicationSettings.CPUtils.CPManager
{
    public enum PrommerInterfaceString
    {
        None,
        Internal,
        External
    }
}
