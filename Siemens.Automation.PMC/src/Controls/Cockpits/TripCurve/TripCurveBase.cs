/*
 * Holds the option lists for a trip curve view and the contract for one curve's parameters. The
 * enums cover parameter set, curve exponent, protection kind, rated current, frame size and
 * communication interface. Each member, except those of TripCurveParameterSet, carries a
 * System.ComponentModel.Description text that is separate from its identifier. IBreakerParams
 * converts along a curve in both directions: GetCurrent takes a time and GetTime takes a current.
 * Its Enabled and Name are read-only and MinimalTime is writable.
 */
using DevExpress.XtraCharts;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
    public enum TripCurveParameterSet { A, B };

    /// <summary>
    /// Members take implicit values in declaration order, from None as 0 through I4T_ as 6. The
    /// text of I4T_ differs from that of I4T only by the trailing "2nd".
    /// </summary>
    public enum TripCurveExponent
    {
        [System.ComponentModel.Description("None")]
        None,
        [System.ComponentModel.Description("I²t")]
        I2T,
        [System.ComponentModel.Description("I⁴t")]
        I4T,
        [System.ComponentModel.Description("SI Inverse")]
        SI,
        [System.ComponentModel.Description("VI Very Inverse")]
        VI,
        [System.ComponentModel.Description("EI Extremly Inverse")]
        EI,
        [System.ComponentModel.Description("I⁴t 2nd")]
        I4T_
    };

    public enum Protection
    {
        [System.ComponentModel.Description("Line Protection")]
        Line,
        [System.ComponentModel.Description("Motor Protection")]
        Motor
    }

    /// <summary>
    /// Members run from the largest current to the smallest, so the underlying value rises as the
    /// current falls: In630 is 0 and In25 is 9.
    /// </summary>
    public enum In
    {
        [System.ComponentModel.Description("630A In")]
        In630,
        [System.ComponentModel.Description("500A In")]
        In500,
        [System.ComponentModel.Description("400A In")]
        In400,
        [System.ComponentModel.Description("250A In")]
        In250,
        [System.ComponentModel.Description("200A In")]
        In200,
        [System.ComponentModel.Description("160A In")]
        In160,
        [System.ComponentModel.Description("100A In")]
        In100,
        [System.ComponentModel.Description("63A In")]
        In63,
        [System.ComponentModel.Description("40A In")]
        In40,
        [System.ComponentModel.Description("25A In")]
        In25
    }

    public enum Frame
    {
        [System.ComponentModel.Description("630A Frame")]
        F630,
        [System.ComponentModel.Description("400A Frame")]
        F400,
        [System.ComponentModel.Description("250A Frame")]
        F250,
        [System.ComponentModel.Description("160A Frame")]
        F160,
        [System.ComponentModel.Description("100A Frame")]
        F100
    }

    public enum Interface
    {
        [System.ComponentModel.Description("Jim")]
        Jim,
        [System.ComponentModel.Description("Jim ELISA")]
        JimElisa,
        [System.ComponentModel.Description("Radio")]
        Radio
    }

    public interface IBreakerParams
    {
        bool Enabled { get; }
        string Name { get; }
        double MinimalTime { get; set; }
        double GetCurrent(double time);
        /// <summary>
        /// The tooltip flag is optional and defaults to false, so a call with one argument passes
        /// false.
        /// </summary>
        double GetTime(double current,bool tooltip = false);
    }

}
