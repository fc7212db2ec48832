using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
    internal static class TripCurveCalculator
    {
        public static double RoundCorrect(double d, int decimals)
        {
            // A negative factor makes halves round away from zero. For d = -2.5 and decimals 0:
            // mulfactor = -1, Floor(2.5 + 0.5) = 3, and 3 / -1 = -3. For d = 2.5 the result is 3.
            double mulfactor = Math.Pow(10, decimals);
            if (d < 0) mulfactor = mulfactor*-1;
            return (double) (decimal) (Math.Floor(d*mulfactor + 0.5)/mulfactor);
        }

        internal static List<TripCurvePoint> Calculate(LParams l, SParams s, IParams i)
        {
            // In maintenance mode IiARC replaces Ii as the instantaneous current for every later
            // step.
            double inst = i.MaintenanceModeUsed ? i.IiARC : i.Ii;
            bool SProtect;
            bool LProtect;
            // Time for the vertical start of the curve: eleven times the larger L trip time, taken
            // at Isd and at Ir.
            double maxTime = Math.Max(l.GetTime(s.Isd, false)*11, l.GetTime(l.Ir, false)*11);
            List<TripCurvePoint> values = new List<TripCurvePoint>();

            // S takes part only when its pickup Isd is at or below the instantaneous current. When
            // both would take part, L stays only if Ir does not exceed Isd.
            SProtect = s.Enabled && inst >= s.Isd;
            LProtect = l.Enabled;
            if (LProtect & SProtect)
            {
                LProtect &= l.Ir <= s.Isd;
            }

            CalculateLPart(l, s, LProtect, SProtect, maxTime, values, inst);
            CalculateSPart(l, s, i, LProtect, SProtect, values, inst);
            CalculateMCS(i, LProtect, SProtect, values, inst);
            CalculateIPart(l, s, i, values, inst);

            // remove crazy low and high values
            values.RemoveAll(v => double.IsPositiveInfinity(v.Current));
            values.RemoveAll(v => double.IsPositiveInfinity(v.TimeInSeconds));
            // Times with magnitude under 0.0001 s, zero included, are dropped as well.
            values.RemoveAll(v => Math.Abs(v.TimeInSeconds) < 0.0001);

            return values;
        }

        private static void CalculateIPart(LParams l, SParams s, IParams i, List<TripCurvePoint> values, double inst)
        {
            if (i.Enabled)
            {
                values.Add(new TripCurvePoint {Current = inst, TimeInSeconds = i.GetTime(inst, false), Protection = i.Name + "--"});
                values.Add(new TripCurvePoint {Current = inst*15, TimeInSeconds = i.GetTime(inst, false), Protection = i.Name});
            }
            else if (s.Enabled)
            {
                values.Add(new TripCurvePoint {Current = inst*15, TimeInSeconds = s.GetTime(inst, false), Protection = s.Name});
            }
            else if (l.Enabled)
            {
                values.Add(new TripCurvePoint {Current = inst*15, TimeInSeconds = l.GetTime(inst, false), Protection = l.Name});
            }
        }

        private static void CalculateMCS(IParams i, bool LProtect, bool SProtect, List<TripCurvePoint> values, double inst)
        {
            // With neither L nor S active, all earlier points are discarded and the curve restarts
            // from one point at inst and 120 s.
            if (!LProtect && !SProtect && i.Enabled)
            {
                double mcsTime = 120;
                values.Clear();
                values.Add(new TripCurvePoint {Current = inst, TimeInSeconds = mcsTime, Protection = i.Name});
            }
        }

        private static void CalculateSPart(LParams l, SParams s, IParams i, bool LProtect, bool SProtect, List<TripCurvePoint> values, double inst)
        {
            if (SProtect)
            {
                // Depends on CalculateLPart having added a point. If the S delay at Isd lies above
                // the L part's last time, no S step is drawn.
                if (i.Enabled && s.GetTime(s.Isd, false) > values.Last().TimeInSeconds)
                {
                    values.Add(new TripCurvePoint {Current = inst, TimeInSeconds = l.GetTime(inst, false), Protection = i.Name});
                }
                else
                {
                    // The S step starts at Isd. If the S time at inst would fall below
                    // MinimalTime, the curve is held flat at MinimalTime from the current where it
                    // reaches that floor up to inst.
                    values.Add(new TripCurvePoint {Current = s.Isd, TimeInSeconds = s.GetTime(s.Isd, false), Protection = s.Name});

                    if (s.GetTime(inst, false) < s.MinimalTime)
                    {
                        double minimalTimeCurrent = s.GetCurrent(s.MinimalTime);

                        values.Add(new TripCurvePoint {Current = minimalTimeCurrent, TimeInSeconds = s.MinimalTime, Protection = s.Name});

                        values.Add(new TripCurvePoint {Current = inst, TimeInSeconds = s.MinimalTime, Protection = s.Name});
                    }
                    else
                    {
                        values.Add(new TripCurvePoint {Current = inst, TimeInSeconds = s.GetTime(inst, false), Protection = s.Name});
                    }
                }
            }
            else
            {
                if (i.Enabled && l.GetTime(inst, false) > i.GetTime(inst, false))
                {
                    values.Add(new TripCurvePoint {Current = inst, TimeInSeconds = l.GetTime(inst, false), Protection = i.Name});
                }
            }
        }

        private static void CalculateLPart(LParams l, SParams s, bool LProtect, bool SProtect, double maxTime, List<TripCurvePoint> values, double inst)
        {
            if (LProtect)
            {
                if (!SProtect)
                {
                    CalculateLPartWithoutS(l, maxTime, values, inst);
                }
                else
                {
                    CalculateLPartWithS(l, s, maxTime, values);
                }
            }
            else
            {
                values.Add(new TripCurvePoint {Current = s.Isd, TimeInSeconds = maxTime, Protection = s.Name});
            }
        }

        /// <summary>
        /// Called only when L and S both take part, so Ir &lt;= Isd. The first branch is therefore
        /// reached only when the two are equal, and it draws a vertical drop at Isd.
        /// </summary>
        private static void CalculateLPartWithS(LParams l, SParams s, double maxTime, List<TripCurvePoint> values)
        {
            if (s.Isd <= l.Ir)
            {
                values.Add(new TripCurvePoint {Current = s.Isd, TimeInSeconds = maxTime, Protection = l.Name});
                values.Add(new TripCurvePoint {Current = s.Isd, TimeInSeconds = l.GetTime(s.Isd, false), Protection = l.Name});
            }
            else
            {
                values.Add(new TripCurvePoint {Current = l.Ir, TimeInSeconds = maxTime, Protection = l.Name});

                if (l.TripCurve == TripCurveExponent.I2T || l.TripCurve == TripCurveExponent.I4T)
                {
                    values.Add(new TripCurvePoint {Current = l.Ir, TimeInSeconds = l.GetTime(l.Ir, false), Protection = l.Name});
                }
                else
                {
                    double currCurrent = l.Ir;
                    // Curves other than I2T and I4T are sampled at 100 evenly spaced currents,
                    // ending one step below Isd. Example: Ir = 100 and Isd = 600 give step 5 and
                    // points 100, 105, …, 595.
                    double step = (s.Isd - l.Ir)/100;
                    for (int idx = 0; idx < 100; idx++)
                    {
                        values.Add(new TripCurvePoint {Current = currCurrent, TimeInSeconds = l.GetTime(currCurrent, false), Protection = l.Name});
                        currCurrent += step;
                    }
                }

                // The segment ends at Isd and is clamped to MinimalTime the same way
                // CalculateSPart clamps its step.
                if (l.GetTime(s.Isd, false) < l.MinimalTime)
                {
                    double minimalTimeCurrent = l.GetCurrent(l.MinimalTime);

                    values.Add(new TripCurvePoint {Current = minimalTimeCurrent, TimeInSeconds = l.MinimalTime, Protection = l.Name});

                    values.Add(new TripCurvePoint {Current = s.Isd, TimeInSeconds = l.MinimalTime, Protection = l.Name});
                }
                else
                {
                    values.Add(new TripCurvePoint {Current = s.Isd, TimeInSeconds = l.GetTime(s.Isd, false), Protection = l.Name});
                }
            }
        }

        private static void CalculateLPartWithoutS(LParams l, double maxTime, List<TripCurvePoint> values, double inst)
        {
            // The vertical start at maxTime is added only when it lies above the L time at Ir.
            if (maxTime > l.GetTime(l.Ir, false))
            {
                values.Add(new TripCurvePoint {Current = l.Ir, TimeInSeconds = maxTime, Protection = l.Name});
            }

            if (l.TripCurve == TripCurveExponent.I2T || l.TripCurve == TripCurveExponent.I4T)
            {
                values.Add(new TripCurvePoint {Current = l.Ir, TimeInSeconds = l.GetTime(l.Ir, false), Protection = l.Name});
            }
            else
            {
                double currCurrent = l.Ir;
                // Same sampling as in CalculateLPartWithS, but running up to inst because no S
                // stage cuts the curve short.
                double step = (inst - l.Ir)/100;
                for (int idx = 0; idx < 100; idx++)
                {
                    values.Add(new TripCurvePoint {Current = currCurrent, TimeInSeconds = l.GetTime(currCurrent, false), Protection = l.Name});
                    currCurrent += step;
                }
            }

            if (l.GetTime(inst, false) < l.MinimalTime)
            {
                double minimalTimeCurrent = l.GetCurrent(l.MinimalTime);

                values.Add(new TripCurvePoint {Current = minimalTimeCurrent, TimeInSeconds = l.MinimalTime, Protection = l.Name});

                values.Add(new TripCurvePoint {Current = inst, TimeInSeconds = l.MinimalTime, Protection = l.Name});
            }
            else
            {
                values.Add(new TripCurvePoint {Current = inst, TimeInSeconds = l.GetTime(inst, false), Protection = l.Name});
            }
        }
    }
}
