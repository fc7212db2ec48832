namespace Siemens.Automation.PMC.Utils.Logging.Log4NetExt
{
    using log4net.Core;

    internal interface ISymbolProcessor
    {
        string Option { set; }
    }
}
