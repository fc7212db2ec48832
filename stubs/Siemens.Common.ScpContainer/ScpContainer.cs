// Stand-in for the Siemens.Common.ScpContainer assembly (data containers of the SCP remote-server channel),
// holding only what 037 Trace's EpaApiEvent uses.
namespace Siemens.Common.ScpContainer
{
    public enum SCP_ERRORS : int
    {
        OK = 0,
        ERROR = 1
    }

    public enum SCP_VALUES : int
    {
        COMSET_INIT_WAIT = 5000,
        SCPPORT_TIME_DVD_PROCESSING = 10,
        SCPPORT_MAX_RETRY = 100
    }

    public enum SCP_DATATYPE : int
    {
        INVALID = 0,
        COMSETTEST,
        BIGDATA_TEST,
        FILE_TRANSFER_TO_SERVER,
        FILE_TRANSFER_FROM_SERVER
    }

    public class SCPREQUEST
    {
        public SCP_DATATYPE ScpDataType;
        public object ScpData;

        public SCPREQUEST(SCP_DATATYPE dataType)
        {
            ScpDataType = dataType;
        }
    }

    public class SCPRESPONSE
    {
        public object ScpData;
    }

    public class COMSETTEST
    {
        public string strAppGuid;
        public int reserved;
        public string strServer;
        public object r_ServerInfos;

        public COMSETTEST(string appGuid)
        {
            strAppGuid = appGuid;
        }
    }

    public class BIGDATA_TEST
    {
        public object inputParams;
        public object outputParams;

        public BIGDATA_TEST(object[] parameters)
        {
            inputParams = parameters;
        }
    }

    public class GENERAL_PURPOSE
    {
        public object inputParams;
        public object outputParams;
        public int responseError;

        public GENERAL_PURPOSE(object[] parameters)
        {
            inputParams = parameters;
        }
    }
}
