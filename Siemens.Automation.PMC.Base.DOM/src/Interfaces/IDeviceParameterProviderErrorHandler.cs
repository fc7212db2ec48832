/*
 * Receives error notifications, with or without a message text.
 */
namespace Siemens.Automation.PMC.Base.Interfaces
{
	public interface IDeviceParameterProviderErrorHandler
	{
		void Notify();
		void Notify(string message);
	}
}
