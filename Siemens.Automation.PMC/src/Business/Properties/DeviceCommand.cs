using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// The DeviceCommand provides all information for an individual device command.
    /// </summary>
    [Serializable]
    public class DeviceCommand : ParameterSetItem, IRegisterAddress
    {
        /// <summary>
        /// Image index passed to the base item for every command.
        /// </summary>
        private const Int32 CMD_IMAGE_INDEX = 44;

        /// <summary>
        /// Returns or sets the register address of the property  
        /// according to the MODBUS specification.
        /// </summary>
        [XmlAttribute]
        [Category("MODBUS Interface")]
        [DefaultValue(0)]
        public UInt16 RegisterAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Returns or sets the number of register the property 
        /// occupies according to the MODBUS specification.
        /// </summary>
        [XmlAttribute]
        [Category("MODBUS Interface")]
        [DefaultValue(0)]
        public UInt16 RegisterCount
        {
            get;
            set;
        }

        /// <summary>
        /// Returns or sets the register address of the property 
        /// according to the MODBUS specification.
        /// </summary>
        [XmlAttribute]
        [Category("MODBUS Interface")]
        public UInt16 RegisterAddress2
        {
            get;
            set;
        }

        /// <summary>
        /// Returns or sets the WesVap Preselector Id.
        /// </summary>
        [XmlAttribute]
        [Category("MODBUS Interface")]
        public UInt16 PreSelectorId
        {
            get;
            set;
        }

        /// <summary>
        /// Returns or sets the data set number of the PROFIBUS communications 
        /// as defined by the PNU numbers which the communcations module supports.
        /// </summary>
        [XmlAttribute]
        [Category("PROFIBUS Interface")]
        [DefaultValue(0)]
        public UInt16 DataSet
        {
            get;
            set;
        }

        /// <summary>
        /// Returns or sets the data set offset of the PROFIBUS communications 
        /// as defined by the PNU numbers which the communcations module supports.
        /// Please note that this number depends on the value type.
        /// </summary>
        [XmlAttribute]
        [Category("PROFIBUS Interface")]
        [DefaultValue(0)]
        public UInt16 Offset
        {
            get;
            set;
        }

        public DeviceCommand() : base(CMD_IMAGE_INDEX)
        { }

        /// <summary>
        /// The ID doubles as the initial name; unlike properties, no resources are registered here.
        /// </summary>
        public static DeviceCommand NewItem()
        {
            DeviceCommand item = new DeviceCommand() { Visible = true };
            item.ID = Guid.NewGuid();
            item.m_Name = item.ID.ToString();
            return item;
        }

        /// <summary>
        /// A name also counts as taken when only its "_Description" resource exists, so new names
        /// cannot collide with an existing description.
        /// </summary>
        public override bool ResourceNameExist(string name)
        {
            if (base.ResourceNameExist(name))
                return true;
            if (ParameterSet.ResourceContainsKey(name + "_Description"))
                return true;

            return false;
        }
    }
}
