/*
 * Records how a query run ended. State moves through the Set calls, while Problem and Exception
 * keep the last value stored and are not cleared by later calls.
 */
using Siemens.Automation.PMC.UdcClient.Models.Responses.Errors;
using System;

namespace Siemens.Automation.PMC.UdcClient.Status
{
    public class ExecutableStatus

    {
        /// <summary>
        /// Callers check State to tell a problem reply from success, since both can come with a
        /// null result.
        /// </summary>
        public State State { get; private set; }

        public ProblemDto Problem { get; private set; }

        public Exception Exception { get; private set; }

        public void SetStarted()
        {
            State = State.Started;
        }

        public void SetFinishedSuccessfully()
        {
            State = State.FinishedSuccessfully;
        }

        public void SetProblem(ProblemDto problem)
        {
            State = State.Problem;
            Problem = problem;
        }
        public void SetException(Exception e)
        {
            State = State.Exception;
            Exception = e;
        }
    }
}
