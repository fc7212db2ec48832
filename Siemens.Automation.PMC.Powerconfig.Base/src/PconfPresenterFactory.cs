// Written from its callers (PconfController, PconfTreePresenter and the strategies): hands out the one presenter of each
// PconfPresenterType, created on first request.
using System.Collections.Generic;
using Siemens.Automation.PMC.Client.Base;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
	/// <summary>
	/// Creates and keeps the presenters of the Powerconfig workbench.
	/// </summary>
	public class PconfPresenterFactory
	{
		private static PconfPresenterFactory instance;

		private Dictionary<PconfPresenterType, IPresenter> presenters = new Dictionary<PconfPresenterType, IPresenter>();

		public static PconfPresenterFactory Instance()
		{
			if (instance == null)
			{
				instance = new PconfPresenterFactory();
			}
			return instance;
		}

		public IPresenter GetPresenter(PconfPresenterType type)
		{
			IPresenter presenter;
			if (!presenters.TryGetValue(type, out presenter))
			{
				switch (type)
				{
					case PconfPresenterType.GridEX:
						presenter = new PconfGridExPresenter();
						break;
					case PconfPresenterType.Properties:
						presenter = new PconfPropPresenter();
						break;
					case PconfPresenterType.DeviceInfo:
						presenter = new PconfDeviceInfoPresenter();
						break;
					case PconfPresenterType.DeviceMenu:
						presenter = new PconfDeviceMenuPresenter();
						break;
					case PconfPresenterType.StatusBar:
						presenter = new PconfStatusbarPresenter();
						break;
					case PconfPresenterType.AccessibleDevices:
						presenter = new PconfAccessibleDevicesPresenter();
						break;
				}
				presenters.Add(type, presenter);
			}
			return presenter;
		}
	}
}
