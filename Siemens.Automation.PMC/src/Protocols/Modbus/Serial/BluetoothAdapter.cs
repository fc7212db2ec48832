/*
 * A stream adapter derived from WriteThroughStream, built from a network ID with 1024 passed to
 * the base constructor. Its timeout getters read the inherited fields under portLock, and Dispose
 * acts once and always passes on to the base class.
 */
using System;

namespace Siemens.Automation.PMC.Protocols.Modbus.Serial
{
    public class BluetoothAdapter : WriteThroughStream
    {
        #region ctors
        public BluetoothAdapter(String networkId) : base(networkId, 1024)
        {
        }

        #endregion

        public override void Write(byte[] buffer, int offset, int count)
        {
        }

        #region Protected variables

        private readonly object portLock = new object();

        #endregion

        #region Private variables

        private const Int32 MaxPduFrameSize = 255;

        private bool disposed;

        #endregion

        #region public methods

        /// <summary>
        /// -1 follows the usual .NET convention for an infinite timeout.
        /// </summary>
        public override Int32 InfiniteTimeout => -1;
        

        public override Int32 ReadTimeout
        {
            get
            {
                // The getter reads the timeout while holding portLock.
                lock (portLock)
                {
                    return readTimeout;
                }
            }
            set
            {
                readTimeout = value;
            }
        }

        public override Int32 WriteTimeout
        {
            get
            {
                // The getter reads the timeout while holding portLock.
                lock (portLock)
                {
                    return writeTimeout;
                }
            }
            set
            {
                writeTimeout = value;
            }
        }
        #endregion Infered Class Public Methods 

        /// <summary>
        /// The disposed flag makes repeated calls do nothing. base.Dispose runs in finally even
        /// when the try block fails, though in that case the flag stays unset.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                try
                {
                    lock (portLock)
                    {

                    }
                    disposed = true;
                }
                catch (Exception exc)//this handler could possibly find some use in the future
                {
                    WriteThroughStream.logger.ErrorFormat(
                        "Unknown Exception at Disposing Serial Port: {0}",
                        exc.ToString());
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }
    }
}
