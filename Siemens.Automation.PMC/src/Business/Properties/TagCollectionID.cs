namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// Names of the parameter set's drop-down collections that get special treatment.
    /// </summary>
    public enum TagCollectionID
    {
        ChannelsDictionary
    }
}
