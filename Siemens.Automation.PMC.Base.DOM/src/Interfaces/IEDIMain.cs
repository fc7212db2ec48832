/*
 * Creates new ISession objects and disposes the ones passed back.
 */
namespace Siemens.Automation.PMC.Base.Interfaces
{
	public interface IEDIMain
	{
		ISession GetNewSession();
		void DisposeSession(ISession session);
	}
}
