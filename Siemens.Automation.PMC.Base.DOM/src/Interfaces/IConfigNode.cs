using System.Collections;

namespace Siemens.Automation.PMC.Base.Interfaces
{
	/// <summary>
	/// The IConfigNode interface marks a configuration tree node
	/// </summary>
	public interface IConfigNode
	{
		/// <summary>
		/// Node of a configuration tree; DataType names the kind of the Data object.
		/// </summary>
		IList Children { get; }
		string DataType { get; }
		IConfigNode Parent { get; }
		object Data { get; }
		int DirectCount { get; }
	}
}
