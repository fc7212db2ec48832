namespace Siemens.Automation.PMC.Protocols.Modbus
{
    using System.IO;
    using Siemens.Automation.PMC.Protocols.Modbus.Util;
    using log4net;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System;

    /// <summary>
    /// Subclasses push received bytes in through FillBuffer and readers take them out with Read.
    /// The buffer holds twice readBufferLength. Position, Length and Seek count from
    /// virtualFrameBegin.
    /// </summary>
    public abstract class WriteThroughStream : Stream, IWriteThroughStream
    {
        /// <summary>add logger</summary>
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region fields

        protected string networkId = string.Empty;
        /// <summary>
        /// Milliseconds Read waits for data when nothing is buffered.
        /// </summary>
        protected int readTimeout = 4000;
        protected int writeTimeout = 5000;

        private bool disposed;
        private readonly int bufferedSize;

        protected readonly AutoResetEvent waitOnRead = new AutoResetEvent(false);

        protected byte[] readBuffer;
        protected readonly object readBufferLock = new object();
        private int virtualFrameBegin;
        protected int readPosition;
        private int virtualFrameEnd;

        #endregion fields

        #region properties

        public string NetworkId
        {
            get { return networkId; }
        }

        /// <summary>
        /// Registers expected in the reply of the request being sent; lets an adapter tell when a reply is complete.
        /// </summary>
        public int NumberOfRegisters { get; set; }

        #endregion properties

        #region events

        public event EventHandler<DataAvailableEventArgs> DataAvailableEvent;

        #endregion events

        /// <summary>
        /// 1024 gives a 2048-byte buffer.
        /// </summary>
        public WriteThroughStream() : this("default", 1024)
        { }

        public WriteThroughStream(string networkId, int readBufferLength)
        {
            // The buffer is twice this size; above Int32.MaxValue / 2 the doubling would overflow.
            if (readBufferLength > Int32.MaxValue / 2) throw new ArgumentOutOfRangeException("readBufferLength");

            this.networkId = networkId;
            this.bufferedSize = readBufferLength;
            this.readBuffer = new byte[this.bufferedSize * 2];
        }

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                try
                {
                    disposed = true;
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        #endregion IDisposable Members

        #region Stream Members

        public override bool CanRead { get { return true; } }

        public override bool CanSeek { get { return true; } }

        public override bool CanTimeout { get { return true; } }

        public override bool CanWrite { get { return true; } }

        public override long Length
        {
            get
            {
                lock (readBufferLock)
                {
                    return virtualFrameEnd - virtualFrameBegin;
                }
            }
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override long Position
        {
            get
            {
                lock (readBufferLock)
                {
                    return readPosition - virtualFrameBegin;
                }
            }
            set
            {
                Seek(value, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Seeking never leaves the range virtualFrameBegin to virtualFrameEnd. Such requests throw
        /// InvalidOperationException instead of clamping. Returns the new position relative to
        /// virtualFrameBegin.
        /// </summary>
        public override long Seek(long offset, SeekOrigin origin)
        {
            if (offset > Int32.MaxValue || offset < Int32.MinValue)
            {
                throw new InvalidOperationException("seek outside of buffer end");
            }

            lock (readBufferLock)
            {
                switch (origin)
                {
                    case SeekOrigin.Begin:
                        {
                            if (offset < 0)
                            {
                                throw new InvalidOperationException("seek outside of begin");
                            }

                            if (offset > (virtualFrameEnd - virtualFrameBegin))
                            {
                                throw new InvalidOperationException("seek outside of buffer end");
                            }

                            readPosition = ((int)offset) + virtualFrameBegin;
                            break;
                        }
                    case SeekOrigin.Current:
                        {
                            if ((offset + readPosition) < virtualFrameBegin)
                            {
                                throw new InvalidOperationException("seek outside of begin");
                            }

                            if ((offset + readPosition) > virtualFrameEnd)
                            {
                                throw new InvalidOperationException("seek outside of buffer end");
                            }

                            readPosition += ((int)offset);
                            break;
                        }
                    case SeekOrigin.End:
                        {
                            if (offset > 0)
                            {
                                throw new InvalidOperationException("seek outside of end");
                            }

                            if ((virtualFrameEnd + offset) < virtualFrameBegin)
                            {
                                throw new InvalidOperationException("seek outside of buffer begin");
                            }
                            readPosition = virtualFrameEnd + ((int)offset);
                            break;
                        }
                }

                return readPosition - virtualFrameBegin;
            }
        }

        /// <summary>
        /// Returns up to count bytes, possibly fewer. With nothing buffered it waits up to
        /// readTimeout for FillBuffer, then throws TimeoutException. Returns 0 if woken while still
        /// nothing is buffered, which the dispatcher treats as a closed stream.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            if (logger.IsDebugEnabled)
            {
                StringBuilder message = new StringBuilder("Read: at offset: ");
                message.Append(offset);
                message.Append(" count:");
                message.Append(count);
                logger.Debug(message.ToString());
            }
            int bytesRead = 0;
            int bytesAvailable;
            lock (readBufferLock)
            {
                // Clears a signal left by an earlier fill whose data is already consumed; reset
                // before the check, so a fill coming after the check still ends the wait.
                waitOnRead.Reset();
                bytesAvailable = BytesAvailable();
            }
            if (bytesAvailable == 0)
            {
                if (logger.IsDebugEnabled) logger.Debug("Read: wait for data...");
                if (!WaitHandle.WaitAll(new WaitHandle[] { waitOnRead }, readTimeout, false))
                {
                    if (logger.IsDebugEnabled) logger.Debug("Read: ...timeout. Throwing TimeoutException.");
                    throw new TimeoutException();
                }
                if (logger.IsDebugEnabled) logger.Debug("Read: ...data available");
                lock (readBufferLock)
                {
                    bytesAvailable = BytesAvailable();
                }
            }
            lock (readBufferLock)
            {
                bytesRead = bytesAvailable > count ? count : bytesAvailable;
                if (bytesRead > 0)
                {
                    Array.Copy(readBuffer, readPosition, buffer, offset, bytesRead);
                    if (logger.IsDebugEnabled) logger.Debug("Read: " + Helper.ToHexaDecimal(buffer, offset, bytesRead, ' '));
                    readPosition += bytesRead;
                }
            }
            return bytesRead;
        }

        /// <summary>
        /// Discards the bytes already read; the unread ones (a reply that came in meanwhile) move to the buffer's start.
        /// </summary>
        public override void Flush()
        {
            lock (readBufferLock)
            {
                Array.Copy(readBuffer, readPosition, readBuffer, 0, virtualFrameEnd - readPosition);
                virtualFrameEnd -= readPosition;
                readPosition = 0;
                if (logger.IsDebugEnabled) logger.Debug("Flush: wooosh...");
            }
        }

        #endregion Stream Members

        /// <summary>
        /// count may not exceed the whole buffer. When the new bytes would run past the end, Shift
        /// first drops the oldest data.
        /// </summary>
        protected void FillBuffer(byte[] data, int offset, int count)
        {
            if (count > readBuffer.Length) throw new InvalidOperationException("");
            lock (readBufferLock)
            {
                if ((count + virtualFrameEnd) > readBuffer.Length)
                {
                    Shift(count);
                }

                Array.Copy(data, offset, readBuffer, virtualFrameEnd, count);
                if ((logger.IsDebugEnabled))
                {
                    StringBuilder message = new StringBuilder("FillBuffer: virtualFrameEnd: ");
                    message.Append(virtualFrameEnd);
                    message.Append(" count: ");
                    message.Append(count);
                    logger.Debug(message.ToString());
                }
                virtualFrameEnd += count;

            }

            // Signalled after the lock is released, so a woken reader can take it. waitOnRead
            // wakes Read; the event wakes listeners such as the dispatcher.
            waitOnRead.Set();
            OnDataAvailable(count);
        }

        protected int BytesAvailable()
        {
            lock (readBufferLock)
            {
                return virtualFrameEnd - readPosition;
            }
        }

        /// <summary>
        /// Keeps the newest bufferedSize - count bytes at the start of a new buffer, so after the
        /// append it holds exactly bufferedSize bytes. Example: bufferedSize 1024, end 2000, count
        /// 100: copying starts at 1076, 924 bytes are kept, and the end becomes 1024 after the
        /// append. readPosition moves back by the same 1076, so unread bytes before that point are
        /// lost.
        /// </summary>
        private void Shift(int count)
        {
            byte[] newBuffer = new byte[this.bufferedSize * 2];

            int shiftIndexBegin = Math.Min(virtualFrameEnd, (virtualFrameEnd - this.bufferedSize) + count);

            int copyLength = virtualFrameEnd - shiftIndexBegin;
            Array.Copy(readBuffer, shiftIndexBegin, newBuffer, 0, copyLength);
            
            virtualFrameBegin = 0;
            virtualFrameEnd = copyLength;

            readPosition = Math.Max(0, readPosition - shiftIndexBegin);

            readBuffer = newBuffer;

            if (logger.IsDebugEnabled)
            {
                StringBuilder message = new StringBuilder("Shift: oldDataBegin: ");
                message.Append(shiftIndexBegin);
                message.Append(" count: ");
                message.Append(count);
                logger.Debug(message.ToString());
            }
        }

        /// <summary>
        /// Raises <see cref="DataAvailableEvent"/>
        /// </summary>
        /// <param name="count"></param>
        private void OnDataAvailable(int count)
        {
            // Handlers run synchronously on the thread that called FillBuffer.
            if (this.DataAvailableEvent != null)
            {
                DataAvailableEvent(this, new DataAvailableEventArgs(count));
            }
        }

        /// <summary>
        /// Reads one byte; 0 when none came.
        /// </summary>
        public byte ReadOneByte()
        {
            byte[] one = new byte[1];
            return Read(one, 0, 1) == 1 ? one[0] : (byte)0;
        }

        public abstract int InfiniteTimeout { get; }
    }
}
