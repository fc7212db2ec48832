/*
 * Wraps one device's communication channel and keeps a reference-counted set of runtime channels
 * for it. Callers connect or disconnect the device's channel, and add each channel once per user.
 * Each removal undoes one add, and the job reports when no channel is left.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Runtime
{
    public class PollingJob
    {
        #region Fields
        private readonly Device m_Device;
        /// <summary>
        /// Maps each channel to how many times it was added. An entry exists only while its count
        /// is at least one, and the capacity of 32 only presizes the table.
        /// </summary>
        private readonly Dictionary<IRuntimeInfo, int> m_Channels = new Dictionary<IRuntimeInfo, int>(32);

        #endregion
        #region Properties
        public ICommunicationChannel ConnectedCommunicationChannel
        {
            get { return m_Device.CommunicationChannel; }
        }
        #endregion
        #region CTor.
        public PollingJob(Device device)
        {
            m_Device = device;
        }

        #endregion

        #region Public methods.
        public void ConnectToCommunicationChannel()
        {
            m_Device.CommunicationChannel.Connect(Resource.OnlineValueMonitorActionText, null);
        }

        public void DisconnectFromCommunicationChannel()
        {
            m_Device.CommunicationChannel.Disconnect();
        }

        public void AddChannel(IRuntimeInfo runtimeInfo)
        {
            if (m_Channels.ContainsKey(runtimeInfo))
            {
                // A repeated add only raises the count, so the channel is still listed once; two
                // adds give a count of 2.
                m_Channels[runtimeInfo]++;
            }
            else
            {
                m_Channels.Add(runtimeInfo, 1);
            }
        }

        public bool RemoveChannel(IRuntimeInfo runtimeInfo)
        {
            if (m_Channels.ContainsKey(runtimeInfo))
            {
                // Each removal undoes one AddChannel: after two adds, the first removal leaves 1
                // and the second drops the entry, while an unknown channel changes nothing.
                m_Channels[runtimeInfo]--;
                if (m_Channels[runtimeInfo] <= 0)
                {
                    m_Channels.Remove(runtimeInfo);
                }
            }

            // True means no channels remain, also when the channel passed in was never added.
            return m_Channels.Count == 0;
        }

        public IEnumerable<IRuntimeInfo> GetChannels()
        {
            // Returns the dictionary's live key view rather than a copy, so adding or removing
            // channels while a caller enumerates it breaks that enumeration.
            return m_Channels.Keys;
        }
        #endregion
    }
}
