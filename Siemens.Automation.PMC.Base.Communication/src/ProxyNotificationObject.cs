/*
 * Reference-counts how many subscribers have activated notifications on a proxy, and stores the
 * last value delivered for it. Switches keep one counter, while measuring points keep one counter
 * per measurement type. The activation methods return true only when a count goes from 0 to 1 on
 * activate, or reaches 0 on deactivate, so the caller can start or stop the underlying
 * notification once rather than once per subscriber. CheckNotificationsOff is true when every
 * counter is zero. The notification info classes hold the most recent switch state or measurement,
 * which starts as null.
 */
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Communication
{
    #region switch proxy notification
    public class SwitchProxyObjectActivation : ProxyObjectActivation
    {
        /// <summary>
        /// Number of outstanding activations; any nonzero value means notifications are still
        /// wanted.
        /// </summary>
        private int activateCount;

        public SwitchProxyObjectActivation(BaseProxy proxy) : base (proxy)
        {
            activateCount = 0;
        }

        /// <summary>
        /// Example: two activations return true and then false; the first deactivation returns
        /// false because the count is 1, and the second returns true because the count is 0.
        /// </summary>
        public bool ActivateSwitchState(bool activate)
        {
            bool changed = false;
            if (activate)
            {
                if (activateCount == 0)
                {
                    changed = true;
                }
                activateCount++;
            }
            else
            {
                activateCount--;
                if (activateCount == 0)
                {
                    changed = true;
                }
            }
            return changed;
        }

        public bool CheckNotificationsOff()
        {
            bool result = true;

            if (activateCount != 0)
            {
                result = false;
            }
            return result;
        }

    }


    public class SwitchProxyNotificationInfo : ProxyNotificationInfo
    {
        /// <summary>
        /// Stays null until a switch state is stored.
        /// </summary>
        private SwitchState lastSwitchState;

        public SwitchProxyNotificationInfo()
        {
            lastSwitchState = null;
        }

        public SwitchState LastSwitchState
        {
            get { return lastSwitchState; }
            set { lastSwitchState = value; }
        }
    }
    #endregion

    #region MpProxy notification
    public class MpProxyObjectActivation : ProxyObjectActivation
    {
        // attention: the count of the array elements is expected for the count on MeasurementTypeEnum values
        private int[] activateCount = new int[4];

        /// <summary>
        /// The loop zeroes all four counters, which matches the array size fixed at the
        /// declaration.
        /// </summary>
        public MpProxyObjectActivation(BaseProxy proxy) : base (proxy)
        {
            for (int i = 0; i <= 3; i++)
            {
                activateCount[i] = 0;
            }
        }

        /// <summary>
        /// The enum value is used directly as the array index, so it must lie between 0 and 3.
        /// Counts are kept per type, so activating one type does not affect another type's
        /// transitions.
        /// </summary>
        public bool ActivateMeasurement(MeasurementTypeEnum measurementType, bool activate)
        {
            bool activationStateChanged = false;
            if (activate)
            {
                if (activateCount[(int)measurementType] == 0)
                {
                    activationStateChanged = true;
                }
                activateCount[(int)measurementType]++;
            }
            else
            {
                activateCount[(int)measurementType]--;
                if (activateCount[(int)measurementType] == 0)
                {
                    activationStateChanged = true;
                }
            }
            return activationStateChanged;
        }

        /// <summary>
        /// Scans all four counters, and any nonzero counter makes the result false.
        /// </summary>
        public bool CheckNotificationsOff()
        {
            bool result = true;

            for (int i = 0; i <= 3; i++)
            {
                if (activateCount[i] != 0)
                {
                    result = false;
                }
            }
            return result;
        }

    }

    public class MpProxyNotificationInfo : ProxyNotificationInfo
    {
        /// <summary>
        /// Stays null until a measurement is stored.
        /// </summary>
        private Measurement lastMeasurement;

        public MpProxyNotificationInfo()
        {
            lastMeasurement = null;
        }

        public Measurement LastMeasurement
        {
            get { return lastMeasurement; }
            set { lastMeasurement = value; }
        }
    }
    #endregion
}
