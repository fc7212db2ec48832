using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Holds cloud data.
    /// </summary>
    public interface ICloudData
    {
        /// <summary>
        /// Initializes the cloudData from the given document.
        /// </summary>
        /// <param name="documnet">The document.</param>
        void Init(System.Xml.Linq.XDocument documnet);

        /// <summary>
        /// Gets the list of CloudData groups.
        /// </summary>
        IList<CloudDataGroup> Groups { get; }

        /// <summary>
        /// Adds a new group name in to Cloud home folder or removes one. The first time it adds the group name it 
        /// assume that you will have "Group 1" in the home directory on Webserver (Cloud) and will be incremented with eash newly added group.
        /// This method also takes care about assigning the channel to a group.
        /// </summary>
        /// <param name="channelName">The channel name.</param>
        /// <param name="groupName">Name of the group.</param>
        /// <param name="check">if set to <c>true</c> [check].</param>
        /// <param name="newGroupName">New name of the group. If the namec = "" then the group name will be "Group" + Cloud.Groups.Count + 1. </param>
        void AddRemoveElement(string channelName, string groupName, bool check, string newGroupName = "");

        /// <summary>
        /// Modifies the group by the given name.
        /// </summary>
        /// <param name="name">The name of the group which will be modified..</param>
        /// <param name="newName">The new name.</param>
        /// <param name="samplingPeriod">The period between the data are sampled on device. Defined in seconds. Default is 1 second.</param>
        void ModifyGroup(string name, string newName, int samplingPeriod = 1);

        /// <summary>
        /// Stores the cloud data configuration in the given XML root node.
        /// </summary>
        /// <param name="root">The root.</param>
        void ToXml(System.Xml.Linq.XElement root);

        /// <summary>
        /// Gets name of the group by channel name.
        /// </summary>
        /// <param name="channelName">Name of the channel.</param>
        /// <returns>name of the group. Null if not exist</returns>
        string GetGroupNameByChannelName(string channelName);

        /// <summary>
        /// Gets the sampling period by channel name.
        /// </summary>
        /// <param name="channelName">Name of the channel.</param>
        int GetSamplingPeriodByChannelName(string channelName);
    }

    /// <summary>
    /// Provides access to the CloudData object of a device.
    /// </summary>
    internal interface ICloudDataProvider
    {
        /// <summary>
        /// Gets the cloud data object of a the device which implements this interface.
        /// </summary>
        ICloudData CloudData { get; }
    }
}
