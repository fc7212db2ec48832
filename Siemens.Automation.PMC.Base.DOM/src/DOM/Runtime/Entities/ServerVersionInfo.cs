using System;
using Siemens.Automation.PMC.Base.DOM.Framework;


namespace Siemens.Automation.PMC.Base.DOM.Runtime.Entities
{
    /// <summary>
    /// Records which server version of which project was downloaded, when and by whom. Values are
    /// fixed once constructed because the properties have no setters.
    /// </summary>
    [Serializable]
    public class ServerVersionInfo
    {
        protected string downloadUserID;
        protected string userName;
        /// <summary>
        /// Starts as IDGenerator.Empty so an instance without an assigned version is recognisable.
        /// </summary>
        protected int serverVersion = IDGenerator.Empty;
        protected Guid serverProjectGuid = Guid.Empty;
        protected DateTime downloadTime = DateTime.UtcNow;

        /// <summary>
        /// Stamps the download time with the current UTC time and the download user ID with the
        /// name of the current user. Neither constructor sets userName,
        /// so UserName stays null unless a subclass assigns it.
        /// </summary>
        public ServerVersionInfo(int version, Guid id)
        {
            serverVersion = version;
            serverProjectGuid = id;
            downloadTime = DateTime.UtcNow;
            downloadUserID = Environment.UserName;
        }

        /// <summary>
        /// Takes the time as given; its DateTimeKind is not converted to UTC.
        /// </summary>
        public ServerVersionInfo(int version, Guid id, DateTime DTime, string UserID)
        {
            serverVersion = version;
            serverProjectGuid = id;
            downloadTime = DTime;
            downloadUserID = UserID;
        }


        public int ServerVersion
        {
            get
            {
                return serverVersion;
            }
        }

        public Guid ServerProjectGuid
        {
            get
            {
                return serverProjectGuid;
            }
        }

        public DateTime DownloadTime
        {
            get
            {
                return downloadTime;
            }
        }

        public string DownloadUserID
        {
            get
            {
                return downloadUserID;
            }
        }

        public string UserName
        {
            get
            {
                return userName;
            }
        }
    }
}
