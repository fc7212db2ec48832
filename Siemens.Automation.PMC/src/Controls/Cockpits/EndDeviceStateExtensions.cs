/*
 * Maps end device states to localized resource names and descriptive texts, numeric status indices
 * to status images, and trip input codes to display strings. Each method is a standalone switch
 * with its own fallback for unmatched values, so the methods share no state and need no call
 * order.
 */
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.CdcOverview;
using System;
using System.Drawing;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    public static class EndDeviceStateExtensions
    {
        /// <summary>
        /// States without a case fall back to the enum member's own name from ToString.
        /// </summary>
        public static string GetLocalizedName(this EndDeviceState state)
        {
            switch (state)
            {
                case EndDeviceState.Unknown:
                    return Resource.BreakerStateUnknownName;
                case EndDeviceState.Normal:
                    return Resource.BreakerStateNormalName;
                case EndDeviceState.New:
                    return Resource.BreakerStateNewName;
                case EndDeviceState.Disconnected:
                    return Resource.BreakerStateDisconnectedName;
                case EndDeviceState.Dead:
                    return Resource.BreakerStateDeadName;
                default:
                    return state.ToString();
            }
        }

        public static Image GetImage(double index)
        {
            // Convert.ToInt16 rounds to the nearest integer, with halves going to the even
            // neighbour: 1.6 gives 2 (connected image), 2.5 also gives 2, and values beyond the
            // Int16 range throw OverflowException.
            switch (Convert.ToInt16(index))
            {
                case 1:
                    return StatusResource.ImgPairing;
                case 0:
                    return StatusResource.ImgDisconnected;
                case 2:
                    return StatusResource.imgConnected;
                case 5:
                    return StatusResource.ImgPairingTimeout;
                case 9:
                    return StatusResource.ImgRemoving;
                case 11:
                    return StatusResource.ImgRemovingTimeout;
                // Any index without a case, like 0, shows the disconnected image.
                default:
                    return StatusResource.ImgDisconnected;
            }

        }

        public static string GetLocalizedText(this EndDeviceState state)
        {
            switch (state)
            {
                // Unknown yields an empty text, whereas GetLocalizedName returns a resource name
                // for the same state.
                case EndDeviceState.Unknown:
                    return "";
                case EndDeviceState.Normal:
                    return Resource.BreakerStateNormalText;
                case EndDeviceState.New:
                    return Resource.BreakerStateNewText;
                case EndDeviceState.Disconnected:
                    return Resource.BreakerStateDisconnectedText;
                case EndDeviceState.Dead:
                    return Resource.BreakerStateDeadText;
                default:
                    return state.ToString();
            }
        }

        /// <summary>
        /// The raw int is compared with each InputTrip member cast to int, so codes with no
        /// matching member give an empty string. Only Unknown comes from a resource; the other
        /// labels are fixed English strings.
        /// </summary>
        public static string GetBreakerTripStatus(int e)
        {
            switch (e)
            {
                case (int)InputTrip.Unknown:
                    return Resource.Unknown;
                case (int)InputTrip.Off:
                    return "Off";
                case (int)InputTrip.On:
                    return "On";
                case (int)InputTrip.TripOff:
                    return "Trip Off";
                case (int)InputTrip.Overtime:
                    return "Overtime";
                default:
                    return "";
            }
        }
    }

}
