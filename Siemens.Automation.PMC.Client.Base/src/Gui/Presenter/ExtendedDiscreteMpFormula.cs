// Written from its caller (TracePresenter.showBrokenRules, which tests a broken rule's entity against it).
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Client.Base.Gui.Presenter
{
	/// <summary>
	/// Entity kind a broken rule may belong to; nothing of it is read.
	/// </summary>
	public class ExtendedDiscreteMpFormula : BusinessObject
	{
	}
}
