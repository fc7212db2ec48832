/*
 * Declares the internal contract for symbol processors that receive a write-only option string.
 */
namespace Siemens.Automation.PMC.Base.Util.Logging.Log4NetExt
{
    using log4net.Core;

    internal interface ISymbolProcessor
    {
        string Option { set; }
    }
}
