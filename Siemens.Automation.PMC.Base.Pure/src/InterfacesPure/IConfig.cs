namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    /// <summary>
    /// Basic common interface, which is provided by one of the 
    /// different layer-configuration-classes.
    /// </summary>
    public interface IConfig : IProjectElement
    {
        string Name
        {
            get; set;
        }

        int ID
        {
            get; set;
        }

        string Configuration
        {
            get; set;
        }

        IPropertyProvider ParameterProvider
        {
            get;
        }
    }
}
