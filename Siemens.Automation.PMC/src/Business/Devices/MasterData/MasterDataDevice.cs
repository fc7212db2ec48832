/*
 * Describes the master data device type in the same shape as the folder type. One background task,
 * started by the static constructor, loads the MasterData parameter set and dependencies that all
 * members share.
 */
using System;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.MasterData
{
	public class MasterDataDevice : Device
	{
		private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

		static MasterDataDevice()
		{
			var language = Languages.GetCurrentLanguage();

			m_ParameterTask = Task.Factory.StartNew(() => InitializeParameterData(language, "MasterData"));
		}

		internal static ParameterDependencies ParameterDependencies
		{
			// Result blocks until loading ends, and it throws an AggregateException if the load
			// failed.
			get { return m_ParameterTask.Result.Item2; }
		}

		public static ParameterSet ParameterSet
		{
			get { return m_ParameterTask.Result.Item1; }
		}

		[UsedImplicitly]
		public static bool IsParameterSetLoaded
		{
			// True once the task has finished, whether it succeeded or faulted.
			get { return m_ParameterTask.IsCompleted; }
		}

		internal override IParameterSetItem LastConfigProperty
		{
			get { return ParameterSetProperties.Get("Version"); }
		}

		[UsedImplicitly]
		public static void Initialize()
		{
		}

		public static MasterDataDevice NewItem()
		{
			var device = new MasterDataDevice
			{
				ID = Guid.NewGuid()
			};
			// ParameterSet blocks here until the load completes; unlike the folder type, no
			// display text is set.
			device.InitializeNewDevice(ParameterSet);
			device.Name = "MasterData";
			return device;
		}

		public override DeviceAction GetStandardDeviceAction()
		{
			return new MasterDataDeviceAction(this, "Standard");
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
