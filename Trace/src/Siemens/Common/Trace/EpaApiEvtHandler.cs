using System;
using System.Threading;
using System.Diagnostics;
using Microsoft.Win32.SafeHandles;

namespace Siemens.Common.Trace{
    /// <summary>
    /// kapselt Funktionalität, die von s7EpaApi bereitgestellt wird
    /// bei EventCallback werden dann jeweils die entsprechenden Counter erhöht
    /// CheckEpaApiManagerEventCounter ermöglicht es PlugIn-Processes auf eingetretene Ereignisse
    /// zu reagieren und evtl. veraltete Daten zu löschen
    /// z.B. fehlschlagende Methodenaufrufe, die aber anschliessend wieder erfolgreich sind
    /// </summary>

    public class EpaApiEvtHandler{

        
        /// <summary>
        /// Timeout Werte für Monitoring from EpaApiEvent-Thread and its Shutdown
        /// </summary>
        public enum TOValues : int{
            /// <summary>
            /// 5s Timeout-Wert fuer Monitoring of EpaApiEvent-Thread
            /// </summary>
            ToThreadCheckMs  = 5000,
            /// <summary>
            /// 10s  Timeout-Wert bei Shutdown EpaApiEvent-Thread
            /// </summary>
            ToFinishThreadMs = 10000
        }
    
        /// <summary>
        /// Reports false until the watch thread has both native handles, and again after the wait
        /// loop ends on an unexpected result or an exception.
        /// </summary>
        public bool bIsOk { get { return bisOkay; } }

        //
        // ShutDownEvt organisieren
        public AutoResetEvent AutoResetShutDownEvt;
        private bool bisOkay;

        private Thread evtThread;

        /// <summary>
        /// Each count only ever grows. Plug-ins compare it with their own snapshot, so the actual
        /// number matters less than whether it changed.
        /// </summary>
        private long s7DosLogDevEvtCounter = 0;
        private long s7DosLogNameEvtCounter = 0;

        /// <summary>
        /// letzten aus unserer Sicht den "veralteten" Wert
        /// neuen setzten wenn wir Event bekommen haben
        /// </summary>
        public long gs_S7DosLogDevEvtCounter{
            // Interlocked.Read gives an untorn 64-bit read even in a 32-bit process while the
            // watch thread is incrementing.
            get {
                return Interlocked.Read(ref s7DosLogDevEvtCounter); }
            // Whatever value is assigned is ignored. Any assignment adds one atomically, so "x =
            // 1" twice gives 2, not 1.
            set { 
                Interlocked.Increment(ref s7DosLogDevEvtCounter); }
        }

        /// <summary>
        /// letzten aus unserer Sicht den "veralteten" Wert
        /// neuen setzten wenn wir Event bekommen haben
        /// </summary>
        public long gs_S7DosLogNameEvtCounter{
            get {
                return Interlocked.Read(ref s7DosLogNameEvtCounter); }
           set { 
                Interlocked.Increment(ref s7DosLogNameEvtCounter); }
        }

        // --------------------------------------------------
        /// <summary>
        /// ctor
        /// </summary>
        public EpaApiEvtHandler(){
            // Remains false until EvtThreadProc has got both native handles. FinishTread uses
            // this and whether the thread is alive to tell whether there is anything to shut down.
            this.bisOkay = false;
            AutoResetShutDownEvt = new AutoResetEvent(false);

            this.clearEvtCounters();
            this.bThreadMustStop = false;

            // The background flag means the thread does not keep the process alive if FinishTread
            // is never called.
            evtThread = new Thread (new ThreadStart(EvtThreadProc));
            evtThread.IsBackground = true;
            // The following loop spins until the thread starts. It does not wait for the handles
            // to be set up, so bIsOk can still be false when the constructor returns.
            evtThread.Start();
            // wait until Thread is running
            while (!evtThread.IsAlive);


        }
        // === public Member ====================================================
        
