/*
 * Keeps cloud monitoring groups, each with a name, a sampling period and a list of channel names,
 * and moves them between XML and memory. Init reads Group elements with DataPoint children into
 * Groups, and ToXml writes the same shape back under a root the caller supplies. The lookup and
 * edit methods all work on that one lazily created list. Lookups by channel take the first group
 * in list order that holds the channel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ServiceModel.Security;
using System.Xml.Linq;
using log4net;
using log4net.Util;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    ///     Stores class to store cloud monitor information from xml file
    /// </summary>
    [SuppressMessage("ReSharper", "EmptyNamespace")]
    public class CloudData : ICloudData
    {
        #region Constants and Fields

        private static readonly ILog s_Logger =
            LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Stays null until Groups is first read; every method goes through Groups rather than this
        /// field.
        /// </summary>
        private IList<CloudDataGroup> m_Groups;

        #endregion

        #region Public Methods

        /// <summary>
        /// Appends to Groups without clearing it, so a second call adds the file's groups again. A
        /// missing name or samplingPeriod attribute, or a non-integer period, throws, and groups
        /// parsed before the failure stay in Groups.
        /// </summary>
        public void Init(XDocument documnet)
        {
            try
            {
                foreach (var groupXml in documnet.GetElement("CloudData").GetElements("Group"))
                {
                    var group = new CloudDataGroup
                    {
                        ChannelNames = new List<string>(),
                        SamplingPeriod = int.Parse(groupXml.Attribute("samplingPeriod").Value),
                        Name = groupXml.Attribute("name").Value
                    };
                    groupXml.GetElements("DataPoint").ForEach(x => group.ChannelNames.Add(x.Attribute("name").Value));
                    // Groups with no DataPoint children are dropped.
                    if (group.ChannelNames.Count > 0)
                    {
                        Groups.Add(group);
                    }
                }
            }
            catch (Exception)
            {
                // Logs the whole document text, then rethrows the original exception so callers
                // still see the parse failure.
                s_Logger.Error($"Unable to parse cloud data file: {documnet}");
                throw;
            }
        }

        public IList<CloudDataGroup> Groups
        {
            get { return m_Groups ?? (m_Groups = new List<CloudDataGroup>()); }
        }

        public void ToXml(XElement root)
        {
            foreach (var group in Groups)
            {
                // A null name is written as an empty attribute value, since XAttribute does not
                // accept a null value.
                var groupXml = new XElement("Group",
                    new XAttribute("name", group.Name ?? ""),
                    new XAttribute("samplingPeriod", group.SamplingPeriod));
                root.Add(groupXml);
                foreach (var channelName in group.ChannelNames)
                {
                    var x = new XElement("DataPoint", new XAttribute("name", channelName));
                    groupXml.Add(x);
                }
            }
        }

        /// <summary>
        /// Returns the name of the first group listing the channel, or an empty string when no
        /// group does.
        /// </summary>
        public string GetGroupNameByChannelName(string channelName)
        {
            var group = Groups.FirstOrDefault(x => x.ChannelNames.Contains(channelName));
            return (group != null)
                ? group.Name
                : "";
        }

        /// <summary>
        /// Same search as GetGroupNameByChannelName; 0 means the channel is in no group.
        /// </summary>
        public int GetSamplingPeriodByChannelName(string channelName)
        {
            var group = Groups.FirstOrDefault(x => x.ChannelNames.Contains(channelName));
            return (group != null)
                ? group.SamplingPeriod
                : 0;
        }

        /// <summary>
        /// Applies a checkbox change: checking a channel not in groupName adds it there, unchecking
        /// removes it, and checking one already there moves it to newGroupName. Unchecking a
        /// channel that is not there does nothing. All three branches test hasBeenAdded as taken
        /// before any change, so at most one runs.
        /// </summary>
        public void AddRemoveElement(string channelName, string groupName, bool check,
            string newGroupName = "")
        {
            // Determine if the item has already been added/removed
            var hasBeenAdded = Groups.Any(x => ((x.Name == groupName) && x.ChannelNames.Contains(channelName)));
            // Check if checked
            if (check && !hasBeenAdded)
            {
                // A missing group is created with sampling period 1, and the channel is not taken
                // out of any other group that already lists it.
                var group = Groups.FirstOrDefault(x => x.Name == groupName);
                if (group == null)
                {
                    group = new CloudDataGroup {ChannelNames = new List<string>(), Name = groupName, SamplingPeriod = 1};
                    Groups.Add(group);
                }
                group.ChannelNames.Add(channelName);
            }

            // Check if unchecked
            if (!check && hasBeenAdded)
            {
                // First finds a group here because hasBeenAdded proved one with this name exists;
                // a group left empty is removed.
                var group = Groups.First(x => x.Name == groupName);
                group.ChannelNames.Remove(channelName);
                if (group.ChannelNames.Count == 0)
                {
                    Groups.Remove(group);
                }
            }

            // Check if checked and move
            if (check && hasBeenAdded)
            {
                // Example: channel A in G1, called with (A, G1, true, G2): A leaves G1, G2 is
                // created with period 1 if absent, and A joins it. G1 stays in Groups even if now
                // empty.
                var group = Groups.First(x => x.ChannelNames.Contains(channelName));
                if (group.Name != newGroupName)
                {
                    group.ChannelNames.Remove(channelName);

                    group = Groups.FirstOrDefault(x => x.Name == newGroupName);
                    if (group == null)
                    {
                        group = new CloudDataGroup
                        {
                            ChannelNames = new List<string>(),
                            Name = newGroupName,
                            SamplingPeriod = 1
                        };
                        Groups.Add(group);
                    }
                    group.ChannelNames.Add(channelName);
                }
            }
        }

        /// <summary>
        /// Makes one change per call: a null or empty newName deletes the group, a different
        /// newName renames it and ignores samplingPeriod, and an equal name sets only the period.
        /// Example: (G1, G1, 5) sets period 5, while (G1, G2, 5) renames and keeps the old period.
        /// An unknown name adds a new empty group called newName.
        /// </summary>
        public void ModifyGroup(string name, string newName, int samplingPeriod = 1)
        {
            var group = Groups.FirstOrDefault(x => x.Name == name);
            if (group != null)
            {
                if (string.IsNullOrEmpty(newName))
                {
                    Groups.Remove(group);
                    return;
                }
                if (name != newName)
                {
                    group.Name = newName;
                    return;
                }
                group.SamplingPeriod = samplingPeriod;
                return;
            }
            Groups.Add(new CloudDataGroup
            {
                ChannelNames = new List<string>(),
                Name = newName,
                SamplingPeriod = samplingPeriod
            });
        }
        #endregion
    }
}
