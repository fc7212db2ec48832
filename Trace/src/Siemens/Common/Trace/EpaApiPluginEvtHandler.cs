using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Siemens.Common.Trace{
    /// <summary>
    /// kapselt Funktionalität, die für PlugIns besonders interessant ist, wenn Events auftreten
    /// bei EventCallback werden dann jeweils die entsprechenden Counter erhöht
    /// CheckEpaApiManagerEventCounter ermöglicht es PlugIn-Processes auf eingetretene Ereignisse
    /// zu reagieren und evtl. veraltete Daten zu löschen
    /// z.B. fehlschlagende Methodenaufrufe, die aber anschliessend wieder erfolgreich sind
    /// </summary>

    public class EpaApiPluginEvtHandler{
        
        /// <summary>
        /// These are this plug-in's snapshots of the handler counters. A difference means a change
        /// happened since the last check.
        /// </summary>
        private long logDevEvtCounter, LogNameEvtCounter;
        private object theLock;
        private bool bIsOkay;
        
        /// <summary>
        /// The dictionaries are public and reachable without theLock. Only access through the
        /// methods of this class is serialized.
        /// </summary>
        public Dictionary<string, Object> logDevDct, logNameDct;
        
        public bool bIsok { get { return bIsOkay; } }
        
        /// <summary>
        /// ctor
        /// </summary>
        public EpaApiPluginEvtHandler(){
            
            theLock = new object();
            logDevEvtCounter = LogNameEvtCounter = 0;

            logDevDct = new Dictionary<string,Object>();
            logNameDct = new Dictionary<string,Object>();

            this.bIsOkay = true;
        }

        /// <summary>
        /// Prüfen ob es PlugIn-Relevante Ereignisse gab? 
        /// Nur dann localLogDevCounter bzw. localLogNameCounter aktualisieren
        /// return: true wenn es eine Änderung (zwischenzeitliches Event)
        /// </summary>
        /// <param name="theEvtType"></param>
        /// <returns></returns>
        public bool CheckEpaApiManagerEventCounter(EpaApiEvtType theEvtType){
            bool retValue = false;
            bool bReadOnly = false;
            lock (theLock){     
            
                // If the global handler is missing or no longer working, no change can be
                // detected, so every call clears both caches and reports a change.
                if (EpaApiEvent.epaApiEvtHandler != null){
                    if (EpaApiEvent.epaApiEvtHandler.bIsOk){
                        bReadOnly = true;
                    }
                    else{
                        Siemens.Common.Trace.LoggerImpl.LOG3Fx(
                            LoggerImpl.I.I5, LoggerImpl.C.Comset, LoggerImpl.L.DE,
                            "*S7EpaApi,CheckEpaApiManagerEventCounter: evt handler no more working");
                        bReadOnly = false;
                    }                     
                }
                else {
                    Siemens.Common.Trace.LoggerImpl.LOG3Fx(
                            LoggerImpl.I.I5, LoggerImpl.C.Comset, LoggerImpl.L.DE,
                            "*S7EpaApi,CheckEpaApiManagerEventCounter: epaApiEvtHandler is null");
                    bReadOnly = false;
                }
            
                if (bReadOnly){
                    if (theEvtType == EpaApiEvtType.LogDev){    
                        // Two separate reads of the live counter. An event arriving between them
                        // gets recorded, but the cache is not cleared for that one yet.
                        if (logDevEvtCounter != EpaApiEvent.epaApiEvtHandler.gs_S7DosLogDevEvtCounter){
                            logDevDct.Clear();
                            logDevEvtCounter = EpaApiEvent.epaApiEvtHandler.gs_S7DosLogDevEvtCounter;
                            Siemens.Common.Trace.LoggerImpl.LOG3Fx(
                                LoggerImpl.I.I5, LoggerImpl.C.Comset, LoggerImpl.L.EX,
                                "*S7EpaApi,CheckEpaApiManagerEventCounter: LogDev with changes ({0})", 
                                this.logDevEvtCounter);
                            retValue = true;
                        }
                    }
                    else { 
                        // Any value other than LogDev takes this path, not only LogName.
                        if (this.LogNameEvtCounter != EpaApiEvent.epaApiEvtHandler.gs_S7DosLogNameEvtCounter){
                            this.logNameDct.Clear();
                            this.LogNameEvtCounter = 
                                EpaApiEvent.epaApiEvtHandler.gs_S7DosLogNameEvtCounter;
                            Siemens.Common.Trace.LoggerImpl.LOG3Fx(
                                LoggerImpl.I.I5, LoggerImpl.C.Comset, LoggerImpl.L.EX,
                                "*S7EpaApi,CheckEpaApiManagerEventCounter: LogName with changes ({0})", 
                                this.LogNameEvtCounter);
                            retValue = true;
                        }
                    }
                }
                else { 
                    this.logDevDct.Clear();
                    this.logNameDct.Clear();
                    retValue = true;
                }
            }
            return retValue;
        }

        /// <summary>
        /// Von jeder API können Schlüssel unterschiedlich aufgebaut sein.
        /// Deshalb muss man sich um die Eindeutigkeit selbst kümmern, 
        /// indem man die API-Schlüssel zusammenfügt
        /// </summary>
        /// <param name="fctName"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public string BuildUniqueKeyFromFctNameAndParams(string fctName, params string[] param){
            // Example: fctName "F" with params "a", null, "b" gives "F#1:a#-#1:b". Each entry
            // carries its length and null entries are marked, so ("a", null) and (null, "a")
            // give different keys. A null params array throws.
            StringBuilder strBuilder = new StringBuilder(fctName);
            int n_parms;
            int curPos;
            
            lock (theLock){   
                n_parms = param.Length;
                for (curPos = 0; curPos < n_parms; curPos++){
                    strBuilder.Append("#");
                    if (param[curPos]!= null){
                        strBuilder.Append(param[curPos].Length);
                        strBuilder.Append(":");
                        strBuilder.Append(param[curPos]);
                    }
                    else {
                        strBuilder.Append("-");
                    }
                }
            }
            return strBuilder.ToString();
        }

        /// <summary>
        /// Daten aus LogDevDict lesen, wenn Schlüssel gefunden wird und ein Objekt zurückliefern
        /// das dann im PlugIn typisiert werden kann.
        /// </summary>
        /// <param name="strKey"></param>
        /// <returns></returns>
        public Object ReadObjectFromLogDevDict(string strKey){
            Object retObj = null;
            lock (theLock){
                // A null key throws ArgumentNullException here, outside the try block, so the
                // exception goes to the caller.
                if (logDevDct.ContainsKey(strKey)){
                    try{
                        retObj = logDevDct[strKey];
                    }
                    catch (Exception e) {
                        // A read failure throws away the whole cache instead of leaving it in a
                        // questionable state.
                        logDevDct.Clear();
                        Siemens.Common.Trace.LoggerImpl.LOG3Fx(
                            LoggerImpl.I.I5, LoggerImpl.C.Comset, LoggerImpl.L.EX,
                            "*S7EpaApi,ReadObjectFromLogDevDict: excp ({0})",
                            e.ToString());
                    }
                }
            }
            return retObj;
        } 

        /// <summary>
        /// Daten aus LogNameDict lesen, wenn Schlüssel gefunden wird und ein Objekt zurückliefern
        /// das dann im PlugIn typisiert werden kann.
        /// </summary>
        /// <param name="strKey"></param>
        /// <returns></returns>
        public Object ReadObjectFromLogNameDict(string strKey){
            Object retObj = null;
            lock (theLock){
                if (logNameDct.ContainsKey(strKey)){
                    try{
                        retObj = logNameDct[strKey];
                    }
                    catch (Exception e) {
                        logNameDct.Clear();
                        Siemens.Common.Trace.LoggerImpl.LOG3Fx(
                            LoggerImpl.I.I5, LoggerImpl.C.Comset, LoggerImpl.L.EX,
                            "*S7EpaApi,ReadObjectFromLogNameDict: excp ({0})",
                            e.ToString());
                    }
                }
            }
            return retObj;
        }

        /// <summary>
        /// Daten speichern in LogDevDict
        /// </summary>
        /// <param name="strKey"></param>
        /// <param name="obj"></param>
        public void StoreObjectInLogDevDict(string strKey, Object obj){
            lock (theLock){
                try{
                    // The indexer adds or replaces, so storing a duplicate key overwrites the
                    // earlier value. A null key throws and clears the cache.
                    logDevDct[strKey] = obj;
                }
                catch (Exception e) {
                    logDevDct.Clear();
                    Siemens.Common.Trace.LoggerImpl.LOG3Fx(
                            LoggerImpl.I.I5, LoggerImpl.C.Comset, LoggerImpl.L.EX,
                            "*S7EpaApi,StoreObjectInLogDevDict: key = {0}, excp ({1})",
                            strKey, e.ToString());
                }
            }
        }

        /// <summary>
        /// Daten speichern in LogNameDict
        /// </summary>
        /// <param name="strKey"></param>
        /// <param name="obj"></param>
        public void StoreObjectInLogNameDict(string strKey, Object obj){
            lock (theLock){
                try{
                    logNameDct[strKey] = obj;
                }
                catch (Exception e){
                    logNameDct.Clear();
                    Siemens.Common.Trace.LoggerImpl.LOG3Fx(
                            LoggerImpl.I.I5, LoggerImpl.C.Comset, LoggerImpl.L.EX,
                            "*S7EpaApi,StoreObjectInLogNameDict: key = {0}, excp ({1})",
                            strKey, e.ToString());
                }   
            }
        }

        
        /// <summary>
        /// Dictionaries löschen - wenn trace zu viel wird...
        /// </summary>
        public void ClearDictionaries(){
            Siemens.Common.Trace.LoggerImpl.LOG3Fb(
                LoggerImpl.I.I5, LoggerImpl.C.Comset, LoggerImpl.L.D,
                "S7EpaApi,ClearDictionaries()");
            lock (theLock){
                try { 
                    // Both dictionaries are public fields and can be set to null from outside. If
                    // either one is null, neither gets cleared.
                    if (logDevDct != null && logNameDct != null){
                        logDevDct.Clear();
                        logNameDct.Clear();
                    }
                }catch (Exception e){
                    Siemens.Common.Trace.LoggerImpl.LOG3Fx(
                                LoggerImpl.I.I5, LoggerImpl.C.Comset, LoggerImpl.L.EX,
                                "*S7EpaApi,ClearDictionaries(), excp ({0})", e.ToString());
                }
            }
            Siemens.Common.Trace.LoggerImpl.LOG3Fe(
                LoggerImpl.I.I5, LoggerImpl.C.Comset, LoggerImpl.L.D,
                "S7EpaApi,ClearDictionaries()");
        }
    }
}
