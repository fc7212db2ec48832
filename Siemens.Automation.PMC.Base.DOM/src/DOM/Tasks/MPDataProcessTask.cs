/*
 * Abstract base for data processing tasks that hold a medium and two input lists: plain measuring
 * points, which are shared by reference, and formula measuring points, which the task owns. Plain
 * measuring points and the medium record this task as a user. Formula measuring points are
 * registered as entities in the task's project, either when they are added or later, when the task
 * itself joins a project. Subclasses set the limits for each list and for the two combined, and
 * the public adders and setters check these limits before they change anything. Each change sets
 * Modified and fires a property change event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
namespace Siemens.Automation.PMC.Base.DOM.Tasks
{
	[Serializable]
	public abstract class MPDataProcessTask : DataProcessTask
	{
		/// <summary>
		/// Built once by the static constructor and shared by all instances. It is not serialized.
		/// </summary>
		[NonSerialized, CloneBehaviour(CloneBehaviourEnum.None)]
		private static RulesList typeRulesList;
		/// <summary>
		/// A shallow clone shares the measuring point instances, while the deep-cloned formula list
		/// below gives each clone its own formula measuring points.
		/// </summary>
		[MakesTheObjectDirty, CloneBehaviour(CloneBehaviourEnum.Shallow), ShouldFireProperyChanged]
		private List<MeasuringPointBase> mpList = new List<MeasuringPointBase>();
		[MakesTheObjectDirty, CloneBehaviour(CloneBehaviourEnum.Deep), ShouldFireProperyChanged]
		private List<FormulaMeasuringPoint> fmpList = new List<FormulaMeasuringPoint>();
		[MakesTheObjectDirty, CloneBehaviour(CloneBehaviourEnum.Shallow), ShouldFireProperyChanged]
		private Medium medium = ProjectBase.NullMedium;
		private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		public Medium Medium
		{
			get
			{
				return this.medium;
			}
			set
			{
				// The old medium is kept so it can be unregistered and reported as the old value
				// in the event.
				Medium medium = this.medium;
				this.medium = value;
				if (medium != null)
				{
					medium.RemoveUsedByElement(this);
				}
				if (this.medium != null)
				{
					this.medium.AddUsedByElement(this);
				}
				base.Modified = true;
				FirePropertyChangeEvent(EntityPropertyEnum.Medium.ToString(), medium, this.medium);
			}
		}
		/// <summary>
		/// The getter builds a new list on every call, with plain measuring points first and
		/// formula measuring points after them: 2 plain and 1 formula gives [mp1, mp2, fmp1].
		/// </summary>
		public ReadOnlyCollection<ConfigurableElement> CombinedMPList
		{
			get
			{
				List<ConfigurableElement> list = new List<ConfigurableElement>();
				foreach (MeasuringPointBase mp in this.mpList)
				{
					list.Add(mp);
				}
				foreach (ConfigurableElement fmp in this.fmpList)
				{
					list.Add(fmp);
				}
				return list.AsReadOnly();
			}
			set
			{
				if (value == null)
				{
					throw new NullReferenceException("The combined mp list was null");
				}
				ICollection<MeasuringPointBase> mps;
				ICollection<FormulaMeasuringPoint> fmps;
				MPDataProcessTask.Split(value, out mps, out fmps);
				// All three limits are checked before either list is cleared, so a rejected value
				// leaves the task unchanged. With limits 3, 1 and 3, a list of 2 plain and 2
				// formula points fails on the formula count.
				if (mps.Count > this.GetNumberOfAllowedMPs() || fmps.Count > this.GetNumberOfAllowedFormulaMPs() || mps.Count + fmps.Count > this.GetNumberOfAllowedCombinedMPs())
				{
					throw new PMCException("No more MPs allowed.");
				}
				this.RemoveAllMPs();
				foreach (MeasuringPointBase mp in mps)
				{
					this.AddMP(mp);
				}
				this.RemoveAllFMPs();
				foreach (FormulaMeasuringPoint fmp in fmps)
				{
					this.AddFMP(fmp);
				}
				base.Modified = true;
				FirePropertyChangeEvent("MPDataProcessTask.CombinedMPList", 0, 0);
			}
		}
		/// <summary>
		/// The formula type is tested first, so an element that matches both types goes into fmps.
		/// An element that matches neither throws, and the task is left unchanged.
		/// </summary>
		private static void Split(ReadOnlyCollection<ConfigurableElement> inList, out ICollection<MeasuringPointBase> mps, out ICollection<FormulaMeasuringPoint> fmps)
		{
			mps = new List<MeasuringPointBase>();
			fmps = new List<FormulaMeasuringPoint>();
			foreach (ConfigurableElement elem in inList)
			{
				if (elem is FormulaMeasuringPoint)
				{
					fmps.Add(elem as FormulaMeasuringPoint);
				}
				else
				{
					if (elem is MeasuringPointBase)
					{
						mps.Add(elem as MeasuringPointBase);
					}
					else
					{
						throw new ArgumentException("Unknown object type in list: " + elem);
					}
				}
			}
		}
		/// <summary>
		/// When the task has no project yet, only the list is updated, and OnAddedInProjectBase
		/// registers the formula points later.
		/// </summary>
		private void AddFMP(FormulaMeasuringPoint fmp)
		{
			if (base.Project != null)
			{
				base.Project.AddEntity(fmp);
			}
			this.fmpList.Add(fmp);
		}
		private void RemoveFMP(FormulaMeasuringPoint fmp)
		{
			if (base.Project != null)
			{
				base.Project.RemoveEntity(fmp);
			}
			this.fmpList.Remove(fmp);
		}
		/// <summary>
		/// Unlike RemoveFMP, this method also drops the formula points' used-by link to this task,
		/// but only when the task is in a project.
		/// </summary>
		private void RemoveAllFMPs()
		{
			foreach (FormulaMeasuringPoint fmp in this.fmpList)
			{
				if (base.Project != null)
				{
					fmp.RemoveUsedByElement(this);
					base.Project.RemoveEntity(fmp);
				}
			}
			this.fmpList.Clear();
		}
		private void AddMP(MeasuringPointBase mp)
		{
			mp.AddUsedByElement(this);
			this.mpList.Add(mp);
		}
		private void RemoveMP(MeasuringPoint mp)
		{
			mp.RemoveUsedByElement(this);
			this.mpList.Remove(mp);
		}
		private void RemoveAllMPs()
		{
			foreach (MeasuringPointBase mp in this.mpList)
			{
				mp.RemoveUsedByElement(this);
			}
			this.mpList.Clear();
		}
		/// <summary>
		/// Subclasses supply these limits. The adders compare with &gt;= because the new item is
		/// not counted yet: with a limit of 2 and 2 points already held, a third is rejected.
		/// </summary>
		protected abstract int GetNumberOfAllowedMPs();
		protected abstract int GetNumberOfAllowedFormulaMPs();
		protected abstract int GetNumberOfAllowedCombinedMPs();
		protected abstract bool AllowOnlyOneMedium();
		public ReadOnlyCollection<MeasuringPointBase> MPList
		{
			get
			{
				return this.mpList.AsReadOnly();
			}
			set
			{
				// Only the new plain count is checked, both against its own limit and, added to
				// the current formula count, against the combined limit.
				if (value.Count > this.GetNumberOfAllowedMPs() || value.Count + this.fmpList.Count > this.GetNumberOfAllowedCombinedMPs())
				{
					throw new PMCException("No more MPs allowed.");
				}
				this.RemoveAllMPs();
				foreach (MeasuringPointBase mp in value)
				{
					this.AddMP(mp);
				}
				base.Modified = true;
				FirePropertyChangeEvent(EntityPropertyEnum.MeasuringPointList.ToString(), 0, 0);
			}
		}
		public ReadOnlyCollection<FormulaMeasuringPoint> FMPList
		{
			get
			{
				return this.fmpList.AsReadOnly();
			}
		}
		public void AddMeasuringPoint(MeasuringPoint mp)
		{
			if (this.mpList.Count >= this.GetNumberOfAllowedMPs() || this.mpList.Count + this.fmpList.Count >= this.GetNumberOfAllowedCombinedMPs())
			{
				throw new PMCException("No more MPs allowed.");
			}
			this.AddMP(mp);
			base.Modified = true;
			FirePropertyChangeEvent(EntityPropertyEnum.MeasuringPointList.ToString(), 0, 0);
		}
		public void RemoveMeasuringPoint(MeasuringPoint mp)
		{
			this.RemoveMP(mp);
			base.Modified = true;
			FirePropertyChangeEvent(EntityPropertyEnum.MeasuringPointList.ToString(), 0, 0);
		}
		public void AddFormulaMeasuringPoint(FormulaMeasuringPoint fmp)
		{
			if (this.fmpList.Count >= this.GetNumberOfAllowedFormulaMPs() || this.mpList.Count + this.fmpList.Count >= this.GetNumberOfAllowedCombinedMPs())
			{
				throw new PMCException("No more MPs allowed.");
			}
			this.AddFMP(fmp);
			base.Modified = true;
			FirePropertyChangeEvent(EntityPropertyEnum.MeasuringPointList.ToString(), 0, 0);
		}
		public void RemoveFormulaMeasuringPoint(FormulaMeasuringPoint fmp)
		{
			this.RemoveFMP(fmp);
			base.Modified = true;
			FirePropertyChangeEvent(EntityPropertyEnum.MeasuringPointList.ToString(), 0, 0);
		}
		/// <summary>
		/// Fills the shared rule list before any instance exists, so AddTypeRules always has the
		/// rule to append.
		/// </summary>
		static MPDataProcessTask()
		{
			MPDataProcessTask.typeRulesList = new RulesList();
			MPDataProcessTask.CreateRules();
		}
		public MPDataProcessTask(string name, string description) : base(name, description)
		{
			this.medium.AddUsedByElement(this);
		}
		/// <summary>
		/// The task first registers with the null medium it starts with. Update then unregisters
		/// that medium and registers the source's medium, so the register and unregister calls stay
		/// balanced.
		/// </summary>
		public MPDataProcessTask(MPDataProcessTask from) : base(from)
		{
			this.medium.AddUsedByElement(this);
			this.Update(from);
		}
		/// <summary>
		/// The medium and the plain measuring points end up shared with the source. Each formula
		/// measuring point is copied with its copy constructor, so the two tasks never share one.
		/// </summary>
		private void Update(MPDataProcessTask from)
		{
			if (this.medium != null)
			{
				this.medium.RemoveUsedByElement(this);
			}
			this.medium = from.medium;
			if (this.medium != null)
			{
				this.medium.AddUsedByElement(this);
			}
			this.RemoveAllMPs();
			foreach (MeasuringPointBase mp in from.mpList)
			{
				this.AddMP(mp);
			}
			this.RemoveAllFMPs();
			foreach (FormulaMeasuringPoint fmp in from.fmpList)
			{
				this.AddFMP(new FormulaMeasuringPoint(fmp));
			}
		}
		/// <summary>
		/// Throws when the source is not an MPDataProcessTask. This class's data is copied before
		/// the base class's.
		/// </summary>
		public override void UpdateFrom(ConfigurableElement updateFrom)
		{
			MPDataProcessTask mPDataProcessTask = updateFrom as MPDataProcessTask;
			if (mPDataProcessTask == null)
			{
				throw new ArgumentOutOfRangeException();
			}
			this.Update(mPDataProcessTask);
			base.UpdateFrom(updateFrom);
		}
		/// <summary>
		/// Registers the formula points that AddFMP skipped while the task had no project, and
		/// registers the task with its medium again.
		/// </summary>
		internal override void OnAddedInProjectBase(ProjectBase project)
		{
			base.OnAddedInProjectBase(project);
			foreach (FormulaMeasuringPoint fmp in this.fmpList)
			{
				project.AddEntity(fmp);
			}
			this.medium.AddUsedByElement(this);
		}
		/// <summary>
		/// Mirrors OnAddedInProjectBase: the owned formula points leave the project together with
		/// the task.
		/// </summary>
		internal override void OnRemovedFromProjectBase(ProjectBase project)
		{
			base.OnRemovedFromProjectBase(project);
			foreach (FormulaMeasuringPoint fmp in this.fmpList)
			{
				project.RemoveEntity(fmp);
			}
			this.medium.RemoveUsedByElement(this);
		}
		private static void CreateRules()
		{
			// The validation rule passes when the task holds at least one point of either kind,
			// for example 0 plain and 1 formula.
			MPDataProcessTask.typeRulesList.Add(new DelegateRule("AddMP", "MPDataProcessTaskRuleAtLeastOneMpMustBeAdded", new DelegateValidate(MPDataProcessTask.CheckAtLeastOneMpMustBeAdded)));
		}
		protected override void AddTypeRules(RulesList rulesToCheck)
		{
			base.AddTypeRules(rulesToCheck);
			rulesToCheck.AddRange(MPDataProcessTask.typeRulesList);
		}
		private static bool CheckAtLeastOneMpMustBeAdded(object entity)
		{
			MPDataProcessTask mPDataProcessTask = entity as MPDataProcessTask;
			return mPDataProcessTask.mpList.Count + mPDataProcessTask.fmpList.Count > 0;
		}
		/// <summary>
		/// The medium and the plain points are compared by reference because they are shared. The
		/// formula points are compared by value because each task holds its own copies.
		/// </summary>
		public override bool PMCEquals(ConfigurableElement obj)
		{
			MPDataProcessTask mPDataProcessTask = obj as MPDataProcessTask;
			if (mPDataProcessTask == null)
			{
				return false;
			}
			if (object.ReferenceEquals(this, mPDataProcessTask))
			{
				return true;
			}
			if (!object.ReferenceEquals(this.medium, mPDataProcessTask.medium))
			{
				return false;
			}
			if (!EntityCollectionProperty.CollectionElementsReferenceEquals<MeasuringPointBase>(this.mpList, mPDataProcessTask.mpList))
			{
				return false;
			}
			if (!EntityCollectionProperty.CollectionElementsPMCEquals<FormulaMeasuringPoint>(this.fmpList, mPDataProcessTask.fmpList))
			{
				return false;
			}
			return base.PMCEquals(obj);
		}
	}
}
