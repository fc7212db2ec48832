/*
 * Maps parameter request kinds onto their Com32 counterparts and sorts them into read and write
 * families, as extension methods on RequestTypeEnum.
 */
using Siemens.Automation.PMC.Protocols.Modbus.Functions;

namespace Siemens.Automation.PMC.Protocols.Parameter
{
    public static class RequestTypeEnumExtensions
    {
        /// <summary>
        /// Plain and protected reads become ReadCom32, and plain, single and protected writes
        /// become WriteCom32. Any other value, including the two Com32 values, is returned
        /// unchanged, so applying it twice gives the same result as applying it once.
        /// </summary>
        public static RequestTypeEnum SetCom32(this RequestTypeEnum requestTypeEnum)
        {
            switch (requestTypeEnum)
            {
                case RequestTypeEnum.Read:
                case RequestTypeEnum.ProtectedRead:
                    return RequestTypeEnum.ReadCom32;
                case RequestTypeEnum.Write:
                case RequestTypeEnum.SingleWrite:
                case RequestTypeEnum.ProtectedWrite:
                    return RequestTypeEnum.WriteCom32;
                default:
                    return requestTypeEnum;
            }
        }

        /// <summary>
        /// Both families include the Com32 value that SetCom32 returns, so a request stays a read
        /// or a write after conversion.
        /// </summary>
        public static bool IsReadRequest(this RequestTypeEnum requestTypeEnum)
        {
            return requestTypeEnum == RequestTypeEnum.Read ||
                requestTypeEnum == RequestTypeEnum.ReadCom32 || requestTypeEnum == RequestTypeEnum.ProtectedRead;
        }

        public static bool IsWriteRequest(this RequestTypeEnum requestTypeEnum)
        {
            return requestTypeEnum == RequestTypeEnum.Write || requestTypeEnum == RequestTypeEnum.WriteCom32 ||
                requestTypeEnum == RequestTypeEnum.SingleWrite || requestTypeEnum == RequestTypeEnum.ProtectedWrite;
        }
    }
}
