using Siemens.Automation.PMC.Base.DOMPure.Framework;
using System.ComponentModel;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities
{
    public class ConfigurableElementCancelEventArgs : CancelEventArgs
    {
        private ConfigurableElement elementToBeDeleted;

        private ConfigurableElement elementWithObjections;

        /// <summary>
        /// Keeps the element whose removal is being asked about.
        /// </summary>
        public ConfigurableElementCancelEventArgs(ConfigurableElement elementToBeDeleted)
        {
            this.elementToBeDeleted = elementToBeDeleted;
        }

        /// <summary>
        /// This function have to be called if one user is not agree with the removing of the element
        /// </summary>
        /// <param name="elementWithObjections">the element which use the elementToBeDelete</param>
        public void CancelFnc(ConfigurableElement elementWithObjections)
        {
            this.Cancel = true;
            this.elementWithObjections = elementWithObjections;
        }

        public ConfigurableElement ElementWithObjections
        {
            get 
            {
                return this.elementWithObjections;
            }
        }
    }
}
