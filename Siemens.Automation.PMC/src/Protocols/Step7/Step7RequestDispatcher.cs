/*
 * Queues Profibus requests from callers and runs them one at a time on a background worker thread,
 * against an FDT communication COM object, while FdtEvent collects the replies. Callers pair
 * BeginRequest with EndRequest, which waits on the request's handle and pumps Windows messages
 * between waits. For each request the worker sends it, waits for the matching reply, sorts any
 * failure with EvaluateError and retries on error code 80c200 after growing pauses; for
 * write-then-read requests it repeats only the read. A static flag shared by all instances is
 * claimed by Open and released when connecting fails or a worker exits.
 */
using System;
using System.Linq;
using Interop.Fdt100;
using log4net;
using Siemens.Automation.PMC.Protocols.Profibus;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Protocols.Step7
{
    public class Step7RequestDispatcher
        : ProfibusRequestDispatcher
        , IDisposable
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly object s_Guard = new object();
        private static readonly object s_ComGuard = new object();
        /// <summary>
        /// Shared by every dispatcher in the process; SetToUpAndRunning claims it and SetToStopped
        /// releases it, both under s_Guard.
        /// </summary>
        private static bool s_UpAndRunning = false;

        /// <summary>
        /// Passed unchanged as the protocol id argument of ConnectRequest.
        /// </summary>
        private const string m_ProtocolId = "036D1499-387B-11D4-86E1-00E0987270B9";

        /// <summary>
        /// Base pause in milliseconds before each retry and before reading back after a write; it
        /// is static, so a change affects every dispatcher.
        /// </summary>
        public static int WaitTimeAfterWrite { get; set; } = 400;

        private readonly BlockingQueue<ProfibusRequest> m_RequestsToProcess;
        private readonly FdtEvent m_FdtEvent;
        private readonly ProfibusError m_DispatcherError;

        /// <summary>
        /// Stays null when Init fails; EndRequest then returns at once, and queued requests are
        /// never taken.
        /// </summary>
        private readonly Thread m_WorkerThread;
        private readonly string m_DeviceReference;
        private readonly string m_ComServerProgId;
        private readonly int m_Timeout;

        private IFdtCommunication m_FdtCommunication;

        public override bool Connected => m_FdtEvent.Connected;

        public override ProfibusError DispatcherError => m_DispatcherError;

        private bool m_StopProcess = false;
        /// <summary>
        /// Read and written under lockObj because the worker thread polls it while callers set it.
        /// </summary>
        private bool StopProcess
        {
            get { lock (lockObj) { return m_StopProcess; } }
            set { lock (lockObj) { m_StopProcess = value; } }
        }

        private readonly object lockObj = new object();

        /// <summary>
        /// Reset at the start of each request, so the extra pause grows only across the retries
        /// of one request.
        /// </summary>
        private int m_SWaitTime = 0;

        /// <summary>
        /// Private and reached through Create. When the COM object can't be created, it records
        /// InitError and returns before any worker thread starts.
        /// </summary>
        private Step7RequestDispatcher(string deviceRef, string commServerProgId, int timeout)
        {
            m_RequestsToProcess = new BlockingQueue<ProfibusRequest>();
            m_DispatcherError = new ProfibusError();

            m_FdtEvent = new FdtEvent();
            
            m_DeviceReference = deviceRef;
            m_ComServerProgId = commServerProgId;
            m_Timeout = timeout;
            if (!Init(m_ComServerProgId))
            {  
                m_DispatcherError.ErrorType = ProfibusErrorType.InitError; 
                return;
            }
            m_WorkerThread = new Thread(ProcessRequest) { Name = "Step7RequestDispatcher::" + deviceRef, IsBackground = true };
            m_WorkerThread.Start();
        }
        
        /// <summary>
        /// The ?? runs the constructor only when GetDispatcherRecord returns null, so a reference
        /// that already has a record reuses its dispatcher and COM object. The result is the last
        /// entry of that record's References.
        /// </summary>
        public static int Create(string commReference, string commServerProgId, int timeout, out ProfibusRequestDispatcherRercord dispatcherRercord)
        {
            dispatcherRercord = GetDispatcherRecord(commReference) ?? CreateNewDispatcherRecord(commReference, new Step7RequestDispatcher(commReference,commServerProgId,timeout));
            return dispatcherRercord.References.Last();
        }

        public override void BeginRequest(ProfibusRequest request)
        {
            request.Reset();
            
            m_RequestsToProcess.Enqueue(request);
        }

        public override void EndRequest(IAsyncResult request)
        {
            if (m_WorkerThread == null)
            {
                return;
            }

            // wait for the process thread until the request ends (its own timeouts count from when
            // the worker takes it)... but take care of the event queue while waiting
            while (m_WorkerThread.IsAlive)
            {
                // A completed request returns at once; otherwise each one-second slice ends with a
                // message pump, so COM callbacks on this thread can still be delivered.
                if (request.AsyncWaitHandle.WaitOne(1000))
                {
                    return;
                }
                Application.DoEvents();
            }

            // A worker that has stopped leaves a request it never took unprocessed.
            if (request is ProfibusRequest profibusRequest && !request.IsCompleted)
            {
                profibusRequest.LastError.ErrorType = ProfibusErrorType.ApiFailed;
                profibusRequest.LastError.ErrorCode = "";
            }
        }

        /// <summary>
        /// May wait up to about 9.9 s for the shared flag, then connects through the worker if
        /// needed. Returns the reference from the connect reply, or "" after a failed connect, in
        /// which case the flag is released again.
        /// </summary>
        public override string Open()
        {
            SetToUpAndRunning();
            
            if (m_FdtEvent.Connected == false)
            {
                if (!Connect())
                {
                    SetToStopped();
                    return "";
                }
            }
            m_DispatcherError.ErrorType = ProfibusErrorType.NoError;
            return m_FdtEvent.CommunicationReference;
        }

        /// <summary>
        /// The disconnect passes through the queue and is awaited before the stop flag is set, so
        /// the worker still runs it. The worker sees the flag after its current dequeue wait, then
        /// releases the COM object and the shared flag.
        /// </summary>
        protected override void Close()
        {
            Disconnect();
            StopProcess = true;
        }

        /// <summary>
        /// Only sets the stop flag; unlike Close, it sends no disconnect.
        /// </summary>
        public void Dispose()
        {
            StopProcess = true;
        }

        private void ReleaseFdtCommunication()
        {
            lock (s_ComGuard)
            {
                if (m_FdtCommunication != null && Marshal.IsComObject(m_FdtCommunication))
                {
                    // ReleaseComObject returns the remaining reference count, so the loop repeats
                    // until this wrapper holds no references.
                    while (Marshal.ReleaseComObject(m_FdtCommunication) > 0) { }
                    m_FdtCommunication = null;
                }
            }
        }

        /// <summary>
        /// Runs under s_ComGuard. GetTypeFromProgID returns null for an unregistered ProgID, and
        /// the as cast yields null when the object lacks IFdtCommunication; either case returns
        /// false, and exceptions are logged.
        /// </summary>
        private bool Init(string comServerProgId)
        {
            lock (s_ComGuard)
            {
                Type commServerType = null;
                try
                {
                    commServerType = Type.GetTypeFromProgID(comServerProgId);
                }
                catch (Exception ex)
                {
                    s_Logger.ErrorFormat("Could not GetTypeFromProgID for CommServer {0}: {1}",comServerProgId,ex);
                }


                if (commServerType != null)
                {
                    try
                    {
                        m_FdtCommunication = Activator.CreateInstance(commServerType) as IFdtCommunication;
                    }
                    catch (Exception ex)
                    {
                        s_Logger.ErrorFormat("Could not instantiate CommServer {0}: {1}",commServerType,ex);
                    }
                }


                if (m_FdtCommunication == null)
                {
                    return false;
                }

                return true;
            }
        }

        private static void SetToUpAndRunning()
        {
            // Pre-decrementing from 100 gives 99 attempts, each failed one followed by a 100 ms
            // sleep (about 9.9 s). After that the method returns without having claimed the flag.
            var i = 100;
            while (--i > 0)
            {
                lock (s_Guard)
                {
                    // get the guard or wait,...
                    if (!s_UpAndRunning)
                    {
                        s_UpAndRunning = true;
                        break;
                    }
                }
                Thread.Sleep(100);
            }
        }

        private static void SetToStopped()
        {
            lock (s_Guard)
            {
                s_UpAndRunning = false;
            }
        }


        private void ProcessRequest()
        {
            while (!StopProcess)
            {
                bool timedOut = false;
                // The 1000 timeout lets the loop check StopProcess again even when no request
                // arrives.
                var request = m_RequestsToProcess.Dequeue(1000, out timedOut);
                if (!timedOut && request != null)
                {
                    request.Success = false;
                    m_SWaitTime = 0;

                    // While disconnected, every request except Connect is completed at once with
                    // Success false, and no error is assigned here.
                    if (!m_FdtEvent.Connected && request.RequestType != RequestType.Connect)
                    {
                        RequestProcessed(request);
                        continue;
                    }

                    bool repeat;
                    bool transactionResult;
                    // Because of repeatCount-- > 0 below, at most 5 retries follow the first
                    // attempt, 6 sends in all.
                    int repeatCount = 5;
                    do
                    {
                        repeat = false;

                        transactionResult = true;
                        switch (request.RequestType)
                        {
                            case RequestType.Transaction_Read:
                            case RequestType.Transaction_Write:
                                if (!SendReadOrWriteRequest(request))
                                {
                                    transactionResult = false;
                                };
                                break;

                            case RequestType.Transaction_WriteRead:
                                if (!SendWriteAndReadRequest(request))
                                {
                                    transactionResult = false;
                                }
                                break;

                            case RequestType.Connect:
                                if (!SendConnectRequest(request))
                                {
                                    transactionResult = false;
                                }
                                break;

                            case RequestType.Disconnect:
                                if (!SendDisconnectRequest(request))
                                {
                                    transactionResult = false;
                                }
                                break;

                            default:
                                break;
                        }

                        if (transactionResult)
                        {
                            // The return value is not used; the outcome is read from
                            // LastResponseState, which after a timeout reflects the empty
                            // placeholder and is false.
                            m_FdtEvent.WaitForResponse(m_Timeout, request.TransactionId);
                        }

                        // transactionResult false means the send itself failed, so no reply is
                        // awaited and the error set during the send is kept.
                        if (!transactionResult || !m_FdtEvent.LastResponseState)
                        {
                            if (transactionResult) EvaluateError(request);
                            
                            // Only error code "80c200" is retried; communication errors, API
                            // failures, internal errors and other codes end the loop at once.
                            repeat = (repeatCount-- > 0) &&
                                      request.LastError.ErrorType == ProfibusErrorType.ErrorCode &&
                                      request.LastError.ErrorCode == "80c200";

                            if (repeat)
                            {
                                // When the write succeeded and the read was sent, only the read is
                                // repeated, and RepeatReadRequest's result decides whether the
                                // whole write-then-read runs again. A write that failed with
                                // 80c200 has transactionResult false and goes through the sleep
                                // branch, which repeats both.
                                if (request.RequestType == RequestType.Transaction_WriteRead && transactionResult)
                                {
                                    // if writeRead repeat read
                                    repeat = RepeatReadRequest(request);
                                }
                                else
                                {
                                    // With the default 400, five retries pause 500, 600, 700, 800
                                    // and 900 ms.
                                    m_SWaitTime+=100;
                                    Thread.Sleep(WaitTimeAfterWrite+m_SWaitTime);
                                }
                            }
                        }
                    } while (repeat);

                    // The last reply seen decides the result. EvaluateError is run again on that
                    // same reply, except after a failed send, whose ApiFailed or write error is
                    // kept.
                    if (!transactionResult || !m_FdtEvent.LastResponseState)
                    {
                        if (transactionResult) EvaluateError(request);
                        RequestProcessed(request);
                        continue;
                    }

                    request.LastError.ErrorType = ProfibusErrorType.NoError;
                    request.LastError.ErrorCode = "";
                    request.Success = true;
                    // Null for replies other than a successful read, since only those carry Data.
                    request.ResponseData = m_FdtEvent.LastResponseData;
                    RequestProcessed(request);

                }
            }

            // Reached only once StopProcess is set; the shared flag is released here even if this
            // dispatcher never claimed it.
            ReleaseFdtCommunication();
            SetToStopped();
        }

        /// <summary>
        /// Pauses, then re-sends only the read up to 11 times (10 retries), each time on "80c200".
        /// Each 80c200 adds 200 ms, so from m_SWaitTime 0 the pauses run 400, 600, 800 and so on.
        /// Any other error gets one pause and ends the loop.
        /// </summary>
        private bool RepeatReadRequest(ProfibusRequest request)
        {
            System.Threading.Thread.Sleep(WaitTimeAfterWrite + m_SWaitTime);
            var repeatCount = 10;
            bool repeat;
            do
            {
                if (!SendReadOrWriteRequest(request))
                {
                    // A failed send leaves ApiFailed on the request, and true makes the caller run
                    // the whole write-then-read again.
                    return true; // will read in the general loop
                };

                m_FdtEvent.WaitForResponse(m_Timeout, request.TransactionId);

                EvaluateError(request);

                repeat = (repeatCount-- > 0) &&
                     request.LastError.ErrorType == ProfibusErrorType.ErrorCode &&
                     request.LastError.ErrorCode == "80c200";
                if (request.LastError.ErrorType != ProfibusErrorType.NoError)
                {
                    if (request.LastError.ErrorCode == "80c200")
                    {
                        m_SWaitTime += 200;
                    }
                    Thread.Sleep(WaitTimeAfterWrite + m_SWaitTime);
                }
            } while (repeat);

            // Any error left after the last read makes the outer loop try again.
            return request.LastError.ErrorType != ProfibusErrorType.NoError;
        }

        /// <summary>
        /// A rejected call records ApiFailed and returns false; the reply is awaited by the caller,
        /// not here.
        /// </summary>
        private bool SendReadOrWriteRequest(ProfibusRequest request)
        {
            if (!m_FdtCommunication.TransactionRequest(request.TransactionId, request.RequestXml))
            {
                request.LastError.ErrorType = ProfibusErrorType.ApiFailed;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends the write under the Pre ids and waits for its reply here. If the write failed,
        /// EvaluateError runs now, because the caller skips it when this returns false. On success
        /// it pauses and sends the read, whose reply the caller awaits.
        /// </summary>
        private bool SendWriteAndReadRequest(ProfibusRequest request)
        {
            if (!m_FdtCommunication.TransactionRequest(request.PreTransactionId, request.PreRequestXml))
            {
                request.LastError.ErrorType = ProfibusErrorType.ApiFailed;
                return false;
            }

            m_FdtEvent.WaitForResponse(m_Timeout, request.PreTransactionId);

            if (!m_FdtEvent.LastResponseState)
            {
                EvaluateError(request);
                return false;
            }

            // pause before reading back
            System.Threading.Thread.Sleep(WaitTimeAfterWrite+m_SWaitTime);

            if (!m_FdtCommunication.TransactionRequest(request.TransactionId, request.RequestXml))
            {
                request.LastError.ErrorType = ProfibusErrorType.ApiFailed;
                return false;
            }

            return true;
        }

        private bool SendConnectRequest(ProfibusRequest request)
        {
            // m_FdtEvent is handed to the server as the callback object for this connection, so
            // its reply and later events reach the FdtEvent callbacks.
            if (!m_FdtCommunication.ConnectRequest(m_FdtEvent, request.TransactionId, m_ProtocolId, request.RequestXml))
            {
                request.LastError.ErrorType = ProfibusErrorType.ApiFailed;
                return false;
            }

            return true;
        }

        private bool SendDisconnectRequest(ProfibusRequest request)
        {
            if (!m_FdtCommunication.DisconnectRequest(request.TransactionId, request.RequestXml))
            {
                request.LastError.ErrorType = ProfibusErrorType.ApiFailed;
                return false;
            }

            return true;
        }

        private void RequestProcessed(ProfibusRequest request)
        {
            request.Completed();
        }

        /// <summary>
        /// Runs the connect through the queue and worker and blocks in EndRequest; the result comes
        /// from Connected, which OnConnectResponse sets.
        /// </summary>
        private bool Connect()
        {
            if (!m_FdtEvent.Connected)
            {
                var connectRequest = new ProfibusConnectRequest(m_DeviceReference, "2", "0");

                BeginRequest(connectRequest);
                EndRequest(connectRequest);
            }
            return m_FdtEvent.Connected;
        }

        private void Disconnect()
        {
            if (m_FdtEvent.Connected)
            {
                // Uses the reference returned by the connect reply, so it disconnects the
                // connection that was actually opened.
                var disconnectRequest = new ProfibusDisconnectRequest(m_FdtEvent.CommunicationReference, "2", "0");

                BeginRequest(disconnectRequest);
                EndRequest(disconnectRequest);
            }
        }

        /// <summary>
        /// Resets the error, then sorts the last reply into one type. A timed-out wait with no
        /// abort has a null communication error and an empty error code, so it becomes Internal. An
        /// abort becomes CommunicationError with Abort. A reply with errorCode "80c200" becomes
        /// ErrorCode carrying that code.
        /// </summary>
        private void EvaluateError(ProfibusRequest request)
        {
            request.LastError.CommunicationError = ProfibusCommunicationErrorType.NoError;
            request.LastError.ErrorType = ProfibusErrorType.NoError;
            request.LastError.ErrorCode = "";

            if (!m_FdtEvent.LastResponseState)
            {
                if (!String.IsNullOrEmpty(m_FdtEvent.LastResponseCommunicationError))
                {
                    request.LastError.ErrorType = ProfibusErrorType.CommunicationError;
                    switch (m_FdtEvent.LastResponseCommunicationError)
                    {
                        case "timeout":
                            request.LastError.CommunicationError = ProfibusCommunicationErrorType.Timeout;
                            break;
                        case "noConnection":
                            request.LastError.CommunicationError = ProfibusCommunicationErrorType.NoConnection;
                            break;
                        case "abort":
                            request.LastError.CommunicationError = ProfibusCommunicationErrorType.Abort;
                            break;
                        default:
                            // Any communication error text other than the three known ones is
                            // mapped to UnknownError.
                            request.LastError.CommunicationError = ProfibusCommunicationErrorType.UnknownError;
                            break;
                    }
                }
                else
                {
                    if (!String.IsNullOrEmpty(m_FdtEvent.LastResponseErrorCode))
                    {
                        request.LastError.ErrorType = ProfibusErrorType.ErrorCode;
                        request.LastError.ErrorCode = m_FdtEvent.LastResponseErrorCode;
                    }
                    else
                    {
                        request.LastError.ErrorType = ProfibusErrorType.Internal;
                    }
                }
            }
            else
            {
                request.LastError.ErrorType = ProfibusErrorType.NoError;
            }
        }

    }
}
