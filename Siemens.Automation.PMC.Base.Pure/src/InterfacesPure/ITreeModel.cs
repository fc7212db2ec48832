using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    /// <summary>
    /// Insterface that all tree models must implement.
    /// </summary>
    public interface ITreeModel
    {
        #region properties

        /// <summary>
        /// Get the root node of the tree wrapped by this model. Normally the project node will be the root node.
        /// </summary>
        IConfigNode Root
        {
            // Read-only; implementers decide which node is the root, so callers should not assume
            // it is always the project node.
            get;
        }

        /// <summary>
        /// Get the project.
        /// </summary>
        /// <returns>The project wrapped by this model.</returns>
        Project Project
        {
            // Read-only, so the model cannot be switched to another project through this
            // interface; the project is fixed by the implementation.
            get;
        }

        #endregion

        #region methods

        /// <summary>
        /// Check if it is allowed to add 'child' to 'parent'.
        /// </summary>
        /// <param name="parent">The node that should be the parent node.</param>
        /// <param name="child">The node that should be added.</param>
        /// <returns>True - yes, false - no.</returns>
        bool IsAllowedAdd(IConfigNode parent, IConfigNode child);

        /// <summary>
        /// Check if it is allowed to move 'child' from 'source' to 'destination'.
        /// </summary>
        /// <param name="entity">The node to be moved.</param>
        /// <param name="source">The node that is currently the parent node.</param>
        /// <param name="destination">The node that should be the new parent node.</param>
        /// <returns>True - yes, false - no.</returns>
        bool IsAllowedMove(IConfigNode entity, IConfigNode source, IConfigNode destination);

        /// <summary>
        /// Check if it is allowed to remove 'child' from 'parent'.
        /// </summary>
        /// <param name="parent">The node that is currently the parent node.</param>
        /// <param name="child">The node to be removed.</param>
        /// <returns>True - yes, false - no.</returns>
        bool IsAllowedRemove(IConfigNode parent, IConfigNode child);

        #endregion
    }
}
