/*
 * Shared boxed true and false values, so callers needn't box booleans afresh.
 */
namespace Siemens.Common.UI.Utilities
{
    public static class BooleanBoxes
    {
        public static readonly object FalseBox = false;
        public static readonly object TrueBox = true;
    }
}
