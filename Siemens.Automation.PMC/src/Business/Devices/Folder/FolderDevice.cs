/*
 * Describes the folder device type. A static constructor starts loading the shared Folder
 * parameter set and dependencies on a background task, and every static property and override
 * reads that one task's result. NewItem builds a folder with a new ID, initializes it from the
 * set, and sets its name and default text.
 */
using System;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.Folder
{
	public class FolderDevice : Device
	{
		private static readonly Task<Tuple<ParameterSet, ParameterDependencies>> m_ParameterTask;

		static FolderDevice()
		{
			var language = Languages.GetCurrentLanguage();

			// The language is read before StartNew, so the background load uses the value that was
			// current when the type was first touched.
			m_ParameterTask = Task.Factory.StartNew(() => InitializeParameterData(language, "Folder"));
		}

		internal static ParameterDependencies ParameterDependencies
		{
			get { return m_ParameterTask.Result.Item2; }
		}

		public static ParameterSet ParameterSet
		{
			get { return m_ParameterTask.Result.Item1; }
		}

		[UsedImplicitly]
		public static bool IsParameterSetLoaded
		{
			get { return m_ParameterTask.IsCompleted; }
		}

		internal override IParameterSetItem LastConfigProperty
		{
			get { return ParameterSetProperties.Get("Description"); }
		}

		/// <summary>
		/// The body is empty; calling it only forces the static constructor to run, which starts
		/// the load early.
		/// </summary>
		[UsedImplicitly]
		public static void Initialize()
		{
		}

		public static FolderDevice NewItem()
		{
			var device = new FolderDevice
			{
				ID = Guid.NewGuid()
			};
			device.InitializeNewDevice(ParameterSet);
			device.Name = "Folder";
			device.Text = TypeId.Folder.GetDefaultText();
			return device;
		}

		public override DeviceAction GetStandardDeviceAction()
		{
			return new FolderDeviceAction(this, "Standard");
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
