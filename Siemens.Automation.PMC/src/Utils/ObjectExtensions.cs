namespace Siemens.Automation.PMC.Utils
{
    public static class ObjectExtensions
    {
        public static bool IsNotNull<T>(this T value) where T : class
        {
            return value != null;
        }

        public static bool IsNull<T>(this T value) where T : class
        {
            return value == null;
        }
    }
}
