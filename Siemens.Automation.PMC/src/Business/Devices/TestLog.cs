/*
 * Loads the TestLog parameter set and its dependencies once, on a background task, and builds new
 * TestLog devices from them. Every parameter accessor waits on that task.
 */
using System;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
	public class TestLog : Device
	{
		private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

		static TestLog()
		{
			var language = Languages.GetCurrentLanguage();
			// The language is read before the task starts, so the load uses the language current
			// at type initialization.
			m_ParameterTask = Task.Factory.StartNew(() => InitializeParameterData(language, "TestLog"));
		}

		/// <summary>
		/// Result blocks until loading ends and rethrows a failed load wrapped in an
		/// AggregateException.
		/// </summary>
		internal static ParameterDependencies ParameterDependencies => m_ParameterTask.Result.Item2;

		public static ParameterSet ParameterSet => m_ParameterTask.Result.Item1;

		[UsedImplicitly]
		public static bool IsParameterSetLoaded => m_ParameterTask.IsCompleted;

		/// <summary>
		/// Calling this empty method only forces the static constructor to run, which starts the
		/// load early.
		/// </summary>
		[UsedImplicitly]
		public static void Initialize()
		{
		}

		public static TestLog NewItem()
		{
			var device = new TestLog { ID = Guid.NewGuid() };
			device.InitializeNewDevice(ParameterSet);
			return device;
		}

		internal override ParameterDependencies GetParameterDependencies()
		{
			return ParameterDependencies;
		}

		public override ParameterSet GetParameterSet()
		{
			return ParameterSet;
		}
	}
}
