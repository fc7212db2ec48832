/*
 * Project element with an integer ID and a name.
 */
namespace Siemens.Automation.PMC.Base.DOM.Framework
{
	public interface IProjectElement
	{
		int ID { get; }
		string Name { get; }
	}
}
