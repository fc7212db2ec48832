/*
 * Holds plain settable string pairs: ATC name to PC name, value name to enable name, and name to
 * value.
 */
namespace Siemens.Automation.PMC.Business.ATCImport
{
    public class MapPair
    {
        public string ATCName { get; set; }
        public string PCName { get; set; }
    }

    public class EnablePair
    {
        public string ValueName { get; set; }
        public string EnableName { get; set; }
    }

    public class NameValuePair
    {
        public string Name { get; set; }
        public string Value { get; set; }

    }
}
