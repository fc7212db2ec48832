/*
 * Keeps raw configuration text and expands its %-symbols through a new ConfigOptionParser each
 * time Format is called. ConfigOptionConverter is the log4net converter for this type.
 */
using log4net.Util.TypeConverters;
using log4net;

namespace Siemens.Automation.PMC.Utils.Logging.Log4NetExt {
	[TypeConverter(typeof(ConfigOptionConverter))]
	public class ConfigOption {
		private readonly string source;
		private readonly ConfigOptionParser parser;

		internal ConfigOption(string source) {
			this.parser = new ConfigOptionParser();
			this.source = source;
		}

		internal virtual string Format() {
			return parser.Parse(source);
		}
	}
}
