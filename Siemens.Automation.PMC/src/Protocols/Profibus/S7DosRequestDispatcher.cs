/*
 * Runs Profibus data set reads and writes for one slave address over an S7Dos connection on a
 * dedicated background worker thread. Callers queue requests with BeginRequest and wait with
 * EndRequest; the worker dequeues them one at a time, runs the matching S7Dos calls through
 * SendRequest and signals Completed on each. Open and CloseConnection take m_StartUpGuard and then
 * m_S7DosGuard, and every S7Dos call in SendRequest holds m_S7DosGuard, so setup, teardown and
 * transfers never overlap. Stopping sets a locked flag that the worker checks between dequeue
 * waits, then joins or aborts the thread.
 */
using System;
using System.Linq;
using System.Threading;
using Siemens.Automation.PMC.S7DosApi;

// ReSharper disable once CheckNamespace
namespace Siemens.Automation.PMC.Protocols.Profibus {
public class S7DosRequestDispatcher : ProfibusRequestDispatcher, IDisposable {
    #region Fields

    readonly ProfibusError m_DispatcherError;
    /// <summary>
    /// Pause in milliseconds between retries while the device reports busy.
    /// </summary>
    const int WaitTimeInMsWhenBusy = 100;
    /// <summary>
    /// Serves both as the total retry window of SendRequest and as the join wait when stopping the
    /// worker, in milliseconds.
    /// </summary>
    const double SendRequestTimeout = 4000;

    readonly BlockingQueue<ProfibusRequest> m_RequestsToProcess;
    bool m_StopProcess;
    readonly Thread m_WorkerThread;

    S7DosDirectProfibusConnection m_S7DosConnection;
    readonly object lockObj = new object();
    
    readonly int m_Timeout;
    readonly int m_ProfibusAddress;
    readonly ushort m_S7DosTimeout;

    /// <summary>
    /// Pause in milliseconds between the write and the read of a write-read request.
    /// </summary>
    const int WAIT_AFTER_WRITE = 200;
    #endregion //Fields

    #region Properties(public)

    public override bool Connected => m_S7DosConnection != null && m_S7DosConnection.Connected;

    public override ProfibusError DispatcherError => m_DispatcherError;

    #endregion //Properties(public)

    #region Properties(private)

    bool StopProcess {
        get {
            lock (lockObj) {
                return m_StopProcess;
            }
        }
        set {
            lock (lockObj) {
                m_StopProcess = value;
            }
        }
    }
    #endregion //Properties(private)

    #region lockObjects

    readonly object m_S7DosGuard = new object();
    readonly object m_StartUpGuard = new object();

    #endregion //lockObjects

    #region constructors

    /// <summary>
    /// Private: instances come only from Create. The worker thread starts here, before any
    /// connection is opened, and waits for queued requests.
    /// </summary>
    S7DosRequestDispatcher(int profibusAddress, ushort timeout) {
        m_RequestsToProcess = new BlockingQueue<ProfibusRequest>();
        m_Timeout = 60000;

        m_ProfibusAddress = profibusAddress;
        m_S7DosTimeout = timeout;

        m_DispatcherError = new ProfibusError();
        m_WorkerThread = new Thread(ProcessRequest){Name = "S7DosRequestDispatcher::addr(" + profibusAddress + ")", IsBackground = true};
        m_WorkerThread.Start();
    }

    #endregion //constructors

    #region Factories

    /// <summary>
    /// Reuses the dispatcher record already registered for deviceGuid, or registers a new
    /// dispatcher with its own worker thread, and returns the last entry of that record's
    /// References.
    /// </summary>
    public static int Create(string deviceGuid, int profibusAddress, ushort timeout, out ProfibusRequestDispatcherRercord dispatcherRercord) {
        dispatcherRercord =
            GetDispatcherRecord(deviceGuid) ??
            CreateNewDispatcherRecord(deviceGuid, new S7DosRequestDispatcher(profibusAddress, timeout));

        return dispatcherRercord.References.Last();
    }

