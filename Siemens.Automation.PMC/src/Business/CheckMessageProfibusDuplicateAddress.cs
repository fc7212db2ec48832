/*
 * Reports Profibus address clashes: Check groups Profibus items by address and yields one message
 * for each address shared by two or more items. Each message names that address and lists the
 * items sorted by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    [UsedImplicitly]
    class CheckMessageProfibusDuplicateAddress : CheckMessage
    {
        /// <summary>
        /// Every handle in a message shares one address, so the first handle supplies it.
        /// </summary>
        public override string Message => string.Format(Siemens.Automation.PMC.Properties.Resource.CheckMessageProfibusDuplicateAddress, Handles.First().Communication.Profibus.Address, Handles.Select(x => x.Name).ToString(", "));

        private CheckMessageProfibusDuplicateAddress(IEnumerable<IProjectItemHandle> handles)
        {
            SetHandles(handles.OrderBy(x => x.Name).ToArray());
        }

        [UsedImplicitly]
        internal static IEnumerable<CheckMessage> Check(IEnumerable<IProjectItemHandle> handles)
        {
            var profibusAddressDictionary = new Dictionary<int, List<IProjectItemHandle>>();
            // A set of list references: List does not override equality, so the same list is
            // recognised again when a third or later item arrives at one address.
            var duplicateAddresses = new HashSet<List<IProjectItemHandle>>();
            foreach (var profibusHandle in handles.Where(x => x.Communication.IsProfibus))
            {
                var handlesOfAddress = profibusAddressDictionary.Get(profibusHandle.Communication.Profibus.Address);
                handlesOfAddress.Add(profibusHandle);
                if (handlesOfAddress.Count > 1 && !duplicateAddresses.Contains(handlesOfAddress))
                {
                    duplicateAddresses.Add(handlesOfAddress);
                }
            }

            return duplicateAddresses.Select(x => new CheckMessageProfibusDuplicateAddress(x));
        }
    }
}
