namespace Siemens.Automation.PMC.Runtime
{
    using System;
    using System.Linq;
    using log4net;
    using Business;
    using Business.Communication;
    using Business.Devices;
    using Business.Properties;

    internal class PollingCycleImplDefault : IPollingCycleImpl
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        bool IPollingCycleImpl.Do(PollingCycle pollingCycle, IRuntimeInfo channel, bool dontCareOfCommunicationState)
        {
            ChannelValueEventArgs channelValueEventArgs;
            // Without a connected channel the poll counts as successful, so the cycle keeps
            // running.
            if (pollingCycle.PollingJobs.ConnectedCommunicationChannel == null)
            {
                s_Logger.WarnFormat("PollingCycle.ThreadProc Device: {0} Channel: {1} polling action is not active", channel.Device.Text, channel.Name);
                return true;
            }

            if (Runtime.Running && pollingCycle.Running)
            {
                channelValueEventArgs = channel.GetChannelValue();
            }
            else
            {
                // Returning false tells the caller to stop this pass because the runtime or the
                // cycle is no longer running.
                return false;
            }

            if (channelValueEventArgs != null && channelValueEventArgs.DataTransfer == DataTransfer.CommunicationFault)
            {
                string sText;
                string sDetails;

                // communication state can change until a request is triggered. Therefore we need to fetch the description.
                // However, most of the requests we issue should not be affected by changing communication states.
                channel.Device.CommunicationChannel.CommunicationErrorMessage(out sText, out sDetails);
                s_Logger.ErrorFormat("Error while trying to read from Device: {0} Channel: {1}, Text: {2}, Details: {3}", channel.Device.Text, channel.Name, sText, sDetails);

                if (!dontCareOfCommunicationState)
                {
                    CommunicationErrorHandlingSAR0574(channel, ref channelValueEventArgs);
                }
                else
                {
                    // With the communication state ignored, the fault is turned into valid data
                    // and the value read is passed on as it is.
                    channelValueEventArgs.DataTransfer = DataTransfer.ValidData;
                }
            }

            // The update is posted to the captured context so watches are changed on that
            // context's thread; a null Context throws here.
            pollingCycle.Context.Post(() => channel.UpdateData(channelValueEventArgs));

            return true;
        }

        /// <summary>
        /// Special handling to overcome the problem of SAR0574 that the S7-DOS API's InvokeService() method signals CommunicationFault when accessing even non-existing data blocks.
        /// However, although it signals an communication error the communication status of the device remains connected.
        /// Any other variable having the data transfer state CommunicationFault we should disable the watch (its status will become ChannelState.InvalidData e.g. every tile background to yellow).
        /// But for these diagnostic channels we should present still some valid values since in some cases some other watches might rely on these values e.g. Maintenance time remaining which should not be set to zero just because the back up region is not existing.
        /// </summary>
        /// <param name="channel">The channel name</param>
        /// <param name="channelValueEventArgs">Event Args with received data from device. Value could be rewritten by this method.</param>
        private void CommunicationErrorHandlingSAR0574(IRuntimeInfo channel, ref ChannelValueEventArgs channelValueEventArgs)
        {
            // The replacement is made only while the device still reports Connected; a real
            // disconnection keeps the fault.
            if (channel.Device.CommunicationChannel.State() == CommunicationState.Connected)
            {
                var channelWithState = channel as IChannel;
                // Only hidden channels get the replacement; visible channels keep the fault.
                if (channelWithState != null && channelWithState.Visible == false)
                {
                    // switch the channel variables:

                    // breakerprofilestatistik 
                    // breakerstate
                    // pido_status
                    // pido_available
                    // pido_raw_adc
                    // pido_position
                    if (channel.Name.StartsWith("BREAKER_PROFILE_STAT") || channel.Name.StartsWith("BREAKER_STATE") || channel.Name.StartsWith("PIDO_STATUS") ||
                        channel.Name.StartsWith("PIDO_AVAILABLE") || channel.Name.StartsWith("PIDO_RAW_ADC") || channel.Name.StartsWith("PIDO_POSITION"))
                    {
                        // Set to Value ulong.MaxValue transfered as invalid data
                        // This value has been set according to the implementation of breakerstate 
                        channelValueEventArgs = new ChannelValueEventArgs(18446744073709551615, new DateTime(), channel, DataTransfer.InvalidDataNoValue);
                    }
                }
            }
        }
    }
}
