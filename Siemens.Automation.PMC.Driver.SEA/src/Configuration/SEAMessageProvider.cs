/*
 * Holds a driver's message configuration in two integer-keyed maps. GenerateRawMessages fills the
 * raw map with one entry per device message enum value, and RawMessages returns it read-only.
 * ConfiguredMessages is returned as the live dictionary for callers to edit. IsEqual and
 * PropertiesEquals treat two providers as equal when both maps match element by element.
 */
using System;
using System.Collections.Generic;
using Datatypes = Siemens.Automation.PMC.Base.Datatypes;
using Interfaces = Siemens.Automation.PMC.Base.Interfaces;
using DOM = Siemens.Automation.PMC.Base.DOM;
using SEA = Siemens.Automation.PMC.Driver.SEA;
using Util = Siemens.Automation.PMC.Base.Driver.Util;

namespace Siemens.Automation.PMC.Driver.SEA.Configuration
{
    [Serializable]
    public class SEAMessageProvider : Interfaces.IMessageConfigProvider
    {
        #region members

        /// <summary>
        /// Keyed by the integer value of a device message enum member and written only by
        /// GenerateRawMessages.
        /// </summary>
        private Dictionary<int,Interfaces.IRawMessageConfig>                    rawMessages;
        /// <summary>
        /// Returned directly by ConfiguredMessages, so outside code adds and removes entries here.
        /// </summary>
        private Dictionary<int,DOM.Common.Entities.IMessageConfig> configuredMessages;

        #endregion


        public SEAMessageProvider()
        {
            rawMessages        = new Dictionary<int, Interfaces.IRawMessageConfig>();
            configuredMessages = new Dictionary<int, DOM.Common.Entities.IMessageConfig>();
        }

        #region implementation of IMessageConfigProvider
        public DOM.Framework.ReadOnlyDictionary<int, Interfaces.IRawMessageConfig> RawMessages
        {
            // Builds a read-only wrapper on every get, so callers cannot write into the raw map
            // through this property.
            get { return DOM.Framework.ReadOnlyDictionary<int, Interfaces.IRawMessageConfig>.ReadOnly(rawMessages); }
        }


        public IDictionary<int,DOM.Common.Entities.IMessageConfig> ConfiguredMessages
        {
            get { return configuredMessages; }
        }
        #endregion

        #region generateMessages
        /// <summary>
        /// generate and initialize all raw message from this driver
        /// </summary>
        public void GenerateRawMessages()
        {
            // Assigning through the indexer replaces existing keys, so repeated calls do not
            // throw. Every entry gets the same external-module trace category.
            foreach (SEA.Datatypes.SEADeviceMessageEnum msgEnum in Enum.GetValues(typeof(SEA.Datatypes.SEADeviceMessageEnum)))
            {
                rawMessages[(int) msgEnum] = new SEA.Datatypes.SEADeviceRawMessage((int) msgEnum,
                                                                                   Base.Datatypes.Enums.Messages.
                                                                                       MessageCategoryTypeEnum.
                                                                                       ExternalModuleTraceMessage);
            }
        }
        #endregion

        #region properties
        public static bool PropertiesEquals(SEAMessageProvider a, SEAMessageProvider b)
        {
            // Both arguments must be non-null, because a.RawMessages and b.RawMessages are read
            // without a check.
            return DOM.Framework.EntityCollectionProperty.CollectionElementsEquals(a.RawMessages, b.RawMessages) &&
                   DOM.Framework.EntityCollectionProperty.CollectionElementsEquals(a.ConfiguredMessages, b.ConfiguredMessages);
        }

        #endregion properties

        #region equality
        public bool IsEqual(object obj)
        {
            // The same instance returns true without comparing any elements.
            if (ReferenceEquals(obj, this)) 
                return true;

            if (obj == null || !(obj is SEAMessageProvider))
                return false;

            return PropertiesEquals((SEAMessageProvider)obj, this);
        }
        #endregion
    }
}