        public void FinishTread(){

            // sofern wir initialisert sind - können wir wieder herunterfahren sofern Thread noch läuft
            if (EpaApiEvent.epaApiEvtHandler != null && (EpaApiEvent.epaApiEvtHandler.bIsOk || this.evtThread.IsAlive)) { 
                // stop the thread
                this.AutoResetShutDownEvt.Set();
                // The flag is a fallback for the timeout branch in case the auto-reset shutdown
                // event was already consumed. WaitAny checks the flag at least once every
                // ToThreadCheckMs (5 s).
                this.bThreadMustStop = true;
                // Waits at most 10 s. If the thread has not finished by then, the native libraries
                // are still freed below.
                this.evtThread.Join((int) TOValues.ToFinishThreadMs);

                // This runs after the join so the thread is no longer waiting on handles from
                // these libraries, as long as it ended within the timeout.
                EpaApiEvent.FreeS7EpaApi_and_S7OtbxdxDLL();

                Siemens.Common.Trace.LoggerImpl.LOGFx(
                    LoggerImpl.I.I5, LoggerImpl.C.Comset, LoggerImpl.L.M,
                    "S7EpaApi,FinishTread: Notify-Thread has been finished");    
            }
        }


        // === helper =================================================
        private void clearEvtCounters(){
            // Only the constructor calls this, before the thread starts, so plain writes are
            // enough here.
            this.s7DosLogDevEvtCounter  = 0;
            this.s7DosLogNameEvtCounter = 0;
        }
        
        
        /// <summary>
        /// EvtThreadProc checks for Event changes of DosLogDev and DosLogName.
        /// S7EpaApi.dll supplies event functionality
        /// ---------------------------------------------------------------------
        /// eventName           = CSLogDevEvt
        /// logPath             = (empty string) 
        /// eventType           = DosLogDev
        /// bsubTree            = true
        /// dwNotifyFilter      = 0
        /// if an event will happen additional information is stored in eventName
        /// ---------------------------------------------------------------------
        /// eventName           = CSLogNameEvt
        /// logPath             = (empty string)
        /// eventType           = DosLogName
        /// bsubTree            = true
        /// dwNotifyFilter      = 0
        /// additional information is stored in eventName 
        /// For a more precise description look into S7EpaApi manual
        /// </summary>
        private void EvtThreadProc(){
            // The "Global\\" prefix puts the named events in the global kernel namespace, so they
            // are shared across sessions.
            string s7strDosLogDevEvtName    = "Global\\CSLogDevEvt";
            string s7strDosLogNameEvtName   = "Global\\CSLogNameEvt";

            IntPtr hS7EpaApiLogDevEvt, hS7EpaApiLogNameEvt;

            // Initialize watch events!
            hS7EpaApiLogDevEvt  = EpaApiEvent.LogDeviceNotifyChange("", true, 0, s7strDosLogDevEvtName);
            // An empty path, watchSubtree true and filter 0 are passed as described in the summary
            // above. A return of IntPtr.Zero means no handle.
            hS7EpaApiLogNameEvt = EpaApiEvent.LogNameNotifyChange("", true, 0, s7strDosLogNameEvtName);

            // If either handle is missing, the thread exits without ever setting bisOkay. Counters
            // then stay at 0 and FinishTread does nothing.
            if (hS7EpaApiLogDevEvt == IntPtr.Zero || hS7EpaApiLogNameEvt == IntPtr.Zero){
                Siemens.Common.Trace.LoggerImpl.LOG3Fx(
                    LoggerImpl.I.I5, LoggerImpl.C.Comset, LoggerImpl.L.DE,
                    "*S7EpaApi,EvtThreadProc: could not get all event handles");
                if (hS7EpaApiLogDevEvt != IntPtr.Zero) new SafeWaitHandle(hS7EpaApiLogDevEvt, true).Dispose();
                if (hS7EpaApiLogNameEvt != IntPtr.Zero) new SafeWaitHandle(hS7EpaApiLogNameEvt, true).Dispose();
            }
            else { 
                Siemens.Common.Trace.LoggerImpl.LOG3Fx(
                    LoggerImpl.I.I5, LoggerImpl.C.Comset, LoggerImpl.L.M,
                    "S7EpaApi,EvtThreadProc: log dev hdl = {0}, log name hdl = {1}",
                    hS7EpaApiLogDevEvt, hS7EpaApiLogNameEvt
                    );
                
                // These events are created only to hold a native handle. Their own OS handles are
                // released when SafeWaitHandle is replaced below.
                EventWaitHandle logDevEvtHandle   = new AutoResetEvent(false);
                EventWaitHandle logNameEvtHandle  = new AutoResetEvent(false);

                // ownsHandle is true, so the native event handles are closed when these wrappers
                // are disposed or finalized.
                SafeWaitHandle myLogDevSafeWaitHandle = new SafeWaitHandle(hS7EpaApiLogDevEvt, true);
                SafeWaitHandle myLogNameSafeWaitHandle = new SafeWaitHandle(hS7EpaApiLogNameEvt, true);

                logDevEvtHandle.SafeWaitHandle   = myLogDevSafeWaitHandle;
                logNameEvtHandle.SafeWaitHandle  = myLogNameSafeWaitHandle;

                // these may be monitored !
                WaitHandle[] waitHandle = new WaitHandle[3];

                // The array order sets the WaitAny return codes: 0 for log device, 1 for log name,
                // 2 for shutdown. The branches below depend on this order.
                waitHandle[0] = logDevEvtHandle;
                waitHandle[1] = logNameEvtHandle;
                waitHandle[2] = this.AutoResetShutDownEvt;

                bool bThreadLoop = true;
                bisOkay = true;
                while (bThreadLoop){
                    try { 
                        // WaitAny returns the lowest signalled index, so a log device change takes
                        // priority over a pending shutdown within the same wait.
                        int theEvtIdCounter = WaitHandle.WaitAny(waitHandle, (int)TOValues.ToThreadCheckMs);

                        if (theEvtIdCounter == 0){
                            Siemens.Common.Trace.LoggerImpl.LOG3Fx(
                                LoggerImpl.I.I5, LoggerImpl.C.Comset, LoggerImpl.L.M,
                                "S7EpaApi,EvtThreadProc: Logdev changed ({0})",
                                this.gs_S7DosLogDevEvtCounter );
                            // The counter is logged before it is incremented, so the logged number
                            // is the value before this change.
                            this.gs_S7DosLogDevEvtCounter = 1;
                        }
                        else { 
                            if (theEvtIdCounter == 1){
                                this.gs_S7DosLogNameEvtCounter = 1;
                            }
                            else {
                                if (theEvtIdCounter == 2){
                                    // stopped by event
                                    Siemens.Common.Trace.LoggerImpl.LOG3Fx(
                                        LoggerImpl.I.I5, LoggerImpl.C.Comset, LoggerImpl.L.DE,
                                        "*S7EpaApi,EvtThreadProc: WaitAny -> is stopped by event");
                                    
                                    bThreadLoop = false;
                                }
                                else {
                                    // A timeout without the stop flag just loops again. Its only
                                    // purpose is to poll bThreadMustStop regularly.
                                    if (theEvtIdCounter == WaitHandle.WaitTimeout){
                                        // stopped by flag
                                        if (this.bThreadMustStop){
                                            Siemens.Common.Trace.LoggerImpl.LOG3Fx(
                                                LoggerImpl.I.I5, LoggerImpl.C.Comset, LoggerImpl.L.DE,
                                                "*S7EpaApi,EvtThreadProc: WaitAny -> is stopped by flag");    
                                            
                                            bThreadLoop = false;    
                                        }
                                    }
                                    else{
                                        Siemens.Common.Trace.LoggerImpl.LOG3Fx(
                                            LoggerImpl.I.I5, LoggerImpl.C.Comset, LoggerImpl.L.DE,
                                            "*S7EpaApi,EvtThreadProc: WaitAny -> is stopped by not expected result");    
                                        
                                        // An unexpected WaitAny result ends the thread and clears
                                        // bIsOk. Plug-ins then treat every cache as stale.
                                        bisOkay = false;
                                        bThreadLoop = false;                                     
                                    }
                                }
                            }
                        }
                    } catch (Exception e){
                        Siemens.Common.Trace.LoggerImpl.LOG3Fx(
                            LoggerImpl.I.I5, LoggerImpl.C.Comset, LoggerImpl.L.EX,
                            "*S7EpaApi,EvtThreadProc: excp ({0})",
                            e.Message);
                        
                        // Any exception ends the loop for good. Nothing restarts the thread.
                        bisOkay = false;
                        bThreadLoop = false;
                    }
                }
            }
        }

        /// <summary>
        /// Volatile because it is written by the caller of FinishTread and read on the watch
        /// thread.
        /// </summary>
        private volatile bool bThreadMustStop;
    }
}
