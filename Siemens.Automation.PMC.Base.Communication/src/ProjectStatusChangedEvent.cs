namespace Siemens.Automation.PMC.Base.Communication
{
	using System;


	/// <summary>
	/// Class for passing project status information.
	/// </summary>
	public class ProjectStatusChangedEvent : EventArgs
	{
		/// <summary>
		/// Set once in the constructor and readonly afterwards, so handlers all see the status the
		/// event was raised with.
		/// </summary>
		public readonly ProjectStatus ProjectStatus;


		/// <summary>
		/// Ctor. determines the status received from server proxy.
		/// </summary>
		public ProjectStatusChangedEvent(ProjectStatus projectStatus)
		{
			this.ProjectStatus = projectStatus;
		}
	}
}
