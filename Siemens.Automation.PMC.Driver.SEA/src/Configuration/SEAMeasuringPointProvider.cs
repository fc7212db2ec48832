/*
 * Describes SEA measuring points at two stages: raw points built from a device template, and
 * points assigned to consumers. A raw point stores a template ID, name, description, unit and
 * prefix, plus SEA parameters whose register index is set at construction; its Configuration is
 * those parameters serialized to XML. The provider keeps raw points, which stay null until
 * GenerateRawMeasuringPoints runs, and a dictionary of assigned points. AssignNewMeasuringPoint
 * adds to that dictionary and RemoveMeasuringPoint takes from it, both keyed by an ID the provider
 * derives from the consumer ID.
 */
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Driver.SEA.Datatypes;
using Siemens.Automation.PMC.Base.Util;
using System;
using System.Collections.Generic;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Driver.SEA.Configuration
{
    [Serializable()]
    public class SEARawMeasuringPoint : IRawMeasuringPointConfig
    {
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        private int templateID;

        private string name;

        private string description;

        private SEAMeasuringPointParams seaParams = new SEAMeasuringPointParams();

        private StandardUnitEnum standardUnit;

        private QuantityPrefixEnum standardUnitPrefix;

        private Dictionary<int, IRawMessageConfig> rawMessages = new Dictionary<int, IRawMessageConfig>();

        #region Constructors

        /// <summary>
        /// Chains to the main constructor with ID 0, empty name and description, register index 0,
        /// and the zero value of both enums.
        /// </summary>
        protected SEARawMeasuringPoint()
            : this(0, string.Empty, string.Empty, 0, (StandardUnitEnum)0, (QuantityPrefixEnum)0)
        { }

        public SEARawMeasuringPoint(int templateID, string name, string description, uint regIndex, StandardUnitEnum standardUnit, QuantityPrefixEnum standardUnitPrefix)
        {
            this.templateID = templateID;
            this.name = name;
            this.description = description;
            // Only RegIndex is set here; every other parameter keeps whatever the
            // SEAMeasuringPointParams constructor gives it.
            this.seaParams.RegIndex = regIndex;
            this.standardUnit = standardUnit;
            this.standardUnitPrefix = standardUnitPrefix;
        }
        #endregion

        public int IDFromProvider
        {
            get { return templateID; }
        }

        public string Name
        {
            get { return name; }
        }

        public string Description
        {
            get { return description; }
        }

        /// <summary>
        /// Serializes anew on every read, so it always reflects the current parameters, at the cost
        /// of one XML serialization per call.
        /// </summary>
        public string Configuration
        {
            get 
            { 
                return SerializerHelpers.SerializeObjectToXML(seaParams);
            }
        }

        public StandardUnitEnum StandardUnit
        {
            get { return standardUnit; }
        }

        public QuantityPrefixEnum StandardUnitPrefix
        {
            get { return standardUnitPrefix; }
        }

        public ReadOnlyDictionary<int, IRawMessageConfig> RawMessages
        {
            // Callers get a read-only wrapper around the internal dictionary rather than the
            // dictionary itself.
            get { return ReadOnlyDictionary<int, IRawMessageConfig>.ReadOnly(rawMessages); }
        }

        /// <summary>
        /// Equality covers name, ID, description and the serialized parameters only; unit, prefix
        /// and raw messages are not compared. Both arguments must be non-null, since their
        /// properties are read directly.
        /// </summary>
        public static bool PropertiesEquals(SEARawMeasuringPoint a, SEARawMeasuringPoint b)
        {
            if (a.Name != b.Name) return false;
            if (a.IDFromProvider != b.IDFromProvider) return false;
            if (a.Description != b.Description) return false;
            if (a.Configuration != b.Configuration) return false;
            return true;
        }

        #region IPropertyChecked<SEARawMeasuringPoint> Members

        /// <summary>
        /// Returns true for the same instance and false for null or another type, so
        /// PropertiesEquals is only reached with two non-null raw points.
        /// </summary>
        public bool IsEqual(object obj)
        {
            if (object.ReferenceEquals(obj, this)) return true;
            // object must be of correct type
            if ((obj == null) || !(obj is SEARawMeasuringPoint)) return false;
            return PropertiesEquals(obj as SEARawMeasuringPoint, this);
        }
        #endregion
    }

    [Serializable()]
    public class SEAMeasuringPointProvider
    {
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Supplies the raw points for one device, keyed by int, to GenerateRawMeasuringPoints.
        /// </summary>
        public delegate Dictionary<int, IRawMeasuringPointConfig> GenerateRawMeasuringPointsForDevice();
        
        /// <summary>
        /// Stays null until GenerateRawMeasuringPoints has been called.
        /// </summary>
        private Dictionary<int, IRawMeasuringPointConfig> rawMeasuringPoints;
        
        /// <summary>
        /// Keys are the hash codes of consumer IDs, as produced in AssignNewMeasuringPoint.
        /// </summary>
        private Dictionary<int, IMeasuringPointConfig> assignedMeasuringPoints;

        public SEAMeasuringPointProvider()
        {
            this.assignedMeasuringPoints = new Dictionary<int, IMeasuringPointConfig>();
        }

        public IDictionary<int, IRawMeasuringPointConfig> RawMeasuringPoints
        {
            get { return this.rawMeasuringPoints; }
        }

        public ReadOnlyDictionary<int, IMeasuringPointConfig> AssignedMeasuringPoints
        {
            get { return ReadOnlyDictionary<int, IMeasuringPointConfig>.ReadOnly(this.assignedMeasuringPoints); }
        }

        public int AssignNewMeasuringPoint(IMeasuringPointConfig mpConfig)
        {

            // At first, check if a measuring point with this consumer ID is already assigned
            bool alreadyAssigned = false;
            // A linear scan over all assigned points, so each assignment costs time in proportion
            // to how many are already assigned.
            foreach (var mp in this.assignedMeasuringPoints.Values)
                if (mp.IDFromConsumer == mpConfig.IDFromConsumer)
                {
                    alreadyAssigned = true;
                    break;
                }

            if (alreadyAssigned)
                throw new MeasuringPointAlreadyAssignedException("IDFromConsumer: " + mpConfig.IDFromConsumer.ToString());

            // Starts from default SEA parameters; a non-empty configuration string below replaces
            // them.
            var mp2 = new SEAMeasuringPoint(mpConfig, new SEAMeasuringPointParams());
            // A configuration that cannot be applied is logged and rethrown, so the point is not
            // assigned.
            try
            {
                // A null or empty configuration is skipped, leaving the default parameters in
                // place.
                if (mpConfig.Configuration != null && mpConfig.Configuration != string.Empty)
                    mp2.Configuration = mpConfig.Configuration;
            }
            catch (Exception e)
            {
                logger.Error("Configuration property error: " + e.Message, e);
                throw;
            }

            // check if all rules are kept
            mp2.CheckRules();

            // The new key is the consumer ID's hash code. Dictionary.Add throws ArgumentException
            // if another consumer ID already produced the same key.
            var iDFromProvider = mpConfig.IDFromConsumer.GetHashCode();
            this.assignedMeasuringPoints.Add(iDFromProvider, mp2);
            return iDFromProvider;

        }

        /// <summary>
        /// Throws MeasuringPointAlreadyUnassignedException if the ID is not assigned, so removing
        /// the same point twice fails on the second call.
        /// </summary>
        public void RemoveMeasuringPoint(int idFromProvider)
        {
            if (this.assignedMeasuringPoints.ContainsKey(idFromProvider))
            {
                this.assignedMeasuringPoints.Remove(idFromProvider);
            }
            else throw new MeasuringPointAlreadyUnassignedException();
        }

        // Builds the available raw measuringpoints with the given function,
        // or an empty set if no function is given
        public void GenerateRawMeasuringPoints(GenerateRawMeasuringPointsForDevice generatingFunction)
        {
            // The dictionary returned by the function is stored as is and exposed through
            // RawMeasuringPoints as a writable IDictionary.
            if (generatingFunction != null)
                this.rawMeasuringPoints = generatingFunction();
            else
                this.rawMeasuringPoints = new Dictionary<int, IRawMeasuringPointConfig>();
        }

        #region IPropertyChecked<SEAMeasuringPointProvider> Members

        /// <summary>
        /// Two providers are equal only if both their raw and assigned collections match element by
        /// element.
        /// </summary>
        public static bool PropertiesEquals(SEAMeasuringPointProvider a, SEAMeasuringPointProvider b)
        {
            if (!EntityCollectionProperty.CollectionElementsEquals(a.RawMeasuringPoints, b.RawMeasuringPoints)) return false;
            if (!EntityCollectionProperty.CollectionElementsEquals(a.AssignedMeasuringPoints, b.AssignedMeasuringPoints)) return false;
            return true;
        }

        /// <summary>
        /// Handles the same-instance, null and wrong-type cases before comparing properties.
        /// </summary>
        public bool IsEqual(object obj)
        {
            if (object.ReferenceEquals(obj, this)) return true;
            // object must be of correct type
            if ((obj == null) || !(obj is SEAMeasuringPointProvider)) return false;
            return PropertiesEquals(obj as SEAMeasuringPointProvider, this);
        }
        #endregion
    }
}
