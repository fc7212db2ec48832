/*
 * Contract to show an upload amount question and to read the answer as an UploadResponse.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    public interface ITdBreakerTestsDisplayControlLoadAmountQuestion
    {
        UploadLogDataAmountQuestion.UploadResponse Response{ get; }

        void ShowQuestion();
    }
}
