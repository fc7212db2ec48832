namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;

    /// <summary>
    /// Marker interface for all components that want to be notified when the root <see cref="ProjectBase" /> is deserialized completely.
    /// Use this notification to restore the relationship within the object structure as aggregations on objects are mostly not serialized.
    /// </summary>
    internal interface ILifecycle
    {
        #region Methods (1)

        // Public Methods (1) 

        /// <summary>
        /// Called after the root <see cref="ProjectBase" />
        /// was loaded from persistence store.
        /// </summary>
        /// <param name="prj">The root object of the loaded object structure.</param>
        void OnLoad(ProjectBase prj);

        #endregion Methods
    }
}
