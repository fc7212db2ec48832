/*
 * Forwards each callback's register to the device manager as a get request and swallows any
 * failure. Returns a null lease, so the remoted object never expires.
 */
using System;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public class DelegateClass : RemotelyDelegatableObject
	{
		private DevMgr CMgr;
		public DelegateClass(DevMgr c)
		{
			CMgr = c;
		}
		protected override void DDICallback(object RegisterClass, EventArgs ea)
		{
			try
			{
				Register r = (Register)RegisterClass;
				r.GetRequest = true;
				CMgr.SendMessage(r);
			}
			catch{}
		}
		public override Object InitializeLifetimeService()
		{
			return null;
		}
	}
}
