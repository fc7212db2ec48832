using System.Resources;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    /// <summary>
    /// Provides methods to access specific properties for
    /// a device or device-module at a specific given propertyname.
    /// </summary>
	public interface IPropertyFactory
	{
		ResourceManager ResourceManager { get;}

        string GetLocalizedNameResKey(string propertyName);

        string GetLocalizedDescriptionResKey(string propertyName);

        string GetLocalizedCategoryResKey(string categoryName);

        object GetPrototype(string propertyName);

    }
}
