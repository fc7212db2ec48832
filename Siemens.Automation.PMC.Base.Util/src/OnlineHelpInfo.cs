namespace Siemens.Automation.PMC.Base.Util
{
    /// <summary>
    /// Data structure for online help info, currently implemented:
    /// - URL and keyword for selecting topic
    /// </summary>
    public class OnlineHelpInfo
    {
        /// <summary>
        /// A plain holder. Neither value is validated or defaulted, so both start as null.
        /// </summary>
        private string url;
        private string keyword;
        public string Url { get { return url; } set { url = value; } }
        public string Keyword { get { return keyword; } set { keyword = value; } }
    }

}
