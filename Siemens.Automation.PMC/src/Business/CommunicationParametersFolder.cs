/*
 * Holds communication parameters for a folder item. Only the name is mapped, IsTcp is always
 * false, and the folder never reports itself as a configured gateway and accepts no slave type.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// The communication parameters for the Folder.
    /// </summary>
    internal class CommunicationParametersFolder : CommunicationParameters
    {
        #region Fields

        /// <summary>
        /// Contains the single Name mapping, shared by all folder instances.
        /// </summary>
        private static readonly List<PropertyMapping> s_PropertyMappings;

        #endregion

        #region Properties

        internal override bool IsTcp
        {
            // Fixed at false regardless of any TCP values on the object.
            get { return false; }
        }

        #endregion

        #region Constructors

        static CommunicationParametersFolder()
        {
            s_PropertyMappings = new List<PropertyMapping>
                                     {
                                            new PropertyMapping("Handle.Name", "Name")
                                     };
        }

        #endregion
        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }

        protected override bool IsConfiguredAsGateway()
        {
            return false;
        }

        protected override bool IsValidGatewayFor(TypeId typeId)
        {
            // Returns false for every TypeId, so nothing can be assigned to a folder as a slave.
            return false;
        }
    }
}
