using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using System.Security.Permissions;

namespace Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection
{
    /// <summary>
    /// Parameter für die SE A-Verbindung zu einem PMC.
    /// </summary>
    /// <remarks>
    /// For SEA connection a client (PMCViewer) can choice between three kind of
    /// serial lines which are represented in SEAConnectionType.
    /// 
    /// Keep in mind that the server does not check which clients 
    /// has which abilities.
    /// </remarks>
    [Serializable]
    public class SEAConnection : Connection
    {
        #region Member variables

        //
        // units
        private ushort unitAddress;

        //
        // connection type
        private SEAConnectionTypeEnum seaConnectionType = SEAConnectionTypeEnum.Undefined;

        //
        // SEA connection via TCP/IP ( Support of CoMT )
        private string ipServer = string.Empty;
        /// <summary>
        /// These defaults hold until the caller sets them: port 1, baud 9600, and an empty server
        /// and MAC address.
        /// </summary>
        private ushort port = 1;
        private string macAddress = string.Empty;

        //
        // SEA Serial Connection
        private uint baud = 9600;

        #endregion

        #region Public interface

        /// <summary>
        /// Starts with Type undefined and SEAConnectionType Undefined until SEAConnectionType is
        /// assigned.
        /// </summary>
        public SEAConnection()
            : base( ConnectionTypeEnum.undefined )
        {
        }

        // for future connection types derived from SEA connection there could be
        // an SEA connection parameter initialized in Connection constructor.
        public SEAConnection(ConnectionTypeEnum type)
            : base(type)
        {
        }

        public SEAConnectionTypeEnum SEAConnectionType
        {
            get
            {
                return seaConnectionType;
            }

            // Type is derived here: DirectIP and IPGateway give tcp, and every other value gives
            // undefined. Assigning this therefore overwrites any Type passed to the constructor.
            set
            {
                // SeaConnectionType has to be assigned first. Worst cases are catched.

                // (re)-assign seaConnectionType variable
                seaConnectionType = value;

                // assign to ConnectionTypeEnum variable
                if (value == SEAConnectionTypeEnum.DirectIP || value == SEAConnectionTypeEnum.IPGateway)
                    Type = ConnectionTypeEnum.tcp;
                else
                    Type = ConnectionTypeEnum.undefined;
            }
        }

        public string IPServer
        {
            get
            {
                return ipServer;
            }

            set
            {
                ipServer = value;
            }
        }

        public ushort Port
        {
            get
            {
                return port;
            }

            set
            {
                // Stored as given with no range check, so 0 is accepted.
                port = value;
            }
        }

        public string MacAddress
        {
            get
            {
                return macAddress;
            }

            set
            {
                macAddress = value;
            }
        }

        public UInt32 Baud
        {
            get
            {
                return baud;
            }

            set
            {
                baud = value;
            }
        }

        /// <summary>
        /// Address ranges from [1..255], and is always in hexadecimal format.
        /// </summary>
        public ushort UnitAddress
        {
            get
            {
                return unitAddress;
            }

            // Stored as given. No check against the stated range is made here.
            set
            {
                unitAddress = value;
            }
        }
        #endregion
    } // class SEAConnection
} // namespace Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection
