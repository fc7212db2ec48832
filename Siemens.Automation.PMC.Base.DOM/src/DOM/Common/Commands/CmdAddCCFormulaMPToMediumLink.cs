using System;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.DOM.Framework;
namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
	/// <summary>
	/// Undoable command that attaches a cost center formula measuring point to a medium link.
	/// </summary>
	public class CmdAddCCFormulaMPToMediumLink : CommandBase
	{
		private static readonly ResourceText typeName = new ResourceText("CmdAddCCFormulaMPToMediumLinkTypeName");
		private MediumLink mediumLink;
		private CostCenterFormulaMeasuringPoint ccFormulaMP;
		public CmdAddCCFormulaMPToMediumLink(MediumLink mediumLink, CostCenterFormulaMeasuringPoint ccFormulaMP, object navigationObject) : base(navigationObject)
		{
			if (mediumLink == null)
			{
				throw new ArgumentNullException("mediumLink");
			}
			if (ccFormulaMP == null)
			{
				throw new ArgumentNullException("ccFormulaMP");
			}
			this.mediumLink = mediumLink;
			this.ccFormulaMP = ccFormulaMP;
		}
		protected override void Execute()
		{
			this.mediumLink.AddFormulaMeasuringPoint(this.ccFormulaMP);
		}
		protected override void UnExecute()
		{
			this.mediumLink.RemoveFormulaMeasuringPoint(this.ccFormulaMP);
		}
		public override ResourceText TypeName
		{
			get
			{
				return CmdAddCCFormulaMPToMediumLink.typeName;
			}
		}
		public override string ToString()
		{
			return "'Add CostCenterFormulaMP" + this.ccFormulaMP.ToString() + " to MediumLink " + this.mediumLink.ToString();
		}
	}
}
