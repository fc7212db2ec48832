/*
 * Execute only calls the inherited ReadStateAndResult, so that read runs as an action of its own.
 */
using Siemens.Automation.PMC.Business.Devices.TD.Action;

namespace Siemens.Automation.PMC.Business.Devices.TD.Action
{
	public class UploadStateAndResult : TDDeviceAction
	{
		public UploadStateAndResult(Device device, string actionText) : base(device, actionText)
		{
		}

		public override void Execute() // = ReadStateAndResult()
		{
			ReadStateAndResult();
		}
	}
}
