using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    /// <summary>
    /// Asks whether all test logs of the test device are loaded or only those newer than the ones
    /// already in the project.
    /// </summary>
    public class UploadLogDataAmountQuestion : ITdBreakerTestsDisplayControlLoadAmountQuestion
    {
        public enum UploadResponse
        {
            Unset,
            All,
            Latest,
            Cancel
        }

        public UploadResponse Response { get; private set; }

        public void ShowQuestion()
        {
            using (var form = new QuestionForm())
            {
                Response = form.ShowDialog() != DialogResult.OK ? UploadResponse.Cancel : form.All ? UploadResponse.All : UploadResponse.Latest;
            }
        }

        private class QuestionForm : SimpleDialog
        {
            private readonly RadioButton m_All;

            public QuestionForm()
            {
                Text = "Load test data";
                AddRow(new RadioButton { Text = "Load only the new test data", AutoSize = true, Checked = true });
                m_All = AddRow(new RadioButton { Text = "Load all test data", AutoSize = true });
            }

            public bool All
            {
                get { return m_All.Checked; }
            }
        }
    }
}
