/*
 * Stream over a USB link that works request by reply. Every Write calls Open_USB, sends the frame,
 * and reads the reply before returning, handing it to the base stream through FillBuffer. All of
 * this, and Dispose, runs under portLock. A link that cannot be opened is retried briefly and then
 * reported as an IOException, carrying the UnauthorizedAccessException or ArgumentException as its
 * inner exception when one was the cause.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using Siemens.Automation.PMC.Protocols.Modbus.Util;
using CXLibrary;

namespace Siemens.Automation.PMC.Protocols.Modbus.Serial
{
    public class UsbAdapter : WriteThroughStream
    {
        /// <summary>
        /// Upper bound on the reply length copied out of the USB receive buffer.
        /// </summary>
        private const int MaxPduFrameSize = 255;
        private readonly object portLock = new object();
        private bool disposed;
        private My_protocol_usb m_Usb;

        public override int InfiniteTimeout => -1;

        public override int ReadTimeout
        {
            get
            {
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

        public override int WriteTimeout
        {
            get
            {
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

        public UsbAdapter(string networkId) : base(networkId, 1024)
        {
            m_Usb = new My_protocol_usb();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            lock (portLock)
            {
                if (PowerManagement.AdvancedLogging && logger.IsDebugEnabled)
                {
                    logger.Debug("Network: Write: " + Helper.ToHexaDecimal(buffer, offset, count, ' '));
                }

                bool opened;
                try
                {
                    // Open_USB is called on every Write; an UnauthorizedAccessException here is
                    // treated the same as a failed open.
                    opened = m_Usb.Open_USB();
                }
                catch (UnauthorizedAccessException)
                {
                    // Port may not be ready yet; the retry loop below handles it.
                    opened = false;
                }

                if (!opened)
                {
                    // Trace: retry 1 fails and sleeps 1 s, retry 2 fails and throws, so the link
                    // gets at most three open attempts and about one second of waiting.
                    int retryCounter = 0;
                    bool fail = true;

                    while (fail)
                    {
                        try
                        {
                            retryCounter++;
                            fail = !m_Usb.Open_USB();
                            if (fail)
                            {
                                if (retryCounter > 1)
                                {
                                    throw new IOException("USB port not accessible. Maybe port is occupied by an other application.");
                                }

                                Thread.Sleep(1000);
                            }
                        }
                        catch (UnauthorizedAccessException ex)
                        {
                            if (retryCounter > 1)
                            {
                                if (logger.IsDebugEnabled)
                                {
                                    logger.Debug("Network: UnauthorizedAccessException at Open_USB() call.");
                                }

                                throw new IOException("USB port not accessible. Maybe port is occupied by an other application.", ex);
                            }

                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug("Network: UnauthorizedAccessException at Open_USB() call: " +
                                             "Maybe port not yet ready. Wait and retry.");
                            }
                            Thread.Sleep(1000);
                        }
                        catch (ArgumentException exArgument)
                        {
                            if (logger.IsInfoEnabled)
                            {
                                logger.Debug("Argument Exception for Argument " + exArgument.ParamName, exArgument);
                            }
                            // A bad argument is not retried.
                            throw new IOException("USB port not accessible because of bad argument.", exArgument);
                        }
                    }
                }

            // Sending and reading happen inside portLock too, so a request and its reply are not
            // interleaved with another Write or with Dispose.
            try
            {
                // The length is passed as a byte, so count must stay within 0 to 255 to pass
                // unchanged.
                m_Usb.Send_USB((byte)count, buffer);
                // The reply is fetched before Write returns.
                ReadFromUsbPort();
            }
            catch (IOException ex)
            {
                // Waits 5 s before letting the IOException through.
                Thread.Sleep(5000);
                throw ex;
            }
            catch (TimeoutException ex)
            {
                if (logger.IsWarnEnabled)
                {
                    var warnText = new StringBuilder("Network: TimeoutException at Write() call: ");

                    // If Open_USB returns false here, a note that the port is closed is added to
                    // the warning.
                    if (!m_Usb.Open_USB())
                    {
                        warnText.Append(" UsbPort is closed. ");
                    }

                    logger.Warn(warnText.ToString(), ex);
                }

                throw;
            }
            catch (InvalidOperationException ex)
            {
                var errorText = new StringBuilder("Network: InvalidOperationException at Write() call: ");

                if (!m_Usb.Open_USB())
                {
                    errorText.Append("UsbPort is closed and has to be opened first. ");
                }

                logger.Error(errorText.ToString(), ex);

                throw;
            }
            }
        }

        /// <summary>
        /// Does its work once. If closing throws, disposed stays false, but base.Dispose is called
        /// in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                try
                {
                    lock (portLock)
                    {
                        if (disposing && m_Usb != null)
                        {
                            // Close_USB runs on a background thread, and Dispose waits at most 100
                            // ms for it, so a close that hangs cannot hold up disposal for long.
                            var asyncCloser = new Thread(() => 
                                                            {
                                                                m_Usb.Close_USB();
                                                            })                                                
                                                            { 
                                                                Name = "PortClosing", 
                                                                IsBackground = true 
                                                            };

                            asyncCloser.Start();

                            // Wait 100ms in main thread for
                            // closing and then leave.

                            asyncCloser.Join(100);
                        }

                        // Kill instance reference. "Dispose()" never should
                        // be called outside a lock but this try 
                        // to ensure that the instance is 
                        // unusable after "Dispose()" was called.

                        m_Usb = null;
                    }

                    disposed = true;
                }
                catch (Exception ex)
                {
                    logger.ErrorFormat("Unknown Exception at Disposing Serial Port: {0}", ex.ToString());
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// Reads one reply from the USB link and passes it to FillBuffer. On any failure the
        /// finally block closes the port; on success the port stays open.
        /// </summary>
        private void ReadFromUsbPort()
        {            
            bool fail = true;

            try
            {
                // If we don't have a port instance anymore
                // we are in shutting down mode and leave
                // without reading.
                if (m_Usb == null)
                {
                    return;
                }

                int PduLength = m_Usb.Read_USB();

                // Replies longer than 255 bytes are cut to 255: a reported length of 300 copies
                // only the first 255 bytes of RX_Buffer.
                if (PduLength >= MaxPduFrameSize)
                {
                    PduLength = MaxPduFrameSize;
                }

                byte[] responseFrame = new byte[PduLength];

                for (int i = 0; i < PduLength; i++)
                {
                    responseFrame[i] = m_Usb.RX_Buffer[i];
                }

                FillBuffer(responseFrame, 0, PduLength);

                if (PowerManagement.AdvancedLogging && logger.IsDebugEnabled)
                {
                    var debugText = new StringBuilder("Network: ReadFromUsbPort: read ");
                    debugText.Append(PduLength);
                    debugText.Append(" bytes: ");
                    debugText.Append(Helper.ToHexaDecimal(responseFrame, 0, PduLength, ' '));

                    logger.Debug(debugText.ToString());
                }

                // Set only after FillBuffer and the logging have succeeded, so every failure path
                // closes the port in finally.
                fail = false;
            }
            catch (IOException ex)
            {
                Thread.Sleep(5000);
                throw ex;
            }
            catch (InvalidOperationException ex)
            {
                var errorText = new StringBuilder("Network: InvalidOperationException at Read() call: ");

                if (!m_Usb.Open_USB())
                {
                    errorText.Append("USB port is closed and has to be opened first. ");
                }

                // The InvalidOperationException is logged and not rethrown, so Write returns
                // normally, and finally still closes the port.
                logger.Error(errorText.ToString(), ex);
            }
            finally
            {
                if (fail && m_Usb != null)
                {
                    try
                    {
                        m_Usb.Close_USB();
                    }
                    catch (Exception ex)
                    {
                        logger.ErrorFormat("Unable to close USB port, exception: {0}", ex.ToString());
                    }
                }
            }
        }
    }
}
