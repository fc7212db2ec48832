using System.ComponentModel;
using System.Linq;

namespace Siemens.Automation.PMC.Controls
{
    public static class IContainerExtensions
    {
        /// <summary>
        ///   Adds the component unless it is already in the container's list
        /// </summary>
        /// <param name="components">Components container</param>
        /// <param name="component">Component</param>
        public static void AddIfNotExists(this IContainer components, Component component)
        {
            // Compares by reference equality as defined on the component.
            if (!components.Components.Cast<Component>().Contains(component))
            {
                components.Add(component);
            }
        }
    }
}
