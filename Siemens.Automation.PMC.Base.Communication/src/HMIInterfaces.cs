using System;
using System.Diagnostics;

namespace Siemens.Automation.PMC.Base.Communication
{
    /// <summary>
    /// Invalid is the first member, so a default-initialized field holds Invalid.
    /// </summary>
    [SerializableAttribute]
    public enum ObjectTypeEnum { Invalid, MeasuringDevice, MeasuringPoint, Switch }
    /// <summary>
    /// Invalid is the default value here as well.
    /// </summary>
    [SerializableAttribute]
    public enum ObjectTreeTypeEnum { Invalid, MeasuringDevices, MeasuringPoints, Switches, MeasuringAndSwitches, Counter }

    public enum BlinkFrequencyEnum
    {
        Slow,
        Normal,
        Fast
    }

    /// <summary>
    /// Marker interface for distinction of HMI data objects, e.g. when coloring the data.
    /// </summary>
    public interface IHmiObject
    {
        /// <summary>
        /// Test to be called periodically (e.g. every 50ms) to check the liveliness of data;
        /// This check is both for checking a communication connection to the server
        /// process (currently: a .NET remoting connection) as well as the life tick
        /// update on server side, i.e. the KE.
        /// <returns>true if the object is still alive</returns>
        /// </summary>
        bool AliveCheck();
    }

    /// <summary>
    /// Marker interface for distinction of HMI data objects, e.g. when coloring the data. Mandatory: Name,
    /// that it can be set easily, e.g. from the nameFilterString in the functional models.
    /// </summary>
    public interface IHmiDataObject
    {
        /// <summary>
        /// Required so the name can be set from a name filter string.
        /// </summary>
        string Name
        {
            get;
        }

    }
}
