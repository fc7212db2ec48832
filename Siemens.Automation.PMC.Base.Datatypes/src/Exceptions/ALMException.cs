using System;

using Siemens.Automation.PMC.Base.Datatypes.Enums.LicenseSystem;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Represnts errors occured at ALM services
    /// </summary>
    public class ALMException : PMCException
    {
        /// <summary>
        /// Get (but not set) an id, specify the reason of the exception
        /// </summary>
        public readonly ALMErrorEnum Reason;

        /// <summary>
        /// Create default instance of the ALMException.
        /// </summary>
        public ALMException()
            : this(ALMErrorEnum.ALMAPPAPI_UNKNOWN)
        {
        }

        /// <summary>
        /// Create instance of the ALMException with specified id for this reason.
        /// </summary>
        /// <param name="reason">The enumerated value specifying the reason of the exception. </param>
        public ALMException(ALMErrorEnum reason)
        {
            // Reason is readonly, so only a constructor can set it. Every overload sets it: the
            // ones without a reason forward ALMAPPAPI_UNKNOWN to this constructor or to the ones
            // below.
            Reason = reason;
        }
        
        /// <summary>
        /// Create instance of the ALMException with specified message.
        /// </summary>
        /// <param name="message">The message specifying the reason of the exception. </param>
        public ALMException(String message)
            : this(message, ALMErrorEnum.ALMAPPAPI_UNKNOWN)
        {
        }

        /// <summary>
        /// Create instance of the ALMException with specified message and specified id for this reason.
        /// </summary>
        /// <param name="message">The message specifying the reason of the exception. </param>
        /// <param name="reason">The enumerated value specifying the reason of the exception. </param>
        public ALMException(String message, ALMErrorEnum reason)
            :base(message)
        {
            // The message goes to the base class and Reason is kept apart from it, so a handler
            // can branch on the enum without parsing text.
            Reason = reason;
        }

        /// <summary>
        /// Create instance of the ALMException with specified inner exception.
        /// </summary>
        /// <param name="message">The message specifying the reason of the exception. </param>
        /// <param name="inner">The inner exception. </param>
        public ALMException(String message, Exception inner)
            : this(message, inner, ALMErrorEnum.ALMAPPAPI_UNKNOWN)
        {
        }

        /// <summary>
        /// Create instance of the ALMException with specified inner exception.
        /// </summary>
        /// <param name="message">The message specifying the reason of the exception. </param>
        /// <param name="inner">The inner exception. </param>
        /// <param name="reason">The enumerated value specifying the reason of the exception. </param>
        public ALMException(String message, Exception inner, ALMErrorEnum reason)
            : base(message, inner)
        {
            // The message and the inner exception both go to the base class, so the original cause
            // stays chained under this one.
            Reason = reason;
        }
    }
}
