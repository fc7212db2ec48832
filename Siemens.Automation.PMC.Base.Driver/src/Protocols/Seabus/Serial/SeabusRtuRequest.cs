/*
 * Runs one Seabus request over a stream and reports its outcome through the IAsyncResult pattern.
 * Send builds a frame from the request, subscribes to a one-shot data-available event and writes
 * the frame. Unless no reply is expected, it then blocks up to responseTimeout for that event
 * before calling Receive. Receive reads a four-byte header and the slave id byte, lets the request
 * parse its PDU from the stream, and then reads and checks a two-byte CRC. When the header or
 * slave id does not match, it steps back to resynchronise. The normal, timeout, corrupted,
 * broken-network and one-way outcomes each end by storing a ModbusResponse in operationResult,
 * setting completed and signalling waitHandle.
 */
using System;
using System.Text;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using log4net;
using System.Reflection;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Util;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Base.Driver.Protocols.Seabus.Tcp;
using System.Threading;
using System.IO;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Seabus.Serial
{
    public class SeabusRtuRequest : IAsyncModbusResponse
    {
        protected const int FULL_RESPONSE_LENGTH_EXCEPTION_CASE = 5;
        protected const int EXCEPTION_PDU_LENGTH = 2;

        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        //IAsyncModbusResponse
        private object asyncState;
        /// <summary>
        /// Created unsignalled and set once the request has an outcome; callers wait on it through
        /// AsyncWaitHandle before reading OperationResult.
        /// </summary>
        private ManualResetEvent waitHandle;
        private bool completed;
        private WriteThroughStream network;
        private IModbusRequest request;
        /// <summary>
        /// Starts as request.NoResponse; Send also sets it true after a failed write, so
        /// NoResponseExpected then reports that no reply will come.
        /// </summary>
        private bool noResponseExpected;

        private SeabusIpFrame rtuFrame = null;
        /// <summary>
        /// Set by network_DataAvailableEvent; Send waits on it for up to responseTimeout before it
        /// starts Receive.
        /// </summary>
        private ManualResetEvent dataAvailable = new ManualResetEvent(false);
        /// <summary>
        /// In milliseconds; used both for the wait for the first data and as the stream ReadTimeout
        /// for every read in Receive.
        /// </summary>
        private int responseTimeout = 4000;

        /// <summary>
        /// Holds the bytes of the frame being checked: header at 0..3, slave id at 4, then the PDU
        /// and two CRC bytes, so CheckCRC can compute over the whole frame.
        /// </summary>
        private byte[] readBuffer = new byte[256];
        /// <summary>
        /// Count of bytes the current attempt has placed in readBuffer; each attempt must start at
        /// 0 because CheckHeader and CheckSlaveId test fixed indexes.
        /// </summary>
        private int readPosition = 0;

        /// <summary>
        /// Set by a Check method when a read returns zero bytes; it stops the Receive loop and can
        /// lead to NetworkBroken.
        /// </summary>
        private bool streamClosed = false;

        /// <summary>
        /// Starts as Initiated and is replaced by a new ModbusResponse for each outcome.
        /// </summary>
        IModbusResponse operationResult = new ModbusResponse(CallStateEnum.Initiated);

        public IModbusResponse OperationResult
        {
            get { return operationResult; }
        }

        public bool NoResponseExpected
        {
            get { return noResponseExpected; }
        }

        /// <summary>
        /// Only prepares state; nothing is written until Send is called.
        /// </summary>
        internal SeabusRtuRequest( object asyncState, WriteThroughStream network, IModbusRequest request )
        {
            this.asyncState = asyncState;
            this.waitHandle = new ManualResetEvent( false );
            this.completed = false;
            this.network = network;
            this.request = request;
            this.noResponseExpected = request.NoResponse;
        }

        public void Send()
        {
            rtuFrame = new SeabusIpFrame( request, 0 );

            try
            {
                //Preparing for ResponseData available event
                //The available status will be changed in network_DataAvailableEvent
                if( !noResponseExpected )
                {
                    // Subscribing before the write ensures that a reply arriving right after the
                    // write still raises the event; the handler removes itself on its first call.
                    network.DataAvailableEvent += new EventHandler<DataAvailableEventArgs>( network_DataAvailableEvent );
                }

                network.Write( rtuFrame.NetworkFrame, 0, rtuFrame.NetworkFrame.Length );
            }
            catch( IOException e )
            {
                if( logger.IsDebugEnabled )
                {
                    StringBuilder sb = new StringBuilder( "IOException thrown when writing. Network broken. Abort Request." );
                    logger.Debug( sb.ToString(), e );
                }

                lock( operationResult )
                {
                    operationResult = new ModbusResponse( CallStateEnum.NetworkBroken );
                }

                // Removing with a new delegate works because delegates to the same method on the
                // same instance compare equal; removing one that is not subscribed does nothing.
                network.DataAvailableEvent -= new EventHandler<DataAvailableEventArgs>( network_DataAvailableEvent );
                completed = true;

                // After a failed write there is no reply to wait for, and NoResponseExpected now
                // says so.
                this.noResponseExpected = true;

                waitHandle.Set();

                return;
            }
            catch( TimeoutException )
            {
                if( logger.IsDebugEnabled )
                    logger.Debug( "Request timeout on send." );

                lock( operationResult )
                {
                    operationResult = new ModbusResponse( CallStateEnum.Timeout );
                }

                network.DataAvailableEvent -= new EventHandler<DataAvailableEventArgs>( network_DataAvailableEvent );
                completed = true;

                waitHandle.Set();

                // No reply is read after a send timeout.
                return;
            }

            // Branches on request.NoResponse, not the field, so a one-way request never waits on
            // dataAvailable.
            if( !request.NoResponse )
            {
                // Blocks the calling thread for up to responseTimeout, so Send returns only after
                // the reply is processed or the wait expires.
                if( WaitHandle.WaitAll( new WaitHandle[]{ dataAvailable }, responseTimeout, false ) )
                {
                    if( logger.IsDebugEnabled )
                        logger.Debug( "DataAvailable. Calling Receive." );

                    Receive();

                    if( logger.IsDebugEnabled )
                        logger.Debug( "Receive returned." );
                }
                else
                {
                    if( logger.IsDebugEnabled )
                        logger.Debug( "Request timeout on receive." );

                    // The handler never ran, so it is still subscribed and must be removed here;
                    // otherwise a late reply could still set dataAvailable.
                    network.DataAvailableEvent -= new EventHandler<DataAvailableEventArgs>( network_DataAvailableEvent );

                    lock( operationResult )
                    {
                        operationResult = new ModbusResponse( CallStateEnum.Timeout );
                    }

                    completed = true;

                    waitHandle.Set();
                }
            }
            else
            {
                if( logger.IsDebugEnabled )
                    logger.Debug( "Request complete. No response expected." );

                lock( operationResult )
                {
                    operationResult = new ModbusResponse( CallStateEnum.OneWayCall );
                }

                completed = true;

                waitHandle.Set();
            }
        }

        /// <summary>
        /// Ends the request without waiting for a reply: it flushes the stream, records Timeout and
        /// signals completion without checking whether an outcome was already recorded.
        /// </summary>
        public void Abort()
        {
            if( logger.IsDebugEnabled )
                logger.Debug( "Receive Aborted." );

            try
            {
                // An InvalidOperationException from Flush is only logged, so the abort still
                // completes.
                network.Flush();
            }
            catch( InvalidOperationException e )
            {
                if( logger.IsDebugEnabled )
                {
                    StringBuilder sb = new StringBuilder( "InvalidOperationException thrown when RevokeReadBuffer. Maybe port was closed. Abort." );
                    logger.Debug( sb.ToString(), e );
                }
            }

            operationResult = new ModbusResponse( CallStateEnum.Timeout );
            completed = true;
            waitHandle.Set();
        }

        #region IAsyncResult
        public object AsyncState
        {
            get { return asyncState; }
        }

        public WaitHandle AsyncWaitHandle
        {
            get { return waitHandle; }
        }

        public bool CompletedSynchronously
        {
            get { return false; }
        }

        public bool IsCompleted
        {
            get { return completed; }
        }
        #endregion

        /// <summary>
        /// Loops over frame attempts until one is confirmed, a read times out or the stream closes.
        /// finished stays true when the header or slave id did not match, or when Parse returned an
        /// unexpected state; that triggers the resynchronising seek below.
        /// </summary>
        private void Receive()
        {
            bool finished = true;

            streamClosed = false;

            // Applies responseTimeout to each Read; a TimeoutException from any read is turned
            // into a Timeout result by the catch below.
            network.ReadTimeout = responseTimeout;

            do
            {
                byte transactionId;
                byte length;

                try
                {
                    if( this.CheckHeader( out transactionId, out length ) )
                    {
                        if( this.CheckSlaveId( request.SlaveId ) )
                        {
                            // The request reads its own PDU from the stream; CheckCRC then
                            // rebuilds the frame from ResponsePdu, so those bytes must be exactly
                            // what Parse consumed.
                            operationResult = request.Parse( network );

                            CallStateEnum cs = operationResult.CallState;

                            switch( cs )
                            {
                            case CallStateEnum.Finished:
                            // A normal reply and a Modbus exception reply both carry a CRC, so
                            // both are verified before the request is confirmed.
                            case CallStateEnum.ModbusException:

                                if( CheckCRC( operationResult.ResponsePdu ) )
                                {
                                    Confirm();

                                    if( logger.IsDebugEnabled )
                                    {
                                        logger.Debug( "ParseADU: Response successfully processed." );
                                    }

                                    finished = false;
                                }
                                else
                                {
                                    // A bad CRC replaces the parsed result, dropping its PDU, and
                                    // ends the loop.
                                    RejectAndConfirm( CallStateEnum.CorruptedDataReceived );

                                    if( logger.IsDebugEnabled )
                                    {
                                        logger.Debug( "ParseADU: CorruptedDataReceived." );
                                    }

                                    finished = false;
                                }
                                break;
                            case CallStateEnum.Timeout:

                                // Keeps the Timeout result that Parse produced and only publishes
                                // completion.
                                Confirm();

                                if( logger.IsDebugEnabled )
                                {
                                    logger.Debug( "ParseADU: Response timed out: " );
                                }

                                finished = false;
                                break;
                            case CallStateEnum.CorruptedDataReceived:

                                RejectAndConfirm( CallStateEnum.CorruptedDataReceived );
                                finished = false;
                                break;
                            case CallStateEnum.Initiated:
                            default:
                                // An unexpected state leaves finished true, so the loop seeks back
                                // and looks for another header.
                                logger.Warn( "ParseADU: CallState is " + Enum.GetName( typeof( CallStateEnum ), cs ) );
                                break;
                            }
                        }
                    }
                }
                catch( TimeoutException )
                {
                    // Ends the loop with the request timed out.
                    finished = false;
                    // No seek follows because finished is now false; readPosition is cleared after
                    // the loop.
                    RejectAndConfirm( CallStateEnum.Timeout );

                    if( logger.IsDebugEnabled )
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append( " ParseADU: timed out: " );
                        logger.Debug( sb.ToString() );
                    }
                }

                // On a mismatch the stream is moved back to one byte after where this attempt
                // began. Example: a bad first header byte leaves readPosition at 4, so seek is -3
                // and the next header read starts at the old second byte; a bad slave id leaves 5,
                // giving -4.
                if( finished && !streamClosed )
                {
                    //return to last byte checked and reset ReadPosition
                    int seek = 1 - readPosition;

                    if( logger.IsDebugEnabled )
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append( " ParseADU: ReadPosition: " );
                        sb.Append( readPosition );
                        sb.Append( " seek: " );
                        sb.Append( seek );
                        logger.Debug( sb.ToString() );
                    }

                    // Reset so the next CheckHeader writes the header at readBuffer[0] again.
                    readPosition = 0;

                    network.Seek( seek, SeekOrigin.Current );
                }
            }
            while( finished && !streamClosed );

            if( streamClosed )
            {
                if( logger.IsDebugEnabled )
                {
                    logger.Debug( "ParseADU: stream closed." );
                }

                // A result already confirmed is kept; for example, a zero-byte CRC read has
                // already confirmed CorruptedDataReceived before the loop ends.
                if( !completed )
                {
                    RejectAndConfirm( CallStateEnum.NetworkBroken );
                }
            }

            // Runs after every receive; clearing readPosition makes the next call start writing at
            // index 0.
            network.Flush();

            readPosition = 0;
        }

        /// <summary>
        /// Reads exactly four bytes, looping over partial reads, and treats a zero-byte read as a
        /// closed stream. The header passes only when its first byte is 39; bytes 2 and 3 are
        /// returned as transaction id and length, and every failure sets both to 0.
        /// </summary>
        private bool CheckHeader( out byte transactionId, out byte length )
        {
            int remaining = 4;
            int readed = 0;

            try
            {
                while( remaining > 0 )
                {
                    int currentlyRead = 0;

                    currentlyRead = network.Read( readBuffer, readPosition + readed, remaining );

                    if( currentlyRead == 0 )
                    {
                        if( logger.IsDebugEnabled )
                        {
                            logger.Debug( "CheckHeader: stream closed." );
                        }

                        transactionId = 0;
                        length = 0;

                        streamClosed = true;

                        break;
                    }

                    readed += currentlyRead;
                    remaining -= currentlyRead;
                }
            }
            finally
            {
                // Placed in finally so readPosition counts every consumed byte even when Read
                // throws.
                readPosition += readed;
            }

            if( remaining == 0 )
            {
                // Indexes 0 directly, which relies on readPosition being 0 when CheckHeader
                // starts.
                if( ( readBuffer[0] - 39 ) != 0 )
                {
                    transactionId = 0;
                    length = 0;

                    if( logger.IsDebugEnabled )
                    {
                        StringBuilder sb = new StringBuilder( "CheckHeader: failed. read bytes: " );
                        sb.Append( Helper.ToHexaDecimal( readBuffer, 0, 4, ' ' ) );
                        logger.Debug( sb.ToString() );
                    }

                    return false;
                }
                else
                {
                    transactionId = readBuffer[2];
                    length = readBuffer[3];

                    if( logger.IsDebugEnabled )
                    {
                        StringBuilder sb = new StringBuilder( "CheckHeader: ok. TransactionId: " );
                        sb.Append( transactionId );
                        sb.Append( " length: " );
                        sb.Append( length );
                        logger.Debug( sb.ToString() );
                    }

                    return true;
                }
            }
            else
            {
                transactionId = 0;
                length = 0;

                return false;
            }
        }

        /// <summary>
        /// Reads one byte into readBuffer[4], where readPosition stands after a good header, and
        /// compares it with the request's slave id; a zero-byte read marks the stream closed and
        /// returns false.
        /// </summary>
        private bool CheckSlaveId( byte slaveId )
        {
            int remaining = 1;
            int readed = 0;

            try
            {
                while( remaining > 0 )
                {
                    int currentlyRead = 0;

                    currentlyRead = network.Read( readBuffer, readPosition + readed, remaining );

                    if( currentlyRead == 0 )
                    {
                        if( logger.IsDebugEnabled )
                        {
                            logger.Debug( "CheckSlaveId: stream closed." );
                        }

                        this.streamClosed = true;

                        break;
                    }

                    readed += currentlyRead;
                    remaining -= currentlyRead;
                }
            }
            finally
            {
                readPosition += readed;
            }

            if( remaining == 0 )
            {
                if( ( readBuffer[4] - slaveId ) != 0 )
                {
                    if( logger.IsDebugEnabled )
                    {
                        StringBuilder sb = new StringBuilder( "CheckSlaveId: failed. read byte: " );
                        sb.Append( Helper.ToHexaDecimal( readBuffer, 4, 1, ' ' ) );
                        logger.Debug( sb.ToString() );
                    }
                    
                    return false;
                }
                else
                {
                    if( logger.IsDebugEnabled )
                    {
                        StringBuilder sb = new StringBuilder( "CheckSlaveId: ok. slaveId: " );
                        sb.Append( Helper.ToHexaDecimal( readBuffer, 4, 1, ' ' ) );
                        logger.Debug( sb.ToString() );
                    }

                    return true;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Appends the parsed PDU after the header and slave id, reads the two CRC bytes, and
        /// computes CRC16 over the whole buffered frame including them; the frame passes only when
        /// both result bytes are 0. Example: a 5-byte PDU gives readPosition 4+1+5=10 before the
        /// CRC read and 12 after, so bytes 0..11 are checked.
        /// </summary>
        private bool CheckCRC( byte[] pdu )
        {
            Array.Copy( pdu, 0, readBuffer, readPosition, pdu.Length );
            readPosition += pdu.Length;

            int remaining = 2;
            int readed = 0;

            try
            {
                while( remaining > 0 )
                {
                    int currentlyRead = 0;

                    currentlyRead = network.Read( readBuffer, readPosition + readed, remaining );

                    if( currentlyRead == 0 )
                    {
                        if( logger.IsDebugEnabled )
                        {
                            logger.Debug( "CheckCRC: stream closed." );
                        }

                        this.streamClosed = true;

                        break;
                    }

                    readed += currentlyRead;
                    remaining -= currentlyRead;
                }
            }
            finally
            {
                readPosition += readed;
            }

            if( remaining == 0 )
            {
                byte[] result = CRC16.CalculateCrc( readBuffer, 0, readPosition );

                if( 0 == result[0] && 0 == result[1] )
                {
                    if( logger.IsDebugEnabled )
                    {
                        logger.Debug( "CheckCRC: ok" );
                    }

                    return true;
                }
                else
                {
                    if( logger.IsDebugEnabled )
                    {
                        logger.Debug( "CheckCRC: nok" );
                    }
                }

            }

            // Reached on a short CRC read or a nonzero CRC; Receive treats both as
            // CorruptedDataReceived.
            return false;
        }

        /// <summary>
        /// Keeps the current operationResult and publishes completion; Receive's final paths call
        /// it directly or through RejectAndConfirm.
        /// </summary>
        private void Confirm()
        {
            completed = true;
            waitHandle.Set();
        }

        /// <summary>
        /// Replaces the result without signalling completion.
        /// </summary>
        private void Reject( CallStateEnum callState )
        {
            lock( operationResult )
            {
                operationResult = new ModbusResponse( callState );
            }
        }

        /// <summary>
        /// Replaces the result before signalling, so a waiter woken by waitHandle sees the new
        /// state.
        /// </summary>
        private void RejectAndConfirm( CallStateEnum callState )
        {
            lock( operationResult )
            {
                operationResult = new ModbusResponse( callState );
            }

            Confirm();
        }

        /// <summary>
        /// Removes itself first, so only the first data-available notification sets dataAvailable
        /// for this request.
        /// </summary>
        void network_DataAvailableEvent( object sender, DataAvailableEventArgs e )
        {
            network.DataAvailableEvent -= new EventHandler<DataAvailableEventArgs>( network_DataAvailableEvent );

            dataAvailable.Set();
        }
    }
}
