using System;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Comm;


namespace Siemens.Automation.PMC.Driver.SEA {
    /// <summary>
    /// Class of SEA 9250 digital display.
    /// </summary>
    public partial class DDI9250 : DDI {
        /// <summary>
        /// Constructor, creates a new 9250 device.
        /// </summary>
        /// <param name="Por">Port object where device is attached.</param>
        /// <param name="A">CCOM-DVR port address of this device.</param>
        /// <param name="N">Device name.</param>
        /// <param name="DevID">Device-specific identifier.</param>
        /// <param name="UseDB">Use data base flag.</param>
        public DDI9250(Port Por, int A, string N,
                       int DevID, bool UseDB) : base(
                           Por, A, N, DeviceTypes.SEA9250,
                           DevID, UseDB) {
            // The rest of the driver labels device-type-specific text with TypeName.
            TypeName = "9250";
            // The protocol is bound to the same port the base class received, so every request for
            // this meter goes over Modbus on that line.
            S = new ModbusProtocol(Por);

            // NumRegs has to be set before the RegisterList is built. Every index used below, up
            // to 336 in the percent-of-scale search, has to fall below 429.
            NumRegs = 429;
            Regs = new RegisterList(NumRegs);
            // Register info has to exist before the packet info is built from it. Sprintf also
            // dispatches on R.Info.Type, so it relies on this step.
            InitRegInfo();
            InitRegPktInfo();

            // Replies from the port come back through Receive and fill the registers that Sprintf
            // reads.
            LCB = new LLICallback(Receive);

            // These registers are needed to scale the setpoint values,
            // so request them by default
            Regs[39].GetRequest = true;
            // Register 63 supplies the 0x02 flag that picks the fixed 828 power scale. Without it,
            // every watt, VA and percent-of-scale field shows "n/a" or stays empty.
            Regs[63].GetRequest = true;
            Regs[40].GetRequest = true;
            Regs[41].GetRequest = true;
        }

