/*
 * A configurable element describing a server endpoint: an IP address string, a 16-bit port and a
 * time-master flag. The attributed fields are deep-copied by cloning, and their setters mark the
 * object modified and fire a property-change event with the old and new values. A static
 * constructor builds one rule list shared by all servers, holding a rule that the port lie between
 * 1000 and 9999, and AddTypeRules appends it to the base rules. PMCEquals compares the three
 * fields before deferring to the base comparison.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Resources;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    [Serializable]
    public class Server : ConfigurableElement
    {
        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private String ipAddress;


        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        private short port = 8888;
        [NonSerialized]
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static RulesList typeRulesList;

        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private bool timeMaster = true;
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName;
        #region constructors
        /// <summary>
        /// Initializes a new instance of the Server class.
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="serverDescription"></param>
        /// <param name="serverIpAddress"></param>
        /// <param name="serverPort"></param>
        public Server(String serverName, String serverDescription, String serverIpAddress, UInt16 serverPort) :
            base(serverName, serverDescription)
        {
            // The unsigned port goes into a signed short without a range check here; the port rule
            // reports values outside 1000 to 9999.
            port = (short)serverPort;
            this.ipAddress = serverIpAddress;
        }

        /// <summary>
        /// Initializes a new instance of the Server class.
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="serverDescription"></param>
        public Server(String serverName, String serverDescription) :
            base(serverName, serverDescription)
        {
            // Defaults come from the application settings. When no settings section is found, the
            // port becomes 0, which fails the port rule, and a fixed loopback address is used.
            // timeMaster keeps its field default of true.
            System.Configuration.AppSettingsSection appSettings = SPCPreferences.Instance.GetAppSettingsSection();
            port = appSettings != null ? Convert.ToInt16(appSettings.Settings["ServerDefaultPort"].Value) : Convert.ToInt16(0);
            ipAddress = appSettings != null ? appSettings.Settings["ServerDefaultIP"].Value : "127.0.0.1";
        }
        /// <summary>
        /// Initializes a new instance of the Server class.
        /// </summary>
        /// <param name="from"></param>
        public Server(Server from)
            : base(from)
        {
            port = from.port;
            ipAddress = from.ipAddress;
            timeMaster = from.timeMaster;
        }
        #endregion
        #region rules implementation
        /// <summary>
        /// Runs once before the first use of Server; the list must exist before CreateRules adds to
        /// it.
        /// </summary>
        static Server()
        {
            typeRulesList = new RulesList();
            typeName = new ResourceText("ServerTypeName");
            CreateRules();
        }
        public override ConfigurableElement PMCClone()
        {
            return new Server(this);
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        private static void CreateRules()
        {
            typeRulesList.Add(new DelegateRule("Port",
                "ServerRulePortMustBeValid",
                CheckPortValidity));

        }
        /// <summary>
        /// Base rules come first, then the shared server rules; the same rule objects are appended
        /// for every instance.
        /// </summary>
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            base.AddTypeRules(rulesToCheck);
            rulesToCheck.AddRange(typeRulesList);
        }
        /// <summary>
        /// Both limits are inclusive: 1000 and 8888 pass, 999 and 10000 fail.
        /// </summary>
        private static bool CheckPortValidity(Object entity)
        {
            Server server = entity as Server;
            if (server.Port < 1000 || server.Port > 9999)
            {
                return false;
            }
            return true;

        }
        #endregion
        #region properties
        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }
        /// <summary>
        ///  Gets or sets the port of the server.
        /// </summary>
        public Int16 Port
        {
            get
            {
                return port;
            }

            // Any short is stored, Modified is set even when the value is unchanged, and validity
            // is left to the port rule.
            set
            {
                Int16 oldPort = port;
                port = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.Port.ToString(), oldPort, value);
            }
        }

        /// <summary>
        /// IP answers: "Where can I find you? :)) "
        /// </summary>
        public String IPAddress
        {
            get
            {
                return ipAddress;
            }
            // Only this setter parses the text, accepting IPv4 or IPv6 forms; the constructors
            // store their strings without this check. The string is kept as given, not as the
            // parsed address.
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    throw new ArgumentOutOfRangeException("IPaddress");
                }
                System.Net.IPAddress address;
                if (!System.Net.IPAddress.TryParse(value, out address))
                {
                    throw new ArgumentException("Wrong format of the IP address string");
                }
                String oldip = ipAddress;
                ipAddress = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.IPAddress.ToString(), oldip, value);
            }
        }

        public bool TimeMaster
        {
            get { return timeMaster; }
            set
            {
                bool oldValue = timeMaster;
                timeMaster = value;
                this.Modified = true;
                FirePropertyChangeEvent("TimeMaster", oldValue, value);
            }
        }
        #endregion  properties
        /// <summary>
        /// Addresses are compared as the stored strings, with ordinary string equality.
        /// </summary>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            Server server = obj as Server;
            if (server == null)
            {
                return false;
            }
            if (ReferenceEquals(this, server))
            {
                return true;
            }
            if (port != server.port)
            {
                return false;
            }
            if (ipAddress != server.ipAddress)
            {
                return false;
            }
            if (timeMaster != server.timeMaster)
            {
                return false;
            }

            return base.PMCEquals(obj);
        }
    }
}
