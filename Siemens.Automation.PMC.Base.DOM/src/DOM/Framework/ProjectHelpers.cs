using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks;
using log4net;
using System.Reflection;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
	/// <summary>
	/// Contains some project helper functions
	/// </summary>
	public class ProjectHelpers
	{
		private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private ProjectHelpers()
		{
		}

		/// <summary>
		/// This function searches all valid time tasks which are within a given list of tasks
		/// </summary>
		/// <param name="tasks">The list of the tasks which should be searched for time tasks</param>
		/// <param name="timeTasks"></param>
		public static void GetActiveTimeTasks(ICollection<Task> tasks, out ICollection<Task> timeTasks)
		{
			timeTasks = new List<Task>(tasks.Count);
			foreach (Task task in tasks)
			{
				if (task.Activate && (task.TriggerType == TriggerTypeEnum.Time))
				{
					timeTasks.Add(task);
				}
			}
		}

		/// <summary>
		/// This function searches all valid event tasks which are within a given list of tasks
		/// </summary>
		/// <param name="tasks">The list of the tasks which should be searched for event tasks</param>
		/// <param name="eventTasks"></param>
		public static void GetActiveEventTasks(ICollection<Task> tasks, out ICollection<Task> eventTasks)
		{
			eventTasks = new List<Task>(tasks.Count);
			foreach (Task task in tasks)
			{
				if (task.Activate && (task.TriggerType == TriggerTypeEnum.Event))
				{
					eventTasks.Add(task);
				}
			}
		}
	}
}
