/*
 * Builds the long-time, short-time and instantaneous stage settings and the protection mode for
 * one trip curve, reading them from a TripCurveStrategy for parameter set A or B. Init reads
 * property ids from the parameter-set helpers and keeps values in the units the properties give.
 * Init3WL10 reads fixed property names per set, multiplies current thresholds by In and builds its
 * own invariant-culture display strings. Both create a BasicParameters holding In, hand it to each
 * stage object and then resolve the mode. LParam, SParam and IParam stay null until one of the
 * Init methods runs, so GetTrippingClassName and UpdateSCurveType3WL10 depend on it.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
	using System;
	using System.Globalization;
	using System.Linq;
	using Siemens.Automation.PMC.Business.Devices.MCCB;
	using Siemens.Automation.PMC.Business.Devices.Sentron3WL10;
	using Siemens.Automation.PMC.Controls.Reports;

	/// <summary>
	/// Trip-curve settings for one device: the long-time (L), short-time (S) and instantaneous (I)
	/// stages, plus the protection mode.
	/// </summary>
	public class TripCurveParameters
	{
		public string CurveTitle { get; private set; }

		public string MLFB { get; private set; }

		/// <summary>
		/// Publicly settable, but both Init paths overwrite it from the strategy flags.
		/// GetTrippingClassName reads it to decide whether a tripping class applies.
		/// </summary>
		public ProtectionModeEnum MPE { get; set; }

		/// <summary>
		/// The three stage objects are replaced, not updated, on each Init call.
		/// </summary>
		public LParams LParam { get; private set; }

		public SParams SParam { get; private set; }

		public IParams IParam { get; private set; }

		public string GetTrippingClassName()
		{
			// Only applies in Tc motor mode. It picks the class whose numeric value matches Tr
			// within 0.0001, to absorb floating-point error. First throws if no class matches.
			if (LParam != null && MPE == ProtectionModeEnum.MotorTcProtection)
				return LParam.TcValues.GetTextValues().First(x => Math.Abs(x.Item3 - LParam.Tr) < 0.0001).Item2;

			// Returned in line or Tp mode, and before Init while LParam is still null.
			return "";
		}

		/// <summary>
		/// Stores only the order number. All stage settings stay null until Init or Init3WL10 runs.
		/// </summary>
		internal TripCurveParameters(string mlfb)
		{
			MLFB = mlfb;
		}

		/// <summary>
		/// Generic path: thresholds, ranges and units are taken exactly as the properties report
		/// them, with no scaling by In.
		/// </summary>
		internal void Init(TripCurveStrategy tripCurveStrategy, TripCurveParameterSet parameterSet)
		{
			CurveTitle = tripCurveStrategy.DeviceName;

			// One BasicParameters is shared by the three stage objects, so they all see the same
			// rated current.
			var basicParams = new BasicParameters
			{
				In = tripCurveStrategy.GetProperty("In").Value.ToDouble()
			};
			// Each stage setter reads only the strategy, the parameter set and In, and assigns one
			// stage object.
			SetLParam(tripCurveStrategy, parameterSet, basicParams);
			SetSParam(tripCurveStrategy, parameterSet, basicParams);
			SetIParam(tripCurveStrategy, parameterSet, basicParams);
			// The mode is resolved from strategy flags alone and does not read the stage objects
			// built above.
			SetMPEProtection(tripCurveStrategy);
		}

		/// <summary>
		/// 3WL10 path. Current thresholds are stored as multiples of In, so each setter multiplies
		/// by In to get amperes. For example, 0.8 with In = 630 gives 504 A.
		/// </summary>
		internal void Init3WL10(TripCurveStrategy tripCurveStrategy, TripCurveParameterSet parameterSet)
		{
			CurveTitle = tripCurveStrategy.DeviceName;

			var basicParams = new BasicParameters
			{
				In = tripCurveStrategy.GetProperty("In").Value.ToDouble()
			};

			// Current thresholds and their selector lists are converted to amperes here, while
			// time settings keep the units of their properties.
			SetLParam3WL10(tripCurveStrategy, parameterSet, basicParams);
			SetSParam3WL10(tripCurveStrategy, parameterSet, basicParams);
			SetIParam3WL10(tripCurveStrategy, parameterSet, basicParams);

		    // Same mode resolution as SetMPEProtection: Tc needs a motor-protection ETU as well as
		    // Tc being selected.
		    MPE = ProtectionModeEnum.LineProtection;
            if (tripCurveStrategy.IsMotorProtectionEtu)
		    {
		        MPE = ProtectionModeEnum.MotorTpProtection;

		        if (tripCurveStrategy.IsMotorProtectionTcSelected)
		        {
		            MPE = ProtectionModeEnum.MotorTcProtection;
		        }
		    }
		}

		/// <summary>Just update S-Protection Curve Type (value might change)</summary>
		internal void UpdateSCurveType3WL10(TripCurveStrategy tripCurveStrategy, TripCurveParameterSet parameterSet)
		{
			// In is read again from the strategy instead of reusing the value from Init3WL10.
			// SParam must already exist, and its TripCurve must already hold the new curve type,
			// because that value picks the property pair below. Only the selector lists are
			// replaced: Isd, Tsd and their ranges keep their earlier values.
			double In = tripCurveStrategy.GetProperty("In").Value.ToDouble();
            TripCurveProperty sPara = null;
            TripCurveProperty tPara = null;

		    // Picks the Isd/Tsd pair that matches the current S curve type. The Fixed and I2T
		    // properties hold separate ranges and selector positions.
		    if (SParam.TripCurve == TripCurveExponent.None)
		    {
                // Parameter set A reads the _A names, and every other set reads the _B names.
                sPara = tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ? "ST_ISD_A_Fixed" : "ST_ISD_B_Fixed");
                tPara = tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ? "ST_TSD_A_Fixed" : "ST_TSD_B_Fixed");
		    }
            else
            {
                sPara = tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ? "ST_ISD_A_I2T" : "ST_ISD_B_I2T");
                tPara = tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ? "ST_TSD_A_I2T" : "ST_TSD_B_I2T");
            }

            // Selector positions are multiples of In. They are scaled to amperes, and their
            // display text uses the invariant culture so the decimal point does not depend on
            // locale.
            double[] isdValues = sPara.RotarySwitchValues != null ? sPara.RotarySwitchValues.Select(x => x * In).ToArray() : null;
		    // For example, a selector position of 1.5 with In = 630 becomes 945 A and is shown as
		    // "945".
		    string[] isdDisplayValues = isdValues != null ? isdValues.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray() : null;

            // Time positions stay in their own unit and are not scaled.
            double[] tsdValues = tPara.RotarySwitchValues != null ? tPara.RotarySwitchValues : null;
            string[] tsdDisplayValues = tsdValues != null ? tsdValues.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray() : null;

            // Both arrays of each pair are set together, so the values and their display strings
            // stay index-aligned.
            SParam.IsdSpinValues = isdValues;
            SParam.IsdSpinValuesDisplay = isdDisplayValues;

            SParam.TsdSpinValues = tsdValues;
            SParam.TsdSpinValuesDisplay = tsdDisplayValues;
		}
        
		/// <summary>
		/// The stage counts as enabled only if the property is visible and the configuration bit
		/// for this parameter set is set.
		/// </summary>
		private void SetIParam3WL10(TripCurveStrategy tripCurveStrategy, TripCurveParameterSet parameterSet, BasicParameters basicParameters)
		{
			// Only the ARC property gets a null check below, so the INST_II property must exist
			// for this set.
			TripCurveProperty iiPara = tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ? "INST_II_A" : "INST_II_B");
			TripCurveProperty iiArcPara = tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ? "Second_I_IR_A" : "Second_I_IR_B");

			// Unlike the generic path, visibility alone is not enough: the protection-enabled bit
			// of the configuration bitfield must also be set.
			bool iiEnabled = iiPara.IsVisible && tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ?
			"I_CONFIGURATION_A/I_CONFIGURATION_BITFIELD_I_CONFIGURATION_PROTECTION_ENABLED" :
			"I_CONFIGURATION_B/I_CONFIGURATION_BITFIELD_I_CONFIGURATION_PROTECTION_ENABLED").Value.ToBool();

            // A property with no selector positions leaves both the values and the display strings
            // null.
            double[] iiValues = iiPara.RotarySwitchValues != null ? iiPara.RotarySwitchValues.Select(x => x * basicParameters.In).ToArray() : null;
            string[] iiDisplayValues = iiValues != null ? iiValues.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray() : null;

			// The unit is always "A" because every current value here has been converted to
			// amperes. A selector list does not clear it, as it does in SetIParam.
			IParam = new IParams(basicParameters)
			{
				Enabled = iiEnabled,

				Ii = iiPara.Value.ToDouble() * basicParameters.In,
				IiMin = iiPara.Min * basicParameters.In,
				IiMax = iiPara.Max * basicParameters.In,
				IiStep = iiPara.Step * basicParameters.In,
				MinimalTime = tripCurveStrategy.MinTimeI,
				IiUnit = "A",
				IiSpinValues = iiValues,
				IiSpinValuesDisplay = iiDisplayValues
			};

			// The ARC threshold is optional. Its selector values and display strings are scaled
			// to amperes, like Ii.
			if (iiArcPara != null)
			{
				IParam.IiARC = iiArcPara.Value.ToDouble() * basicParameters.In;
				IParam.IiARCMin = iiArcPara.Min * basicParameters.In;
				IParam.IiARCMax = iiArcPara.Max * basicParameters.In;
				IParam.IiARCStep = iiArcPara.Step * basicParameters.In;
				IParam.IiARCUnit = "A";
				IParam.IiARCSpinValues = iiArcPara.RotarySwitchValues != null ? iiArcPara.RotarySwitchValues.Select(x => x * basicParameters.In).ToArray() : null;
				IParam.IiARCSpinValuesDisplay = IParam.IiARCSpinValues != null ? IParam.IiARCSpinValues.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray() : null;
			}
		}

		/// <summary>
		/// Both Tsd properties are read whatever the switch says, so the fixed and I2T time ranges
		/// are stored side by side. That lets the S curve type change later without reading the
		/// device again. TsdMin and TsdMax are not set on this path.
		/// </summary>
		private void SetSParam3WL10(TripCurveStrategy tripCurveStrategy, TripCurveParameterSet parameterSet, BasicParameters basicParameters)
		{
			TripCurveProperty isdPara;
			TripCurveProperty tsdPara;
			// The I2t switch decides which Isd/Tsd pair is read. Value 0 selects the fixed-time
			// properties, and any other value selects the I2T properties.
			TripCurveProperty i2tOnPara = tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ? "ST_I2t_ON_OFF_A" : "ST_I2t_ON_OFF_B");
			// These two are needed for their ranges as well as for the pair selection below.
			TripCurveProperty i2tTsdPara = tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ? "ST_TSD_A_I2T" : "ST_TSD_B_I2T");
			TripCurveProperty fixedTsdPara = tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ? "ST_TSD_A_Fixed" : "ST_TSD_B_Fixed");

			if (i2tOnPara.Value.ToInt() == 0)
			{
				isdPara = tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ? "ST_ISD_A_Fixed" : "ST_ISD_B_Fixed");
				tsdPara = fixedTsdPara;
			}
			else
			{
				isdPara = tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ? "ST_ISD_A_I2T" : "ST_ISD_B_I2T");
				tsdPara = i2tTsdPara;
			}

			// S is shown only if the property is visible and both the protection-enabled and
			// trip-enable bits are set.
			bool stEnabled = isdPara.IsVisible &&
					tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ?
					"S_CONFIGURATION_A/S_CONFIGURATION_BITFIELD_S_CONFIGURATION_PROTECTION_ENABLED" :
					"S_CONFIGURATION_B/S_CONFIGURATION_BITFIELD_S_CONFIGURATION_PROTECTION_ENABLED").Value.ToBool() &&
					tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ?
					"S_CONFIGURATION_A/S_CONFIGURATION_BITFIELD_S_CONFIGURATION_TRIP_ENABLE" :
					"S_CONFIGURATION_B/S_CONFIGURATION_BITFIELD_S_CONFIGURATION_TRIP_ENABLE").Value.ToBool();

            // Isd selector positions are multiples of In and become amperes, for example 2 × 630 =
            // 1260 A.
            double[] isdValues = isdPara.RotarySwitchValues != null ? isdPara.RotarySwitchValues.Select(x => x * basicParameters.In).ToArray() : null;
            string[] isdDisplayValues = isdValues != null ? isdValues.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray() : null;

            // Tsd positions stay in their own time unit and are not scaled.
            double[] tsdValues = tsdPara.RotarySwitchValues != null ? tsdPara.RotarySwitchValues : null;
            string[] tsdDisplayValues = tsdValues != null ? tsdValues.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray() : null;

			// TripCurveCanChange is always true here. On the generic path it comes from the range
			// of the switch property.
			SParam = new SParams3WL10(tripCurveStrategy, basicParameters)
			{
				Enabled = stEnabled,

				Isd = isdPara.Value.ToDouble() * basicParameters.In,
				IsdUnit = "A",
				IsdMin = isdPara.Min * basicParameters.In,
				IsdMax = isdPara.Max * basicParameters.In,
				IsdStep = isdPara.Step * basicParameters.In,

				Tsd = tsdPara.Value.ToDouble(),
				TsdUnit = tsdPara.Unit,
				TsdStep = tsdPara.Step,
				RefS = tripCurveStrategy.RefS,

				IsdSpinValues = isdValues,
				IsdSpinValuesDisplay = isdDisplayValues,
				TsdSpinValues = tsdValues,
				TsdSpinValuesDisplay = tsdDisplayValues,

				MinimalTime = tripCurveStrategy.MinTimeS,
				TripCurveCanChange = true,

				TsdMaxFixed = fixedTsdPara.Max,
				TsdMinFixed = fixedTsdPara.Min,

				TsdMaxI2t = i2tTsdPara.Max,
				TsdMinI2t = i2tTsdPara.Min,
				TripCurve = i2tOnPara.Value.ToBool() ? TripCurveExponent.I2T : TripCurveExponent.None
			};
		}

	    /// <summary>
	    /// Like the S setter, both time properties are read whatever the curve type is, so TrMaxI2t
	    /// and TrMaxIec255 can be kept side by side. TrMax itself is not set on this path.
	    /// </summary>
	    private void SetLParam3WL10(TripCurveStrategy tripCurveStrategy, TripCurveParameterSet parameterSet, BasicParameters basicParameters)
		{
            TripCurveProperty irPara;
            TripCurveProperty trPara;
		    // The integer value of this property does two jobs: it selects the threshold and time
		    // pair, and further down it selects the curve exponent.
		    TripCurveProperty i2itPara = tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ? "L_CURVE_TYPE_A" : "L_CURVE_TYPE_B");
		    TripCurveProperty i2tPara = tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ? "LT_TR_A" : "LT_TR_B");
		    TripCurveProperty iecPara = tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ? "L_TIME_IEC255_A" : "L_TIME_IEC255_B");

		    // Curve type 0 uses the LT_IR/LT_TR pair. Any other type uses the IEC255 threshold and
		    // time properties.
		    if (i2itPara.Value.ToInt() == 0)
		    {
		        irPara = tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ? "LT_IR_A" : "LT_IR_B");
		        trPara = i2tPara;
		    }
		    else
		    {
                irPara = tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ? "L_THRESHOLD_IEC255_A" : "L_THRESHOLD_IEC255_B");
		        trPara = iecPara;
		    }

		    // The L stage is also disabled when the device carries the RATEDPLUG_LOFF tag.
		    bool ltEnabled = irPara.IsVisible && 
                tripCurveStrategy.GetProperty(parameterSet == TripCurveParameterSet.A ? 
                "L_CONFIGURATION_A/L_CONFIGURATION_BITFIELD_L_CONFIGURATION_PROTECTION_ENABLED_READ_ONLY" :
                "L_CONFIGURATION_B/L_CONFIGURATION_BITFIELD_L_CONFIGURATION_PROTECTION_ENABLED_READ_ONLY").Value.ToBool() && 
                !tripCurveStrategy.HasTag("RATEDPLUG_LOFF");

            // Ir selector positions are multiples of In and become amperes. Tr positions below are
            // copied unchanged.
            double[] irValues = irPara.RotarySwitchValues != null ? irPara.RotarySwitchValues.Select(x => x * basicParameters.In).ToArray() : null;
            string[] irDisplayValues = irValues != null ? irValues.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray() : null;

            double[] trValues = trPara.RotarySwitchValues != null ? trPara.RotarySwitchValues : null;
            string[] trDisplayValues = trValues != null ? trValues.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray() : null;

		    // TripCurve is set after construction, by the rotary-switch check or the switch on the
		    // curve-type code.
		    LParam = new LParams3WL10(basicParameters)
		    {
		        Enabled = ltEnabled,

                IrMin = irPara.Min * basicParameters.In,
                IrMax = irPara.Max * basicParameters.In,
                IrStep = irPara.Step * basicParameters.In,

		        Ir = irPara.Value.ToDouble() * basicParameters.In,
		        IrUnit = "A",
		        IrSpinValues = irValues,
		        IrSpinValuesDisplay = irDisplayValues,

		        RefL = tripCurveStrategy.RefL,
		        MinimalTime = tripCurveStrategy.MinTimeL,

                TrUnit = trPara.Unit,

                Tr = trPara.Value.ToDouble(),
			    TrMin = trPara.Min,
			    TrStep = trPara.Step,
                TrSpinValues = trValues,
                TrSpinValuesDisplay = trDisplayValues,

                TripCurveCanChange = true,

                TrMaxI2t = i2tPara.Max,
                TrMaxIec255 = iecPara.Max,
            };

		    // A rotary-switch ETU always draws I2T, whatever the stored curve type.
		    if (tripCurveStrategy.IsRotarySwitchEtu)
		    {
		        LParam.TripCurve = TripCurveExponent.I2T;
		        return;
		    }
            
			// Curve-type codes 0 to 4 map to I2T, SI, VI, EI and I4T_. Any other code leaves the
			// curve type at its default.
			switch (i2itPara.Value.ToInt())
			{
			    // Code 0 is the same value that selected the LT_IR and LT_TR pair above, so that
			    // pair is always drawn as I2T.
			    case 0:
			        LParam.TripCurve = TripCurveExponent.I2T;
			        break;
			    case 1:
                    LParam.TripCurve = TripCurveExponent.SI;
			        break;
			    case 2:
                    LParam.TripCurve = TripCurveExponent.VI;
			        break;
			    case 3:
                    LParam.TripCurve = TripCurveExponent.EI;
			        break;
			    case 4:
                    LParam.TripCurve = TripCurveExponent.I4T_;
			        break;
            }
		}

        /// <summary>
        /// Starts from line protection. A motor-protection ETU raises it to Tp, and to Tc only when
        /// Tc is also selected. A Tc selection without a motor ETU stays at line protection.
        /// </summary>
        private void SetMPEProtection(TripCurveStrategy tripCurveStrategy)
        {
            MPE = ProtectionModeEnum.LineProtection;
            if (tripCurveStrategy.IsMotorProtectionEtu)
            {
                MPE = ProtectionModeEnum.MotorTpProtection;

                if (tripCurveStrategy.IsMotorProtectionTcSelected)
                {
                    MPE = ProtectionModeEnum.MotorTcProtection;
                }
            }
        }

		private void SetIParam(TripCurveStrategy tripCurveStrategy, TripCurveParameterSet parameterSet, BasicParameters basicParameters)
		{
			var iiPara = tripCurveStrategy.GetProperty(parameterSet.GetParaIi());
			// Not every device has this property, so it may be null, which the check below
			// handles.
			var iiArcPara = tripCurveStrategy.GetProperty(parameterSet.GetParaIiARC());

			IParam = new IParams(basicParameters)
			{
				Enabled = iiPara.IsVisible,

				Ii = iiPara.Value.ToDouble(),
				IiMin = iiPara.Min,
				IiMax = iiPara.Max,
				IiStep = iiPara.Step,
				MinimalTime = tripCurveStrategy.MinTimeI,
				IiUnit = iiPara.Unit,
				IiSpinValues = iiPara.RotarySwitchValues,
				IiSpinValuesDisplay = iiPara.RotarySwitchValuesDisplay
			};

			if (iiArcPara != null)
			{
				IParam.IiARC = iiArcPara.Value.ToDouble();
				IParam.IiARCMin = iiArcPara.Min;
				IParam.IiARCMax = iiArcPara.Max;
				IParam.IiARCStep = iiArcPara.Step;
				IParam.IiARCUnit = iiArcPara.Unit;
				IParam.IiARCSpinValues = iiArcPara.RotarySwitchValues;
				IParam.IiARCSpinValuesDisplay = iiArcPara.RotarySwitchValuesDisplay;
			}

			// When the selector has display strings, the unit is cleared. A null or empty display
			// array keeps it.
			if (iiPara.RotarySwitchValuesDisplay != null && iiPara.RotarySwitchValuesDisplay.Length > 0)
				IParam.IiUnit = "";
		}

		/// <summary>
		/// The I2t switch property sets both the starting curve type and whether the user may
		/// change it.
		/// </summary>
		private void SetSParam(TripCurveStrategy tripCurveStrategy, TripCurveParameterSet parameterSet, BasicParameters basicParameters)
		{
			TripCurveProperty isdPara = tripCurveStrategy.GetProperty(parameterSet.GetParaIsd());
			TripCurveProperty tsdPara = tripCurveStrategy.GetProperty(parameterSet.GetParatsd());
			TripCurveProperty i2tPara = tripCurveStrategy.GetProperty(parameterSet.GetParaSwitchI2td());

			// TripCurveCanChange compares Min and Max after truncation to int. Min 0 with Max 1
			// allows a change, while Min 0 with Max 0.9 both give 0, so the curve type is locked.
			SParam = new SParams(tripCurveStrategy, basicParameters)
			{
				Enabled = isdPara.IsVisible,

				Isd = isdPara.Value.ToDouble(),
				IsdUnit = isdPara.Unit,
				IsdMin = isdPara.Min,
				IsdMax = isdPara.Max,
				IsdStep = isdPara.Step,

				Tsd = tsdPara.Value.ToDouble(),
				TsdUnit = tsdPara.Unit,
				TsdMin = tsdPara.Min,
				TsdMax = tsdPara.Max,
				TsdStep = tsdPara.Step,
				RefS = tripCurveStrategy.RefS,

				IsdSpinValues = isdPara.RotarySwitchValues,
				IsdSpinValuesDisplay = isdPara.RotarySwitchValuesDisplay,
				TsdSpinValues = tsdPara.RotarySwitchValues,
				TsdSpinValuesDisplay = tsdPara.RotarySwitchValuesDisplay,

				MinimalTime = tripCurveStrategy.MinTimeS,
				TripCurve = i2tPara.Value.ToBool() ? TripCurveExponent.I2T : TripCurveExponent.None,
				TripCurveCanChange = !((int)i2tPara.Min == (int)i2tPara.Max)
			};

			// Same rule as for Ii: display strings for the selector clear the Isd unit.
			if (isdPara.RotarySwitchValuesDisplay != null && isdPara.RotarySwitchValuesDisplay.Length > 0)
				SParam.IsdUnit = "";
		}

		/// <summary>
		/// The Tr values come from one of three sources, depending on the ETU type. TrUnit is
		/// always taken from the regular tr property, even when Tr comes from the Elisa or
		/// motor-protection properties.
		/// </summary>
		private void SetLParam(TripCurveStrategy tripCurveStrategy, TripCurveParameterSet parameterSet, BasicParameters basicParameters)
		{
			TripCurveProperty irPara = tripCurveStrategy.GetProperty(parameterSet.GetParaIr());
			TripCurveProperty trPara = tripCurveStrategy.GetProperty(parameterSet.GetParatr());
			TripCurveProperty tSwitchPara = tripCurveStrategy.GetProperty(parameterSet.GetParaSwitchI4tR());

			// Tr, its range and TripCurve are filled in by the branches below.
			LParam = new LParams(basicParameters)
			{
				Enabled = irPara.IsVisible,

				IrMin = irPara.Min,
				IrMax = irPara.Max,
				IrStep = irPara.Step,

				Ir = irPara.Value.ToDouble(),
				IrUnit = irPara.Unit,
				IrSpinValues = irPara.RotarySwitchValues,
				IrSpinValuesDisplay = irPara.RotarySwitchValuesDisplay,

				RefL = tripCurveStrategy.RefL,
				MinimalTime = tripCurveStrategy.MinTimeL,

				TrUnit = trPara.Unit,
			};
			// A selector with display strings clears the Ir unit. A null or empty array keeps it.
			if (irPara.RotarySwitchValuesDisplay != null && irPara.RotarySwitchValuesDisplay.Length > 0)
				LParam.IrUnit = "";

			// The order of the three branches matters: an Elisa ETU takes precedence over motor
			// protection. Both read fixed, set-independent property ids.
			if (tripCurveStrategy.IsElisaEtu)
			{
				TripCurveProperty tsdPara = tripCurveStrategy.GetProperty("ParatrElisaA");

				LParam.Tr = tsdPara.Value.ToDouble();
				LParam.TrMin = tsdPara.Min;
				LParam.TrMax = tsdPara.Max;
				LParam.TrStep = tsdPara.Step;
				LParam.TrSpinValues = tsdPara.RotarySwitchValues;
				LParam.TrSpinValuesDisplay = tsdPara.RotarySwitchValuesDisplay;

				LParam.TripCurve = TripCurveExponent.I4T;
			}
            else if (tripCurveStrategy.IsMotorProtectionEtu)
            {
                // Both properties are read in either mode: MP_Tc supplies the class table, and
                // MP_Tp supplies the ranges.
                TripCurveProperty tcPara = tripCurveStrategy.GetProperty("MP_Tc");
                TripCurveProperty tpPara = tripCurveStrategy.GetProperty("MP_Tp");

                // Assigned first, because GetValue below needs the table, and GetTrippingClassName
                // later looks up Tr in the same table.
                LParam.TcValues = tcPara.MotorProtectionTrippingClasses;
                // In Tc mode, the tripping class is set and Tr is its time. Ranges and
                // selector positions still come from MP_Tp.
                if (tripCurveStrategy.IsMotorProtectionTcSelected)
                {
                    // The class is stored as an integer key, and GetValue turns it into the trip
                    // time held in Tr.
                    LParam.Tc = tcPara.Value.ToInt();
                    LParam.Tr = LParam.TcValues.GetValue(LParam.Tc);
                }
                else
                {
                    LParam.Tr = tpPara.Value.ToDouble();
                }
                LParam.TrMin = tpPara.Min;
                LParam.TrMax = tpPara.Max;
                LParam.TrStep = tpPara.Step;
                LParam.TrSpinValues = tpPara.RotarySwitchValues;
                LParam.TrSpinValuesDisplay = tpPara.RotarySwitchValuesDisplay;

                LParam.TripCurve = TripCurveExponent.I2T;
            }
			else
			{
				// Neither an Elisa nor a motor-protection ETU: Tr and its range come from the
				// regular tr property for this parameter set.
				LParam.Tr = trPara.Value.ToDouble();
				LParam.TrMin = trPara.Min;
				LParam.TrMax = trPara.Max;
				LParam.TrStep = trPara.Step;
				LParam.TrSpinValues = trPara.RotarySwitchValues;
				LParam.TrSpinValuesDisplay = trPara.RotarySwitchValuesDisplay;

				LParam.TripCurve = TripCurveExponent.I2T;
			}

			// When the I4t switch exists, it overrides the curve type chosen above: true means
			// I4T and false means I2T, as the view writes it.
			if (tSwitchPara != null)
			{
				// The same truncating Min and Max comparison as for the S stage decides whether
				// the user may switch between I2T and I4T.
				LParam.TripCurveCanChange = !((int)tSwitchPara.Min == (int)tSwitchPara.Max);
                LParam.TripCurve = (tSwitchPara.Value.ToBool() ? TripCurveExponent.I4T : TripCurveExponent.I2T);
			}
		}
	}
}
