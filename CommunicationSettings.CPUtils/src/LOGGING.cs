namespace CommunicationSettings.CPUtils
{
	using Siemens.Common.Trace;

	/// <summary>
	/// Numbered-level trace calls of the CP utilities, written through the trace concept logger.
	/// </summary>
	internal static class LOGGING
	{
		public const LoggerImpl.C CP_UTILS_1613 = LoggerImpl.C.CpInf;

		public static void LOG(LoggerImpl.C category, int level, string text, params object[] args)
		{
			LoggerImpl.LOG(LoggerImpl.I.D, category, (LoggerImpl.L)level, text, args);
		}
	}
}
