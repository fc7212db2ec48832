/*
 * Carries a cancellable request to delete a configurable element and lets a handler veto it while
 * naming the element that objects. CancelFnc sets Cancel and records the objecting element in one
 * step. ElementWithObjections stays null until a handler calls it.
 */
using System.ComponentModel;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    public class ConfigurableElementCancelEventArgs : CancelEventArgs
    {
        #region Fields

        private ConfigurableElement elementToBeDeleted;

        private ConfigurableElement elementWithObjections;

        #endregion
        #region Constructors

        public ConfigurableElementCancelEventArgs(ConfigurableElement elementToBeDeleted)
        {
            this.elementToBeDeleted = elementToBeDeleted;
        }

        #endregion
        #region Methods

        /// <summary>
        /// A later call replaces the objecting element recorded by an earlier one, while Cancel
        /// stays true.
        /// </summary>
        public void CancelFnc(ConfigurableElement elementWithObjections)
        {
            this.Cancel = true;
            this.elementWithObjections = elementWithObjections;
        }

        #endregion
        #region Properties

        public ConfigurableElement ElementWithObjections
        {
            get
            {
                return elementWithObjections;
            }
        }

        #endregion
    }
}