        /// <summary>
        /// Converts the values in the registers and places the appropriate
        /// text description in Buf.              
        /// </summary>        
        /// <param name="R">The register of interest.</param>
        /// <param name="Buf">The buffer to store text description in.</param>
        public override void Sprintf(Register R, out string Buf) {
            // Renders a register's raw value as text. Most setpoint fields store a fraction of
            // 9999 of a range, and that range depends on registers 39, 40, 41 and 63. When those
            // registers are not valid yet, the text is "n/a", or an empty string for the
            // percent-of-scale field.
            double d;        
            switch (R.Info.Type) {
                case (ushort)DDIFieldTypes.SEA9250kWSetpointInWatts: 
                    // kW value in the setpoints package
                    if (Regs[63].ValueValid() && Regs[40].ValueValid()) {
                        double dScale;
                        // The fixed scale of 828 applies only when bit 0x02 of register 63's byte
                        // 1 is set and register 40 reads between 9.5 and 10.5. Otherwise the scale
                        // is 144 times register 40. Example: register 40 = 5 gives 720.
                        if (((Regs[63].Value[1] & 0x02) != 0)
                            && (dValue(Regs[40]) > 9.5) 
                            && (dValue(Regs[40]) < 10.5)) {
                            dScale = 828.0;
                        }
                        else {
                            dScale = 144.0 * dValue(Regs[40]);
                        }
                        
                        // Raw 9999 gives the full scale. With a scale of 720, raw 5000 gives
                        // 360.04, which prints as "360".
                        d = R.ushortValue() * dScale / 9999.0;
                        Buf = $"{d:F0}";
                        return;
                    }
                    else {
                        Buf = "n/a";
                        return;
                    }

                case (ushort)DDIFieldTypes.SEA9250kvarSetpointInVar:
                    // kvar value in the setpoints package
                    if (Regs[41].ValueValid()) {
                        // The var scale is 1.5 times register 41. Example: register 41 = 5 gives
                        // 7.5, so raw 9999 prints "8".
                        double dScale = 1.5 * dValue(Regs[41]);
                        d = R.ushortValue() * dScale / 9999.0;
                        Buf = $"{d:F0}";
                        return;
                    }
                    else {
                        Buf = "n/a";
                        return;
                    }

                case (ushort)DDIFieldTypes.SEA9250kVASetpointInVA:
                    // kVA value in the setpoints package
                    if (Regs[63].ValueValid() && Regs[40].ValueValid()
                        && Regs[41].ValueValid() && Regs[39].ValueValid()) {
                        double dScale;
                        // Byte 1 of register 63 is tested here through the whole 16-bit value,
                        // with the same 0x02 mask.
                        if (((Regs[63].ushortValue() & 0x02) != 0)
                            && (dValue(Regs[40]) > 9.5) 
                            && (dValue(Regs[40]) < 10.5)) {
                            dScale = 828.0;
                        }
                        else {
                            dScale = 144.0 * dValue(Regs[40]);
                        }
                        double dKvarScale = 1.5 * dValue(Regs[41]);  
                        double dWattageCorrector;        
                        // Register 39 values 1 and 5 take the factor 3. Every other value,
                        // including 0, takes the factor 2.
                        if ((Regs[39].ushortValue() == 1) || 
                            (Regs[39].ushortValue() == 5)) {
                            // 3phase 3wire
                            dWattageCorrector = (dScale * dKvarScale * 3.0) 
                                                / 1000;   
                        }
                        else {
                            // 3phase 4wire
                            dWattageCorrector = (dScale * dKvarScale * 2.0) 
                                                / 1000;   
                        }              
                        // Example: scale 720, var scale 7.5 and factor 2 give a corrector of 10.8,
                        // so raw 9999 prints "10.80". With factor 3 the corrector is 16.2.
                        d = (R.ushortValue() * dWattageCorrector / 9999.0); 
                        Buf = $"{d:F2}";
                        return;
                    }
                    else {
                        Buf = "n/a";
                        return;
                    }

                case (ushort)DDIFieldTypes.SEA9250PFSetpointWithLagLeadFormat:
                    // Power Factor Value in the setpoints package
                    // (with Lag/Lead formation)
                    if (Regs[63].ValueValid() && Regs[40].ValueValid()
                        && Regs[41].ValueValid() && Regs[39].ValueValid()) {
                        double dScale;
                        // The range check on register 40 here is 9.5 to 10.5, the same as the
                        // one used by the other power fields, so the same register values pick
                        // the same scale here.
                        if (((Regs[63].ushortValue() & 0x02) != 0)
                            && (dValue(Regs[40]) > 9.5) 
                            && (dValue(Regs[40]) < 10.5)) {
                            dScale = 828.0;
                        }
                        else {
                            dScale = 144.0 * dValue(Regs[40]);
                        }      
                        double dKvarScale = 1.5 * dValue(Regs[41]);  

                        double dWattageCorrector; 
                        if ((Regs[39].ushortValue() == 1) || 
                            (Regs[39].ushortValue() == 5)) {
                            // 3phase 3wire
                            dWattageCorrector = (dScale * dKvarScale * 3.0) 
                                                / 1000;   
                        }
                        else {
                            // 3phase 4wire
                            dWattageCorrector = (dScale * dKvarScale * 2.0) 
                                                / 1000;   
                        }                                                   

                        // The raw value maps onto a range from minus to plus the corrector. Raw 0
                        // gives -corrector, 9999 gives +corrector, and 4999.5 gives 0.
                        d = R.ushortValue() * dWattageCorrector * 2.0/9999.0 
                            - dWattageCorrector;
                        Buf = $"{d:F0}";
                        return;
                    }
                    else {
                        Buf = "n/a";
                        return;
                    }
 
                case (ushort)DDIFieldTypes.SEA9250ANSIPFSetpoint:
                    // Power Factor Value in the setpoints package
                    // (in ANSI Format) 
                    d = R.ushortValue() * 300 / 9999.0;
                    Buf = $"{d:F2}";
                    break;
                case (ushort)DDIFieldTypes.
                    SEA9250PFSetpointWithLagLeadFormat4Digits:               
                    // Power Factor Value in the setpoints package
                    // (with Lag/Lead formation in 4-digit format)
                    // % Pf Set = (Pf Set X 2) - 1
                    d = R.ushortValue() * 2 / 9999.0 - 1.0;
                    if (d == 100) {
                        Buf = "100";
                    }
                    else {
                        if (d < 0) {
                            Buf = $"Lag {-d:F3}";
                        }
                        else {
                            Buf = $"Lead {d:F3}";
                        }
                    }
                    break;

                case (ushort)
                     DDIFieldTypes.SEA9250PFSetpointWithLagLeadFormat2Digits:
                    // Power Factor displayed in the setpoints package
                    // (with Lag/Lead formation in 2-digit format)
                    // Setpoints: y3 PF less than Pf Set Above Pickup
                    d = R.ushortValue() / 9999.0;
                    Buf = $"{d:F3}";
                    break;

                case (ushort)DDIFieldTypes.SEA9250FrequencyFormat:
                    // Frequency Setpoint Field
                    // Setpoints: y4 Freq Above
                    d = R.ushortValue() * 20 / 9999.0 + 45.0;
                    Buf = $"{d:F2}";
                    break;

                case (ushort)DDIFieldTypes.SEA9250UndervoltageFormat:
                    // Undervoltage and Overvoltage Setpoint Field
                    // Setpoints: y3 Volts Under Pickup Level
                    //            y2 Volts Over Pickup Level
                    d = R.ushortValue() * 100 / 9999.0;
                    Buf = $"{d:F2}";
                    break;
                case (ushort)DDIFieldTypes.UIRatio:
                    // CT Ratio
                    d = R.ushortValue() / 10.0;
                    Buf = $"{d:F1}";
                    break;
                case (ushort)DDIFieldTypes.Native:
                    // 2 byte Number, e.g. Address
                    Buf = $"{R.ushortValue()}";
                    break;
                case (ushort)DDIFieldTypes.SEA9250PowerFullScale:
                    // KW Full Scale
                    Buf = $"{R.ushortValue() * 10000}";
                    break;
                case (ushort)DDIFieldTypes.IntPoint4Bytes:
                    // CT/VT Primary
                    Buf = $"{R.ushortValue(2)*10000L+R.ushortValue()}";
                    break;
                case (ushort)DDIFieldTypes.SEA9250SyncIntervalEnumeration:
                    // Demand sync interval in minutes, 0xff means external sync
                    if (R.ushortValue() == 0xff)
                        Buf = "external sync";
                    else {
                        Buf = $"{R.ushortValue()} min.";
                    }
                    break;
                case (ushort)DDIFieldTypes.SEA9250TriggerEnumeration:
                    // Setpoint Trigger Code
                    switch (R.ushortValue()) {
                        case 0x0000:                // none
                            Buf = "None";
                            break;
                        case 0x8901:                // +phase rotation reversal
                            Buf = "+Ph Rotation Reversal";
                            break;
                        case 0x8902:                // -phase rotation reversal
                            Buf = "-Ph Rotation Reversal";
                            break;
                        case 0x0e00:                // high voltage
                            Buf = "High Voltage";
                            break;
                        case 0x8d00:                // low voltage
                            Buf = "Low Voltage";
                            break;
                        case 0x0e01:                // high current
                            Buf = "High Current";
                            break;
                        case 0x8d01:                // low current
                            Buf = "Low Current";
                            break;
                        case 0x1002:                // high frequence
                            Buf = "High Frequency";
                            break;
                        case 0x9002:                // low frequence
                            Buf = "Low Frequency";
                            break;
                        case 0x1103:                // high current phase a
                            Buf = "High Current PhA";
                            break;
                        case 0x1104:                // high current phase b
                            Buf = "High Current PhB";
                            break;
                        case 0x1105:                // high current phase c
                            Buf = "High Current PhC";
                            break;
                        case 0x9103:                // low current phase a
                            Buf = "Low Current PhA";
                            break;
                        case 0x9104:                // low current phase b
                            Buf = "Low Current PhB";
                            break;
                        case 0x9105:                // low current phase c
                            Buf = "Low Current PhC";
                            break;
                        case 0x1300:                // high average voltage
                            Buf = "High Avg Voltage";
                            break;
                        case 0x9200:                // low average voltage
                            Buf = "Low Avg Voltage";
                            break;
                        case 0x1301:                // high average current
                            Buf = "High Avg Current";
                            break;
                        case 0x9201:                // low average current
                            Buf = "Low Avg Current";
                            break;
                        case 0x1406:                // high total kW in
                            Buf = "High Tot kW in";
                            break;
                        case 0x1407:                // high total kW out
                            Buf = "High Tot kW out";
                            break;
                        case 0x1408:                // high total kvar in
                            Buf = "High Tot kvar in";
                            break;
                        case 0x1409:                // high total kvar out
                            Buf = "High Tot kvar out";
                            break;
                        case 0x1402:                // high total kVA
                            Buf = "High Tot kVA";
                            break;
                        case 0x1501:                // high average auxiliary amps neutral
                            Buf = "High Avg Aux Amps Neut";
                            break;
                        case 0x1502:                // high average auxiliary frq
                            Buf = "High Avg Aux Frq";
                            break;
                        case 0x1600:                // high voltage demand VPHA
                            Buf = "High VPhA Dmd";
                            break;
                        case 0x1601:                // high voltage demand VPHB
                            Buf = "High VPhB Dmd";
                            break;
                        case 0x1602:                // high voltage demand VPHC
                            Buf = "High VPhC Dmd";
                            break;
                        case 0x1603:                // high current demand APHA
                            Buf = "High APhA Dmd";
                            break;
                        case 0x1604:                // high current demand APHB
                            Buf = "High APhB Dmd";
                            break;
                        case 0x1605:                // high current demand APHC
                            Buf = "High APhC Dmd";
                            break;
                        case 0x1606:                // high block kW demand
                            Buf = "High block kW Dmd";
                            break;
                        case 0x1608:                // high block kVA demand
                            Buf = "High block kVA Dmd";
                            break;
                        case 0x1609:                // high sliding kW demand
                            Buf = "High SW kW Dmd";
                            break;
                        case 0x160b:                // high sliding kVA demand
                            Buf = "High SW kVA Dmd";
                            break;
                        case 0x160f:                // high integrated kW demand
                            Buf = "High Acc kW Dmd";
                            break;
                        case 0x1611:                // high integrated kVA demand
                            Buf = "High Acc kVA Dmd";
                            break;
                        case 0x1612:                // high predicted kW demand
                            Buf = "High Pred kW Dmd";
                            break;
                        case 0x1614:                // high predicted kVA demand
                            Buf = "High Pred kVA Dmd";
                            break;
                        case 0x9404:                // low total power factor lag
                            Buf = "Low Total PF Lag";
                            break;
                        case 0x9405:                // low total power factor lead
                            Buf = "Low Total PF Lead";
                            break;
                        case 0x9502:                // low average auxiliary frq
                            Buf = "Low Avg Aux Frq";
                            break;
                        default :
                            Buf = "Undefined setpoint trigger";
                            break;
                    }
                    break;

                case (ushort)DDIFieldTypes.SEA9250ActionEnumeration:
                    // Setpoints Action Enumeration Field
                    switch (R.ushortValue()) {
                        case 0x0000:                // blank, no action
                            Buf = "No Action";
                            break;
                        case 0x3000:                // operate relay
                            Buf = "Operate Relay";
                            break;
                        case 0x4000:                // counter #1 conditions
                            Buf = "Increment Counter #1";
                            break;
                        case 0x4001:                // counter #2 conditions
                            Buf = "Increment Counter #2";
                            break;
                        case 0x4002:                // counter #3 conditions
                            Buf = "Increment Counter #3";
                            break;
                        case 0x4003:                // counter #4 conditions
                            Buf = "Increment Counter #4";
                            break;
                        case 0x4400:                // operating time on counter #1
                            Buf = "Count OpTime using Counter #1";
                            break;
                        case 0x4401:                // operating time on counter #2
                            Buf = "Count OpTime using Counter #2";
                            break;
                        case 0x4402:                // operating time on counter #3
                            Buf = "Count OpTime using Counter #3";
                            break;
                        case 0x4403:                // operating time on counter #4
                            Buf = "Count OpTime using Counter #4";
                            break;
                        default :
                            Buf = "Undefined setpoint action";
                            break;
                    }
                    break;

                case (ushort)DDIFieldTypes.SEA9250PercentOfSetpointScale:
                    {
                        // Percent of setpoint scale
                        int i;
                        int iIndex;
                        // Buf starts out empty, so every early return below leaves an empty string
                        // rather than "n/a".
                        Buf = "";
                        if ((!Regs[63].ValueValid()) || 
                            (!Regs[40].ValueValid()) ||
                            (!Regs[41].ValueValid()) || 
                            (!Regs[39].ValueValid())) 
                        {
                            return;
                        }
                
                        // Finds where R sits within registers 241 to 336 by reference. Setting i
                        // to 9999 ends the loop at the first match. A register outside that block
                        // leaves iIndex at -1.
                        for (i = 241, iIndex = -1; i <= 336; i++) {
                            if (ReferenceEquals(Regs[i], R)) {
                                iIndex = i;
                                i = 9999;
                            }
                        }
                        if (iIndex == -1) {
                            return;
                        }
                
                        // The setpoint registers come in groups of six, and the group's first
                        // register holds the trigger code. Example: index 250 gives group 1, so
                        // the trigger is read from register 247.
                        int iPair = (iIndex - 241) / 6;
                        double dMaxVal = 1;
                        double dMinVal = 0;
                        // Byte 1 is the high byte. Bytes 0x0e and 0x00 combine to 0x0e00.
                        switch (Regs[241+iPair*6].Value[1] * 256 + 
                                Regs[241+iPair*6].Value[0]) {
                            case 0x0000:        // none
                            case 0x8901:        // +phase rotation reversal
                            case 0x8902:        // -phase rotation reversal
                                // These triggers have no numeric level, so the field is left
                                // blank.
                                Buf = "";
                                return;
                            case 0x0e00:        // high voltage
                            case 0x8d00:        // low voltage
                            case 0x1300:        // high average voltage
                            case 0x9200:        // low average voltage
                            case 0x1600:        // high voltage demand VPHA
                            case 0x1601:        // high voltage demand VPHB
                            case 0x1602:        // high voltage demand VPHC
                                if (Regs[63].ValueValid() && 
                                    Regs[40].ValueValid()) {
                                    double dScale;
                                    if (((Regs[63].Value[1] & 0x02) != 0) && 
                                        (dValue(Regs[40]) > 9.5) &&
                                        (dValue(Regs[40]) < 10.5)) {
                                        dScale = 828.0;
                                    }
                                    else {
                                        dScale = 144.0 * dValue(Regs[40]);
                                    }
                                    // Voltage triggers use the power scale as the top of the
                                    // range, with a bottom of 0. If the scale registers are
                                    // invalid, the range stays at 0 to 1.
                                    dMaxVal = dScale;
                                }
                                break;
                            case 0x0e01:        // high current
                            case 0x8d01:        // low current
                            case 0x1103:        // high current phase a
                            case 0x1104:        // high current phase b
                            case 0x1105:        // high current phase c
                            case 0x9103:        // low current phase a
                            case 0x9104:        // low current phase b
                            case 0x9105:        // low current phase c
                            case 0x1301:        // high average current
                            case 0x9201:        // low average current
                            case 0x1501:        // high average auxiliary amps neutral
                            case 0x1603:        // high current demand APHA
                            case 0x1604:        // high current demand APHB
                            case 0x1605:        // high current demand APHC
                                if (Regs[41].ValueValid()) {
                                    double dKvarScale = 1.5 * dValue(Regs[41]);
                                    // Current triggers use 1.5 times register 41 as the top of the
                                    // range.
                                    dMaxVal = dKvarScale;
                                }
                                break;
                            case 0x1402:        // high total kVA
                            case 0x1406:        // high total kW in
                            case 0x1407:        // high total kW out
                            case 0x1408:        // high total kvar in
                            case 0x1409:        // high total kvar out
                            case 0x1606:        // high block kW demand
                            case 0x1608:        // high block kVA demand
                            case 0x1609:        // high sliding kW demand
                            case 0x160b:        // high sliding kVA demand
                            case 0x160f:        // high integrated kW demand
                            case 0x1611:        // high integrated kVA demand
                            case 0x1612:        // high predicted kW demand
                            case 0x1614:        // high predicted kVA demand
                                if (Regs[63].ValueValid() && 
                                    Regs[40].ValueValid() && 
                                    Regs[41].ValueValid() && 
                                    Regs[39].ValueValid()) {
                                    double dScale;
                                    if (((Regs[63].ushortValue() & 0x02) != 0) && 
                                        (dValue(Regs[40]) > 9.5) &&
                                        (dValue(Regs[40]) < 10.5)) {
                                        dScale = 828.0;
                                    }
                                    else {
                                        dScale = 144.0 * dValue(Regs[40]);
                                    }

                                    double dKvarScale = 1.5 * dValue(Regs[41]); 
                                    double dWattageCorrector;        
                                    if ((Regs[39].ushortValue() == 1) || 
                                        (Regs[39].ushortValue() == 5)) {
                                        // 3phase 3wire
                                        dWattageCorrector = (dScale * dKvarScale * 
                                                             3.0) / 1000;   
                                    }
                                    else {
                                        // 3phase 4wire
                                        dWattageCorrector = (dScale * dKvarScale * 
                                                             2.0) / 1000;   
                                    }                       
                                    // Power and demand triggers span from minus to plus the
                                    // corrector, for example -10.8 to 10.8.
                                    dMaxVal = dWattageCorrector;
                                    dMinVal = -dWattageCorrector;
                                }
                                break;
                            case 0x1002:        // high frequency
                            case 0x9002:        // low frequency
                            case 0x1502:        // high average auxiliary frq
                            case 0x9502:        // low average auxiliary frq
                                // Frequency triggers range from 0 to 100.
                                dMaxVal = 100;
                                break;
                            case 0x9404:        // low total power factor lag
                            case 0x9405:        // low total power factor lead
                            default:            // undefined setpoint action
                                // Power factor triggers and unknown codes use a range of 0 to 1.
                                dMaxVal = 1;
                                break;
                        }

                        // The raw value is a fraction of 9999 of the chosen range. Example: raw
                        // 9999 over -10.8 to 10.8 gives 10.8.
                        double dDataBase = R.uintValue() / 9999.0 
                                            * (dMaxVal - dMinVal) + dMinVal;
                        // Adding 0.5 before the int cast rounds non-negative results. With Scale 1
                        // and Offset 0, 3.6 becomes 4.
                        Buf = $"{(int)(R.Scale * (dDataBase + 0.5) + R.Offset)}";
                        break;
                    }
                default:
                    // Field types not handled here fall back to the base driver's formatting.
                    base.Sprintf(R, out Buf);
                    break;
            }
        }

