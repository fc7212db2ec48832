/*
 * Polls measuring values for a list of runtime channels on behalf of a device action. The
 * constructor unpacks the polling cycle and the channel list from an untyped parameter array.
 * Process hands each channel in turn to the shared PollingCycle.Impl and stops at the first
 * channel that fails. PreLoad collects addresses from the channels and their parameter-set
 * children, steps a measuring-value executor from the action's master and gathers one value array
 * per address. ActionSucceed and ActionStoppedByUser both return false.
 */
#region Using Directives
using System.Collections.Generic;
using System.Diagnostics;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Utils;
using System;
using Siemens.Automation.PMC.Business.Devices.BDS.FlexibleAccess;
using Siemens.Automation.PMC.Business.Properties;
#endregion

namespace Siemens.Automation.PMC.Business.Communication
{
    ///<summary>Handles a request and its related response.</summary>
    public class MeasuringValuesRequest : IRequest
    {
        private readonly List<IRuntimeInfo> m_Channels;
        private readonly PollingCycle m_PollingCycle;
        private readonly DeviceAction m_DeviceAction;

        /// <summary>
        /// The parameters array must hold a PollingCycle at index 0 and a List&lt;IRuntimeInfo&gt;
        /// at index 1. A shorter array throws IndexOutOfRangeException, and wrong element types
        /// throw InvalidCastException.
        /// </summary>
        public MeasuringValuesRequest(DeviceAction deviceAction, object[] parameters)
        {
            m_PollingCycle = (PollingCycle)parameters[0];
            m_Channels = (List<IRuntimeInfo>)parameters[1];
            m_DeviceAction = deviceAction;
        }

        /// <summary>
        /// Return value is only relevant if ActionStoppedByUser is false
        /// </summary>
        bool IRequest.ActionSucceed
        {
            get { return false; }
        }

        /// <summary>
        /// When ActionStoppedByUser is true the return value of ActionSucceed is not relevant
        /// Processing => ActionStoppedByUser == false => ActionSucceed == false
        /// Stopped => ActionStoppedByUser == true => ActionSucceed == false  
        /// </summary>
        public bool ActionStoppedByUser
        {
            get { return false; }
        }

        ///<summary>The id of the channel from which the request is obtained</summary>
        public string ChannelId { get; set; }
        bool IRequest.Process()
        {
            // An empty channel list counts as success.
            if (m_Channels.Count == 0)
                return true;
            IPollingCycleImpl pollingCycleImpl = PollingCycle.Impl;
            foreach (IRuntimeInfo channel in m_Channels)
            {
                // The third argument tells Do whether this channel is in the cycle's don't-care
                // communication-state list. The first false result skips the remaining channels.
                if (!pollingCycleImpl.Do(m_PollingCycle, channel, m_PollingCycle.DontCareCommunicationStateList.Contains(channel)))
                    return false;
            }
            return true;
        }

        public Dictionary<IAddress, ushort[]> PreLoad()
        {
            // PreLoad returns null when there is no preload: for a BDSFlexibleAccessMaster, when
            // the master is null, or when no executor is returned. A dictionary is returned in
            // every other case, even an empty one.
            if (m_DeviceAction.Master is BDSFlexibleAccessMaster)
                return null;
            var dictionary = new Dictionary<IAddress, ushort[]>();

            ICommunicationMaster master = m_DeviceAction.Master;

            if (master == null)
                return null;

            IList<IAddress> channels = new List<IAddress>();

            foreach (var channel in m_Channels)
            {
                if (channel is IAddress)
                    channels.Add((IAddress)channel);

                var parameterData = channel as IParameterSetItem;

                if (parameterData != null)
                {
                    // From each parameter set, only the first IPropertyByte child and the first
                    // IChannel child are added. For children [byteA, channelX, byteB], byteA and
                    // channelX's runtime info are added and byteB is skipped.
                    var hasByteProperty = false;
                    var hasChannel = false;
                    foreach (var childItem in parameterData.GetChildren())
                    {
                        if (!hasByteProperty && childItem is IPropertyByte)
                        {
                            channels.Add((IAddress)(IPropertyByte)childItem);
                            hasByteProperty = true;
                        }

                        if (!hasChannel && childItem is IChannel)
                        {
                            channels.Add((IAddress)((IChannel)childItem).GetRuntimeInfoBase());
                            hasChannel = true;
                        }
                    }
                }
            }

            var executor = (ICommandExecutorWithReturnValues)master.GetExecutor(RequestTypeEnum.MeasuringValue, m_DeviceAction, channels);
            bool isFinish;
            if (executor == null)
                return null;
            // The loop repeats while Step returns true, and it collects return values after every
            // step.
            do
            {
                isFinish = executor.Step();

                // When the executor reports an unfinished result, the values gathered so far are
                // returned as they are.
                if (executor.IsResultGotNotFinishedValue()) // communication stopped
                    return dictionary;

                var returnValueMapping = executor.GetReturnValues();

                foreach (var rv in returnValueMapping)
                {
                    // The first value array read for an address is kept, and later ones for the
                    // same address are ignored.
                    if (!dictionary.ContainsKey(rv.Item1))
                    {
                        dictionary.Add(rv.Item1, rv.Item2);
                    }
                }
            } while (isFinish);

            return dictionary;
        }
    }
}