    #endregion
    
    #region IDisposable

    public void Dispose() {
        StopWorkerThread();
    }

    #endregion //IDisposable

    #region Methods

    /// <summary>
    /// Returns the slave address as text on success and an empty string on failure. The connection
    /// object is created once and kept, while Connect runs on every call.
    /// </summary>
    public override string Open() {
            lock (m_StartUpGuard) {
                try {
                    lock (m_S7DosGuard) {
                        if (m_S7DosConnection == null) {
                             m_S7DosConnection = new S7DosDirectProfibusConnection(m_ProfibusAddress, m_S7DosTimeout);    
                        }

                       
                        m_S7DosConnection.Connect();
                        uint slave_unavailable;
                        // A null diagnosis result counts as failure, and the connection is closed
                        // again.
                        if (S7DosConnection.SlaveDiagnose(m_ProfibusAddress, out slave_unavailable) == null) {
                            CloseConnection();
                            return string.Empty;
                        }
                    }
                }
                catch (S7DosException e) {
                    // Connection errors go to the dispatcher's shared error as InitError, not to a
                    // request.
                    m_DispatcherError.ErrorType = ProfibusErrorType.InitError;
                    m_DispatcherError.ErrorCode = e.DPTErrorCodes.ToErrorCodeString();
                    CloseConnection();
                    return string.Empty;
                }
                return m_ProfibusAddress.ToString();
            }
        }

    public override void BeginRequest(ProfibusRequest request) {
        // Reset runs before the request is queued, so the worker only ever picks up a request that
        // has been reset.
        request.Reset();
        m_RequestsToProcess.Enqueue(request);
    }

    public override void EndRequest(IAsyncResult request) {
        if (m_WorkerThread == null) {
            return;
        }
        // With m_Timeout at 60000 this gives 60, and the pre-decrement allows 59 one-second waits.
        // The wait therefore ends after about 59 s even if the request has not completed. Windows
        // Forms messages are pumped between waits.
        int loops = m_Timeout >= 1000 ? m_Timeout / 1000 : 1;
        while (--loops > 0) {
            if (request.AsyncWaitHandle.WaitOne(1000)) {
                break;
            }
            System.Windows.Forms.Application.DoEvents();
        }
    }

    void StopWorkerThread() {
        StopProcess = true;
        // The worker sees the flag only after its current dequeue wait or request ends; if the
        // thread has not ended within 4000 ms it is aborted.
        bool joined = m_WorkerThread.Join((int)SendRequestTimeout);
        if (!joined) {
            m_WorkerThread.Abort();
        }
    }

    /// <summary>
    /// Setting the field to null also makes any later SendRequest end without calling S7Dos.
    /// </summary>
    public void CloseConnection() {
        lock (m_StartUpGuard) {
                lock (m_S7DosGuard) {
                    if (m_S7DosConnection != null) {
                        m_S7DosConnection.Disconnect();
                    }
                    m_S7DosConnection = null;
                }
            }
        }

    protected override void Close() {

        try {
            StopWorkerThread();
            CloseConnection();
        }
        catch (S7DosException e) {
            m_DispatcherError.ErrorType = ProfibusErrorType.InitError;
            m_DispatcherError.ErrorCode = e.DPTErrorCodes.ToErrorCodeString();
        }

        // Dispose calls StopWorkerThread again; Join on a thread that has already ended returns at
        // once.
        Dispose();
        }

