
/*
 * Works out the integer minimum and maximum display limits for one measurement channel from the
 * device's primary voltage, secondary voltage and primary current parameters. The constructor
 * reads those three values from the device parameter set and then calls AdjustValues. AdjustValues
 * picks a range by matching the exact channel name. Many ranges come from helper functions that
 * scale the primary current and the phase-to-neutral voltage, with apparent power computed as
 * their product. The limits are written straight into the wrapped channel, so whoever holds that
 * channel sees the new range.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
  public partial class PacChannelDescriptor
  {
    /// <summary>
    /// Reference voltage. Multiplied by the primary/secondary voltage ratio, it sets the
    /// phase-to-neutral minimum (5%) and the fallback maximum (120%).
    /// </summary>
    private const float Us_PH_N_MAXf = 480f; // V

    /// <summary>
    /// Read straight through to the wrapped channel; this class stores no unit of its own.
    /// </summary>
    public string Unit
    {
      get
      {
        return this.Channel.Unit;
      }
    }

    /// <summary>
    /// The private setter writes into the channel object itself, so limits computed here persist on
    /// the channel and are not a local copy.
    /// </summary>
    public int MinLimit
    {
      get
      {
        return this.Channel.MinLimit;
      }

      private set
      {
        this.Channel.MinLimit = value;
      }
    }

    public int MaxLimit
    {
      get
      {
        return this.Channel.MaxLimit;
      }

      private set
      {
        this.Channel.MaxLimit = value;
      }
    }

    /// <summary>
    /// Assigned only when the constructor gets a non-null channel; all limit properties dereference
    /// it.
    /// </summary>
    private Siemens.Automation.PMC.Business.Properties.IChannel Channel { get; set; }

    /// <summary>
    /// Stays 0 when the device has no PrimaryVoltage parameter. GetMaxUphn then falls back to the
    /// 480 V reference.
    /// </summary>
    private float PrimaryVoltage { get; set; }

    /// <summary>
    /// Defaults to PrimaryVoltage when the parameter is absent, which makes the voltage ratio 1.
    /// </summary>
    private float SecondaryVoltage { get; set; }

    /// <summary>
    /// Stays 0 when the parameter is absent, which gives current limits of 0 to 1 and power limits
    /// of 0.
    /// </summary>
    private float PrimaryCurrent { get; set; }

    #region constructor
    /// <summary>
    /// A null channel leaves the object without a channel and sets no limits. The device is
    /// dereferenced for parameter lookups, so it must be non-null whenever the channel is.
    /// </summary>
    internal PacChannelDescriptor(Siemens.Automation.PMC.Business.Properties.IChannel channel, Device device)
    {
      if (channel != null)
      {
        this.Channel = channel;

        var propPrimaryVoltage = device.ParameterSetProperties.Get<Siemens.Automation.PMC.Business.Properties.IProperty>("PrimaryVoltage");
        if (propPrimaryVoltage != null)
        {
          PrimaryVoltage = propPrimaryVoltage.Value.ToFloat();
        }

        var propSecondayVoltage = device.ParameterSetProperties.Get<Siemens.Automation.PMC.Business.Properties.IProperty>("SecondaryVoltage");
        // Must run after PrimaryVoltage is read, because the fallback copies that value.
        SecondaryVoltage = propSecondayVoltage == null ? PrimaryVoltage : propSecondayVoltage.Value.ToFloat();

        var propCurrent = device.ParameterSetProperties.Get<Siemens.Automation.PMC.Business.Properties.IProperty>("PrimaryCurrent");
        if (propCurrent != null)
        {
          PrimaryCurrent = propCurrent.Value.ToFloat();
        }

        // Runs last because every limit depends on all three parameter values read above.
        this.AdjustValues();
      }
    }
    #endregion

    #region private functions

    /// <summary>
    /// Matching is exact and case-sensitive on the full channel name. Any name not listed gets the
    /// default range of 1 to 1000. Where MinLimit is derived from MaxLimit, MaxLimit must be set
    /// first, because the getter reads it back from the channel.
    /// </summary>
    private void AdjustValues()
    {
      switch (this.Channel.Name)
      {
        #region L-N Voltage

        case "V_LN/Inst/Value/L1N":
        case "V_LN/Inst/Value/L2N":
        case "V_LN/Inst/Value/L3N":
        case "V_LN/Inst/Value/AVG":
        case "V_LN/Sliding/Value/L1N":
        case "V_LN/Sliding/Value/L2N":
        case "V_LN/Sliding/Value/L3N":
        case "HV_LN/1/Inst/Value/L1N":
        case "HV_LN/1/Inst/Value/L2N":
        case "HV_LN/1/Inst/Value/L3N":

          // Example: primary and secondary are both 400 V, so the ratio is 1. Max =
          // 400*1.2/sqrt(3) = 277.1, truncated to 277. Min = 480*0.05 = 24.
          this.MaxLimit = (int) this.GetMaxUphn();
          this.MinLimit = (int) this.GetMinUphn();
          break;

        #endregion L-N Voltage

        #region L-L Voltage

        case "V_LL/Inst/Value/L1L2":
        case "V_LL/Inst/Value/L2L3":
        case "V_LL/Inst/Value/L3L1":
        case "V_LL/Inst/Value/AVG":
        case "V_LL/Sliding/Value/L1L2":
        case "V_LL/Sliding/Value/L2L3":
        case "V_LL/Sliding/Value/L3L1":
        case "HV_LL/1/Inst/Value/L1L2":
        case "HV_LL/1/Inst/Value/L2L3":
        case "HV_LL/1/Inst/Value/L3L1":

          // Line-to-line limits are the phase-to-neutral limits scaled by sqrt(3). With the
          // numbers above, min = 24*1.732 = 41.6, truncated to 41, and max comes back to about
          // 480.
          this.MaxLimit = (int) (this.GetMaxUphn() * m_SquareRoot3);
          this.MinLimit = (int) (this.GetMinUphn() * m_SquareRoot3);
          break;

        #endregion L-L Voltage

        #region Current

        case "I/Inst/Value/L1":
        case "I/Inst/Value/L2":
        case "I/Inst/Value/L3":
        case "I/Inst/Value/LN":
        case "I/Inst/Value/AVG":
        case "I/Sliding/Value/L1":
        case "I/Sliding/Value/L2":
        case "I/Sliding/Value/L3":
        case "I/Sliding/Value/LN":
        case "THD/Distortion_I/Inst/Value/L1":
        case "THD/Distortion_I/Inst/Value/L2":
        case "THD/Distortion_I/Inst/Value/L3":

          // Adding 1 before truncation keeps the maximum above 120% of the primary current.
          // Example: 5 A gives 6.0+1 = 7 and min 0.05, truncated to 0. 100 A gives 121 and 1.
          this.MaxLimit = (int) (this.GetMaxI() + 1);
          this.MinLimit = (int) this.GetMinI();
          break;

        #endregion Current

        #region Apparent power

        case "Power/VA/Inst/Value/L1":
        case "Power/VA/Inst/Value/L2":
        case "Power/VA/Inst/Value/L3":
        case "Power/VA/Sliding/Value/L1":
        case "Power/VA/Sliding/Value/L2":
        case "Power/VA/Sliding/Value/L3":

          // Per-phase apparent power. Example: 100 A and 400 V at ratio 1 give 120*277.1 = 33255
          // as max, and 1*24 = 24 as min. SetMaxLimit clamps values at or above int.MaxValue.
          this.SetMaxLimit(this.GetMaxS());
          this.MinLimit = (int) this.GetMinS();
          break;

        case "Power/VA/Inst/Value/Sum":
        case "Power/VA/Sliding/Value/Sum":

          // Sum channels allow three times the per-phase maximum; the minimum stays the per-phase
          // one.
          this.SetMaxLimit(this.GetMaxS()*3f);
          this.MinLimit = (int) this.GetMinS();
          break;

        #endregion Apparent power

        #region Q1, Qn, P

        case "Power/W/Inst/Value/L1":
        case "Power/W/Inst/Value/L2":
        case "Power/W/Inst/Value/L3":
        case "Power/var/Qn/Inst/Value/L1":
        case "Power/var/Qn/Inst/Value/L2":
        case "Power/var/Qn/Inst/Value/L3":
        case "Power/var/Q1/Inst/Value/L1":
        case "Power/var/Q1/Inst/Value/L2":
        case "Power/var/Q1/Inst/Value/L3":
        case "Power/W/Sliding/Value/L1":
        case "Power/W/Sliding/Value/L2":
        case "Power/W/Sliding/Value/L3":
        case "Power/var/Qn/Sliding/Value/L1":
        case "Power/var/Qn/Sliding/Value/L2":
        case "Power/var/Qn/Sliding/Value/L3":
        case "Power/var/Q1/Sliding/Value/L1":
        case "Power/var/Q1/Sliding/Value/L2":
        case "Power/var/Q1/Sliding/Value/L3":

          // Active and reactive power can be negative, so the range is symmetric. If MaxLimit was
          // clamped to int.MaxValue, its negation still fits in an int.
          this.SetMaxLimit(this.GetMaxS());
          this.MinLimit = -this.MaxLimit;
          break;

        case "Power/var/Qtot/Inst/Value/L1":
        case "Power/var/Qtot/Inst/Value/L2":
        case "Power/var/Qtot/Inst/Value/L3":
        case "Power/var/Qtot/Sliding/Value/L1":
        case "Power/var/Qtot/Sliding/Value/L2":
        case "Power/var/Qtot/Sliding/Value/L3":

          // Same maximum as the other per-phase powers, but the range starts at 0 instead of being
          // symmetric.
          this.SetMaxLimit(this.GetMaxS());
          this.MinLimit = 0;
          break;

        case "Power/W/Inst/Value/Sum":
        case "Power/var/Qn/Inst/Value/Sum":
        case "Power/var/Q1/Inst/Value/Sum":
        case "Power/W/Sliding/Value/Sum":
        case "Power/var/Qn/Sliding/Value/Sum":
        case "Power/var/Q1/Sliding/Value/Sum":

          // Three-phase sums of signed power: three times the per-phase maximum, mirrored for the
          // minimum.
          this.SetMaxLimit(this.GetMaxS()*3);
          this.MinLimit = -this.MaxLimit;
          break;

        case "Power/var/Qtot/Inst/Value/Sum":
        case "Power/var/Qtot/Sliding/Value/Sum":

          // Three-phase sum whose range starts at 0.
          this.SetMaxLimit(this.GetMaxS()*3);
          this.MinLimit = 0;
          break;

        #endregion Q1, Qn, P

        #region Cos phi

        case "Power/Factor/Inst/Value/L1":
        case "Power/Factor/Inst/Value/L2":
        case "Power/Factor/Inst/Value/L3":
        case "Power/Factor/Inst/Value/AVG":
        case "Power/Factor/Sliding/Value/L1":
        case "Power/Factor/Sliding/Value/L2":
        case "Power/Factor/Sliding/Value/L3":
        case "Power/Factor/Sliding/Value/AVG":

          // Power factor channels are limited to the range 0 to 1.
          this.MaxLimit = 1;
          this.MinLimit = 0;
          break;

        #endregion Cos phi

        #region Angles

        case "ThreePhaseSystem/Value/SysAngleL1L1":
        case "ThreePhaseSystem/Value/SysAngleL1L2":
        case "ThreePhaseSystem/Value/SysAngleL1L3":

          // System angle channels get a range from -360 to -1.
          this.MaxLimit = -1;
          this.MinLimit = -360;
          break;

        case "PhaseShift/PhaseAngle/Value/L1":
        case "PhaseShift/PhaseAngle/Value/L2":
        case "PhaseShift/PhaseAngle/Value/L3":

          // Phase angles are symmetric around 0, from -180 to 180.
          this.MaxLimit = 180;
          this.MinLimit = -this.MaxLimit;
          break;

        case "PhaseShift/CosPhi/Value/L1":
        case "PhaseShift/CosPhi/Value/L2":
        case "PhaseShift/CosPhi/Value/L3":

          // Cos phi under phase shift allows -1 to 1, unlike the power factor range above.
          this.MaxLimit = 1;
          this.MinLimit = -this.MaxLimit;
          break;

        #endregion Angles

        #region THD LN
        case "THD/V_LN/Inst/Value/L1N#":
        case "THD/V_LN/Inst/Value/L2N#":
        case "THD/V_LN/Inst/Value/L3N#":
        case "THD/I/Inst/Value/L1#":
        case "THD/I/Inst/Value/L2#":
        case "THD/I/Inst/Value/L3#":
        case "THD/V_LL/Inst/Value/L1L2#":
        case "THD/V_LL/Inst/Value/L2L3#":
        case "THD/V_LL/Inst/Value/L3L1#":

          // THD channels get a fixed range of 1 to 200.
          this.MaxLimit = 200;
          this.MinLimit = 1;
          break;

        #endregion

        #region Balance

        case "ThreePhaseSystem/Value/V_Bal#":
        case "ThreePhaseSystem/Value/I_Bal#":
        case "ThreePhaseSystem/Value/V_AmplBal#":
        case "ThreePhaseSystem/Value/I_AmplBal#":
        case "ThreePhaseSystem/V_AmplBal#":
        case "ThreePhaseSystem/I_AmplBal#":
          // Balance channels get a fixed range of 1 to 99.
          this.MaxLimit = 99;
          this.MinLimit = 1;
          break;
        #endregion Balance

        #region Frequency

        case "Frequency/Inst/Value/Common":

          // Frequency is limited to 45 to 65.
          this.MaxLimit = 65;
          this.MinLimit = 45;
          break;
        #endregion Frequency

        #region HI

        case "HI/1/Inst/Value/L1":
        case "HI/1/Inst/Value/L2":
        case "HI/1/Inst/Value/L3":
        case "HI/3/Inst/Value/L1":
        case "HI/3/Inst/Value/L2":
        case "HI/3/Inst/Value/L3":
        case "HI/5/Inst/Value/L1":
        case "HI/5/Inst/Value/L2":
        case "HI/5/Inst/Value/L3":
        case "HI/7/Inst/Value/L1":
        case "HI/7/Inst/Value/L2":
        case "HI/7/Inst/Value/L3":
        case "HI/9/Inst/Value/L1":
        case "HI/9/Inst/Value/L2":
        case "HI/9/Inst/Value/L3":
        case "HI/11/Inst/Value/L1":
        case "HI/11/Inst/Value/L2":
        case "HI/11/Inst/Value/L3":
        case "HI/13/Inst/Value/L1":
        case "HI/13/Inst/Value/L2":
        case "HI/13/Inst/Value/L3":
        case "HI/15/Inst/Value/L1":
        case "HI/15/Inst/Value/L2":
        case "HI/15/Inst/Value/L3":
        case "HI/17/Inst/Value/L1":
        case "HI/17/Inst/Value/L2":
        case "HI/17/Inst/Value/L3":
        case "HI/19/Inst/Value/L1":
        case "HI/19/Inst/Value/L2":
        case "HI/19/Inst/Value/L3":
        case "HI/21/Inst/Value/L1":
        case "HI/21/Inst/Value/L2":
        case "HI/21/Inst/Value/L3":
        case "HI/23/Inst/Value/L1":
        case "HI/23/Inst/Value/L2":
        case "HI/23/Inst/Value/L3":
        case "HI/25/Inst/Value/L1":
        case "HI/25/Inst/Value/L2":
        case "HI/25/Inst/Value/L3":
        case "HI/27/Inst/Value/L1":
        case "HI/27/Inst/Value/L2":
        case "HI/27/Inst/Value/L3":
        case "HI/29/Inst/Value/L1":
        case "HI/29/Inst/Value/L2":
        case "HI/29/Inst/Value/L3":
        case "HI/31/Inst/Value/L1":
        case "HI/31/Inst/Value/L2":
        case "HI/31/Inst/Value/L3":

          // Harmonic current channels share the same current-based range as the RMS current
          // channels.
          this.MaxLimit = (int) (this.GetMaxI() + 1);
          this.MinLimit = (int) (this.GetMinI());
          break;

        #endregion HI

        #region Harmonics LN

        case "HV_LN/3/Inst/Value/L1N#":
        case "HV_LN/3/Inst/Value/L2N#":
        case "HV_LN/3/Inst/Value/L3N#":
        case "HV_LN/5/Inst/Value/L1N#":
        case "HV_LN/5/Inst/Value/L2N#":
        case "HV_LN/5/Inst/Value/L3N#":
        case "HV_LN/7/Inst/Value/L1N#":
        case "HV_LN/7/Inst/Value/L2N#":
        case "HV_LN/7/Inst/Value/L3N#":
        case "HV_LN/9/Inst/Value/L1N#":
        case "HV_LN/9/Inst/Value/L2N#":
        case "HV_LN/9/Inst/Value/L3N#":
        case "HV_LN/11/Inst/Value/L1N#":
        case "HV_LN/11/Inst/Value/L2N#":
        case "HV_LN/11/Inst/Value/L3N#":
        case "HV_LN/13/Inst/Value/L1N#":
        case "HV_LN/13/Inst/Value/L2N#":
        case "HV_LN/13/Inst/Value/L3N#":
        case "HV_LN/15/Inst/Value/L1N#":
        case "HV_LN/15/Inst/Value/L2N#":
        case "HV_LN/15/Inst/Value/L3N#":
        case "HV_LN/17/Inst/Value/L1N#":
        case "HV_LN/17/Inst/Value/L2N#":
        case "HV_LN/17/Inst/Value/L3N#":
        case "HV_LN/19/Inst/Value/L1N#":
        case "HV_LN/19/Inst/Value/L2N#":
        case "HV_LN/19/Inst/Value/L3N#":
        case "HV_LN/21/Inst/Value/L1N#":
        case "HV_LN/21/Inst/Value/L2N#":
        case "HV_LN/21/Inst/Value/L3N#":
        case "HV_LN/23/Inst/Value/L1N#":
        case "HV_LN/23/Inst/Value/L2N#":
        case "HV_LN/23/Inst/Value/L3N#":
        case "HV_LN/25/Inst/Value/L1N#":
        case "HV_LN/25/Inst/Value/L2N#":
        case "HV_LN/25/Inst/Value/L3N#":
        case "HV_LN/27/Inst/Value/L1N#":
        case "HV_LN/27/Inst/Value/L2N#":
        case "HV_LN/27/Inst/Value/L3N#":
        case "HV_LN/29/Inst/Value/L1N#":
        case "HV_LN/29/Inst/Value/L2N#":
        case "HV_LN/29/Inst/Value/L3N#":
        case "HV_LN/31/Inst/Value/L1N#":
        case "HV_LN/31/Inst/Value/L2N#":
        case "HV_LN/31/Inst/Value/L3N#":

        case "HV_LL/3/Inst/Value/L1L2#":
        case "HV_LL/3/Inst/Value/L2L3#":
        case "HV_LL/3/Inst/Value/L3L1#":
        case "HV_LL/5/Inst/Value/L1L2#":
        case "HV_LL/5/Inst/Value/L2L3#":
        case "HV_LL/5/Inst/Value/L3L1#":
        case "HV_LL/7/Inst/Value/L1L2#":
        case "HV_LL/7/Inst/Value/L2L3#":
        case "HV_LL/7/Inst/Value/L3L1#":
        case "HV_LL/9/Inst/Value/L1L2#":
        case "HV_LL/9/Inst/Value/L2L3#":
        case "HV_LL/9/Inst/Value/L3L1#":
        case "HV_LL/11/Inst/Value/L1L2#":
        case "HV_LL/11/Inst/Value/L2L3#":
        case "HV_LL/11/Inst/Value/L3L1#":
        case "HV_LL/13/Inst/Value/L1L2#":
        case "HV_LL/13/Inst/Value/L2L3#":
        case "HV_LL/13/Inst/Value/L3L1#":
        case "HV_LL/15/Inst/Value/L1L2#":
        case "HV_LL/15/Inst/Value/L2L3#":
        case "HV_LL/15/Inst/Value/L3L1#":
        case "HV_LL/17/Inst/Value/L1L2#":
        case "HV_LL/17/Inst/Value/L2L3#":
        case "HV_LL/17/Inst/Value/L3L1#":
        case "HV_LL/19/Inst/Value/L1L2#":
        case "HV_LL/19/Inst/Value/L2L3#":
        case "HV_LL/19/Inst/Value/L3L1#":
        case "HV_LL/21/Inst/Value/L1L2#":
        case "HV_LL/21/Inst/Value/L2L3#":
        case "HV_LL/21/Inst/Value/L3L1#":
        case "HV_LL/23/Inst/Value/L1L2#":
        case "HV_LL/23/Inst/Value/L2L3#":
        case "HV_LL/23/Inst/Value/L3L1#":
        case "HV_LL/25/Inst/Value/L1L2#":
        case "HV_LL/25/Inst/Value/L2L3#":
        case "HV_LL/25/Inst/Value/L3L1#":
        case "HV_LL/27/Inst/Value/L1L2#":
        case "HV_LL/27/Inst/Value/L2L3#":
        case "HV_LL/27/Inst/Value/L3L1#":
        case "HV_LL/29/Inst/Value/L1L2#":
        case "HV_LL/29/Inst/Value/L2L3#":
        case "HV_LL/29/Inst/Value/L3L1#":
        case "HV_LL/31/Inst/Value/L1L2#":
        case "HV_LL/31/Inst/Value/L2L3#":
        case "HV_LL/31/Inst/Value/L3L1#":
        {
          // Harmonic voltage channels get a fixed range of 0 to 200.
          this.MaxLimit = 200;
          this.MinLimit = 0;
          break;
        }
        #endregion Harmonics
        default:

          // The default is written before the last case, but a C# switch does not depend on case
          // order, so the counter case below still matches.
          this.MaxLimit = 1000;
          this.MinLimit = 1;
          break;

        case "Counter/ProcessOperatingHours":

          // Operating hours counter, with a fixed upper bound.
          this.MaxLimit = 235929232;
          this.MinLimit = 0;
          break;

      }

    }

    /// <summary>
    /// The multiplication is done in double and then narrowed to float.
    /// </summary>
    private float GetMaxI()
    {
      return (float) (this.PrimaryCurrent*1.2);
    }

    /// <summary>
    /// One percent of the primary current; 0 when the parameter is missing.
    /// </summary>
    private float GetMinI()
    {
      return (float) (this.PrimaryCurrent*0.01);
    }

    /// <summary>
    /// Divides 120% of PrimaryVoltage by sqrt(3). If the result is below the minimum, the 480 V
    /// reference is used instead. Example: with no voltage parameters, both values are 0 and the
    /// ratio is 1. Then val = 0 &lt; 24, so val = 480*1.2/1.732 = 332.6.
    /// </summary>
    private float GetMaxUphn()
    {
      float val = (this.PrimaryVoltage*1.2f)/m_SquareRoot3; // Max 120% of primary voltage

      // If the primary voltage is so low that the maximum would fall below the minimum, the
      // maximum is taken from the 480 V reference scaled by the transformer ratio. A secondary
      // voltage of 0 is treated as a ratio of 1.
      if (val < this.GetMinUphn()) // Max 120% * 480V = 576V (definition for secondary U)
      {
        val = (this.GetVoltageRatio()*PacChannelDescriptor.Us_PH_N_MAXf*1.2f)/m_SquareRoot3; // Max 120% * 480V / sqrt(3)
      }

      return val;
    }

    /// <summary>
    /// Example: 20000 V primary over 100 V secondary gives a ratio of 200, so min = 200*480*0.05 =
    /// 4800.
    /// </summary>
    private float GetMinUphn()
    {
      return (float) (this.GetVoltageRatio()*PacChannelDescriptor.Us_PH_N_MAXf*0.05);
    }

    /// <summary>
    /// Returning 1 for a zero secondary avoids a division by zero and keeps the 480 V reference
    /// unscaled.
    /// </summary>
    private float GetVoltageRatio()
    {
      return this.SecondaryVoltage == 0f ? 1f : this.PrimaryVoltage/this.SecondaryVoltage;
    }

    /// <summary>
    /// Per-phase apparent power bound: the maximum current times the maximum phase-to-neutral
    /// voltage. Callers multiply it by 3 for sums.
    /// </summary>
    private float GetMaxS()
    {
      return this.GetMaxI()*this.GetMaxUphn();
    }

    /// <summary>
    /// Product of the two minimums; it is 0 whenever the primary current is 0.
    /// </summary>
    private float GetMinS()
    {
      return this.GetMinI()*this.GetMinUphn();
    }

    /// <summary>
    /// The clamp guards against float results beyond the int range, where the cast to int would not
    /// give a meaningful value. Example: 3.0e9 becomes int.MaxValue, and 33255.4 becomes 33255.
    /// </summary>
    private void SetMaxLimit(float max)
    {
      if (max >= int.MaxValue)
      {
        this.MaxLimit = int.MaxValue;
      }
      else
      {
        this.MaxLimit = (int) max;
      }
    }
    #endregion
  }
}
