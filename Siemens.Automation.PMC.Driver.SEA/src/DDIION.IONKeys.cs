using System.Net.Sockets;
using System.Xml.Serialization;

using log4net;

using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Driver.SEA
{
    public partial class DDIION : DDI 
    {
        /// <summary>
        /// Keys needed for ION header parsing
        /// </summary>
        public enum IONKeys
        {
            /// <summary>
            /// No member sets an explicit value, so each member's number is its position counted
            /// from zero. The octet noted beside each member holds only while that order stays the
            /// same. Inserting, removing or reordering a member shifts every later value by one.
            /// For example, a new member placed before FLOAT_KEY would make FLOAT_KEY 3 instead of
            /// 0x2. To add a code safely, append it or give it an explicit value.
            /// </summary>
            CHAR_KEY,             /* Octet = '0x0'     */
            COMPLEX_KEY,          /* Octet = '0x1'     */
            FLOAT_KEY,            /* Octet = '0x2'     */
            SIGNED_KEY,           /* Octet = '0x3'     */
            FIXED_POINT_KEY,      /* Octet = '0x4'     */
            UNSIGNED_KEY,         /* Octet = '0x5'     */
            STRUCTURE_KEY,        /* Octet = '0x6'     */
            STRUCTURE_ARRAY_KEY,  /* Octet = '0x7'     */
            BOOLEAN_FALSE_KEY,    /* Octet = '0x8'     */
            BOOLEAN_TRUE_KEY,     /* Octet = '0x9'     */
            END_STRUCT,           /* Octet = '0xA'     */
            EXCEPTION_KEY,        /* Octet = '0xB'     */
            PROGRAM_KEY,          /* Octet = '0xC'     */
            VOID_KEY,             /* Octet = '0xD'     */
            DELTA_KEY,            /* Octet = '0xE'     */
            CHAR_ARRAY_KEY,       /* Octet = '0xF'     */
            BOOLEAN_ARRAY_KEY,    /* Octet = '0x10'    */
            FLOAT_ARRAY_KEY,      /* Octet = '0x11'    */
            SIGNED_ARRAY_KEY,     /* Octet = '0x12'    */
            UNSIGNED_ARRAY_KEY,   /* Octet = '0x13'    */
            COMPLEX_ARRAY_KEY,    /* Octet = '0x14'    */
            FIXED_POINT_ARRAY_KEY,/* Octet = '0x15'    */
            UNQUALIFIED_VALUE,    /* Octet = '0x16'    */
            METHOD_WITH_VALUE,    /* Octet = '0x17'    */
            METHOD_WITHOUT_VALUE, /* Octet = '0x18'    */
            OBJECT_HANDLE,        /* Octet = '0x19'    */
            OBJECT_HANDLE_AND_LIST_DELIMITER, /* Octet = '0x1A' */
            IMPULSE_KEY,          /* Octet = '0x1B'    */
            LIST_KEY,             /* Octet = '0x1C'    */
            ARRAY_SIZE,           /* Octet = '0x1D'    */
            WAVEFORM_KEY,         /* Octet = '0x1E'    */
            LOG_RECORD_KEY,       /* Octet = '0x1F'    */
            FORMATTED_TIME_KEY,   /* Octet = '0x20'    */
            ALARM_KEY,            /* Octet = '0x21'    */
            HANDLE_STRUCT_KEY,    /* Octet = '0x22'    */
            HANDLE_ARRAY_KEY,     /* Octet = '0x23'    */
            RANGE_KEY,            /* Octet = '0x24'    */
            EVENT_KEY,            /* Octet = '0x25'    */
            UNKNOWN_STRUCTURE_KEY, /* Octet = '0x26'   */
            /// <summary>
            /// With no octet noted, ION_ERROR takes the next implicit value, 0x27, and ION_END
            /// takes 0x28. Any member added after UNKNOWN_STRUCTURE_KEY would push both markers up.
            /// </summary>
            ION_ERROR,
            ION_END
        }
    }
}
