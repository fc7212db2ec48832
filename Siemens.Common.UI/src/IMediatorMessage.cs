namespace Siemens.Common.UI
{
    /// <summary>
    /// Marker interface for messages published through the Mediator
    /// </summary>
    public interface IMediatorMessage
    {
    }
}
