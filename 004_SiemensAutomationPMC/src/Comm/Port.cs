using System;
using System.IO.Ports;

namespace Siemens.Automation.PMC.Comm
{
	/// <summary>
	/// Summary description for BufferEmptyEventHandler.
	/// </summary>
	public delegate void BufferEmptyEventHandler(object PortClass, EventArgs e);

	/// <summary>
	/// Values start at 0 in declaration order, so COMPort is 0 and Wireless is 5.
	/// </summary>
	public enum ConnectionTypes
	{	
		COMPort = 0,
		Socket,
		Profibus,
		DDE,
		Virtual,
        Wireless
	}

	/// <summary>
	/// Each device family owns a numeric range marked by its FIRST_ and LAST_ entries, which share
	/// values with the first real type. New types must stay inside their family's range.
	/// </summary>
	public enum DeviceTypes
    {
        /* SEA types */
        FIRST_SEA_TYPE  = 0,
        /// <summary>
        /// Values after S13600 count up by one, so PAC3200S is 18 and LAST_SEA_TYPE is 19. That
        /// stays below the IEC range, which starts at 20.
        /// </summary>
        S13600          = 0,
        PML_PROT_9200,
        STIIIC,
        SAMMS,
        SCOR,
        S14700,
        STIIICP,
        SENIII,
        SB,
        S14300,
        ACCESSIO,
        ISGS,
        S14720,
        SAMMSMV,
        PRM,
        S7IO,
        SBEC,              //SB ,EC mode
        ION, 
        PAC3200S,
        LAST_SEA_TYPE,     //19

        //Second SEA type range
        FIRST_SEA2_TYPE = 9000,
        EI9240 = 9000,
        EI9230 = 9001,
        LAST_SEA2_TYPE = 9999,

        /* IEC type */
        FIRST_IEC_TYPE  = 20,
        SAG7SA511       = 20,
	    SAG7SJ63        = 21, 
        LAST_IEC_TYPE   = 39,

        /* task types */
        FIRST_PM_TYPE	= 40,
        LAST_PM_TYPE	= 99,

        /* DDE and Math types */
        FIRST_DDE_TYPE  = 100,
        LAST_DDE_TYPE   = 199,

        FIRST_MATH_TYPE  = 200,
        MATHLOGIC        = 200,
        LAST_MATH_TYPE   = 299,

        /// <summary>
        /// The PSI range holds a single type: QUAD4 is both its first and last value.
        /// </summary>
        FIRST_PSI_TYPE  = 300,
        QUAD4   = 300,	        
        LAST_PSI_TYPE  = 300,

        FIRST_MODBUS_TYPE  = 400,
        CUSTOM         = 400,
        SIMPRO100      = 401,
        SATEC9250      = 402,
        PML9200        = 403,                  /* Added for PMS v7.0 */
        SHARK100       = 404,                  /* Added for PMS v7.0 */
        NEXUS125x  = 405,

        SENTRON3WL          = 406,
        SENTRON3VL          = 407,
        PAC3200M            = 408,
        LAST_MODBUS_TYPE  = 599,
        
        FIRST_SYMAX_TYPE    = 600,
        CIRCUITMON          = 600,
        POWERMETER          = 601,
        DIGITALREL          = 602,
        LAST_SYMAX_TYPE  = 699,
        
        FIRST_PROFIBUS_TYPE     = 700,
        PROF_CUSTOM       = 700,
        LAST_PROFIBUS_TYPE       = 799,
        FIRST_INCOM_TYPE  = 800,
        IQ_ANAL           = 800,
        IQ_DATPLUSII      = 801,
        DIGITRIP1150      = 802,
        DIGITRIP910       = 803,
        DIGITRIP810       = 804,
        LAST_INCOM_TYPE  = 899,
        FIRST_XML_TYPE  = 900,
        XMLSOAP         = 900,
        LAST_XML_TYPE   = 999,

        FIRST_WIRELESS_TYPE = 1000,
        PML9100             = 1000,         /* Added for PMS v7.0 */
        LAST_WIRELESS_TYPE  = 1099,

        /// <summary>
        /// The drop-in range holds only the value 2000.
        /// </summary>
        FIRST_DROPIN_TYPE   = 2000,
        DROPIN              = 2000,         /* Added for PMS v7.0 */
        LAST_DROPIN_TYPE    = 2000
    }

}
