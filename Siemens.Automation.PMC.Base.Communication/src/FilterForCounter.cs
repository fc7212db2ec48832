using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;

namespace Siemens.Automation.PMC.Base.Communication
{
	/// <summary>
	/// Class to act as a filter for getting mp counter objects
	/// from ProjectTree.
	/// </summary>
	public class FilterForCounter : IConfigurableElementFilter
	{
		/// <summary>
		/// Checks if it is a counter element.
		/// </summary>
		/// <param name="configurableElement">The TreeNode is a configurableElement</param>
		public bool IsMatch(ConfigurableElement configurableElement)
		{
			// MPBaseProjectionElement and MeasuringPointBase are tested separately, each with its
			// own IsCounter; any other element type never matches.
			if (configurableElement is MPBaseProjectionElement)
			{
				MPBaseProjectionElement element = configurableElement as MPBaseProjectionElement;
				return ((element != null) && (element.IsCounter));
			}
			else if(configurableElement is MeasuringPointBase)
			{
				MeasuringPointBase element = configurableElement as MeasuringPointBase;
				return ((element != null) && (element.IsCounter));
			}
			// Null input also lands here, because "is" is false for null.
			return false;
		}
	}
}
