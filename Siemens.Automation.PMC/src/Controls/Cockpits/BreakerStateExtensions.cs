/*
 * Turns BreakerState values into display strings from the localized Resource class:
 * GetLocalizedName gives a short name and GetLocalizedText a longer text. Both methods handle the
 * same five states, and any other value falls back to the enum's ToString output instead of
 * throwing.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits
{
    using Siemens.Automation.PMC.Properties;

    public static class BreakerStateExtensions
    {
        public static string GetLocalizedName(this BreakerState state)
        {
            switch (state)
            {
                case BreakerState.Unknown:
                    return Resource.BreakerStateUnknownName;

                case BreakerState.Normal:
                    return Resource.BreakerStateNormalName;

                case BreakerState.New:
                    return Resource.BreakerStateNewName;

                case BreakerState.Disconnected:
                    return Resource.BreakerStateDisconnectedName;

                case BreakerState.Dead:
                    return Resource.BreakerStateDeadName;

                // Also reached by integer values cast to BreakerState that match none of the
                // listed states.
                default:
                    return state.ToString();
            }
        }

        public static string GetLocalizedText(this BreakerState state)
        {
            switch (state)
            {
                case BreakerState.Unknown:
                    // Unknown has no descriptive text, though GetLocalizedName returns a resource
                    // name for it.
                    return "";

                case BreakerState.Normal:
                    return Resource.BreakerStateNormalText;

                case BreakerState.New:
                    return Resource.BreakerStateNewText;

                case BreakerState.Disconnected:
                    return Resource.BreakerStateDisconnectedText;

                case BreakerState.Dead:
                    return Resource.BreakerStateDeadText;

                default:
                    return state.ToString();
            }
        }
    }
}
