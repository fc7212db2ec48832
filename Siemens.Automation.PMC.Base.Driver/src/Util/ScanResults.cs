using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.InterfacesPure;

namespace Siemens.Automation.PMC.Base.Driver.Util
{
  public class ScanResults : IScanResults
  {
    /// <summary>
    /// One result per source key.
    /// </summary>
    protected Dictionary<uint, IScanResult> results = null;

    /// <summary>
    /// creates new class instance
    /// </summary>
    public ScanResults()
    {
      results = new Dictionary<uint, IScanResult>();
    }

    /// <summary>
    /// the driver received cReadScanResult from each scan result target instance and stored it here.
    /// </summary>
    public virtual ReadOnlyDictionary<uint, IScanResult> Results { get { return ReadOnlyDictionary<uint, IScanResult>.ReadOnly(results); } }

    /// <summary>
    /// scan results are serialized, so don't store non-serializable instance to IScanResults.
    /// </summary>
    /// <param name="key">identifies the scan result source (normally an device module object),
    /// so the framework or plug in, can decide which plug-in, module object the scan result belongs to.
    /// </param>
    /// <param name="sr">any kind of results</param>
    public virtual void Add(uint key, IScanResult sr)
    {
      // Dictionary.Add throws ArgumentException on a duplicate key, so each source can add only
      // once.
      results.Add(key, sr);
    }
  }
}
