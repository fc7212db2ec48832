using System.Collections;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
	/// <summary>
	/// Tree-interface, defines functionality to build a tree with configurations (and the repective
	/// objects).
	/// Classes that implement this could be placed in the tree-model-viewer.
	/// </summary>
	public interface IConfigNode
	{
        /// <summary>
        /// List of children (if any).
        /// </summary>
		IList Children
		{
			get;
		}

        /// <summary>
        /// A string that represents the data-type of this node.
        /// </summary>
		string DataType
		{
			get;
		}

        /// <summary>
        /// The parent node.
        /// </summary>
		IConfigNode Parent
		{
			get;
		}

        /// <summary>
        /// Domain data object.
        /// </summary>
		object Data
		{
			get;
		}

        /// <summary>
        /// Count of direct children
        /// </summary>
        int DirectCount
        {
            get;
        }
	}
}
