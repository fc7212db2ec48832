/*
 * Locates report classes in this assembly by type name through reflection, creates them with the
 * constructor arguments each path passes, and then prints, shows or prepares them in a report
 * form. Print and Show dispose the report when their dialog closes, while PrepareReport leaves it
 * open in the form and forwards printing progress to a progress token.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Reports
{
    public class ReportParameter
    {
        public ReportParameter()
        {
        }

        public object Test
        {
            get
            {
                IDictionary<string, object> expandoObject = new System.Dynamic.ExpandoObject();
                expandoObject.Add("mytest1", "myvalue1");
                expandoObject.Add("mytest2", "myvalue2");
                return expandoObject;
            }
        }

        readonly List<XRLabel> m_Labels = new List<XRLabel>();

        /// <summary>
        /// Appends the labels in the given order and returns the same instance so calls can be
        /// chained.
        /// </summary>
        public ReportParameter AddLabels(params XRLabel[] labels)
        {
            m_Labels.AddRange(labels);
            return this;
        }
    }

    [System.ComponentModel.ToolboxItem(true)]
    [DevExpress.XtraReports.DefaultBindableProperty("Position")]
    public class SubSuperScriptXRLabel : XRLabel
    {
        protected override void PutStateToBrick(VisualBrick brick, PrintingSystemBase ps)
        {
            base.PutStateToBrick(brick, ps);
        }
    }

    internal class ReportActivator
    {
        internal CockpitReport Create(string report, List<IProjectItemHandle> handles, IFeedbackProgressToken progressToken)
        {
            string reportName = "Siemens.Automation.PMC.Controls.Reports." + report;

            // GetType with throwOnError false returns null for an unknown name, so an unknown
            // report yields null here rather than an exception; a found type must have a
            // constructor taking the handle list and the progress token, or CreateInstance throws.
            Type reportType = System.Reflection.Assembly.GetExecutingAssembly().GetType(reportName, false);
            if (reportType != null)
            {
                return (CockpitReport)Activator.CreateInstance(reportType, new object[] { handles, progressToken });
            }

            return null;
        }

        internal CockpitReport Create(Business.Properties.Cockpit cockpit, WorkspaceControl workspaceControl)
        {
            string reportName = "Siemens.Automation.PMC.Controls.Reports.";
            // An explicit Report name wins; otherwise the name is derived from the cockpit, so a
            // cockpit named Drive resolves to the type DriveReport in this namespace, built with
            // the workspace control as its only constructor argument.
            if (!string.IsNullOrEmpty(cockpit.Report))
            {
                reportName += cockpit.Report;
            }
            else
            {
                reportName += cockpit.Name + "Report";
            }

            Type reportType = System.Reflection.Assembly.GetExecutingAssembly().GetType(reportName, false);
            if (reportType != null)
            {
                return (CockpitReport)Activator.CreateInstance(reportType, new object[] { workspaceControl });
            }

            return null;
        }

        internal void Print(CockpitReport report)
        {
            // The report is disposed once the print dialog closes, so the caller must not use it
            // afterwards.
            using (report)
            {
                new ReportPrintTool(report).PrintDialog();
            }
        }

        internal void Show(ReportForm reportForm, CockpitReport report, ReportProperties reportProperties)
        {
            using (report)
            {
                reportForm.OpenReport(report, reportProperties);
                // ShowDialog blocks until the form closes, and only then does the using block
                // dispose the report.
                reportForm.ShowDialog();
            }
        }

        internal ReportForm PrepareReport(ReportForm reportForm, CockpitReport report, ReportProperties reportProperties, IFeedbackProgressToken progressToken)
        {
            // The report stays open in the form after this method returns, and the handler stays
            // attached to its printing system.
            {
                report.PrintingSystem.ProgressReflector.PositionChanged += delegate(object s, EventArgs e)
                    {
                        // Each position change reports progress of 1.0 unless the token has
                        // already been stopped.
                        if (progressToken.IsStopped)
                        {
                            return;
                        }

                        progressToken.Progress(1.0);
                    };

                reportForm.OpenReport(report, reportProperties);

                // Null is returned instead of the form when the token was stopped while the report
                // was opening.
                return progressToken.IsStopped ? null : reportForm;
            }
        }


    }
}
