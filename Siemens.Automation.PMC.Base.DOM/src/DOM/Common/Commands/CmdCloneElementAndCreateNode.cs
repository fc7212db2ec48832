/*
 * Builds undoable commands that copy a configurable element, register the copy with the project
 * and insert a tree node for it under a chosen parent node. The static Create factory picks a
 * nested subclass from the pairing of the element's runtime type and the kind of tree, and falls
 * back to the generic command when no pair matches. Each command clones its element once, in the
 * constructor, and composes child commands: one adds the copy to the project, one creates its
 * node, and most subclasses add a step that links the copy to an owner found among the
 * destination's ancestors. Subclasses choose that extra step only on the first Execute, guarded by
 * a flag in the base class, so redos replay the same child objects. UnExecute undoes the extra
 * step before the base steps, and the base steps in the reverse of their execution order.
 */
namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
	using System;
	using Siemens.Automation.PMC.Base.DOM.Framework;
	using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
	using Siemens.Automation.PMC.Base.DOM.Common.Entities;
	using Siemens.Automation.PMC.Base.DOM.CostCenters;
	using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;

	/// <summary>
	/// Generic clone command: adds the copy to the project and creates its node, with no further
	/// linking. Its protected fields are the shared state the nested subclasses build on.
	/// </summary>
	public class CmdCloneElementAndCreateNode : CmdTreeModel
	{
		/// <summary>
		/// Parent under which the node for the copy is created; subclasses also walk up from this
		/// node to find the owner the copy is linked to.
		/// </summary>
		protected BaseNode destinationParentNode;
		/// <summary>
		/// A BaseNode wrapping the copy, built in the constructor; subclasses read the copy back
		/// through its Data. The tree node itself is created separately by cmdCreateNode from the
		/// same element.
		/// </summary>
		protected BaseNode clonedNode;
		/// <summary>
		/// The original element; the commands here only read it, for ToString and for type-specific
		/// data such as its medium or project.
		/// </summary>
		protected ConfigurableElement elementToBeCloned;

		/// <summary>
		/// Adds the copy to the project; it runs before the node is created and is undone after the
		/// node is removed.
		/// </summary>
		protected CmdAddElementToProjectBase cmdAddElement;
		/// <summary>
		/// Creates the tree node for the copy. The medium-link subclasses can replace it on their
		/// first Execute so the node lands under a medium link instead of destinationParentNode;
		/// the CmdCreateNode property reflects that replacement only after that first run.
		/// </summary>
		protected CmdCreateNode cmdCreateNode;

		/// <summary>
		/// Private, yet the nested subclasses read it directly, which C# allows because they are
		/// declared inside this class.
		/// </summary>
		private ProjectBase projectBase;
		/// <summary>
		/// One static description shared by every instance, including all subclasses, since none of
		/// them overrides TypeName.
		/// </summary>
		private static ResourceText typeName = new ResourceText("CmdCloneElementAndCreateNodeTypeName");
		/// <summary>
		/// Set by subclasses once their owner lookup has run, so the extra child command is chosen
		/// a single time and later Executes (redos) reuse it instead of searching the ancestors
		/// again.
		/// </summary>
		private bool isFirstExecutionCompleted = false;


		/// <summary>
		/// Exposes the node-creation child so callers such as the medium-link subclasses can take
		/// its NewNode as a parent for further nodes.
		/// </summary>
		public CmdCreateNode CmdCreateNode
		{
			get
			{
				return cmdCreateNode;
			}
		}

		public ConfigurableElement ElementToBeCloned
		{
			get
			{
				return elementToBeCloned;
			}
		}

		/// <summary>
		/// Chooses the command class from both the element's runtime type and the tree model's
		/// type; the tests run top to bottom and the first matching pair wins, so their order
		/// decides the result when one element would satisfy more than one test. An element whose
		/// pairing appears in no test gets the generic command, which only adds the copy to the
		/// project and creates its node.
		/// </summary>
		public static CmdCloneElementAndCreateNode Create(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBeCloned, bool isMasterCommand, object navigationObject)
		{
			// A null element would fail every type test below and reach the generic constructor,
			// which also rejects it; checking here fails before any dispatch.
			if (elementToBeCloned == null)
			{
				throw new ArgumentNullException("elementToBeCloned");
			}

			// Hardware tree cases: measuring points, switching devices, measuring devices and
			// device modules, each linked to a device or PLC ancestor on execution.
			if (elementToBeCloned is MeasuringPoint && treeModel is HardwareTree)
			{
				return new CmdCloneMPAndCreateNode(projectBase, treeModel, destinationParentNode, elementToBeCloned as MeasuringPoint, isMasterCommand, navigationObject);
			}
			if (elementToBeCloned is SwitchingDevice && treeModel is HardwareTree)
			{
				return new CmdCloneSwitchingDeviceAndCreateNode(projectBase, treeModel, destinationParentNode, elementToBeCloned as SwitchingDevice, isMasterCommand, navigationObject);
			}
			if (elementToBeCloned is MeasuringDevice && treeModel is HardwareTree)
			{
				return new CmdCloneMeasuringDeviceAndCreateNode(projectBase, treeModel, destinationParentNode, elementToBeCloned as MeasuringDevice, isMasterCommand, navigationObject);
			}
			if (elementToBeCloned is DeviceModule && treeModel is HardwareTree)
			{
				return new CmdCloneDeviceModuleAndCreateNode(projectBase, treeModel, destinationParentNode, elementToBeCloned as DeviceModule, isMasterCommand, navigationObject);
			}
			// The medium tree, tariff tree and cost-center tree each map their element types to a
			// subclass that links the copy to the matching owner.
			if (elementToBeCloned is Unit && treeModel is MediumTree)
			{
				return new CmdCloneUnitAndCreateNode(projectBase, treeModel, destinationParentNode, elementToBeCloned as Unit, isMasterCommand, navigationObject);
			}
			if (elementToBeCloned is Tariff && treeModel is TariffTree)
			{
				return new CmdCloneTariffAndCreateNode(projectBase, treeModel, destinationParentNode, elementToBeCloned as Tariff, isMasterCommand, navigationObject);
			}
			if (elementToBeCloned is Costcenter && treeModel is CostcenterTree)
			{
				return new CmdCloneCCAndCreateNode(projectBase, treeModel, destinationParentNode, elementToBeCloned as Costcenter, isMasterCommand, navigationObject);
			}
			if (elementToBeCloned is CostCenterFormulaMeasuringPoint && treeModel is CostcenterTree)
			{
				return new CmdCloneCCFormulaMPAndCreateNode(projectBase, treeModel, destinationParentNode, elementToBeCloned as CostCenterFormulaMeasuringPoint, isMasterCommand, navigationObject);
			}
			if (elementToBeCloned is MeasuringPointBaseLink && treeModel is CostcenterTree)
			{
				return new CmdCloneMPBaseLinkAndCreateNode(projectBase, treeModel, destinationParentNode, elementToBeCloned as MeasuringPointBaseLink, isMasterCommand, navigationObject);
			}
			if (elementToBeCloned is SupplyAgreementLink && treeModel is CostcenterTree)
			{
				return new CmdCloneSALinkAndCreateNode(projectBase, treeModel, destinationParentNode, elementToBeCloned as SupplyAgreementLink, isMasterCommand, navigationObject);
			}
			if (elementToBeCloned is MediumLink && treeModel is CostcenterTree)
			{
				return new CmdCloneMediumLinkAndCreateNode(projectBase, treeModel, destinationParentNode, elementToBeCloned as MediumLink, isMasterCommand, navigationObject);
			}
			// No specialised pairing matched, so only the project-add and node-create steps will
			// run.
			return new CmdCloneElementAndCreateNode(projectBase, treeModel, destinationParentNode, elementToBeCloned, isMasterCommand, navigationObject);
		}

		/// <summary>
		/// Protected so instances come only from Create or the nested subclasses; each subclass
		/// constructor runs this first and then checks that the element has its expected type.
		/// </summary>
		protected CmdCloneElementAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBeCloned, bool isMasterCommand, object navigationObject)
			: base(treeModel, isMasterCommand, navigationObject)
		{
			// Validation order decides which ArgumentNullException is reported when several
			// arguments are null: the destination first, then the element, then the project.
			if (destinationParentNode == null)
			{
				throw new ArgumentNullException("destinationParentNode");
			}

			if (elementToBeCloned == null)
			{
				throw new ArgumentNullException("elementToBeCloned");
			}

			if (projectBase == null)
			{
				throw new ArgumentNullException("projectBase");
			}

			this.destinationParentNode = destinationParentNode;
			this.elementToBeCloned = elementToBeCloned;

			this.projectBase = projectBase;

			// The copy is made here and only here, so every Execute and UnExecute of this command
			// works on the same copy object rather than producing a new one per redo.
			ConfigurableElement newElement = elementToBeCloned.PMCClone();
			// The project-add and node-create children both receive this same newElement, so the
			// project entry and the tree node refer to one object.
			this.clonedNode = new BaseNode(newElement);
			this.cmdAddElement = new CmdAddElementToProjectBase(projectBase, newElement, navigationObject);
			this.cmdCreateNode = new CmdCreateNode(treeModel, destinationParentNode, newElement, isMasterCommand, navigationObject);


		}

		/// <summary>
		/// The copy joins the project before its node is created. Each child is registered for
		/// rollback immediately after it runs; if ExecuteCommand throws, that child is never
		/// registered and the steps after it do not start.
		/// </summary>
		protected override void Execute()
		{
			this.cmdAddElement.ExecuteCommand();
			base.AddNewExecutedCommandForRollback(this.cmdAddElement);
			this.cmdCreateNode.ExecuteCommand();
			base.AddNewExecutedCommandForRollback(this.cmdCreateNode);
		}

		/// <summary>
		/// Reverse of Execute: the node is removed before the element leaves the project, with each
		/// undone child registered right after its UnExecuteCommand returns.
		/// </summary>
		protected override void UnExecute()
		{
			this.cmdCreateNode.UnExecuteCommand();
			base.AddNewUnExecutedCommandForRollback(this.cmdCreateNode);
			this.cmdAddElement.UnExecuteCommand();
			base.AddNewUnExecutedCommandForRollback(this.cmdAddElement);
		}

		/// <summary>
		/// Text description of the command built from the original element and the destination
		/// node; subclasses override it with a type-specific label.
		/// </summary>
		public override string ToString()
		{
			return "'Clone element " + this.elementToBeCloned.ToString() + " and create a node under " + this.destinationParentNode.ToString() + "'";
		}

		/// <summary>
		/// Clones a supply agreement link and attaches the copy to a cost center or a medium link,
		/// depending on which kind of node owns the destination.
		/// </summary>
		protected class CmdCloneSALinkAndCreateNode : CmdCloneElementAndCreateNode
		{
			/// <summary>
			/// At most one of these two is ever assigned, on the first Execute, and both stay null
			/// when no suitable owner exists.
			/// </summary>
			protected CmdAddSupplyAgreementLinkToCC cmdAddSupplyAgreementLinkToCC = null;
			protected CmdAddSupplyAgreementLinkToMediumLink cmdAddSupplyAgreementLinkToMediumLink = null;

			/// <summary>
			/// The original cast to its specific type; the constructor throws if the cast fails, so
			/// it is non-null in every method after construction.
			/// </summary>
			private SupplyAgreementLink saLinkToBeCloned;

			public CmdCloneSALinkAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBeCloned, bool isMasterCommand, object navigationObject)
				: base(projectBase, treeModel, destinationParentNode, elementToBeCloned, isMasterCommand, navigationObject)
			{
				saLinkToBeCloned = elementToBeCloned as SupplyAgreementLink;

				if (saLinkToBeCloned == null)
				{
					throw new ArgumentOutOfRangeException("ClonedNode doesn't contain a SupplyAgreementLink");
				}
			}

			/// <summary>
			/// The base steps run first, so the copy is already in the project and in the tree
			/// before it is attached to its owner.
			/// </summary>
			protected override void Execute()
			{
				base.Execute();

				if (!this.isFirstExecutionCompleted)
				{
					// Asks GetFirstAncestorNotOfType for the nearest non-Folder node above the
					// destination, so links placed inside folders still reach their real owner.
					BaseNode supplyAgreementLinksOwner = this.destinationParentNode.GetFirstAncestorNotOfType(typeof(Folder));

					if (supplyAgreementLinksOwner != null)
					{

						// The owner must implement ISupplyAgreementLinksOwner; otherwise no attach
						// command is built and only the base steps take effect.
						ISupplyAgreementLinksOwner owner = supplyAgreementLinksOwner.Data as ISupplyAgreementLinksOwner;

						if (owner != null)
						{
							// The Costcenter test runs first, so a destination under both a medium
							// link and a cost center is attached to the cost center; the
							// MediumLink branch is reached only when no Costcenter is found, with
							// folders ignored in both tests.
							if (supplyAgreementLinksOwner.IsOfTypeOrHasAncestorOfTypeIgnoreType(typeof(Costcenter), typeof(Folder)))
							{
								this.cmdAddSupplyAgreementLinkToCC = new CmdAddSupplyAgreementLinkToCC(owner as Costcenter, this.clonedNode.Data as SupplyAgreementLink, this.NavigationObject);
							}
							else if (supplyAgreementLinksOwner.IsOfTypeOrHasAncestorOfTypeIgnoreType(typeof(MediumLink), typeof(Folder)))
							{
								this.cmdAddSupplyAgreementLinkToMediumLink = new CmdAddSupplyAgreementLinkToMediumLink(owner as MediumLink, this.clonedNode.Data as SupplyAgreementLink, this.NavigationObject);
							}
						}

					}
					// Set even when no owner or no branch matched, so the lookup is not repeated
					// and later runs perform only the base steps.
					this.isFirstExecutionCompleted = true;

				} // if (!this.isFirstExecutionCompleted)


				// Runs whichever attach command was chosen on the first Execute; the same child
				// object is replayed on every redo.
				if (this.cmdAddSupplyAgreementLinkToCC != null)
				{
					this.cmdAddSupplyAgreementLinkToCC.ExecuteCommand();
					base.AddNewExecutedCommandForRollback(this.cmdAddSupplyAgreementLinkToCC);
				}
				else if (this.cmdAddSupplyAgreementLinkToMediumLink != null)
				{

					this.cmdAddSupplyAgreementLinkToMediumLink.ExecuteCommand();
					base.AddNewExecutedCommandForRollback(this.cmdAddSupplyAgreementLinkToMediumLink);
				}

			}

			/// <summary>
			/// The attachment is undone before the base steps so the link is detached while the
			/// copy is still in the project and the tree.
			/// </summary>
			protected override void UnExecute()
			{
				if (this.cmdAddSupplyAgreementLinkToCC != null)
				{
					this.cmdAddSupplyAgreementLinkToCC.UnExecuteCommand();
					base.AddNewUnExecutedCommandForRollback(this.cmdAddSupplyAgreementLinkToCC);
				}
				else if (this.cmdAddSupplyAgreementLinkToMediumLink != null)
				{

					this.cmdAddSupplyAgreementLinkToMediumLink.UnExecuteCommand();
					base.AddNewUnExecutedCommandForRollback(this.cmdAddSupplyAgreementLinkToMediumLink);
				}

				base.UnExecute();
			}

			public override string ToString()
			{
				return "'clone SupplyAgreementLink " + this.saLinkToBeCloned.ToString() + " and create a node under " + this.destinationParentNode.ToString() + "'";
			}
		}

		/// <summary>
		/// Clones a measuring point base link and files the copy under a medium link whose medium
		/// type matches, creating that medium link when the cost center has none.
		/// </summary>
		protected class CmdCloneMPBaseLinkAndCreateNode : CmdCloneElementAndCreateNode
		{
			private CmdAddMPBaseLinkToMediumLink cmdAddMPBaseLinkToMediumLink;
			private MeasuringPointBaseLink mpBaseLinkToBeCloned;
			private CmdCreateElementLinkAndCreateNode cmdCreateMediumLinkAndCreateNode;

			public CmdCloneMPBaseLinkAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBeCloned, bool isMasterCommand, object navigationObject)
				: base(projectBase, treeModel, destinationParentNode, elementToBeCloned, isMasterCommand, navigationObject)
			{
				mpBaseLinkToBeCloned = elementToBeCloned as MeasuringPointBaseLink;
				if (mpBaseLinkToBeCloned == null)
				{
					throw new ArgumentOutOfRangeException("ClonedNode doesn't contain a MeasuringPointBaseLink");
				}
			}

			/// <summary>
			/// Resolves where the copy goes. If the nearest MediumLink ancestor has the same medium
			/// type as the original's measuring point, the copy is attached to it and the node
			/// stays under destinationParentNode. Otherwise it searches the enclosing cost center
			/// for a matching medium link, creating one if needed, and re-parents the node under
			/// it.
			/// </summary>
			private void PreExecution()
			{
				BaseNode medium = this.destinationParentNode.GetFirstAncestorOfType(typeof(MediumLink));
				// Example: original of medium type A with a MediumLink ancestor of type A gives
				// that link; an ancestor of type B, or no ancestor at all, gives null and falls
				// through to the cost-center search.
				MediumLink mediumLink = (medium != null && this.mpBaseLinkToBeCloned.MeasuringPointBase.Medium.Type == (medium.Data as MediumLink).Medium.Type) ? medium.Data as MediumLink : null;
				if (mediumLink != null)
				{
					this.cmdAddMPBaseLinkToMediumLink = new CmdAddMPBaseLinkToMediumLink(mediumLink, this.clonedNode.Data as MeasuringPointBaseLink, this.NavigationObject);
				}
				else
				{
					// Without a matching medium link the copy needs an enclosing cost center to
					// hold the medium link.
					BaseNode costcenterFolder = this.destinationParentNode.GetFirstAncestorOfType(typeof(Costcenter));
					if (costcenterFolder == null)
					{
						// Thrown from Execute, before the flag is set, so a later Execute runs
						// PreExecution again from the start.
						throw new ArgumentOutOfRangeException("MeasuringPointBase must have a CostCenter or MediumLink as parent.");
					}
					BaseNode targetMediumLink = null;
					// The first medium link of matching type wins. For example, with links of
					// types B then A and an original of type A, the second link is chosen.
					foreach (MediumLink ml in (costcenterFolder.Data as Costcenter).MediumLinks)
					{
						if (ml.Medium.Type == this.mpBaseLinkToBeCloned.MeasuringPointBase.Medium.Type)
						{
							// The match is resolved to its tree node by ID; if the tree has no
							// such node, targetMediumLink stays null and a new medium link is
							// created below.
							targetMediumLink = this.TreeModel.GetNodeWithDataID(ml.ID);
							break;
						}
					}

					// that means that mediumlink with a same type is not exist yet
					// need to create a mediumLink node
					if (targetMediumLink == null)
					{
						// The new medium link and its node are created under
						// destinationParentNode, from the original's medium.
						this.cmdCreateMediumLinkAndCreateNode = CmdCreateElementLinkAndCreateNode.Create(this.projectBase, this.TreeModel, this.destinationParentNode, this.mpBaseLinkToBeCloned.MeasuringPointBase.Medium, this.IsMasterCommand, this.NavigationObject);
						// The new node is taken from the child command before that command has
						// executed, so it can serve as the parent of the copy's node.
						targetMediumLink = this.cmdCreateMediumLinkAndCreateNode.CmdCreateNode.NewNode;
					}

					this.cmdAddMPBaseLinkToMediumLink = new CmdAddMPBaseLinkToMediumLink(targetMediumLink.Data as MediumLink, this.clonedNode.Data as MeasuringPointBaseLink, this.NavigationObject);
					// Replaces the constructor's node command so the copy's node is created under
					// the chosen medium link node instead of destinationParentNode.
					this.cmdCreateNode = new CmdCreateNode(this.TreeModel, targetMediumLink, clonedNode.Data as MeasuringPointBaseLink, this.IsMasterCommand, this.NavigationObject);

				}
			}

			/// <summary>
			/// Unlike most siblings, the lookup runs before base.Execute, because it may swap the
			/// cmdCreateNode that base.Execute will run.
			/// </summary>
			protected override void Execute()
			{
				if (!this.isFirstExecutionCompleted)
				{
					this.PreExecution();
					this.isFirstExecutionCompleted = true;
				}

				// The medium link node must exist before base.Execute creates the copy's node
				// beneath it.
				if (this.cmdCreateMediumLinkAndCreateNode != null)
				{
					this.cmdCreateMediumLinkAndCreateNode.ExecuteCommand();
					base.AddNewExecutedCommandForRollback(this.cmdCreateMediumLinkAndCreateNode);
				}

				base.Execute();

				// Runs last, when both the copy and its target medium link are in place.
				if (this.cmdAddMPBaseLinkToMediumLink != null)
				{
					this.cmdAddMPBaseLinkToMediumLink.ExecuteCommand();
					base.AddNewExecutedCommandForRollback(this.cmdAddMPBaseLinkToMediumLink);
				}
			}

			protected override void UnExecute()
			{
				// The reverse of Execute: the attachment to the medium link is undone first, then
				// the base steps, and the created medium link last.
				if (this.cmdAddMPBaseLinkToMediumLink != null)
				{
					this.cmdAddMPBaseLinkToMediumLink.UnExecuteCommand();
					base.AddNewUnExecutedCommandForRollback(this.cmdAddMPBaseLinkToMediumLink);
				}

				base.UnExecute();

				if (this.cmdCreateMediumLinkAndCreateNode != null)
				{
					this.cmdCreateMediumLinkAndCreateNode.UnExecuteCommand();
					base.AddNewUnExecutedCommandForRollback(this.cmdCreateMediumLinkAndCreateNode);
				}


			}

			public override string ToString()
			{
				return "'clone MPBaseLink " + this.mpBaseLinkToBeCloned.ToString() + " and create a node under " + this.destinationParentNode.ToString() + "'";
			}

		} // protected class CmdCloneMPBaseLinkAndCreateNode : CmdCloneElementAndCreateNode


		/// <summary>
		/// Same placement logic as the measuring point base link case, but for cost-center formula
		/// measuring points, whose medium is read directly from the original element.
		/// </summary>
		protected class CmdCloneCCFormulaMPAndCreateNode : CmdCloneElementAndCreateNode
		{
			private CmdAddCCFormulaMPToMediumLink cmdAddCCFormulaMPToMediumLink;
			private CostCenterFormulaMeasuringPoint ccFormulaMPToBeCloned;
			private CmdCreateElementLinkAndCreateNode cmdCreateMediumLinkAndCreateNode;

			public CmdCloneCCFormulaMPAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBeCloned, bool isMasterCommand, object navigationObject)
				: base(projectBase, treeModel, destinationParentNode, elementToBeCloned, isMasterCommand, navigationObject)
			{
				ccFormulaMPToBeCloned = elementToBeCloned as CostCenterFormulaMeasuringPoint;
				if (ccFormulaMPToBeCloned == null)
				{
					throw new ArgumentOutOfRangeException("ClonedNode doesn't contain a CCFormulaMP");
				}
			}

			/// <summary>
			/// Attaches to the nearest MediumLink ancestor of equal medium type; otherwise finds or
			/// creates a matching medium link in the enclosing cost center and re-parents the
			/// copy's node under it.
			/// </summary>
			private void PreExecution()
			{
				BaseNode medium = this.destinationParentNode.GetFirstAncestorOfType(typeof(MediumLink));
				// Compares the formula point's own medium type with that of the MediumLink
				// ancestor; a mismatch or missing ancestor yields null.
				MediumLink mediumLink = (medium != null && ccFormulaMPToBeCloned.Medium.Type == (medium.Data as MediumLink).Medium.Type) ? medium.Data as MediumLink : null;
				if (mediumLink != null)
				{
					this.cmdAddCCFormulaMPToMediumLink = new CmdAddCCFormulaMPToMediumLink(mediumLink, this.clonedNode.Data as CostCenterFormulaMeasuringPoint, this.NavigationObject);
				}
				else
				{
					BaseNode costcenterFolder = this.destinationParentNode.GetFirstAncestorOfType(typeof(Costcenter));
					if (costcenterFolder == null)
					{
						// Thrown before the flag is set, so the next Execute retries the whole
						// lookup.
						throw new ArgumentOutOfRangeException("CCFormulaMP must have a CostCenter or MediumLink as parent.");
					}
					BaseNode targetMediumLink = null;
					foreach (MediumLink ml in (costcenterFolder.Data as Costcenter).MediumLinks)
					{
						if (ml.Medium.Type == this.ccFormulaMPToBeCloned.Medium.Type)
						{
							targetMediumLink = this.TreeModel.GetNodeWithDataID(ml.ID);
							break;
						}
					}

					// that means that mediumlink with a same type is not exist yet
					// need to create a mediumLink node
					if (targetMediumLink == null)
					{
						// No medium link of the right type exists in the cost center, so one is
						// created under destinationParentNode.
						this.cmdCreateMediumLinkAndCreateNode = CmdCreateElementLinkAndCreateNode.Create(this.projectBase, this.TreeModel, this.destinationParentNode, this.ccFormulaMPToBeCloned.Medium, this.IsMasterCommand, this.NavigationObject);
						targetMediumLink = this.cmdCreateMediumLinkAndCreateNode.CmdCreateNode.NewNode;
					}

					this.cmdAddCCFormulaMPToMediumLink = new CmdAddCCFormulaMPToMediumLink(targetMediumLink.Data as MediumLink, this.clonedNode.Data as CostCenterFormulaMeasuringPoint, this.NavigationObject);
					// Re-parents the copy's node under the found or newly created medium link
					// node.
					this.cmdCreateNode = new CmdCreateNode(this.TreeModel, targetMediumLink, clonedNode.Data as CostCenterFormulaMeasuringPoint, this.IsMasterCommand, this.NavigationObject);

				}
			}

			/// <summary>
			/// PreExecution must precede base.Execute because it can replace the node command that
			/// base.Execute runs, and the medium link node must be created before the copy's node
			/// is placed under it.
			/// </summary>
			protected override void Execute()
			{
				if (!this.isFirstExecutionCompleted)
				{
					this.PreExecution();
					this.isFirstExecutionCompleted = true;
				}

				if (this.cmdCreateMediumLinkAndCreateNode != null)
				{
					this.cmdCreateMediumLinkAndCreateNode.ExecuteCommand();
					base.AddNewExecutedCommandForRollback(this.cmdCreateMediumLinkAndCreateNode);
				}

				base.Execute();

				if (this.cmdAddCCFormulaMPToMediumLink != null)
				{
					this.cmdAddCCFormulaMPToMediumLink.ExecuteCommand();
					base.AddNewExecutedCommandForRollback(this.cmdAddCCFormulaMPToMediumLink);
				}
			}

			/// <summary>
			/// Undoes the attachment, then the base steps, and removes the created medium link
			/// last, mirroring Execute.
			/// </summary>
			protected override void UnExecute()
			{
				if (this.cmdAddCCFormulaMPToMediumLink != null)
				{
					this.cmdAddCCFormulaMPToMediumLink.UnExecuteCommand();
					base.AddNewUnExecutedCommandForRollback(this.cmdAddCCFormulaMPToMediumLink);
				}

				base.UnExecute();

				if (this.cmdCreateMediumLinkAndCreateNode != null)
				{
					this.cmdCreateMediumLinkAndCreateNode.UnExecuteCommand();
					base.AddNewUnExecutedCommandForRollback(this.cmdCreateMediumLinkAndCreateNode);
				}


			}

			public override string ToString()
			{
				return "'clone CCFormulaMP " + this.ccFormulaMPToBeCloned.ToString() + " and create a node under " + this.destinationParentNode.ToString() + "'";
			}

		} // protected class CmdCloneCCFormulaMPAndCreateNode : CmdCloneElementAndCreateNode


		/// <summary>
		/// Clones a cost center and, when the destination lies under another cost center, adds the
		/// copy to it as a sub cost center.
		/// </summary>
		protected class CmdCloneCCAndCreateNode : CmdCloneElementAndCreateNode
		{
			private CmdAddSubCCToCC cmdAddSubCC;

			private Costcenter costCenterToBeCloned;

			public CmdCloneCCAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBeCloned, bool isMasterCommand, object navigationObject)
				: base(projectBase, treeModel, destinationParentNode, elementToBeCloned, isMasterCommand, navigationObject)
			{
				costCenterToBeCloned = elementToBeCloned as Costcenter;

				if (costCenterToBeCloned == null)
				{
					throw new ArgumentOutOfRangeException("ClonedNode doesn't contain a Costcenter");
				}

				BaseNode ancestor = this.destinationParentNode.GetFirstAncestorOfType(typeof(Costcenter));

			}

			/// <summary>
			/// The base steps run first; a destination with no Costcenter ancestor gets no sub cost
			/// center link, and only the base steps apply.
			/// </summary>
			protected override void Execute()
			{
				base.Execute();

				if (!this.isFirstExecutionCompleted)
				{
					BaseNode costcenterFolder = this.destinationParentNode.GetFirstAncestorOfType(typeof(Costcenter));
					if (costcenterFolder != null)
					{
						Costcenter cc = costcenterFolder.Data as Costcenter;
						if (cc != null)
						{
							// The nearest Costcenter ancestor becomes the parent of the copy; the
							// extra true argument is passed through as given.
							this.cmdAddSubCC = new CmdAddSubCCToCC(cc, this.clonedNode.Data as Costcenter, this.NavigationObject, true);
						}
					}
					// Recorded even when no parent cost center was found, so the search runs once.
					this.isFirstExecutionCompleted = true;

				} // if (!this.isFirstExecutionCompleted)


				if (this.cmdAddSubCC != null)
				{
					this.cmdAddSubCC.ExecuteCommand();
					base.AddNewExecutedCommandForRollback(this.cmdAddSubCC);
				}
			}

			/// <summary>
			/// The sub cost center link is removed before the base steps undo the node and the
			/// project entry.
			/// </summary>
			protected override void UnExecute()
			{
				if (this.cmdAddSubCC != null)
				{
					this.cmdAddSubCC.UnExecuteCommand();
					base.AddNewUnExecutedCommandForRollback(this.cmdAddSubCC);
				}


				base.UnExecute();
			}

			public override string ToString()
			{
				return "'clone costCenter " + this.costCenterToBeCloned.ToString() + " and create a node under " + this.destinationParentNode.ToString() + "'";
			}

		} // protected class CmdCloneCCAndCreateNode : CmdCloneElementAndCreateNode


		/// <summary>
		/// Clones a medium link and adds the copy to the nearest enclosing cost center, if there is
		/// one.
		/// </summary>
		protected class CmdCloneMediumLinkAndCreateNode : CmdCloneElementAndCreateNode
		{
			private CmdAddMediumLinkToCC cmdAddMediumLinkToCC;

			private MediumLink mediumLinkToBeCloned;

			public CmdCloneMediumLinkAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBeCloned, bool isMasterCommand, object navigationObject)
				: base(projectBase, treeModel, destinationParentNode, elementToBeCloned, isMasterCommand, navigationObject)
			{
				mediumLinkToBeCloned = elementToBeCloned as MediumLink;

				if (mediumLinkToBeCloned == null)
				{
					throw new ArgumentOutOfRangeException("ClonedNode doesn't contain a MediumLink");
				}
			}

			/// <summary>
			/// Base steps first; the cost-center lookup happens once and its result is replayed on
			/// redo.
			/// </summary>
			protected override void Execute()
			{
				base.Execute();

				if (!this.isFirstExecutionCompleted)
				{
					BaseNode costcenterFolder = this.destinationParentNode.GetFirstAncestorOfType(typeof(Costcenter));
					if (costcenterFolder != null)
					{
						Costcenter cc = costcenterFolder.Data as Costcenter;
						if (cc != null)
						{
							// Only set when a Costcenter ancestor with Costcenter data exists;
							// otherwise the copy is only added to the project and the tree.
							this.cmdAddMediumLinkToCC = new CmdAddMediumLinkToCC(cc, this.clonedNode.Data as MediumLink, this.NavigationObject);
						}
					}
					this.isFirstExecutionCompleted = true;

				} // if (!this.isFirstExecutionCompleted)


				if (this.cmdAddMediumLinkToCC != null)
				{
					this.cmdAddMediumLinkToCC.ExecuteCommand();
					base.AddNewExecutedCommandForRollback(this.cmdAddMediumLinkToCC);
				}
			}

			/// <summary>
			/// Detaches the medium link from the cost center before the base steps remove its node
			/// and project entry.
			/// </summary>
			protected override void UnExecute()
			{
				if (this.cmdAddMediumLinkToCC != null)
				{
					this.cmdAddMediumLinkToCC.UnExecuteCommand();
					base.AddNewUnExecutedCommandForRollback(this.cmdAddMediumLinkToCC);
				}


				base.UnExecute();
			}

			public override string ToString()
			{
				return "'clone costCenter " + this.mediumLinkToBeCloned.ToString() + " and create a node under " + this.destinationParentNode.ToString() + "'";
			}

		} // protected class CmdCloneMediumLinkAndCreateNode : CmdCloneElementAndCreateNode


		/// <summary>
		/// Clones a tariff and attaches the copy to the nearest supplier agreement above the
		/// destination.
		/// </summary>
		protected class CmdCloneTariffAndCreateNode : CmdCloneElementAndCreateNode
		{
			private CmdAddTariffToSupplierArgeement cmdAddTariff;

			private Tariff tariffToBeCloned;

			public CmdCloneTariffAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBeCloned, bool isMasterCommand, object navigationObject)
				: base(projectBase, treeModel, destinationParentNode, elementToBeCloned, isMasterCommand, navigationObject)
			{
				tariffToBeCloned = elementToBeCloned as Tariff;

				if (tariffToBeCloned == null)
				{
					throw new ArgumentOutOfRangeException("ClonedNode doesn't contain a tariff");
				}
			}

			/// <summary>
			/// Base steps first, then, when a SupplierAgreement ancestor exists, the tariff attach
			/// command chosen on the first run.
			/// </summary>
			protected override void Execute()
			{
				base.Execute();

				if (!this.isFirstExecutionCompleted)
				{
					BaseNode supplierAgreement = this.destinationParentNode.GetFirstAncestorOfType(typeof(SupplierAgreement));
					if (supplierAgreement != null)
					{
						SupplierAgreement sa = supplierAgreement.Data as SupplierAgreement;
						if (sa != null)
						{
							// The last constructor argument is true only when the original
							// tariff's project is a StandardLibrary, and false for tariffs from
							// any other project.
							if (this.tariffToBeCloned.Project is StandardLibrary)
							{
								this.cmdAddTariff = new CmdAddTariffToSupplierArgeement(projectBase, this.clonedNode.Data as Tariff, sa, this.NavigationObject, true);
							}
							else
							{
								this.cmdAddTariff = new CmdAddTariffToSupplierArgeement(projectBase, this.clonedNode.Data as Tariff, sa, this.NavigationObject, false);
							}
						}
					}
					this.isFirstExecutionCompleted = true;

				} // if (!this.isFirstExecutionCompleted)


				if (this.cmdAddTariff != null)
				{
					this.cmdAddTariff.ExecuteCommand();
					base.AddNewExecutedCommandForRollback(this.cmdAddTariff);
				}
			}

			/// <summary>
			/// The tariff is detached from the supplier agreement before the base steps are undone.
			/// </summary>
			protected override void UnExecute()
			{
				if (this.cmdAddTariff != null)
				{
					this.cmdAddTariff.UnExecuteCommand();
					base.AddNewUnExecutedCommandForRollback(this.cmdAddTariff);
				}


				base.UnExecute();
			}

			public override string ToString()
			{
				return "'clone Tariff " + this.tariffToBeCloned.ToString() + " and create a node under " + this.destinationParentNode.ToString() + "'";
			}

		} // protected class CmdCloneTariffAndCreateNode : CmdCloneElementAndCreateNode


		/// <summary>
		/// Clones a switching device and assigns the copy to the nearest PLC above the destination.
		/// </summary>
		protected class CmdCloneSwitchingDeviceAndCreateNode : CmdCloneElementAndCreateNode
		{
			private CmdAssignSwitchingDeviceToPLC cmdAssignSD;

			private SwitchingDevice sdToBeCloned;

			public CmdCloneSwitchingDeviceAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBeCloned, bool isMasterCommand, object navigationObject)
				: base(projectBase, treeModel, destinationParentNode, elementToBeCloned, isMasterCommand, navigationObject)
			{
				sdToBeCloned = elementToBeCloned as SwitchingDevice;

				if (sdToBeCloned == null)
				{
					throw new ArgumentOutOfRangeException("ClonedNode doesn't contain a SwitchingDevice");
				}
			}

			protected override void Execute()
			{
				base.Execute();

				if (!this.isFirstExecutionCompleted)
				{
					BaseNode ancestor = this.destinationParentNode.GetFirstAncestorOfType(typeof(PLC));
					if (ancestor != null)
					{
						PLC plc = ancestor.Data as PLC;
						if (plc != null)
						{
							// No assignment command is built when the PLC has no DeviceConfig, so
							// the copy is then only added to the project and the tree.
							if (plc.DeviceConfig != null)
							{
								this.cmdAssignSD = new CmdAssignSwitchingDeviceToPLC(plc, this.clonedNode.Data as SwitchingDevice, false, this.NavigationObject);
							}
						}
					}
					this.isFirstExecutionCompleted = true;

				} // if (!this.isFirstExecutionCompleted)


				if (this.cmdAssignSD != null)
				{
					this.cmdAssignSD.ExecuteCommand();
					base.AddNewExecutedCommandForRollback(this.cmdAssignSD);
				}
			}

			/// <summary>
			/// The PLC assignment is undone before the base steps.
			/// </summary>
			protected override void UnExecute()
			{
				if (this.cmdAssignSD != null)
				{
					this.cmdAssignSD.UnExecuteCommand();
					base.AddNewUnExecutedCommandForRollback(this.cmdAssignSD);
				}


				base.UnExecute();
			}

			public override string ToString()
			{
				return "'clone SwitchingDevice " + this.elementToBeCloned.ToString() + " and create a node under " + this.destinationParentNode.ToString() + "'";
			}

		} // protected class CmdCloneSwitchingDeviceAndCreateNode : CmdCloneElementAndCreateNode


		/// <summary>
		/// Clones a measuring device and assigns the copy to the nearest PLC above the destination,
		/// following the same rules as the switching device case.
		/// </summary>
		protected class CmdCloneMeasuringDeviceAndCreateNode : CmdCloneElementAndCreateNode
		{
			private CmdAssignMeasuringDeviceToPLC cmdAssignMD;

			private MeasuringDevice mdToBeCloned;

			public CmdCloneMeasuringDeviceAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBeCloned, bool isMasterCommand, object navigationObject)
				: base(projectBase, treeModel, destinationParentNode, elementToBeCloned, isMasterCommand, navigationObject)
			{
				mdToBeCloned = elementToBeCloned as MeasuringDevice;
				if (mdToBeCloned == null)
				{
					throw new ArgumentOutOfRangeException("ClonedNode doesn't contain a MeasuringDevice");
				}
			}

			protected override void Execute()
			{
				base.Execute();

				if (!this.isFirstExecutionCompleted)
				{
					BaseNode ancestor = this.destinationParentNode.GetFirstAncestorOfType(typeof(PLC));
					if (ancestor != null)
					{
						PLC plc = ancestor.Data as PLC;
						if (plc != null)
						{
							// Assignment happens only when the PLC ancestor has a DeviceConfig;
							// otherwise only the base steps run.
							if (plc.DeviceConfig != null)
							{
								this.cmdAssignMD = new CmdAssignMeasuringDeviceToPLC(plc, this.clonedNode.Data as MeasuringDevice, false, this.NavigationObject);
							}
						}
					}
					this.isFirstExecutionCompleted = true;

				} // if (!this.isFirstExecutionCompleted)


				if (this.cmdAssignMD != null)
				{
					this.cmdAssignMD.ExecuteCommand();
					base.AddNewExecutedCommandForRollback(this.cmdAssignMD);
				}
			}

			/// <summary>
			/// The PLC assignment is undone first, then the base steps.
			/// </summary>
			protected override void UnExecute()
			{
				if (this.cmdAssignMD != null)
				{
					this.cmdAssignMD.UnExecuteCommand();
					base.AddNewUnExecutedCommandForRollback(this.cmdAssignMD);
				}


				base.UnExecute();
			}

			public override string ToString()
			{
				return "'clone MeasuringDevice " + this.elementToBeCloned.ToString() + " and create a node under " + this.destinationParentNode.ToString() + "'";
			}

		} // protected class CmdCloneMeasuringDeviceAndCreateNode : CmdCloneElementAndCreateNode


		/// <summary>
		/// Clones a device module and assigns the copy to the nearest Device above the destination.
		/// </summary>
		protected class CmdCloneDeviceModuleAndCreateNode : CmdCloneElementAndCreateNode
		{
			private CmdAssignDeviceModuleToDevice cmdAssignDM;
			private DeviceModule dmToBeCloned;

			public CmdCloneDeviceModuleAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBeCloned, bool isMasterCommand, object navigationObject)
				: base(projectBase, treeModel, destinationParentNode, elementToBeCloned, isMasterCommand, navigationObject)
			{
				dmToBeCloned = elementToBeCloned as DeviceModule;
				if (dmToBeCloned == null)
				{
					throw new ArgumentOutOfRangeException("ClonedNode doesn't contain a DeviceModule");
				}
			}

			protected override void Execute()
			{
				base.Execute();

				if (!this.isFirstExecutionCompleted)
				{
					BaseNode ancestor = this.destinationParentNode.GetFirstAncestorOfType(typeof(Device));
					if (ancestor != null)
					{
						Device device = ancestor.Data as Device;
						if (device != null)
						{
							// As with the PLC cases, a Device without a DeviceConfig gets no
							// assignment.
							if (device.DeviceConfig != null)
							{
								this.cmdAssignDM = new CmdAssignDeviceModuleToDevice(device, this.clonedNode.Data as DeviceModule, this.NavigationObject);
							}
						}
					}
					this.isFirstExecutionCompleted = true;

				} // if (!this.isFirstExecutionCompleted)


				if (this.cmdAssignDM != null)
				{
					this.cmdAssignDM.ExecuteCommand();
					base.AddNewExecutedCommandForRollback(this.cmdAssignDM);
				}
			}

			/// <summary>
			/// The module is unassigned from the device before the base steps are undone.
			/// </summary>
			protected override void UnExecute()
			{
				if (this.cmdAssignDM != null)
				{
					this.cmdAssignDM.UnExecuteCommand();
					base.AddNewUnExecutedCommandForRollback(this.cmdAssignDM);
				}


				base.UnExecute();
			}

			public override string ToString()
			{
				return "'clone DeviceModule " + this.elementToBeCloned.ToString() + " and create a node under " + this.destinationParentNode.ToString() + "'";
			}

		} // protected class CmdCloneDeviceModuleAndCreateNode : CmdCloneElementAndCreateNode


		/// <summary>
		/// Clones a measuring point and assigns the copy to the nearest Device above the
		/// destination.
		/// </summary>
		protected class CmdCloneMPAndCreateNode : CmdCloneElementAndCreateNode
		{
			private CmdAssignMPToDevice cmdAssignMP;

			private MeasuringPoint mpToBeCloned;

			public CmdCloneMPAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBeCloned, bool isMasterCommand, object navigationObject)
				: base(projectBase, treeModel, destinationParentNode, elementToBeCloned, isMasterCommand, navigationObject)
			{
				mpToBeCloned = elementToBeCloned as MeasuringPoint;

				if (mpToBeCloned == null)
				{
					throw new ArgumentOutOfRangeException("ClonedNode doesn't contain a measuringpoint");
				}
			}

			protected override void Execute()
			{
				base.Execute();

				if (!this.isFirstExecutionCompleted)
				{
					BaseNode ancestor = this.destinationParentNode.GetFirstAncestorOfType(typeof(Device));
					if (ancestor != null)
					{
						Device device = ancestor.Data as Device;
						if (device != null)
						{
							// Unlike the device module case, no DeviceConfig check is made; any
							// Device ancestor with Device data receives the copy.
							this.cmdAssignMP = new CmdAssignMPToDevice(device, this.clonedNode.Data as MeasuringPoint, this.NavigationObject);
						}
					}
					this.isFirstExecutionCompleted = true;

				} // if (!this.isFirstExecutionCompleted)


				if (this.cmdAssignMP != null)
				{
					this.cmdAssignMP.ExecuteCommand();
					
					base.AddNewExecutedCommandForRollback(this.cmdAssignMP);
				}
			}

			/// <summary>
			/// The device assignment is undone first, then the base steps.
			/// </summary>
			protected override void UnExecute()
			{
				if (this.cmdAssignMP != null)
				{
					this.cmdAssignMP.UnExecuteCommand();
					base.AddNewUnExecutedCommandForRollback(this.cmdAssignMP);
				}

				base.UnExecute();
			}

			public override string ToString()
			{
				return "'clone measuringpoint " + this.elementToBeCloned.ToString() + " and create a node under " + this.destinationParentNode.ToString() + "'";
			}

		} // protected class CmdCloneMPAndCreateNode : CmdCloneElementAndCreateNode


		/// <summary>
		/// Clones a unit and attaches the copy either as a sub unit of an enclosing unit or as a
		/// unit of an enclosing medium. It does not override ToString, so it uses the generic
		/// description.
		/// </summary>
		public class CmdCloneUnitAndCreateNode : CmdCloneElementAndCreateNode
		{
			private CmdAssignUnitToMedium cmdAssignUnitToMedium;
			private CmdAssignSubUnitToUnit cmdAssignSubUnitToUnit;
			private Unit unitToBeCloned;

			public CmdCloneUnitAndCreateNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, ConfigurableElement elementToBeCloned, bool isMasterCommand, object navigationObject)
				: base(projectBase, treeModel, destinationParentNode, elementToBeCloned, isMasterCommand, navigationObject)
			{
				unitToBeCloned = elementToBeCloned as Unit;

				if (unitToBeCloned == null)
				{
					throw new ArgumentOutOfRangeException("ClonedNode doesn't contain a unit");
				}
			}

			/// <summary>
			/// Base steps first, then the single assignment chosen on the first run.
			/// </summary>
			protected override void Execute()
			{
				base.Execute();

				if (!this.isFirstExecutionCompleted)
				{
					// Both ancestors are looked up, but a Unit ancestor takes priority: the copy
					// becomes a sub unit even when a Medium ancestor also exists, and it is
					// assigned to the medium only when no unit encloses the destination.
					BaseNode unitAncestor = this.destinationParentNode.GetFirstAncestorOfType(typeof(Unit));
					BaseNode mediumAncestor = this.destinationParentNode.GetFirstAncestorOfType(typeof(Medium));
					if (unitAncestor != null)
					{

						this.cmdAssignSubUnitToUnit = new CmdAssignSubUnitToUnit(unitAncestor.Data as Unit, this.clonedNode.Data as Unit, this.NavigationObject);
					}
					else if (mediumAncestor != null)
					{
						this.cmdAssignUnitToMedium = new CmdAssignUnitToMedium(mediumAncestor.Data as Medium, this.clonedNode.Data as Unit, this.NavigationObject);
					}
					this.isFirstExecutionCompleted = true;

				} // if (!this.isFirstExecutionCompleted)


				// At most one of the two assignment commands is non-null, so no more than one of
				// these blocks runs.
				if (this.cmdAssignUnitToMedium != null)
				{
					this.cmdAssignUnitToMedium.ExecuteCommand();
					base.AddNewExecutedCommandForRollback(this.cmdAssignUnitToMedium);
				}

				if (this.cmdAssignSubUnitToUnit != null)
				{
					this.cmdAssignSubUnitToUnit.ExecuteCommand();
					base.AddNewExecutedCommandForRollback(this.cmdAssignSubUnitToUnit);
				}
			}

			/// <summary>
			/// Only one assignment command can be set, so the order of these two blocks does not
			/// change the result; either way it is undone before the base steps.
			/// </summary>
			protected override void UnExecute()
			{
				if (this.cmdAssignUnitToMedium != null)
				{
					this.cmdAssignUnitToMedium.UnExecuteCommand();
					base.AddNewUnExecutedCommandForRollback(this.cmdAssignUnitToMedium);
				}

				if (this.cmdAssignSubUnitToUnit != null)
				{
					this.cmdAssignSubUnitToUnit.UnExecuteCommand();
					base.AddNewUnExecutedCommandForRollback(this.cmdAssignSubUnitToUnit);
				}



				base.UnExecute();
			}
		}

		/// <summary>
		/// Returns the shared static description, the same for the generic command and every
		/// subclass.
		/// </summary>
		public override Siemens.Automation.PMC.Base.DOM.Framework.ResourceText TypeName
		{
			get { return typeName; }
		}
	}
}
