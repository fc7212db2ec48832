namespace Siemens.Automation.PMC.Base.Reporting.Common
{
    public static class TimeConstants
    {
        public const int SecondsPerHour = 3600;
    }
}
