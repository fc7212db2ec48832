using System.Windows.Forms;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks.DataExportA;
using Siemens.Automation.PMC.Base.DOM.Tasks.DataExportCA;
using Siemens.Automation.PMC.Base.DOM.Tasks.DataExportMA;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportA;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportB;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportC;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportCA;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportD;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportE;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    /// <summary>
    /// Picks the settings dialog that belongs to a report or export task.
    /// </summary>
    public static class TaskSelector
    {
        public static bool IsSupported(object data)
        {
            return data is ReportATask || data is ReportBTask || data is ReportCTask || data is ReportCATask
                || data is ReportDTask || data is ReportETask
                || data is DataExportATask || data is DataExportCATask || data is DataExportMATask;
        }

        public static void ShowTaskDlg(Task task)
        {
            using (Form dlg = CreateTaskDlg(task))
            {
                if (dlg != null)
                {
                    dlg.ShowDialog();
                }
            }
        }

        private static Form CreateTaskDlg(Task task)
        {
            if (task is ReportATask) return new ReportA((ReportATask)task);
            if (task is ReportBTask) return new ReportB((ReportBTask)task);
            if (task is ReportCTask) return new ReportC((ReportCTask)task);
            if (task is ReportCATask) return new ReportCA((ReportCATask)task);
            if (task is ReportDTask) return new ReportD((ReportDTask)task);
            if (task is ReportETask) return new ReportE((ReportETask)task);
            if (task is DataExportATask) return new ExportDA((DataExportATask)task);
            if (task is DataExportCATask) return new ExportCA((DataExportCATask)task);
            if (task is DataExportMATask) return new ExportMA((DataExportMATask)task);
            return null;
        }
    }
}
