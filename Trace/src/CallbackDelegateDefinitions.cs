using System;

/// <summary>
/// EPAPI Plug-in Callback Delegates, 
/// defines funcion pointers in accordance with EPAPI definitions
/// </summary>
public delegate void DelegateTraceOnOffNotifier(bool bTraceOn);

/// <summary>
/// Passed by ref so the callee can replace the string, which changes the caller's reference.
/// </summary>
public delegate void DelegateWatchWindowFunction(ref System.String watchWindowString);
