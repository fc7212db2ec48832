/*
 * Holds a raw option string and returns it, run through ConfigOptionParser on each Format call, to
 * the log4net type converter registered on the class.
 */
using log4net.Util.TypeConverters;

namespace Siemens.Automation.PMC.Base.Util.Logging.Log4NetExt
{
    [TypeConverter(typeof(ConfigOptionConverter))]
    public class ConfigOption
    {
        private string source;
        private ConfigOptionParser parser;

        internal ConfigOption(string source)
        {
            parser = new ConfigOptionParser();
            this.source = source;
        }

        internal virtual string Format()
        {
            return parser.Parse(source);
        }
    }
}
