/*
 * Models a power-meter device's parameter set. It loads the set from XML, turns each active Modbus
 * property into a request connector, and keeps dependent parameters consistent as values change.
 * SetValue reacts to a changed property by mirroring paired values or resolving slot and language
 * conflicts, then passes listed names on to the inherited AdjustParameter. AdjustProperty
 * dispatches by name to private helpers that activate or deactivate the parameters and groups
 * depending on it. The interface accessors read and write RS-485, Ethernet and IP settings held in
 * named properties, and GetChannelDescriptor derives display ranges from transformer ratios. Every
 * lookup goes by property name, so the names here must match those in the loaded set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using log4net;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.Driver.Helpers.Converter;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Parameter;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using System.Xml.Schema;
using System.Windows.Forms;

using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Base.Util;
using System.Net;

namespace Siemens.Automation.PMC.Driver.PAC4200.Configuration
{
    /// <summary>
    /// Derived parameter set whose overrides supply device-specific behaviour. Apart from the
    /// static converter and the two language-pack arrays, all state lives in named properties
    /// reached through the inherited indexer or through property.ParameterSet.
    /// </summary>
    public class PAC4200ParameterSet : ParameterSet
    {
        /// <summary>
        /// Being static, this one BigEndianConverter instance is shared by every instance of the
        /// class.
        /// </summary>
        private static TypeConverter StandardTypeConverter = new BigEndianConverter();

        /// <summary>
        /// Hides the inherited Open with new, so the serializer is built for this subclass and the
        /// XML is read into this derived type rather than the base. A call made through the base
        /// type's Open does not reach this method, because static members are bound at compile
        /// time.
        /// </summary>
        public static new ParameterSet Open(string filename)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(PAC4200ParameterSet));
            return Open(filename, serializer);
        }

        /// <summary>
        /// Returns null unless the property has a non-zero address, is active, and can be read or
        /// written over Modbus. Otherwise it builds a connector tagged with the property's name,
        /// whose request provider carries the register offset, the register count and one function
        /// code per allowed request kind.
        /// </summary>
        public override DeviceConnector GetDeviceConnector(Property property)
        {
            if (property.ParameterAddress != 0 && property.IsActive )
            {
                // Maps each request kind the property allows to its Modbus function code. A map
                // still empty after both checks means nothing can be requested.
                Dictionary<Base.InterfacesPure.RequestTypeEnum, ModbusFunctionCodeEnum> functionCodeList = new Dictionary<Base.InterfacesPure.RequestTypeEnum, ModbusFunctionCodeEnum>();
                if (property.CanReadModbus)
                {
                    // Read requests use function 0x03, which reads holding registers.
                    functionCodeList.Add(Base.InterfacesPure.RequestTypeEnum.Read, ModbusFunctionCodeEnum.ReadHoldingRegisters0x03);
                }
                if (property.CanWriteModbus)
                {
                    // A writable property gets two entries: ordinary writes use 0x10 (write
                    // multiple registers), and protected writes use the user-defined function
                    // 0x67.
                    functionCodeList.Add(Base.InterfacesPure.RequestTypeEnum.Write, ModbusFunctionCodeEnum.WriteMultipleRegisters0x10);
                    functionCodeList.Add(Base.InterfacesPure.RequestTypeEnum.ProtectedWrite, ModbusFunctionCodeEnum.UserDefinedFunction0x67);
                }

                // A property that is neither readable nor writable yields no connector, exactly
                // like an inactive one or one with address 0.
                if (functionCodeList.Count == 0)
                {
                    return null;
                }

                DeviceConnector connector = new DeviceConnector();
                connector.Tag = property.Name;
                connector.Property = property;

                // Addresses are stored one-based and sent zero-based: ParameterAddress 101 gives
                // register offset 100, and address 1 gives 0. Convert.ToUInt16 throws
                // OverflowException when the offset or the register count lies outside 0..65535.
                connector.RequestInfoProvider = new ModbusRequestInfoProvider(Convert.ToUInt16(property.ParameterAddress - 1), Convert.ToUInt16(property.RegisterCount), functionCodeList);
                // Gives the provider a back-reference to the connector that owns it, which
                // completes the two-way link between them.
                connector.RequestInfoProvider.RequestSource = connector;

                return connector;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Channel identifiers that callers pass, boxed, to GetChannelDescriptor. Member order
        /// matters because harmonics are tested by numeric range. HARM_1_V_L1..HARM_31_V_L31 and
        /// HARM_1_I_L1..HARM_31_I_L3 must each stay contiguous; inserting a member inside or next
        /// to either block moves channels into or out of a range.
        /// </summary>
        public enum ChannelType
        {
            V_L1, 
            V_L2,
            V_L3,
            V_L12,
            V_L23,
            V_L31,
            I_L1,
            I_L2,
            I_L3,
            VA_L1,
            VA_L2,
            VA_L3,
            P_L1,
            P_L2,
            P_L3,
            VARQN_L1,
            VARQN_L2,
            VARQN_L3,
            V_RA_L1,
            V_RA_L2,
            V_RA_L3,
            V_RA_L12,
            V_RA_L23,
            V_RA_L31,
            I_RA_L1,
            I_RA_L2,
            I_RA_L3,
            VA_RA_L1,
            VA_RA_L2,
            VA_RA_L3,
            P_RA_L1,
            P_RA_L2,
            P_RA_L3,
            VARQN_RA_L1,
            VARQN_RA_L2,
            VARQN_RA_L3,
            VARQTOT_RA_L1,
            VARQTOT_RA_L2,
            VARQTOT_RA_L3,
            VARQ1_RA_L1,
            VARQ1_RA_L2,
            VARQ1_RA_L3,
            PF_RA_L1,
            PF_RA_L2,
            PF_RA_L3,
            PF_L1,
            PF_L2,
            PF_L3,
            THDV_L1,
            THDV_L2,
            THDV_L3,
            THDI_L1,
            THDI_L2,
            THDI_L3,
            THDV_L12,
            THDV_L23,
            THDV_L31,
            VARQ1_L1,
            VARQ1_L2,
            VARQ1_L3,
            VARQTOT_L1,
            VARQTOT_L2,
            VARQTOT_L3,
            COSPHI_L1,
            COSPHI_L2,
            COSPHI_L3,
            I_D_L1,
            I_D_L2,
            I_D_L3,
            SYSANGLE_L11,
            SYSANGLE_L12,
            SYSANGLE_L13,
            PHI_L1,
            PHI_L2,
            PHI_L3,
            FREQ,
            V_LN_AVG,
            V_LL_AVG,
            I_AVG,
            VA_SUM,
            P_SUM,
            VARQN_SUM,
            VARQ1_SUM,
            VARQTOT_SUM,
            VA_SUM_RA,
            P_SUM_RA,
            PF_SUM_RA,
            VARQN_SUM_RA,
            VARQ1_SUM_RA,
            VARQTOT_SUM_RA,
            PF_SUM,
            V_BAL,
            I_BAL,
            V_PHASE_BAL,
            I_PHASE_BAL,
            I_N,
            I_N_RA,
            /// <summary>
            /// The voltage harmonic block starts here. It covers odd orders 1 to 31 for the three
            /// phase voltages, then the same orders for the three line-to-line voltages, and ends
            /// at HARM_31_V_L31.
            /// </summary>
            HARM_1_V_L1,
            HARM_1_V_L2,
            HARM_1_V_L3,
            HARM_3_V_L1,
            HARM_3_V_L2,
            HARM_3_V_L3,
            HARM_5_V_L1,
            HARM_5_V_L2,
            HARM_5_V_L3,
            HARM_7_V_L1,
            HARM_7_V_L2,
            HARM_7_V_L3,
            HARM_9_V_L1,
            HARM_9_V_L2,
            HARM_9_V_L3,
            HARM_11_V_L1,
            HARM_11_V_L2,
            HARM_11_V_L3,
            HARM_13_V_L1,
            HARM_13_V_L2,
            HARM_13_V_L3,
            HARM_15_V_L1,
            HARM_15_V_L2,
            HARM_15_V_L3,
            HARM_17_V_L1,
            HARM_17_V_L2,
            HARM_17_V_L3,
            HARM_19_V_L1,
            HARM_19_V_L2,
            HARM_19_V_L3,
            HARM_21_V_L1,
            HARM_21_V_L2,
            HARM_21_V_L3,
            HARM_23_V_L1,
            HARM_23_V_L2,
            HARM_23_V_L3,
            HARM_25_V_L1,
            HARM_25_V_L2,
            HARM_25_V_L3,
            HARM_27_V_L1,
            HARM_27_V_L2,
            HARM_27_V_L3,
            HARM_29_V_L1,
            HARM_29_V_L2,
            HARM_29_V_L3,
            HARM_31_V_L1,
            HARM_31_V_L2,
            HARM_31_V_L3,
            HARM_1_V_L12,
            HARM_1_V_L23,
            HARM_1_V_L31,
            HARM_3_V_L12,
            HARM_3_V_L23,
            HARM_3_V_L31,
            HARM_5_V_L12,
            HARM_5_V_L23,
            HARM_5_V_L31,
            HARM_7_V_L12,
            HARM_7_V_L23,
            HARM_7_V_L31,
            HARM_9_V_L12,
            HARM_9_V_L23,
            HARM_9_V_L31,
            HARM_11_V_L12,
            HARM_11_V_L23,
            HARM_11_V_L31,
            HARM_13_V_L12,
            HARM_13_V_L23,
            HARM_13_V_L31,
            HARM_15_V_L12,
            HARM_15_V_L23,
            HARM_15_V_L31,
            HARM_17_V_L12,
            HARM_17_V_L23,
            HARM_17_V_L31,
            HARM_19_V_L12,
            HARM_19_V_L23,
            HARM_19_V_L31,
            HARM_21_V_L12,
            HARM_21_V_L23,
            HARM_21_V_L31,
            HARM_23_V_L12,
            HARM_23_V_L23,
            HARM_23_V_L31,
            HARM_25_V_L12,
            HARM_25_V_L23,
            HARM_25_V_L31,
            HARM_27_V_L12,
            HARM_27_V_L23,
            HARM_27_V_L31,
            HARM_29_V_L12,
            HARM_29_V_L23,
            HARM_29_V_L31,
            HARM_31_V_L12,
            HARM_31_V_L23,
            HARM_31_V_L31,
            /// <summary>
            /// The current harmonic block covers odd orders 1 to 31 per phase and runs to the
            /// enum's last member, HARM_31_I_L3.
            /// </summary>
            HARM_1_I_L1,
            HARM_1_I_L2,
            HARM_1_I_L3,
            HARM_3_I_L1,
            HARM_3_I_L2,
            HARM_3_I_L3,
            HARM_5_I_L1,
            HARM_5_I_L2,
            HARM_5_I_L3,
            HARM_7_I_L1,
            HARM_7_I_L2,
            HARM_7_I_L3,
            HARM_9_I_L1,
            HARM_9_I_L2,
            HARM_9_I_L3,
            HARM_11_I_L1,
            HARM_11_I_L2,
            HARM_11_I_L3,
            HARM_13_I_L1,
            HARM_13_I_L2,
            HARM_13_I_L3,
            HARM_15_I_L1,
            HARM_15_I_L2,
            HARM_15_I_L3,
            HARM_17_I_L1,
            HARM_17_I_L2,
            HARM_17_I_L3,
            HARM_19_I_L1,
            HARM_19_I_L2,
            HARM_19_I_L3,
            HARM_21_I_L1,
            HARM_21_I_L2,
            HARM_21_I_L3,
            HARM_23_I_L1,
            HARM_23_I_L2,
            HARM_23_I_L3,
            HARM_25_I_L1,
            HARM_25_I_L2,
            HARM_25_I_L3,
            HARM_27_I_L1,
            HARM_27_I_L2,
            HARM_27_I_L3,
            HARM_29_I_L1,
            HARM_29_I_L2,
            HARM_29_I_L3,
            HARM_31_I_L1,
            HARM_31_I_L2,
            HARM_31_I_L3,
        }

        /// <summary>
        /// Applies a slot's plugged-module choice. Value 0 deactivates the slot's RS-485, IM0 and
        /// PROFIBUS groups; 1 activates only RS-485; 2 activates IM0 and PROFIBUS but not RS-485.
        /// Choosing 1 or 2 also resets the other slot to 0, so at most one slot carries a module.
        /// Any other value changes nothing.
        /// </summary>
        private void PluggedModule(Property property)
        {
            PropertyGroup pg_profibus = null;
            PropertyGroup pg_im0 = null;
            PropertyGroup pg_rs485 = null;
            PluggedModule other_property = null;
            // Only the two slot property names resolve the groups. Any other name leaves
            // pg_profibus null, and the method then does nothing.
            if (property.Name == "Slot1_PluggedModule")
            {
                pg_profibus = property.ParameterSet["Slot1_PROFIBUSInterface"] as PropertyGroup;
                pg_im0 = property.ParameterSet["IM0_Slot1"] as PropertyGroup;
                pg_rs485 = property.ParameterSet["Slot1_RS485Interface"] as PropertyGroup;
                other_property = property.ParameterSet["Slot2_PluggedModule"] as PluggedModule;
            }
            else if (property.Name == "Slot2_PluggedModule")
            {
                pg_profibus = property.ParameterSet["Slot2_PROFIBUSInterface"] as PropertyGroup;
                pg_im0 = property.ParameterSet["IM0_Slot2"] as PropertyGroup;
                pg_rs485 = property.ParameterSet["Slot2_RS485Interface"] as PropertyGroup;
                other_property = property.ParameterSet["Slot1_PluggedModule"] as PluggedModule;
            }
            // The three groups are looked up together, so finding the PROFIBUS group stands in for
            // all three. The switch then calls pg_rs485 and pg_im0 without checking them
            // separately.
            if (pg_profibus != null)
            {
                // The unbox cast needs Value to hold a boxed int; a boxed value of another type
                // throws InvalidCastException.
                switch ((int)property.Value)
                {
                    case 0:
                        pg_rs485.Activate(false);
                        pg_im0.Activate(false);
                        pg_profibus.Activate(false);
                        break;
                    case 1:
                        pg_rs485.Activate(true);
                        pg_im0.Activate(false);
                        pg_profibus.Activate(false);
                        // If the other slot's property is absent or not a PluggedModule, only this
                        // slot's groups change.
                        if (other_property != null)
                        {
                            other_property.Value = 0;
                        }
                        break;
                    case 2:
                        pg_rs485.Activate(false);
                        pg_im0.Activate(true);
                        pg_profibus.Activate(true);
                        if (other_property != null)
                        {
                            other_property.Value = 0;
                        }
                        break;
                }
            }
        }
        
        /// <summary>
        /// Reacts to a value change by property name. Some names update a partner property
        /// directly. Names that leave defaultAdjust true are handed to the inherited
        /// AdjustParameter afterwards, while the mirrored pulse settings, DateFormat and every
        /// unlisted name skip that call.
        /// </summary>
        public override void SetValue(Property property)
        {
            // Starts true, so every case that only breaks still reaches AdjustParameter; cases
            // that set it false opt out.
            bool defaultAdjust = true;

            switch(property.Name)
            {
                case "Slot1_PluggedModule":
                    {
                        // Wenn Slot1 PROFIBUS RS485 IM ausgewählt ist, wird Slot2 auf None gesetzt.
                        PluggedModule otherSlot = property.ParameterSet["Slot2_PluggedModule"] as PluggedModule;
                        // Unlike the PluggedModule helper, this casts otherSlot without a null
                        // check, so the partner slot property must exist in the set. Choosing 0
                        // here leaves the partner's value alone.
                        if((int)property.Value != 0)
                            otherSlot.Value = 0;
                    }
                    break;
                case "Slot2_PluggedModule":
                    {
                        // Wenn Slot2 PROFIBUS RS485 IM ausgewählt ist, wird Slot1 auf None gesetzt.
                        PluggedModule otherSlot = property.ParameterSet["Slot1_PluggedModule"] as PluggedModule;
                        if((int)property.Value != 0)
                            otherSlot.Value = 0;
                    }
                    break;
                // Language-pack conflicts are resolved first, and the property then also goes to
                // AdjustParameter because defaultAdjust stays true.
                case "SupportedLanguages":
                    SupportedLanguages(property);
                    break;
                case "Language":
                    Language(property);
                    break;
                // These names need no direct update here. Breaking with defaultAdjust still true
                // sends them on to AdjustParameter.
                case "UseVoltageTransformer":
                    break;
                case "PrimaryVoltage":
                    break;
                case "PrimaryCurrent":
                    break;
                case "SecondaryCurrent":                    
                    break;
                case "CounterSource":
                    // Wenn "CounterSource" geändert wird, ändern sich die Parameameter "CounterSourceDigitalInput" und "CounterSourceDigitalOutput".
                    break;
                // Digital input and output settings get no direct update; they only reach
                // AdjustParameter.
                case "DigitalInput0Quantity":
                case "DigitalInput1Quantity":
                case "DigitalInput0Mode":
                case "DigitalInput1Mode":
                case "DigitalOutput0Mode":
                case "DigitalOutput1Mode":
                case "DigitalOutput0CounterSource":
                case "DigitalOutput1CounterSource":
                    break;

                case "DigitalInput0Action":
                case "DigitalOutput0Action":
                case "DigitalInput1Action":
                case "DigitalOutput1Action":
                    // Wird "DigitalInputXAction" geändert, müssen auch die abhängigen Parameter bzw Parametergruppen sofort bzw spätestens nachher angepasst werden.
                    // Wird "DigitalOutputXAction" geändert, müssen auch die abhängigen Parameter bzw Parametergruppen sofort bzw spätestens nachher angepasst werden.
                    break;

                // Pulses-per-unit and transition-per-unit of the same input hold one shared value,
                // so writing either one copies the value into the other. defaultAdjust is cleared,
                // so these four names never reach AdjustParameter.
                case "DigitalInput0PulsesPerUnit":
                    {
                        Property pulsInWh = property.ParameterSet["DigitalInput0TransitionPerUnit"];
                        pulsInWh.Value = property.Value;
                        defaultAdjust = false;
                    }
                    break;
                case "DigitalInput0TransitionPerUnit":
                    {
                        Property pulsInWh = property.ParameterSet["DigitalInput0PulsesPerUnit"];
                        pulsInWh.Value = property.Value;
                        defaultAdjust = false;
                    }
                    break;
                case "DigitalInput1PulsesPerUnit":
                    {
                        Property pulsInWh = property.ParameterSet["DigitalInput1TransitionPerUnit"];
                        pulsInWh.Value = property.Value;
                        defaultAdjust = false;
                    }
                    break;
                case "DigitalInput1TransitionPerUnit":
                    {
                        Property pulsInWh = property.ParameterSet["DigitalInput1PulsesPerUnit"];
                        pulsInWh.Value = property.Value;
                        defaultAdjust = false;
                    }
                    break;
                // Secondary voltage and measured voltage are mirrored the same way. Unlike the
                // pulse pair, they keep defaultAdjust true and go on to AdjustParameter.
                case "SecondaryVoltage":
                    {
                        Property measuredVoltage = property.ParameterSet["MeasuredVoltage"];
                        measuredVoltage.Value = property.Value;                        
                    }
                    break;
                case "MeasuredVoltage":
                    {
                        Property measuredVoltage = property.ParameterSet["SecondaryVoltage"];
                        measuredVoltage.Value = property.Value;
                    }
                    break;
                // Screen types and the daylight saving mode get no direct update and only reach
                // AdjustParameter.
                case "Screen1_Type":
                case "Screen2_Type":
                case "Screen3_Type":
                case "Screen4_Type":
                    break;
                case "DaylightSavingMode":
                    break;
                // A date format change touches every daylight saving date but skips
                // AdjustParameter.
                case "DateFormat":
                    SetValueDateFormat(property);
                    defaultAdjust = false;
                    break;                    
                // Unlisted names are ignored: there is no partner update and no AdjustParameter
                // call.
                default:
                    defaultAdjust = false;
                    break;
            }
            if (defaultAdjust)
            {
                AdjustParameter(property);
            }
        }


        /// <summary>
        /// Reassigns each of the ten daylight saving date properties, five start dates and five end
        /// dates, to its own current value, so no value actually changes. Each listed name must
        /// exist in the set, because the indexer result is used directly.
        /// </summary>
        private void SetValueDateFormat(Property property)
        {
            string[] dateProperties = new string[]{
                "DaylightSaving1_StartDate", "DaylightSaving2_StartDate", "DaylightSaving3_StartDate", "DaylightSaving4_StartDate", "DaylightSaving5_StartDate",
                "DaylightSaving1_EndDate", "DaylightSaving2_EndDate", "DaylightSaving3_EndDate", "DaylightSaving4_EndDate", "DaylightSaving5_EndDate" };

            foreach (string dateProperty in dateProperties)
            {
                Property p = property.ParameterSet[dateProperty];
                p.Value = p.Value; // das ist damit die dialoge refresh werden
            }
        }


        /// <summary>
        /// Chooses between a directly measured voltage and a transformer pair. Value 0 activates
        /// MeasuredVoltage and deactivates SecondaryVoltage and PrimaryVoltage; any non-zero value
        /// does the reverse.
        /// </summary>
        private void UseVoltageTransformer(Property property)
        {
            Property measuredVoltage = property.ParameterSet["MeasuredVoltage"];
            Property secondaryVoltage = property.ParameterSet["SecondaryVoltage"];
            Property primaryVoltage = property.ParameterSet["PrimaryVoltage"];

            if ((int)property.Value == 0)
            {
                measuredVoltage.Activate(true);
                secondaryVoltage.Activate(false);
                primaryVoltage.Activate(false);
            }
            else
            {
                measuredVoltage.Activate(false);
                secondaryVoltage.Activate(true);
                primaryVoltage.Activate(true);
            }
        }

        /// <summary>
        /// Value 0 activates only CounterSourceDigitalInput, 1 activates only
        /// CounterSourceDigitalOutput, and any other value deactivates both.
        /// </summary>
        private void CounterSource(Property property)
        {
            Property counterSourceDigitalInput = property.ParameterSet["CounterSourceDigitalInput"];
            Property counterSourceDigitalOutput = property.ParameterSet["CounterSourceDigitalOutput"];

            if ((int)property.Value == 0)
            {
                counterSourceDigitalInput.Activate(true);
                counterSourceDigitalOutput.Activate(false);
            }
            else if ((int)property.Value == 1)
            {
                counterSourceDigitalInput.Activate(false);
                counterSourceDigitalOutput.Activate(true);
            }
            else
            {
                counterSourceDigitalInput.Activate(false);
                counterSourceDigitalOutput.Activate(false);
            }
        }


        /// <summary>
        /// For DigitalInput0Mode or DigitalInput1Mode, shows the parameter that fits the mode. Mode
        /// 0 activates TransitionPerUnit and 1 activates PulsesPerUnit, with the other one
        /// deactivated. An inactive mode deactivates both, and an active mode with any other value
        /// leaves both as they are.
        /// </summary>
        private void AdjustDigitalInputMode(Property property)
        {
            Property digitalInput_PulsesPerUnit = null;
            Property digitalInput_TransitionPerUnit = null;

            // Only the two mode names are expected. With any other name both targets stay null,
            // and the Activate calls below throw NullReferenceException.
            switch (property.Name)
            {
                case "DigitalInput0Mode":
                    digitalInput_PulsesPerUnit = property.ParameterSet["DigitalInput0PulsesPerUnit"];
                    digitalInput_TransitionPerUnit = property.ParameterSet["DigitalInput0TransitionPerUnit"];
                    break;
                case "DigitalInput1Mode":
                    digitalInput_PulsesPerUnit = property.ParameterSet["DigitalInput1PulsesPerUnit"];
                    digitalInput_TransitionPerUnit = property.ParameterSet["DigitalInput1TransitionPerUnit"];
                    break;
                default:
                    break;
            }
            if (property.IsActive)
            {
                // Mode values are unboxed as byte, so Value must hold a boxed byte; a boxed int
                // throws InvalidCastException.
                switch ((byte)property.Value)
                {
                    case 0:
                        digitalInput_PulsesPerUnit.Activate(false);
                        digitalInput_TransitionPerUnit.Activate(true);
                        break;
                    case 1:
                        digitalInput_PulsesPerUnit.Activate(true);
                        digitalInput_TransitionPerUnit.Activate(false);
                        break;
                }
            }
            else
            {
                digitalInput_PulsesPerUnit.Activate(false);
                digitalInput_TransitionPerUnit.Activate(false);
            }
        }

        /// <summary>
        /// Chooses which unit parameters a digital input's counted quantity needs. Values 0 or 1
        /// activate the active-energy unit, 2 or 3 the reactive-energy unit, and 4 the free unit
        /// together with its unit text; each case deactivates the rest. Other values leave all four
        /// unchanged, and an inactive quantity deactivates all four.
        /// </summary>
        private void AdjustDigitalInputQuantity(Property property)
        {

            Property digitalInput_CounterUnitActiveEnergy = null;
            Property digitalInput_CounterUnitReactiveEnergy = null;
            Property digitalInput_CounterUnitFree = null;
            Property digitalInput_UnitText = null;

            switch (property.Name)
            {
                case "DigitalInput0Quantity":
                    digitalInput_CounterUnitActiveEnergy = property.ParameterSet["DigitalInput0CounterUnitActiveEnergy"];
                    digitalInput_CounterUnitReactiveEnergy = property.ParameterSet["DigitalInput0CounterUnitReactiveEnergy"];
                    digitalInput_CounterUnitFree = property.ParameterSet["DigitalInput0CounterUnitFree"];
                    digitalInput_UnitText = property.ParameterSet["DigitalInput0UnitText"];
                    break;
                case "DigitalInput1Quantity":
                    digitalInput_CounterUnitActiveEnergy = property.ParameterSet["DigitalInput1CounterUnitActiveEnergy"];
                    digitalInput_CounterUnitReactiveEnergy = property.ParameterSet["DigitalInput1CounterUnitReactiveEnergy"];
                    digitalInput_CounterUnitFree = property.ParameterSet["DigitalInput1CounterUnitFree"];
                    digitalInput_UnitText = property.ParameterSet["DigitalInput1UnitText"];
                    break;
                default:
                    break;
            }

            if (property.IsActive)
            {
                // Quantity is unboxed as ushort, unlike the byte-typed mode and action values, so
                // Value must hold exactly that type.
                switch ((ushort)property.Value)
                {
                    case 0: // Active energy (export)
                    case 1: // Active energy (import)
                        digitalInput_CounterUnitActiveEnergy.Activate(true);
                        digitalInput_CounterUnitReactiveEnergy.Activate(false);
                        digitalInput_CounterUnitFree.Activate(false);
                        digitalInput_UnitText.Activate(false);
                        break;
                    case 2: // Reactive energy (induktiv) 
                    case 3: // Reactive energy (kapazitiv)
                        digitalInput_CounterUnitActiveEnergy.Activate(false);
                        digitalInput_CounterUnitReactiveEnergy.Activate(true);
                        digitalInput_CounterUnitFree.Activate(false);
                        digitalInput_UnitText.Activate(false);
                        break;
                    case 4: // First user defined counter
                        digitalInput_CounterUnitActiveEnergy.Activate(false);
                        digitalInput_CounterUnitReactiveEnergy.Activate(false);
                        digitalInput_CounterUnitFree.Activate(true);
                        digitalInput_UnitText.Activate(true);
                        break;
                }
            }
            else
            {
                digitalInput_CounterUnitActiveEnergy.Activate(false);
                digitalInput_CounterUnitReactiveEnergy.Activate(false);
                digitalInput_CounterUnitFree.Activate(false);
                digitalInput_UnitText.Activate(false);
            }
        }

        /// <summary>
        /// For a digital output's counter source, 0 or 1 activate the active-energy unit, 2 or 3
        /// the reactive-energy unit, and 4 neither. An inactive source deactivates both, and any
        /// other value changes nothing.
        /// </summary>
        private void AdjustDigitalOutputCounterSource(Property property)
        {
            Property digitalOutput_CounterUnitActiveEnergy = null;
            Property digitalOutput_CounterUnitReactiveEnergy = null;

            switch (property.Name)
            {
                case "DigitalOutput0CounterSource":
                    digitalOutput_CounterUnitActiveEnergy = property.ParameterSet["DigitalOutput0CounterUnitActiveEnergy"];
                    digitalOutput_CounterUnitReactiveEnergy = property.ParameterSet["DigitalOutput0CounterUnitReactiveEnergy"];
                    break;
                case "DigitalOutput1CounterSource":
                    digitalOutput_CounterUnitActiveEnergy = property.ParameterSet["DigitalOutput1CounterUnitActiveEnergy"];
                    digitalOutput_CounterUnitReactiveEnergy = property.ParameterSet["DigitalOutput1CounterUnitReactiveEnergy"];
                    break;
                default:
                    break;
            }

            if (property.IsActive)
            {
                switch ((byte)property.Value)
                {
                    case 0: // Active energy (export)
                    case 1: // Active energy (import)
                        digitalOutput_CounterUnitActiveEnergy.Activate(true);
                        digitalOutput_CounterUnitReactiveEnergy.Activate(false);
                        break;
                    case 2: // Reactive energy (induktiv) 
                    case 3: // Reactive energy (kapazitiv)
                        digitalOutput_CounterUnitActiveEnergy.Activate(false);
                        digitalOutput_CounterUnitReactiveEnergy.Activate(true);
                        break;
                    case 4: //free
                        digitalOutput_CounterUnitActiveEnergy.Activate(false);
                        digitalOutput_CounterUnitReactiveEnergy.Activate(false);
                        break;
                }
            }
            else
            {
                digitalOutput_CounterUnitActiveEnergy.Activate(false);
                digitalOutput_CounterUnitReactiveEnergy.Activate(false);
            }
        }

        /// <summary>
        /// Sets up a digital input after its action changes. Only action 1 activates Mode and
        /// Quantity; actions 0, 2 and 3 deactivate both, and other values leave them as they were.
        /// The mode and quantity adjusters then run so that their own dependents follow.
        /// </summary>
        private void AdjustDigitalInputAction(Property property)
        {
            Property digitalInput_Quantity = null;
            Property digitalInput_Mode = null;
   

            switch (property.Name)
            {
                case "DigitalInput0Action":
                    digitalInput_Quantity = property.ParameterSet["DigitalInput0Quantity"];
                    digitalInput_Mode = property.ParameterSet["DigitalInput0Mode"];
                    break;
                case "DigitalInput1Action":
                    digitalInput_Quantity = property.ParameterSet["DigitalInput1Quantity"];
                    digitalInput_Mode = property.ParameterSet["DigitalInput1Mode"];
                    break;
                default:
                    break;
            }
            // Action is unboxed as byte. A name other than the two input actions leaves both
            // targets null, so any listed value then throws NullReferenceException.
            switch ((byte)property.Value)
            {
                case 0: // None
                    digitalInput_Quantity.Activate(false);
                    digitalInput_Mode.Activate(false);
                    break;
                case 1: // Energy Count
                    digitalInput_Mode.Activate(true);
                    digitalInput_Quantity.Activate(true);
                    break;
                case 2: // Time Sync
                    digitalInput_Quantity.Activate(false);
                    digitalInput_Mode.Activate(false);
                    break;
                case 3: // Demand Sync
                    digitalInput_Quantity.Activate(false);
                    digitalInput_Mode.Activate(false);
                    break;
            }

            // ausgiebige Validations
            AdjustDigitalInputMode(digitalInput_Mode);
            // Quantity's unit parameters are recomputed after Mode's, both from the activation
            // state the switch above just set, so one action change cascades two levels down.
            AdjustDigitalInputQuantity(digitalInput_Quantity);
        }

        /// <summary>
        /// For a digital output's mode, 0 activates TransitionPerUnit only, and 1 activates
        /// PulsesPerUnit and PulseLength. An inactive mode deactivates all three, and other values
        /// on an active mode change nothing.
        /// </summary>
        private void AdjustDigitalOutputMode(Property property)
        {
            Property digitalOutput_PulsesPerUnit = null;
            Property digitalOutput_TransitionPerUnit = null;
            Property digitalOutput_PulseLength = null;

            switch (property.Name)
            {
                case "DigitalOutput0Mode":
                    digitalOutput_PulsesPerUnit = property.ParameterSet["DigitalOutput0PulsesPerUnit"];
                    digitalOutput_PulseLength = property.ParameterSet["DigitalOutput0PulseLength"];
                    digitalOutput_TransitionPerUnit = property.ParameterSet["DigitalOutput0TransitionPerUnit"];
                    break;
                case "DigitalOutput1Mode":
                    digitalOutput_PulsesPerUnit = property.ParameterSet["DigitalOutput1PulsesPerUnit"];
                    digitalOutput_PulseLength = property.ParameterSet["DigitalOutput1PulseLength"];
                    digitalOutput_TransitionPerUnit = property.ParameterSet["DigitalOutput1TransitionPerUnit"];
                    break;
                default:
                    break;
            }
            if (property.IsActive)
            {
                switch ((byte)property.Value)
                {
                    case 0:
                        digitalOutput_PulsesPerUnit.Activate(false);
                        digitalOutput_PulseLength.Activate(false);
                        digitalOutput_TransitionPerUnit.Activate(true);
                        break;
                    case 1:
                        digitalOutput_PulsesPerUnit.Activate(true);
                        digitalOutput_PulseLength.Activate(true);
                        digitalOutput_TransitionPerUnit.Activate(false);
                        break;
                }
            }
            else
            {
                digitalOutput_PulsesPerUnit.Activate(false);
                digitalOutput_TransitionPerUnit.Activate(false);
                digitalOutput_PulseLength.Activate(false);
            }
       }

        /// <summary>
        /// Sets up a digital output after its action changes, then recomputes the dependents of its
        /// Mode and CounterSource so they match the new activation state.
        /// </summary>
        private void AdjustDigitalOutputAction(Property property)
        {
            Property digitalOutput_Mode = null;
            Property digitalOutput_GroupAssignment = null;
            Property digitalOutput_CounterSource = null;
            Property digitalOutput_Limit = null;
            Property digitalOutput_SyncLength = null;

            switch (property.Name)
            {
                case "DigitalOutput0Action":
                    digitalOutput_Mode = property.ParameterSet["DigitalOutput0Mode"];
                    digitalOutput_GroupAssignment = property.ParameterSet["DigitalOutput0GroupAssignment"];
                    digitalOutput_CounterSource = property.ParameterSet["DigitalOutput0CounterSource"];
                    digitalOutput_Limit = property.ParameterSet["DigitalOutput0Limit"];
                    digitalOutput_SyncLength = property.ParameterSet["DigitalOutput0SyncLength"];
                    break;
                case "DigitalOutput1Action":
                    digitalOutput_Mode = property.ParameterSet["DigitalOutput1Mode"];
                    digitalOutput_GroupAssignment = property.ParameterSet["DigitalOutput1GroupAssignment"];
                    digitalOutput_CounterSource = property.ParameterSet["DigitalOutput1CounterSource"];
                    digitalOutput_Limit = property.ParameterSet["DigitalOutput1Limit"];
                    digitalOutput_SyncLength = property.ParameterSet["DigitalOutput1SyncLength"];
                    break;
                default:
                    break;
            }
            // Action table: 0 deactivates all five; 1, 2 and 3 activate only GroupAssignment; 4
            // adds Limit; 5 activates Mode, GroupAssignment and CounterSource; 6 activates only
            // SyncLength. Values above 6 leave all five unchanged.
            switch ((byte)property.Value)
            {
                case 0: // None
                    digitalOutput_Mode.Activate(false);
                    digitalOutput_GroupAssignment.Activate(false);
                    digitalOutput_CounterSource.Activate(false);
                    digitalOutput_Limit.Activate(false);
                    digitalOutput_SyncLength.Activate(false);
                    break;
                case 1: // Active Energy pulse output
                    digitalOutput_Mode.Activate(false);
                    digitalOutput_GroupAssignment.Activate(true);
                    digitalOutput_CounterSource.Activate(false);
                    digitalOutput_Limit.Activate(false);
                    digitalOutput_SyncLength.Activate(false);
                    break;
                case 2: // Reactive Energy pulse output
                    digitalOutput_Mode.Activate(false);
                    digitalOutput_GroupAssignment.Activate(true);
                    digitalOutput_CounterSource.Activate(false);
                    digitalOutput_Limit.Activate(false);
                    digitalOutput_SyncLength.Activate(false);
                    break;
                case 3: // Energy Count status output
                    digitalOutput_Mode.Activate(false);
                    digitalOutput_GroupAssignment.Activate(true);
                    digitalOutput_CounterSource.Activate(false);
                    digitalOutput_Limit.Activate(false);
                    digitalOutput_SyncLength.Activate(false);
                    break;
                case 4: // Counter Status output
                    digitalOutput_Mode.Activate(false);
                    digitalOutput_GroupAssignment.Activate(true);
                    digitalOutput_CounterSource.Activate(false);
                    digitalOutput_Limit.Activate(true);
                    digitalOutput_SyncLength.Activate(false);
                    break;
                case 5: // Demand synch
                    digitalOutput_Mode.Activate(true);
                    digitalOutput_GroupAssignment.Activate(true);
                    digitalOutput_CounterSource.Activate(true);
                    digitalOutput_Limit.Activate(false);
                    digitalOutput_SyncLength.Activate(false);
                    break;
                case 6: // Clock synchronization pulse
                    digitalOutput_Mode.Activate(false);
                    digitalOutput_GroupAssignment.Activate(false);
                    digitalOutput_CounterSource.Activate(false);
                    digitalOutput_Limit.Activate(false);
                    digitalOutput_SyncLength.Activate(true);
                    break;
            }
            //ausgiebige Validations
            AdjustDigitalOutputMode(digitalOutput_Mode);
            // Mode is recomputed first, then CounterSource. Only action 5 leaves both active, so
            // only then do their own unit and pulse parameters become visible.
            AdjustDigitalOutputCounterSource(digitalOutput_CounterSource);
        }

        /// <summary>
        /// Matches a screen's layout to the parameters it shows: a title, up to four digital
        /// displays and up to three bar displays. Only the four screen type names fill the
        /// references; any other name leaves them null.
        /// </summary>
        private void ScreenType(Property property)
        {
            Property title = null;
            Property digitalDisplay1 = null;
            Property digitalDisplay2 = null;
            Property digitalDisplay3 = null;
            Property digitalDisplay4 = null;
            Property barDisplay1 = null;
            Property barDisplay2 = null;
            Property barDisplay3 = null;
            
            switch (property.Name)
            {
                case "Screen1_Type":
                    title = property.ParameterSet["Screen1_Title"];
                    digitalDisplay1 = property.ParameterSet["Screen1_DigitalDisplay1"];
                    digitalDisplay2 = property.ParameterSet["Screen1_DigitalDisplay2"];
                    digitalDisplay3 = property.ParameterSet["Screen1_DigitalDisplay3"];
                    digitalDisplay4 = property.ParameterSet["Screen1_DigitalDisplay4"];
                    barDisplay1 = property.ParameterSet["Screen1_BarDisplay1"];
                    barDisplay2 = property.ParameterSet["Screen1_BarDisplay2"];
                    barDisplay3 = property.ParameterSet["Screen1_BarDisplay3"];
                    break;
                case "Screen2_Type":
                    title = property.ParameterSet["Screen2_Title"];
                    digitalDisplay1 = property.ParameterSet["Screen2_DigitalDisplay1"];
                    digitalDisplay2 = property.ParameterSet["Screen2_DigitalDisplay2"];
                    digitalDisplay3 = property.ParameterSet["Screen2_DigitalDisplay3"];
                    digitalDisplay4 = property.ParameterSet["Screen2_DigitalDisplay4"];
                    barDisplay1 = property.ParameterSet["Screen2_BarDisplay1"];
                    barDisplay2 = property.ParameterSet["Screen2_BarDisplay2"];
                    barDisplay3 = property.ParameterSet["Screen2_BarDisplay3"];
                    break;
                case "Screen3_Type":
                    title = property.ParameterSet["Screen3_Title"];
                    digitalDisplay1 = property.ParameterSet["Screen3_DigitalDisplay1"];
                    digitalDisplay2 = property.ParameterSet["Screen3_DigitalDisplay2"];
                    digitalDisplay3 = property.ParameterSet["Screen3_DigitalDisplay3"];
                    digitalDisplay4 = property.ParameterSet["Screen3_DigitalDisplay4"];
                    barDisplay1 = property.ParameterSet["Screen3_BarDisplay1"];
                    barDisplay2 = property.ParameterSet["Screen3_BarDisplay2"];
                    barDisplay3 = property.ParameterSet["Screen3_BarDisplay3"];
                    break;
                case "Screen4_Type":
                    title = property.ParameterSet["Screen4_Title"];
                    digitalDisplay1 = property.ParameterSet["Screen4_DigitalDisplay1"];
                    digitalDisplay2 = property.ParameterSet["Screen4_DigitalDisplay2"];
                    digitalDisplay3 = property.ParameterSet["Screen4_DigitalDisplay3"];
                    digitalDisplay4 = property.ParameterSet["Screen4_DigitalDisplay4"];
                    barDisplay1 = property.ParameterSet["Screen4_BarDisplay1"];
                    barDisplay2 = property.ParameterSet["Screen4_BarDisplay2"];
                    barDisplay3 = property.ParameterSet["Screen4_BarDisplay3"];
                    break;
                default:
                    break;
            }
            // Layout values: 0 hides everything; 1 shows the title and digital displays 1 and 2; 2
            // shows the title and all four digital displays; 3 shows the title and bar displays 1
            // and 2; 4 shows the title and all three bars. Other values change nothing.
            switch ((int)property.Value)
            {
                case 0: //None
                    title.Activate(false);

                    digitalDisplay1.Activate(false);
                    digitalDisplay2.Activate(false);
                    digitalDisplay3.Activate(false);
                    digitalDisplay4.Activate(false);

                    barDisplay1.Activate(false);
                    barDisplay2.Activate(false);
                    barDisplay3.Activate(false);
                    break;
                case 1: //3 Digital
                    title.Activate(true);

                    digitalDisplay1.Activate(true);
                    digitalDisplay2.Activate(true);
                    digitalDisplay3.Activate(false);
                    digitalDisplay4.Activate(false);

                    barDisplay1.Activate(false);
                    barDisplay2.Activate(false);
                    barDisplay3.Activate(false);
                    break;
                case 2: //4 Digital
                    title.Activate(true);

                    digitalDisplay1.Activate(true);
                    digitalDisplay2.Activate(true);
                    digitalDisplay3.Activate(true);
                    digitalDisplay4.Activate(true);

                    barDisplay1.Activate(false);
                    barDisplay2.Activate(false);
                    barDisplay3.Activate(false);
                    break;
                case 3: // 2 Bar
                    title.Activate(true);

                    digitalDisplay1.Activate(false);
                    digitalDisplay2.Activate(false);
                    digitalDisplay3.Activate(false);
                    digitalDisplay4.Activate(false);

                    barDisplay1.Activate(true);
                    barDisplay2.Activate(true);
                    barDisplay3.Activate(false);
                    break;
                case 4: // 3 Bar
                    title.Activate(true);

                    digitalDisplay1.Activate(false);
                    digitalDisplay2.Activate(false);
                    digitalDisplay3.Activate(false);
                    digitalDisplay4.Activate(false);

                    barDisplay1.Activate(true);
                    barDisplay2.Activate(true);
                    barDisplay3.Activate(true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only mode 3 activates the daylight saving table. Modes 0 to 2 deactivate it, and any
        /// other value leaves it as it is.
        /// </summary>
        private void DaylightSavingMode(Property property)
        {
            Property daylightSavingTable = property.ParameterSet["DaylightSavingTable"];

            switch ((int)property.Value)
            {
                case 0: // Off
                    daylightSavingTable.Activate(false);
                    break;
                case 1: // Automatic USA
                    daylightSavingTable.Activate(false);
                    break;
                case 2: // Automatic Europe
                    daylightSavingTable.Activate(false);
                    break;
                case 3: // Manuel Table
                    daylightSavingTable.Activate(true);
                    break;
            }
        }

        /// <summary>
        /// Language codes allowed when SupportedLanguages is 0. XmlIgnore keeps the public array
        /// out of the serialized XML, so every instance gets it from this initializer.
        /// </summary>
        [XmlIgnore]
        public int[] LanguagePack1 = new int[] { 0, 1, 7, 4, 5, 2, 3, 8 };

        /// <summary>
        /// Language codes allowed when SupportedLanguages is 1. Codes 0, 1, 3, 7 and 8 appear in
        /// both packs; 2, 4 and 5 appear only in the first pack, and 6 only in this one.
        /// </summary>
        [XmlIgnore]
        public int[] LanguagePack2 = new int[] { 0, 1, 7, 3, 6, 8 };

        /// <summary>
        /// Linear search over the pack; it returns false for an empty array.
        /// </summary>
        private bool ContainsLanguage(int[] languagePack, int value)
        {
            foreach (int pack in languagePack)
            {
                if (pack == value)
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Keeps Language inside the chosen pack. SupportedLanguages 0 checks LanguagePack1 and 1
        /// checks LanguagePack2; a language outside the pack is reset to 1, a code both packs
        /// contain. Example: language 4 with pack value 1 becomes 1, since 4 is not in
        /// LanguagePack2. Other pack values change nothing.
        /// </summary>
        private void SupportedLanguages(Property property)
        {
            Property language = property.ParameterSet["Language"];

            if ((int)property.Value == 0)
            {
                // prüfen ob Sprache des Parametersatzes im gewählte Sprachpacket enthalten ist
                if (!ContainsLanguage(LanguagePack1, (int)language.Value))
                {
                    language.Value = 1;
                }
            }
            else if ((int)property.Value == 1)
            {
                // prüfen ob Sprache des Parametersatzes im gewählte Sprachpacket enthalten ist
                if (!ContainsLanguage(LanguagePack2, (int)language.Value))
                {
                    language.Value = 1;
                }
            }
        }

        /// <summary>
        /// Resolves the same conflict from the other side: when the chosen language is missing from
        /// the current pack, the pack switches instead of the language. Example: language 6 under
        /// pack 0 moves the pack to 1, which lists 6; language 2 under pack 1 moves it to 0. A code
        /// in neither pack just moves the pack without checking the new one.
        /// </summary>
        private void Language(Property property)
        {
            Property supportedLanguage = property.ParameterSet["SupportedLanguages"];

            if ((int)supportedLanguage.Value == 0)
            {
                if (!ContainsLanguage(LanguagePack1, (int)property.Value))
                {
                    supportedLanguage.Value = 1;
                }
            }
            else if ((int)supportedLanguage.Value == 1)
            {
                if (!ContainsLanguage(LanguagePack2, (int)property.Value))
                {
                    supportedLanguage.Value = 0;
                }
            }
        }

        /// <summary>
        /// Dispatches a property to the helper that sets the activation of its dependents, and
        /// leaves unlisted names alone. PowerDemandData is the only case that changes the property
        /// itself, making it active every time.
        /// </summary>
        public override void AdjustProperty(Property property)
        {
            switch (property.Name)
            {
                case "Slot1_PluggedModule":
                case "Slot2_PluggedModule":
                    PluggedModule(property);
                    break;
                case "UseVoltageTransformer":
                    UseVoltageTransformer(property);
                    break;
                case "CounterSource":
                    CounterSource(property);
                    break;
                case "DigitalInput0Action":
                case "DigitalInput1Action":
                    AdjustDigitalInputAction(property);
                    break;
                case "DigitalInput0Quantity":
                case "DigitalInput1Quantity":
                    AdjustDigitalInputQuantity(property);
                    break;
                case "DigitalInput0Mode":
                case "DigitalInput1Mode":
                    AdjustDigitalInputMode(property);
                    break;
                case "DigitalOutput0Action":
                case "DigitalOutput1Action":
                    AdjustDigitalOutputAction(property);
                    break;
                case "DigitalOutput0Mode":
                case "DigitalOutput1Mode":
                    AdjustDigitalOutputMode(property);
                    break;
                case "DigitalOutput0CounterSource":
                case "DigitalOutput1CounterSource":
                    AdjustDigitalOutputCounterSource(property);
                    break;
                case "Screen1_Type":
                case "Screen2_Type":
                case "Screen3_Type":
                case "Screen4_Type":
                    ScreenType(property);
                    break;
                case "DaylightSavingMode":
                    DaylightSavingMode(property);
                    break;
                case "SupportedLanguages":
                    SupportedLanguages(property);
                    break;
                case "Language":
                    Language(property);
                    break;
                case "PowerDemandData":
                    property.IsActive = true;
                    break;
            }
        }

        /// <summary>
        /// True when either slot holds plugged module 1. Equals(1) compares with a boxed int, so it
        /// matches only when Value holds an int; a 1 stored as another numeric type compares
        /// unequal.
        /// </summary>
        public override bool HasRS485Interface()
        {
            Property slot1 = this["Slot1_PluggedModule"];
            Property slot2 = this["Slot2_PluggedModule"];
            return slot1.Value.Equals(1) || slot2.Value.Equals(1);
        }

        /// <summary>
        /// Reports the Ethernet interface as present whatever the slot settings are.
        /// </summary>
        public override bool HasEthernetInterface()
        {
            return true;
        }

        /// <summary>
        /// Reads the address from the IPAddress property. The as-cast gives null for any other
        /// property type, and the next line would then throw NullReferenceException.
        /// </summary>
        public override System.Net.IPAddress GetIPAddress()
        {
            Base.Properties.IPAddress property = this["IPAddress"] as Base.Properties.IPAddress;
            return property.Address;    
        }

        public override void SetIPAddress(System.Net.IPAddress address)
        {
            Base.Properties.IPAddress property = this["IPAddress"] as Base.Properties.IPAddress;
            property.Address = address;
        }


        /// <summary>
        /// Returns the fixed serial gateway port for the slot that holds module 1; slot 1 wins when
        /// both slots do. A result of 0 means neither slot has an RS-485 module.
        /// </summary>
        public override int GetPortSerialGateway()
        {
            Property slot1 = this["Slot1_PluggedModule"];
            Property slot2 = this["Slot2_PluggedModule"];

            if (slot1.Value.Equals(1))
            {
                return 17002;
            }
            else if (slot2.Value.Equals(1))
            {
                return 17003;
            }
            return 0;
        }
        
        
        /// <summary>
        /// Builds an RS-485 description from the slot holding module 1, checking slot 1 first.
        /// Returns null when neither slot has it, and also when PCInterface is Ethernet. With
        /// OverSerialGateway, the gateway device's Ethernet interface and port are copied in; any
        /// other PCInterface text is taken as the COM port name.
        /// </summary>
        public override Base.Properties.RS485Interface GetRS485Interface() 
        {
            Property slot1 = this["Slot1_PluggedModule"];
            Property slot2 = this["Slot2_PluggedModule"];
            
            string baudRate = null;
            string bitSettings = null;
            string stationAddress = null;
            string protocol = null;

            if (slot1.Value.Equals(1))
            {
                baudRate = "Slot1_PacRS485_BaudRate";
                bitSettings = "Slot1_PacRS485_BitSettings";
                stationAddress = "Slot1_PacRS485_Address";
                protocol = "Slot1_PacRS485_Protocol";
            }
            else if (slot2.Value.Equals(1))
            {
                baudRate = "Slot2_PacRS485_BaudRate";
                bitSettings = "Slot2_PacRS485_BitSettings";
                stationAddress = "Slot2_PacRS485_Address";
                protocol = "Slot2_PacRS485_Protocol";
            }

            // The property names stay null when no slot holds module 1, which skips every read
            // below.
            if (baudRate != null)
            {
                Base.Properties.RS485Interface rs485 = new Base.Properties.RS485Interface();

                // Baudrate
                Property baudRateProperty = this[baudRate];
                // The baud rate property's Value must be a boxed int, while BaudRateText keeps the
                // property's display form.
                rs485.BaudRate = (int)baudRateProperty.Value;
                rs485.BaudRateText = baudRateProperty.ConvertToString();

                // bit setings
                Property bitSettingsProperty = this[bitSettings];
                // Data bits are fixed at 8; only parity and stop bits come from the setting
                // string. A string other than the four listed leaves Parity and StopBits at the
                // new object's defaults.
                rs485.DataBits = 8;
                rs485.BitSettingsText = bitSettingsProperty.ConvertToString();
                switch ((string)bitSettingsProperty.Value)
                {
                    case "8N2":
                        rs485.Parity = System.IO.Ports.Parity.None;
                        rs485.StopBits = System.IO.Ports.StopBits.Two;
                        break;
                    case "8E1":
                        rs485.Parity = System.IO.Ports.Parity.Even;
                        rs485.StopBits = System.IO.Ports.StopBits.One;
                        break;
                    case "8O1":
                        rs485.Parity = System.IO.Ports.Parity.Odd;
                        rs485.StopBits = System.IO.Ports.StopBits.One;
                        break;
                    case "8N1":
                        rs485.Parity = System.IO.Ports.Parity.None;
                        rs485.StopBits = System.IO.Ports.StopBits.One;
                        break;
                }

                // station address
                Property stationAddressProperty = this[stationAddress];
                // The station address Value must also be a boxed int.
                rs485.Address = (int)stationAddressProperty.Value;

                // protocol
                Property pcInterface = this["PCInterface"];
                // PCInterface decides how the PC reaches the device. Ethernet means no serial
                // route, so null is returned even though baud rate, bit settings and address were
                // already filled.
                switch ((string)pcInterface.Value)
                {
                    case "Ethernet":
                        return null;                        
                    case "OverSerialGateway":
                        {
                            SerialGateway serverGateway = this["SerialGateway"] as SerialGateway;
                            // The SerialGateway value identifies another device's configuration.
                            // If that configuration or its parameter set is missing, the gateway
                            // fields stay unset and the description is still returned.
                            Base.InterfacesPure.IDeviceConfig config = Project.GetDeviceConfig((int)serverGateway.Value);
                            if (config != null)
                            {
                                Siemens.Automation.PMC.Base.Properties.ParameterSet ps = config.ParameterProvider.ParameterSet;
                                if (ps != null)
                                {
                                    rs485.GatewayInterface = ps.GetEthernetInterface();
                                    rs485.PortSerialGateway = ps.GetPortSerialGateway();
                                }
                            }
                        }
                        break;
                    default:
                        // Any other value is used unchanged as the serial port name.
                        rs485.ComPort = (string)pcInterface.Value;
                        break;
                }

                // The slot's protocol is read for every non-Ethernet route; its Value is cast to
                // SerialProtocolType, and the text keeps its display form.
                SerialProtocol pr = this[protocol] as SerialProtocol;
                rs485.Protocol = (SerialProtocolType)pr.Value;
                rs485.ProtocolText = pr.ConvertToString();

                return rs485;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Writes baud rate, bit settings and station address back into the slot holding module 1,
        /// checking slot 1 first; with no such slot nothing is written. The argument's protocol,
        /// COM port and gateway fields are not stored.
        /// </summary>
        public override void SetRS485Interface(Base.Properties.RS485Interface rs485Interface)
        {
            Property slot1 = this["Slot1_PluggedModule"];
            Property slot2 = this["Slot2_PluggedModule"];

            string baudRate = null;
            string bitSettings = null;
            string stationAddress = null;

            if (slot1.Value.Equals(1))
            {
                baudRate = "Slot1_PacRS485_BaudRate";
                bitSettings = "Slot1_PacRS485_BitSettings";
                stationAddress = "Slot1_PacRS485_Address";
            }
            else if (slot2.Value.Equals(1))
            {
                baudRate = "Slot2_PacRS485_BaudRate";
                bitSettings = "Slot2_PacRS485_BitSettings";
                stationAddress = "Slot2_PacRS485_Address";
            }


            if (baudRate != null)
            {
                Property newBaudRateProperty = this[baudRate];
                newBaudRateProperty.Value = rs485Interface.BaudRate;


                // Bit settings change only for 8 data bits combined with one of the four known
                // parity and stop-bit pairs; anything else keeps the stored string. Example: even
                // parity with one stop bit stores 8E1, while odd parity with two stop bits stores
                // nothing.
                if (rs485Interface.DataBits == 8)
                {
                    Property newBitSettingsProperty = this[bitSettings];

                    if (rs485Interface.Parity == System.IO.Ports.Parity.None && rs485Interface.StopBits == System.IO.Ports.StopBits.Two)
                    {
                        newBitSettingsProperty.Value = "8N2";
                    }
                    else if (rs485Interface.Parity == System.IO.Ports.Parity.Even && rs485Interface.StopBits == System.IO.Ports.StopBits.One)
                    {
                        newBitSettingsProperty.Value = "8E1";
                    }
                    else if (rs485Interface.Parity == System.IO.Ports.Parity.Odd && rs485Interface.StopBits == System.IO.Ports.StopBits.One)
                    {
                        newBitSettingsProperty.Value = "8O1";
                    }
                    else if (rs485Interface.Parity == System.IO.Ports.Parity.None && rs485Interface.StopBits == System.IO.Ports.StopBits.One)
                    {
                        newBitSettingsProperty.Value = "8N1";
                    }
                }

                Property newStationAddressProperty = this[stationAddress];
                newStationAddressProperty.Value = rs485Interface.Address;
            }
        }

        /// <summary>
        /// Decodes the baud-rate index read from the device: 0 to 3 map to 4800, 9600, 19200 and
        /// 38400, and any other index returns 0.
        /// </summary>
        public override int BaudrateFromTransportValue(ushort[] value)
        {
            int intValue = Property.TransportValueToInt(value);
            switch (intValue)
            {
                case 0:
                    return 4800;
                case 1:
                    return 9600;
                case 2:
                    return 19200;
                case 3:
                    return 38400;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Encodes a baud rate as its device index, the inverse of BaudrateFromTransportValue. An
        /// unlisted rate falls back to index 0, so 115200 is sent as the code for 4800.
        /// </summary>
        public override ushort[] BaudrateToTransportValue(int baudRate)
        {
            int intValue = 0;
            switch (baudRate)
            {
                case 4800:
                    intValue = 0;
                    break;
                case 9600:
                    intValue = 1;
                    break;
                case 19200:
                    intValue = 2;
                    break;
                case 38400:
                    intValue = 3;
                    break;
            }
            return Property.IntToTransportValue(intValue);
        }

        /// <summary>
        /// Decodes the bit-setting index: 0 to 3 map to 8N2, 8E1, 8O1 and 8N1, and any other index
        /// gives an empty string.
        /// </summary>
        public override string BitSettingFromTransportValue(ushort[] value)
        {
            int intValue = Property.TransportValueToInt(value);
            switch (intValue)
            {
                case 0:
                    return "8N2";
                case 1:
                    return "8E1";
                case 2:
                    return "8O1";
                case 3:
                    return "8N1";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Encodes a bit-setting string as its index; an unknown string falls back to 0, the code
        /// for 8N2.
        /// </summary>
        public override ushort[] BitSettingToTransportValue(string bitSetting)
        {
            int intValue = 0;
            switch (bitSetting)
            {
                case "8N2":
                    intValue = 0;
                    break;
                case "8E1":
                    intValue = 1;
                    break;
                case "8O1":
                    intValue = 2;
                    break;
                case "8N1":
                    intValue = 3;
                    break;
            }
            return Property.IntToTransportValue(intValue);
        }



        /// <summary>
        /// Builds the Ethernet description from the Name, Gateway, SubnetMask and Protocol
        /// properties as display strings, plus the IP address. The port is always 502.
        /// </summary>
        public override Base.Properties.EthernetInterface GetEthernetInterface()
        {
            Base.Properties.EthernetInterface ethernetInterface = new Base.Properties.EthernetInterface();
            ethernetInterface.DeviceName = this["Name"].ConvertToString();
            ethernetInterface.IPAddress = GetIPAddress();
            ethernetInterface.Port = 502;
            ethernetInterface.Gateway = this["Gateway"].ConvertToString();
            ethernetInterface.SubnetMask = this["SubnetMask"].ConvertToString();
            ethernetInterface.ProtocolText = this["Protocol"].ConvertToString();
            return ethernetInterface;
        }

        /// <summary>
        /// Only the IP address is written back; the argument's name, gateway, subnet mask, port and
        /// protocol are not stored.
        /// </summary>
        public override void SetEthernetInterface(Siemens.Automation.PMC.Base.Properties.EthernetInterface ethernetInterface)
        {
            SetIPAddress(ethernetInterface.IPAddress);
        }

        /// <summary>
        /// Derives display ranges and limits for one measured channel. Voltage, current and power
        /// bounds scale with the transformer ratios read below, while fixed-scale channels use
        /// constants. channel is unboxed as ChannelType, so it must hold an enum value. Channels
        /// without a case label fall to the default branch, which tests the harmonic blocks by
        /// numeric range.
        /// </summary>
        public override Base.Properties.ChannelDescriptor GetChannelDescriptor(object channel)
        {
            Base.Properties.ChannelDescriptor descriptor = new Base.Properties.ChannelDescriptor();
            descriptor.Tag = channel;
            descriptor.Text = "John Sample";
            
            Property primaryVoltageProperty = this["PrimaryVoltage"];
            Property secondaryVoltageProperty = this["SecondaryVoltage"];
            Property primaryCurrentProperty = this["PrimaryCurrent"];
            Property secondaryCurrentProperty = this["SecondaryCurrent"];

            // The four ratio properties are unboxed as int, so each Value must hold a boxed int.
            int primaryVoltage = (int)primaryVoltageProperty.Value;
            int secondaryVoltage = (int)secondaryVoltageProperty.Value;
            int primaryCurrent = (int)primaryCurrentProperty.Value;
            int secondaryCurrent = (int)secondaryCurrentProperty.Value;

            
            // Max: Der Abgelesene Wert vom Tranforformatoverhätnis (primary/seconday) multipliziert mit 480V (hohster Wert vom gerät)

            float sqrt3 = (float)Math.Sqrt(3);
            switch ((ChannelType)channel)
            {
                case ChannelType.V_L1:
                case ChannelType.V_L2:
                case ChannelType.V_L3:
                case ChannelType.V_LN_AVG:
                    descriptor.MinRange = new float();
                    // The phase voltage maximum is the voltage ratio times 480, truncated to a
                    // whole number, and the minimum limit is a twentieth of it. Example: 400
                    // primary over 100 secondary gives 4 × 480 = 1920 V, with MinLimit 96.
                    descriptor.MaxRange = descriptor.MaxLimit = (long)((float)primaryVoltage / secondaryVoltage * 480f);
                    descriptor.MinLimit = descriptor.MaxLimit / 20f;
                    descriptor.Unit = "V";
                    break;
                case ChannelType.V_L12:
                case ChannelType.V_L23:
                case ChannelType.V_L31:
                case ChannelType.V_LL_AVG:
                    descriptor.MinRange = new float();
                    // Line-to-line voltages add a factor of √3. With the same 400/100 ratio, 1920
                    // × 1.732 gives 3325 after truncation, and MinLimit is 166.25.
                    descriptor.MaxRange = descriptor.MaxLimit = (long)((float)primaryVoltage / secondaryVoltage * 480f * sqrt3);
                    descriptor.MinLimit = descriptor.MaxLimit / 20f;
                    descriptor.Unit = "V";
                    break;
                case ChannelType.COSPHI_L1:
                case ChannelType.COSPHI_L2:
                case ChannelType.COSPHI_L3:
                    // Cos φ spans -1 to 1 for both range and limits.
                    descriptor.MinLimit = descriptor.MinRange = -1;
                    descriptor.MaxLimit = descriptor.MaxRange = 1;
                    descriptor.Unit = "";
                    break;
                case ChannelType.I_L1:
                case ChannelType.I_L2:
                case ChannelType.I_L3:
                case ChannelType.I_RA_L1:
                case ChannelType.I_RA_L2:
                case ChannelType.I_RA_L3:
                case ChannelType.I_AVG:
                case ChannelType.I_N:
                case ChannelType.I_N_RA:
                    descriptor.MinRange = new float();
                    // The current maximum is the current ratio times 6, truncated, plus 1.
                    // Example: 100 primary over 5 secondary gives 20 × 6 = 120, so MaxRange and
                    // MaxLimit are 121 A and MinLimit is 0.
                    descriptor.MaxRange = descriptor.MaxLimit = (long)((float)primaryCurrent / secondaryCurrent * 6f) + 1;
                    descriptor.MinLimit = new float();
                    descriptor.Unit = "A";
                    break;
                case ChannelType.I_D_L1:
                case ChannelType.I_D_L2:
                case ChannelType.I_D_L3:
                    descriptor.MinRange = new float();
                    // I_D channels use the same current scale as the phase currents.
                    descriptor.MaxRange = descriptor.MaxLimit = (long)((float)primaryCurrent / secondaryCurrent * 6f) + 1;
                    descriptor.MinLimit = new float();
                    descriptor.Unit = "A";
                    break;
                case ChannelType.SYSANGLE_L11:
                case ChannelType.SYSANGLE_L12:
                case ChannelType.SYSANGLE_L13:
                    // System angles run from -360 to 0 degrees, for range and limits alike.
                    descriptor.MinRange = -360f;
                    descriptor.MaxRange = new float();
                    descriptor.MaxLimit = new float();
                    descriptor.MinLimit = -360;
                    descriptor.Unit = "°";
                    break;
                case ChannelType.PHI_L1:
                case ChannelType.PHI_L2:
                case ChannelType.PHI_L3:
                    descriptor.MinRange = -180f;
                    descriptor.MaxRange = 180f;
                    descriptor.MaxLimit = 180f;
                    descriptor.MinLimit = -180f;
                    descriptor.Unit = "°";
                    break;
                case ChannelType.VA_L1:
                case ChannelType.VA_L2:
                case ChannelType.VA_L3:
                case ChannelType.VA_RA_L1:
                case ChannelType.VA_RA_L2:
                case ChannelType.VA_RA_L3:
                    descriptor.MinRange = new float();
                    // Per-phase apparent power is the voltage scale times the current scale,
                    // without the +1 used for currents. Example: 1920 V × 120 A = 230400 VA, with
                    // MinLimit 2304.
                    descriptor.MaxRange = descriptor.MaxLimit = (long)((float)primaryVoltage / secondaryVoltage * 480f * ((float)primaryCurrent / secondaryCurrent * 6f));
                    descriptor.MinLimit = descriptor.MaxLimit / 100;
                    descriptor.Unit = "VA";
                    break;
                case ChannelType.VA_SUM:
                case ChannelType.VA_SUM_RA:
                    descriptor.MinRange = new float();
                    // The three-phase sum multiplies the truncated per-phase value by 3, so 230400
                    // becomes 691200 VA.
                    descriptor.MaxRange = descriptor.MaxLimit = (long)((float)primaryVoltage / secondaryVoltage * 480f * ((float)primaryCurrent / secondaryCurrent * 6f)) * 3;
                    descriptor.MinLimit = descriptor.MaxLimit / 100;
                    descriptor.Unit = "VA";
                    break;
                case ChannelType.P_L1:
                case ChannelType.P_L2:
                case ChannelType.P_L3:
                case ChannelType.P_RA_L1:
                case ChannelType.P_RA_L2:
                case ChannelType.P_RA_L3:
                    descriptor.MinRange = new float();
                    descriptor.MaxRange = descriptor.MaxLimit = (long)((float)primaryVoltage / secondaryVoltage * 480f * ((float)primaryCurrent / secondaryCurrent * 6f));
                    // Active power uses the same maximum but a negative minimum limit of one
                    // hundredth, so 230400 W gives MinLimit -2304 while MinRange stays 0.
                    descriptor.MinLimit = -descriptor.MaxLimit / 100;
                    descriptor.Unit = "W";
                    break;
                case ChannelType.VARQN_L1:
                case ChannelType.VARQN_L2:
                case ChannelType.VARQN_L3:
                case ChannelType.VARQN_RA_L1:
                case ChannelType.VARQN_RA_L2:
                case ChannelType.VARQN_RA_L3:
                case ChannelType.VARQTOT_RA_L1:
                case ChannelType.VARQTOT_RA_L2:
                case ChannelType.VARQTOT_RA_L3:
                case ChannelType.VARQ1_RA_L1:
                case ChannelType.VARQ1_RA_L2:
                case ChannelType.VARQ1_RA_L3:
                case ChannelType.VARQ1_L1:
                case ChannelType.VARQ1_L2:
                case ChannelType.VARQ1_L3:
                case ChannelType.VARQTOT_L1:
                case ChannelType.VARQTOT_L2:
                case ChannelType.VARQTOT_L3:
                    descriptor.MinRange = new float();
                    descriptor.MaxRange = descriptor.MaxLimit = (long)((float)primaryVoltage / secondaryVoltage * 480f * ((float)primaryCurrent / secondaryCurrent * 6f));
                    // Reactive channels get a symmetric limit band, -230400 to 230400 var for the
                    // example ratios, while MinRange stays 0.
                    descriptor.MinLimit = -descriptor.MaxLimit;
                    descriptor.Unit = "var";
                    break;
                case ChannelType.P_SUM:
                case ChannelType.P_SUM_RA:
                    descriptor.MinRange = new float();
                    descriptor.MaxRange = descriptor.MaxLimit = (long)((float)primaryVoltage / secondaryVoltage * 480f * ((float)primaryCurrent / secondaryCurrent * 6f)) * 3;
                    descriptor.MinLimit = -descriptor.MaxLimit / 100;
                    descriptor.Unit = "W";
                    break;
                case ChannelType.VARQN_SUM:
                case ChannelType.VARQ1_SUM:
                case ChannelType.VARQTOT_SUM:
                case ChannelType.VARQN_SUM_RA:
                case ChannelType.VARQ1_SUM_RA:
                case ChannelType.VARQTOT_SUM_RA:
                    // Summed reactive power differs from the per-phase case: MinRange as well as
                    // MinLimit becomes minus one hundredth of the tripled maximum, for example
                    // -6912 for 691200 var.
                    descriptor.MaxRange = descriptor.MaxLimit = (long)((float)primaryVoltage / secondaryVoltage * 480f * ((float)primaryCurrent / secondaryCurrent * 6f)) * 3;
                    descriptor.MinRange = descriptor.MinLimit = -descriptor.MaxLimit / 100;
                    descriptor.Unit = "var";
                    break;
                case ChannelType.PF_RA_L1:
                case ChannelType.PF_RA_L2:
                case ChannelType.PF_RA_L3:
                case ChannelType.PF_L1:
                case ChannelType.PF_L2:
                case ChannelType.PF_L3:
                case ChannelType.PF_SUM_RA:
                case ChannelType.PF_SUM:
                    descriptor.MinRange = new float();
                    // Power factors run from 0 to 1 for both range and limits.
                    descriptor.MaxRange = descriptor.MaxLimit = 1;
                    descriptor.MinLimit = new float();
                    descriptor.Unit = "";
                    break;
                case ChannelType.THDV_L1:
                case ChannelType.THDV_L2:
                case ChannelType.THDV_L3:
                case ChannelType.THDI_L1:
                case ChannelType.THDI_L2:
                case ChannelType.THDI_L3:
                case ChannelType.THDV_L12:
                case ChannelType.THDV_L23:
                case ChannelType.THDV_L31:
                case ChannelType.V_BAL:
                case ChannelType.I_BAL:
                case ChannelType.V_PHASE_BAL:
                case ChannelType.I_PHASE_BAL:
                    descriptor.MinRange = new float();
                    // Distortion and balance percentages use a 0 to 150 scale with limits of 1 and
                    // 99.
                    descriptor.MaxRange = 150;
                    descriptor.MaxLimit = 99;
                    descriptor.MinLimit = 1;
                    descriptor.Unit = "%";
                    break;
                case ChannelType.FREQ:
                    descriptor.MinRange = new float();
                    // The frequency scale is 0 to 100 Hz with limits of 45 and 65.
                    descriptor.MaxRange = 100;
                    descriptor.MaxLimit = 65;
                    descriptor.MinLimit = 45;
                    descriptor.Unit = "Hz";
                    break;
                default:
                    // Harmonic channels have no case labels. This range test covers every voltage
                    // harmonic, phase and line-to-line, because that block is contiguous in
                    // ChannelType.
                    if ((int)channel >= (int)ChannelType.HARM_1_V_L1 && (int)channel <= (int)ChannelType.HARM_31_V_L31)
                    {
                        descriptor.MinRange = new float();
                        descriptor.MaxRange = 9999;
                        descriptor.MaxLimit = 150;
                        descriptor.MinLimit = new float();
                        descriptor.Unit = "%";
                    }
                    else if ((int)channel >= (int)ChannelType.HARM_1_I_L1 && (int)channel <= (int)ChannelType.HARM_31_I_L3)
                    {
                        descriptor.MinRange = new float();
                        // Current harmonics reuse the phase current scale, with a MinLimit of one
                        // hundredth of it: 121 A gives 1.21.
                        descriptor.MaxRange = descriptor.MaxLimit = (long)((float)primaryCurrent / secondaryCurrent * 6f) + 1;
                        descriptor.MinLimit = descriptor.MaxLimit / 100;
                        descriptor.Unit = "A";
                    }
                    else
                    {
                        // Channels matched nowhere above, such as V_RA_L1 to V_RA_L31, get an
                        // unbounded float range, limits of 1 and 1000, and unit %.
                        descriptor.MinRange = float.MinValue;
                        descriptor.MaxRange = float.MaxValue;
                        descriptor.MaxLimit = 1000;
                        descriptor.MinLimit = 1;
                        descriptor.Unit = "%";
                    }
                    break;
            }
            return descriptor;
        }

        /// <summary>
        /// Checks cross-field rules before a value is accepted. Only the minimum and maximum range
        /// of Screen1's first bar display are checked, and the minimum must stay strictly below the
        /// maximum. On failure errMsg holds the looked-up message formatted with the offending
        /// value and the other bound; otherwise errMsg is null and the result is true.
        /// </summary>
        public override bool ValidateProperty(Property property, out string errMsg)
        {
            switch (property.Name)
            {
                case "Screen1_BarDisplay1_MinRange":
                    {
                        Property maxRange = property.ParameterSet["Screen1_BarDisplay1_MaxRange"];
                        // Equal bounds fail as well: a minimum of 100 with a maximum of 100 gives
                        // an error.
                        if (!((int)property.Value < (int)maxRange.Value))
                        {
                            string s_errMsg = ParameterSet.GetErrorMessage(property, "InvalidMinRange");
                            errMsg = string.Format(s_errMsg, (int)property.Value, (int)maxRange.Value);
                            return false;
                        }

                    }
                    break;
                case "Screen1_BarDisplay1_MaxRange":
                    {
                        Property minRange = property.ParameterSet["Screen1_BarDisplay1_MinRange"];
                        if (!((int)property.Value > (int)minRange.Value))
                        {
                            string s_errMsg = ParameterSet.GetErrorMessage(property, "InvalidMaxRange");
                            errMsg = string.Format(s_errMsg, (int)property.Value, (int)minRange.Value);
                            return false;
                        }

                    }
                    break;
            }
            errMsg = null;
            return true;
        }


        /// <summary>
        /// The version string is ignored; pack 0 is returned for every version.
        /// </summary>
        public override int GetLanguagePack(string version)
        {
            return 0;
        }
    }
}
