/*
 * Helpers around IRuntimeInfo channels. RuntimeInfoValue turns a stored double into a boolean. The
 * extension methods read one channel's current value, or check a set of channels in or out with a
 * single handler. The last class implements IRuntimeInfo with members that do nothing and return
 * null or empty strings.
 */
namespace Siemens.Automation.PMC.Runtime
{
    using System.Collections.Generic;
#pragma warning disable 618, 612
#pragma warning restore 618,612
    using Business.Devices;

    public class RuntimeInfoValue
    {
        private readonly double m_Value;

        /// <summary>
        /// The internal constructor means only this assembly creates these values.
        /// </summary>
        internal RuntimeInfoValue(double value)
        {
            this.m_Value = value;
        }

        public bool ToBool()
        {
            // Convert.ToBoolean on a double gives false only for 0, so for example 0.5 or -1 both
            // give true.
            return System.Convert.ToBoolean(this.m_Value);
        }
    }

    public static class IRuntimeInfoExtensions
    {
        public static DataTransfer ReadValue(this IRuntimeInfo runtimeInfo)
        {
            // The fresh value is fed back through UpdateData before its transfer state is
            // returned, so the channel's stored data is refreshed as a side effect of reading.
            ChannelValueEventArgs channelValueEventArgs = runtimeInfo.GetChannelValue();
            runtimeInfo.UpdateData(channelValueEventArgs);
            // A null result from GetChannelValue, as the null object returns, gives NotAvailable here.
            return channelValueEventArgs?.DataTransfer ?? DataTransfer.NotAvailable;
        }


        public static void CheckIn(this IEnumerable<IRuntimeInfo> runtimeInfos, ChannelValueEventHandler handler, bool doNotCareOfCommunicationState = false)
        {
            // Every channel is checked in with the same handler and flag, and an empty sequence
            // does nothing.
            foreach (var item in runtimeInfos)
            {
                item.CheckIn(handler, doNotCareOfCommunicationState);
            }
        }

        public static void CheckOut(this IEnumerable<IRuntimeInfo> runtimeInfos, ChannelValueEventHandler handler)
        {
            foreach (var item in runtimeInfos)
            {
                item.CheckOut(handler);
            }
        }
    }

    /// <summary>
    /// Checking in or out has no effect here, ReadValue on this object yields NotAvailable, and its
    /// offline and online texts are both empty.
    /// </summary>
    internal class RuntimeInfoNullObject : IRuntimeInfo
    {
        Device IRuntimeInfo.Device => null;

        string IRuntimeInfo.Name => "";

        ChannelValueEventArgs IRuntimeInfo.LastValueEventArgs => null;

        RuntimeInfoValue IRuntimeInfo.Value => null;

        void IRuntimeInfo.CheckIn(ChannelValueEventHandler handler, bool doNotCareOfCommunicationState)
        {
        }

        void IRuntimeInfo.CheckIn(ChannelValueEventHandler handler, IEventBasedPollingEventPublisher eventPublisher, bool doNotCareOfCommunicationState)
        {
        }

        void IRuntimeInfo.CheckOut(ChannelValueEventHandler handler)
        {
        }

        void IRuntimeInfo.CheckOut(ChannelValueEventHandler handler, IEventBasedPollingEventPublisher eventPublisher)
        {
        }

        ChannelValueEventArgs IRuntimeInfo.GetChannelValue()
        {
            return null;
        }

        void IRuntimeInfo.UpdateData(ChannelValueEventArgs e)
        {
        }

        string IRuntimeInfo.ToOfflineValue()
        {
            return "";
        }

        string IRuntimeInfo.ToOnlineValue(ChannelValueEventArgs channelValueEventArgs, RuntimeDisplayValue runtimeDisplayValue)
        {
            return "";
        }
    }
}
