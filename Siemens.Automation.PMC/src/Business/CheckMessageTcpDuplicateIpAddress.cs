/*
 * Finds TCP devices with a set host address that share both address and port, and reports each
 * such group once. Check sorts the handles into buckets keyed by AddressPort and collects every
 * bucket that reaches two members. Each bucket becomes one message whose handles are sorted by
 * name and whose text shows the first handle's address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    [UsedImplicitly]
    internal class CheckMessageTcpDuplicateIpAddress : CheckMessage
    {
        /// <summary>
        /// Dictionary key pairing host address and port. Two keys match only when both parts are
        /// equal and both objects are exactly AddressPort.
        /// </summary>
        private class AddressPort
        {
            public HostAddress HostAddress { get; set; }
            public int Port { get; set; }

            public override bool Equals(object obj)
            {
                if (obj == null)
                    return false;
                if (ReferenceEquals(this, obj))
                    return true;
                if (obj.GetType() != GetType())
                    return false;
                var other = (AddressPort) obj;
                return other.HostAddress == HostAddress && other.Port == Port;
            }

            public override int GetHashCode()
            {
                // Every key has the same hash, so the dictionary tells keys apart only through
                // Equals.
                return 1;
            }
        }

        /// <summary>
        /// See <see cref="CheckMessage.Message"/>
        /// </summary>
        public override string Message
        {
            get
            {
                return string.Format(Siemens.Automation.PMC.Properties.Resource.CheckMessageTcpDuplicateIpAddress,
                    Handles.First().Communication.Tcp.HostAddress.ToDisplayString(),
                    Handles.Select(x => x.Name).ToString(", "));
            }
        }

        private CheckMessageTcpDuplicateIpAddress(IEnumerable<IProjectItemHandle> handles)
        {
            SetHandles(handles.OrderBy(x => x.Name).ToArray());
        }

        [UsedImplicitly]
        internal static IEnumerable<CheckMessage> Check(IEnumerable<IProjectItemHandle> handles)
        {
            var ipToBreaker = new Dictionary<AddressPort, List<IProjectItemHandle>>();
            // Holds the buckets that became duplicates. A List uses reference equality, so the
            // Contains check keeps the same bucket from being added again when a third or later
            // member arrives.
            var resultSet = new HashSet<List<IProjectItemHandle>>();
            // Devices without TCP, or with an unset address, never enter a bucket.
            foreach (var handle in handles.Where(x => x.Communication.IsTcp).Where(x => x.Communication.Tcp.HostAddress.IsSet))
            {
                var listOfBreaker = ipToBreaker.Get(new AddressPort
                        {
                            HostAddress = handle.Communication.Tcp.HostAddress,
                            Port = handle.Communication.Tcp.Port
                        });
                listOfBreaker.Add(handle);
                if (listOfBreaker.Count > 1 && !resultSet.Contains(listOfBreaker))
                {
                    resultSet.Add(listOfBreaker);
                }
            }
            return resultSet.Select(x => new CheckMessageTcpDuplicateIpAddress(x));
        }
    }
}