        /// <summary>
        /// Formats one double value according to the register type.
        /// </summary>
        /// <param name="R">The register of interest.</param>
        /// <param name="V">The double value of interested.</param>
        /// <param name="Buf">The buffer to store text description in.</param>
        public override void SprintfdValue(Register R, double V, 
                                           out string Buf) {
            // Formats a value given as a double, not the register's stored value, using the same
            // scaling rules as Sprintf. The (ushort) casts truncate the fraction, so 4999.9 is
            // scaled as 4999.
            double d;        
            switch (R.Info.Type) {
                case (ushort)DDIFieldTypes.SEA9250kWSetpointInWatts: 
                    // kW value in the setpoints package
                    if (Regs[63].ValueValid() && 
                        Regs[40].ValueValid()) {
                        double dScale;
                        if (((Regs[63].Value[1] & 0x02) != 0) && 
                            (dValue(Regs[40]) > 9.5) &&
                            (dValue(Regs[40]) < 10.5)) {
                            dScale = 828.0;
                        }
                        else {
                            dScale = 144.0 * dValue(Regs[40]);
                        }

                        // The scale is chosen the same way as in Sprintf, so both methods show the
                        // same number for the same raw value.
                        d = (ushort)V * dScale / 9999.0;    
                        Buf = $"{d:F0}";
                        break;
                    }
                    else {
                        Buf = "n/a";
                        break;
                    }

                case (ushort)DDIFieldTypes.SEA9250kvarSetpointInVar:
                    // kvar value in the setpoints package
                    if (Regs[41].ValueValid()) {
                        double dScale = 1.5 * dValue(Regs[41]);

                        d = (ushort)V * dScale / 9999.0;
                        Buf = $"{d:F0}";
                        break;
                    }
                    else {
                        Buf = "n/a";
                        break;
                    }
 
                case (ushort)DDIFieldTypes.SEA9250kVASetpointInVA:
                    // kVA value in the setpoints package
                    if (Regs[63].ValueValid() && 
                        Regs[40].ValueValid()
                        && Regs[41].ValueValid() && 
                        Regs[39].ValueValid()) {
                        double dScale;
                        if (((Regs[63].ushortValue() & 0x02) != 0) && 
                            (dValue(Regs[40]) > 9.5) &&
                            (dValue(Regs[40]) < 10.5)) {
                            dScale = 828.0;
                        }
                        else {
                            dScale = 144.0 * dValue(Regs[40]);
                        }
                        double dKvarScale = 1.5 * dValue(Regs[41]);  
                        double dWattageCorrector;        
                        if ((Regs[39].ushortValue() == 1) || 
                            (Regs[39].ushortValue() == 5)) {
                            // 3phase 3wire
                            dWattageCorrector = (dScale * dKvarScale * 3.0) 
                                                / 1000;   
                        }
                        else {
                            // 3phase 4wire
                            dWattageCorrector = (dScale * dKvarScale * 2.0) 
                                                / 1000;   
                        }                   
                        d = ((ushort)V * dWattageCorrector / 9999.0); 
                        // This prints with no decimals, while Sprintf prints this field with two.
                        Buf = $"{d:F0}";
                        break;
                    }
                    else {
                        Buf = "n/a";
                        break;
                    }

                case (ushort)
                      DDIFieldTypes.SEA9250PFSetpointWithLagLeadFormat:
                    // Power Factor Value in the setpoints package
                    // (with Lag/Lead formation)

                    if (Regs[63].ValueValid() && 
                        Regs[40].ValueValid() &&
                        Regs[41].ValueValid() && 
                        Regs[39].ValueValid()) {
                        double dScale;
                        if (((Regs[63].ushortValue() & 0x02) != 0) && 
                            (dValue(Regs[40]) > 9.5) &&
                            (dValue(Regs[40]) < 10.5)) {
                            dScale = 828.0;
                        }
                        else {
                            dScale = 144.0 * dValue(Regs[40]);
                        }
                        double dKvarScale = 1.5 * dValue(Regs[41]);  

                        double dWattageCorrector;        
                        if ((Regs[39].ushortValue() == 1) || 
                            (Regs[39].ushortValue() == 5)) {
                            // 3phase 3wire
                            dWattageCorrector = (dScale * dKvarScale * 3.0) 
                                                / 1000;   
                        }
                        else {
                            // 3phase 4wire
                            dWattageCorrector = (dScale * dKvarScale * 2.0) 
                                                / 1000;   
                        }

                        d = ((ushort)V * dWattageCorrector * 2.0/9999.0 - 
                             dWattageCorrector);
                        Buf = $"{d:F0}";
                        break;
                    }
                    else {
                        Buf = "n/a";
                        break;
                    }
 
                case (ushort)DDIFieldTypes.SEA9250ANSIPFSetpoint:
                    // Power Factor Value in the setpoints package 
                    // (in ANSI Format) 
                    d = (ushort)V * 300 / 9999.0;
                    Buf = $"{d:F2}";
                    break;

                case (ushort)
                     DDIFieldTypes.SEA9250PFSetpointWithLagLeadFormat4Digits:
                    // Power Factor Value in the setpoints package
                    // (with Lag/Lead formation in 4-digit format)
                    if (V == 100) {
                        Buf = "100";
                    }
                    else {
                        if (V < 0) {
                            Buf = $"Lag {-V:F3}";
                        }
                        else {
                            Buf = $"Lead {V:F3}";
                        }
                    }
                    break;

                case (ushort)
                     DDIFieldTypes.SEA9250PFSetpointWithLagLeadFormat2Digits:
                    // Power Factor displayed in the setpoints package
                    // (with Lag/Lead formation in 2-digit format)
                    // Setpoints: y3 PF less than Pf Set Above Pickup
                    d = (ushort)V / 9999.0;
                    Buf = $"{d:F3}";
                    break;

                case (ushort)DDIFieldTypes.SEA9250FrequencyFormat:
                    // Frequency Setpoint Field
                    // Setpoints: y4 Freq Above
                    d = (ushort)V * 20 / 9999.0 + 45.0;
                    Buf = $"{d:F2}";
                    break;

                case (ushort)DDIFieldTypes.SEA9250UndervoltageFormat:
                    // Undervoltage and Overvoltage Setpoint Field
                    // Setpoints: y3 Volts Under Pickup Level
                    //            y2 Volts Over Pickup Level
                    d = (ushort)V * 100 / 9999.0;
                    Buf = $"{d:F2}";
                    break;

                case (ushort)DDIFieldTypes.UIRatio:
                    // CT Ratio
                    d = V / 10.0;
                    Buf = $"{d:F1}";
                    break;

                case (ushort)DDIFieldTypes.Native:
                    // 2 byte Number, e.g. Address
                    Buf = $"{(ushort)V}";
                    break;

                case (ushort)DDIFieldTypes.SEA9250PercentOfSetpointScale:
                    // Percent of setpoint scale
                    Buf = $"{(ulong)V}";
                    break;

                case (ushort)DDIFieldTypes.SEA9250PowerFullScale:
                    // KW Full Scale
                    Buf = $"{(long)(V * 10000)}";
                    break;

                case (ushort)DDIFieldTypes.IntPoint4Bytes:
                    // CT/VT Primary
                    Buf = $"{(ulong)V}";
                    break;

                case (ushort)DDIFieldTypes.SEA9250SyncIntervalEnumeration:
                    // Demand sync interval in minutes, 0xff means external sync
                    if ((ushort)V == 0xff)
                        Buf = "external sync";
                    else {
                        Buf = $"{(ushort)V} min.";
                    }
                    break;

                case (ushort)DDIFieldTypes.SEA9250TriggerEnumeration:
                    // Setpoint Trigger Code
                    switch ((uint)(V + 0.5)) {
                        case 0x0000: 
                            // none
                            Buf = "None";
                            break;
                        case 0x8901:
                            // +phase rotation reversal
                            Buf = "+Ph Rotation Reversal";
                            break;
                        case 0x8902:
                            // -phase rotation reversal
                            Buf = "-Ph Rotation Reversal";
                            break;
                        case 0x0e00:
                            // high voltage
                            Buf = "High Voltage";
                            break;
                        case 0x8d00:
                            // low voltage
                            Buf = "Low Voltage";
                            break;
                        case 0x0e01:
                            // high current
                            Buf = "High Current";
                            break;
                        case 0x8d01:
                            // low current
                            Buf = "Low Current";
                            break;
                        case 0x1002:
                            // high frequence
                            Buf = "High Frequency";
                            break;
                        case 0x9002:
                            // low frequence
                            Buf = "Low Frequency";
                            break;
                        case 0x1103:
                            // high current phase a
                            Buf = "High Current PhA";
                            break;
                        case 0x1104:
                            // high current phase b
                            Buf = "High Current PhB";
                            break;
                        case 0x1105:
                            // high current phase c
                            Buf = "High Current PhC";
                            break;
                        case 0x9103:
                            // low current phase a
                            Buf = "Low Current PhA";
                            break;
                        case 0x9104:
                            // low current phase b
                            Buf = "Low Current PhB";
                            break;
                        case 0x9105:
                            // low current phase c
                            Buf = "Low Current PhC";
                            break;
                        case 0x1300:
                            // high average voltage
                            Buf = "High Avg Voltage";
                            break;
                        case 0x9200:
                            // low average voltage
                            Buf = "Low Avg Voltage";
                            break;
                        case 0x1301:
                            // high average current
                            Buf = "High Avg Current";
                            break;
                        case 0x9201:
                            // low average current
                            Buf = "Low Avg Current";
                            break;
                        case 0x1406:
                            // high total kW in
                            Buf = "High Tot kW in";
                            break;
                        case 0x1407:
                            // high total kW out
                            Buf = "High Tot kW out";
                            break;
                        case 0x1408:
                            // high total kvar in
                            Buf = "High Tot kvar in";
                            break;
                        case 0x1409:
                            // high total kvar out
                            Buf = "High Tot kvar out";
                            break;
                        case 0x1402:
                            // high total kVA
                            Buf = "High Tot kVA";
                            break;
                        case 0x1501:
                            // high average auxiliary amps neutral
                            Buf = "High Avg Aux Amps Neut";
                            break;
                        case 0x1502:
                            // high average auxiliary frq
                            Buf = "High Avg Aux Frq";
                            break;
                        case 0x1600:
                            // high voltage demand VPHA
                            Buf = "High VPhA Dmd";
                            break;
                        case 0x1601:
                            // high voltage demand VPHB
                            Buf = "High VPhB Dmd";
                            break;
                        case 0x1602:
                            // high voltage demand VPHC
                            Buf = "High VPhC Dmd";
                            break;
                        case 0x1603:
                            // high current demand APHA
                            Buf = "High APhA Dmd";
                            break;
                        case 0x1604:
                            // high current demand APHB
                            Buf = "High APhB Dmd";
                            break;
                        case 0x1605:
                            // high current demand APHC
                            Buf = "High APhC Dmd";
                            break;
                        case 0x1606:
                            // high block kW demand
                            Buf = "High block kW Dmd";
                            break;
                        case 0x1608:
                            // high block kVA demand
                            Buf = "High block kVA Dmd";
                            break;
                        case 0x1609:
                            // high sliding kW demand
                            Buf = "High SW kW Dmd";
                            break;
                        case 0x160b:
                            // high sliding kVA demand
                            Buf = "High SW kVA Dmd";
                            break;
                        case 0x160f:
                            // high integrated kW demand
                            Buf = "High Acc kW Dmd";
                            break;
                        case 0x1611:
                            // high integrated kVA demand
                            Buf = "High Acc kVA Dmd";
                            break;
                        case 0x1612:
                            // high predicted kW demand
                            Buf = "High Pred kW Dmd";
                            break;
                        case 0x1614:
                            // high predicted kVA demand
                            Buf = "High Pred kVA Dmd";
                            break;
                        case 0x9404:
                            // low total power factor lag
                            Buf = "Low Total PF Lag";
                            break;
                        case 0x9405:
                            // low total power factor lead
                            Buf = "Low Total PF Lead";
                            break;
                        case 0x9502:
                            // low average auxiliary frq
                            Buf = "Low Avg Aux Frq";
                            break;
                        default :
                            Buf = "Undefined setpoint trigger";
                            break;
                    }
                    break;

                case (ushort)DDIFieldTypes.SEA9250ActionEnumeration:
                    // Setpoints Action Enumeration Field
                    switch ((uint)(V +0.5)) {
                        case 0x0000: 
                            // blank, no action
                            Buf = "No Action";
                            break;
                        case 0x3000: 
                            // operate relay
                            Buf = "Operate Relay";
                            break;
                        case 0x4000: 
                            // counter #1 conditions
                            Buf = "Increment Counter #1";
                            break;
                        case 0x4001: 
                            // counter #2 conditions
                            Buf = "Increment Counter #2";
                            break;
                        case 0x4002: 
                            // counter #3 conditions
                            Buf = "Increment Counter #3";
                            break;
                        case 0x4003: 
                            // counter #4 conditions
                            Buf = "Increment Counter #4";
                            break;
                        case 0x4400: 
                            // operating time on counter #1
                            Buf = "Count OpTime using Counter #1";
                            break;
                        case 0x4401: 
                            // operating time on counter #2
                            Buf = "Count OpTime using Counter #2";
                            break;
                        case 0x4402: 
                            // operating time on counter #3
                            Buf = "Count OpTime using Counter #3";
                            break;
                        case 0x4403: 
                            // operating time on counter #4
                            Buf = "Count OpTime using Counter #4";
                            break;
                        default :
                            Buf = "Undefined setpoint action";
                            break;
                    }
                    break;

                default:
                    base.SprintfdValue(R, V, out Buf);
                    break;
            }
        }
    }
}
