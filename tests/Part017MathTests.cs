using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Math;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Math;
using Siemens.Automation.PMC.Base.Math.PMCFormula;
using Siemens.Automation.PMC.Base.Math.Statistics;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part017MathTests
    {
        [Fact]
        public void FormulasAreCompiledLoadedAndCalculatedById()
        {
            Formula f1 = new Formula(1, "1000*(35% - [MGS34_Quarter1_Current])");
            Formula f2 = new Formula(2, "round(sqrt([a]) + [b]/2,5) - -1");
            Assert.Equal(0, f1.Variables["MGS34_Quarter1_Current"]);
            Assert.Equal("[b]", f2.VariablesMap["b"]);

            FormulaManager.Instance.Init(new[] { f1, f2 });
            Assert.True(FormulaManager.Instance.IsValid());
            Assert.Equal(150.0, FormulaManager.Instance.CalcByID(1, new[] { 0.2 }), 9);
            Assert.Equal(9.0, FormulaManager.Instance.CalcByID(2, new[] { 16.0, 10.0 }), 9);
            Assert.Throws<UnknownFormulaException>(() => FormulaManager.Instance.CalcByID(3, new double[0]));
            FormulaManager.Instance.Cleanup();
        }

        [Fact]
        public void InvalidFormulaThrowsFormulaNotValidException()
        {
            Assert.Throws<FormulaNotValidException>(() => new Formula("sin 2 +"));
        }

        [Fact]
        public void StatisticsAndEstimateOnASmallSeries()
        {
            DateTime t0 = new DateTime(2020, 1, 1);
            IValue[] series = new IValue[] {
                new Measurement(1, t0, QualityEnum.Invalid, 2.0),
                new Measurement(1, t0.AddMinutes(1), QualityEnum.Invalid, 6.0),
                new Measurement(1, t0.AddMinutes(2), QualityEnum.Invalid, 1.0) };
            BaseStatisticsValues stats = BaseStatistics.CalcStatistics(series, 0.5);
            Assert.Equal(new[] { 3.0, 1.0, 6.0, 9.0, 4.5, 3.0 },
                new[] { stats.MeanValue, stats.MinValue, stats.MaxValue, stats.SumValue, stats.WorkValue, stats.NumValues });
            // counter wrapped from 990 to 10 at overflow 1000: 20 per minute
            Assert.Equal(50.0, PMCMath.EstimateNextValue(10, t0.AddMinutes(1), 990, t0, t0.AddMinutes(3), 1000), 9);
        }
    }
}
