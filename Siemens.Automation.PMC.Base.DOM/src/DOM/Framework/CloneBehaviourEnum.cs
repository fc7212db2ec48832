namespace Siemens.Automation.PMC.Base.DOM.Framework
{
	/// <summary>
	/// How a referenced object is treated when its owner is cloned; None keeps the reference as it
	/// is.
	/// </summary>
	public enum CloneBehaviourEnum
	{
		// Given clone should not be cloned
		None = 0,
		// Given clone should be cloned deeply
		// (elements in subtree from outside
		// of core can be cloned shallowly).
		Deep = 1,
		// Given clone should be cloned shallowly.
		Shallow = 2
	}
}