    void ProcessRequest() {

        while (!StopProcess) {

            //get command from the record
            bool isTimedOut;
            // The timed wait lets the loop recheck StopProcess even when no request arrives.
            var currentRequest = m_RequestsToProcess.Dequeue(1000, out isTimedOut);

            if (isTimedOut || currentRequest == null) {
                continue;
            }

            switch (currentRequest.RequestType) {
                case RequestType.Transaction_Read:
                    ReadDataset(currentRequest as ProfibusReadRequest);
                    break;
                case RequestType.Transaction_Write:
                    WriteDataset(currentRequest as ProfibusWriteRequest);
                    break;
                case RequestType.Transaction_WriteRead:
                    WriteReadDataset(currentRequest as ProfibusFlexibleAccessRequest);
                    break;
                default:
                    // Any other request type throws out of the worker loop.
                    throw new ArgumentOutOfRangeException();
            }

            // Completed is signalled after failed transfers as well; the outcome is in Success and
            // LastError.
            currentRequest.Completed();
        }
    }

    /// <summary>
    /// Runs the action at least once and repeats it only while S7Dos reports the device busy. It
    /// sleeps 100 ms between tries until 4000 ms have passed since the first try, so a steadily
    /// busy device gets at most about 40 tries. Returns true only if an attempt finished without an
    /// exception.
    /// </summary>
    bool SendRequest(Action s7DosAction, ProfibusRequest request) {
        //between this launching of first command and the end with timeout SendRequestTimeout
        bool repeat;
        bool success = false;
        var start = DateTime.UtcNow;
        do {
            try {
                // The lock covers only the call, not the sleep, so Open and CloseConnection can
                // run between retries.
                lock (m_S7DosGuard) {
                    if (m_S7DosConnection==null) {
                        break; //currently our application is closing, break
                    }
                    s7DosAction.Invoke();
                }
                repeat = false;
                success = true;
            }
            catch (S7DosException exception) {
                repeat = exception.DPTErrorCodes.IsDeviceBusy; 
                if (repeat) {
                    Thread.Sleep(WaitTimeInMsWhenBusy);
                }
                else {
                    // A non-busy S7Dos error ends the retries: DPT error codes are classed as
                    // communication errors, all others as S7Dos errors.
                    request.LastError.ErrorType
                        = exception.S7DosErrorCode.IsDptErrorCode
                        ? ProfibusErrorType.CommunicationError
                        : ProfibusErrorType.S7DosError;
                    request.LastError.ErrorCode = exception.DPTErrorCodes.ToErrorCodeString();
                    break;
                }
            }
            catch (Exception) {
                // Any other exception ends the attempt as a failure without setting LastError.
                break;
            }
            if (!repeat) {
                break;
            }
        } while ((DateTime.UtcNow - start).TotalMilliseconds < SendRequestTimeout);

        return success;
    }

    
    void WriteDataset(ProfibusWriteRequest request) {
        
        request.Success = SendRequest(() => {
                // SlotNr and DatasetNumber are strings; byte.Parse throws on text outside 0-255,
                // which SendRequest catches and reports as a failed request.
                m_S7DosConnection.WriteDataSet(byte.Parse(request.SlotNr), byte.Parse(request.DatasetNumber), request.DataToWrite);
            }, request);
    }

    void ReadDataset(ProfibusReadRequest request) {

        request.Success = SendRequest(() => {
                request.ResponseData = m_S7DosConnection.ReadDataset(byte.Parse(request.SlotNr), byte.Parse(request.DatasetNumber));                
            }, request);
    }

    void WriteReadDataset(ProfibusFlexibleAccessRequest request) {

        request.Success = SendRequest(() => {
                m_S7DosConnection.WriteDataSet(byte.Parse(request.SlotNr), byte.Parse(request.DatasetNumber), request.PreRequestDataToWrite);
            }, request);

        // The pause runs even when the write failed.
        Thread.Sleep(WAIT_AFTER_WRITE);

        // The read uses the same slot and data set and is skipped if the write failed.
        if (request.Success) {
            request.Success = SendRequest(() => {
                request.ResponseData = m_S7DosConnection.ReadDataset(byte.Parse(request.SlotNr), byte.Parse(request.DatasetNumber));
            }, request);
        }
    }

    #endregion //Methods

}
}
