/*
 * Converts between the trip curve parameter set and the string used as an editor value, and maps a
 * parameter set to the names of its per-set 3VA parameters. Reading an edit value never fails and
 * defaults to A. Writing one throws for any value other than A or B. The name helpers pick the
 * B-suffixed name only for B and the A name for every other value.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
	using System;
	using Siemens.Automation.PMC.Utils;

	internal static class TripCurveParameterSetExtensions
	{
		/// <summary>
		/// The `as` cast turns any non-string into null. So null, empty, non-string and unknown ids
		/// all fall through to A. For example, "ParameterSetB" gives B, while "B" or 2 gives A.
		/// </summary>
		internal static TripCurveParameterSet FromEditValue(object editValue)
		{
			string id = editValue as string;
			if (id.IsNotNullOrEmpty())
			{
				switch (id)
				{
					case "ParameterSetA":
						return TripCurveParameterSet.A;
					case "ParameterSetB":
						return TripCurveParameterSet.B;
				}
			}

			return TripCurveParameterSet.A;
		}

		/// <summary>
		/// This reverses FromEditValue for A and B. Any other value, such as an integer cast to the
		/// enum, throws instead of defaulting, so an undefined set cannot reach the editor
		/// silently.
		/// </summary>
		internal static string ToEditValue(this TripCurveParameterSet parameterSet)
		{
			switch (parameterSet)
			{
				case TripCurveParameterSet.A:
					return "ParameterSetA";
				case TripCurveParameterSet.B:
					return "ParameterSetB";
				default:
					throw new ArgumentOutOfRangeException("parameterSet");
			}
		}

		#region Helper for 3VA

		/// <summary>
		/// Each helper below follows one rule: B selects the B-suffixed name, and any other value,
		/// including undefined ones, selects the A name.
		/// </summary>
		internal static string GetParaIr(this TripCurveParameterSet parameterSet)
		{
			if (parameterSet == TripCurveParameterSet.B) { return "ParaIrB"; }
			return "ParaIrA";
		}

		internal static string GetParatr(this TripCurveParameterSet parameterSet)
		{
			if (parameterSet == TripCurveParameterSet.B) { return "ParatrB"; }
			return "ParatrA";
		}

		internal static string GetParaIsd(this TripCurveParameterSet parameterSet)
		{
			if (parameterSet == TripCurveParameterSet.B) { return "ParaIsdB"; }
			return "ParaIsdA";
		}

		internal static string GetParatsd(this TripCurveParameterSet parameterSet)
		{
			if (parameterSet == TripCurveParameterSet.B) { return "ParatsdB"; }
			return "ParatsdA";
		}

		internal static string GetParaSwitchI2td(this TripCurveParameterSet parameterSet)
		{
			if (parameterSet == TripCurveParameterSet.B) { return "ParaSwitchI2tdB"; }
			return "ParaSwitchI2tdA";
		}

		internal static string GetParaSwitchI4tR(this TripCurveParameterSet parameterSet)
		{
			if (parameterSet == TripCurveParameterSet.B) { return "ParaSwitchI4tRB"; }
			return "ParaSwitchI4tRA";
		}

		internal static string GetParaIi(this TripCurveParameterSet parameterSet)
		{
			if (parameterSet == TripCurveParameterSet.B) { return "ParaIiB"; }
			return "ParaIiA";
		}

		internal static string GetParaIiARC(this TripCurveParameterSet parameterSet)
		{
			return "INST_II_ARC_A";
		}

		#endregion // Helper for 3VA
	}
}
