/*
 * Defines which nodes may be added or moved where in the cost center tree. IsAllowedAdd applies
 * the base rules first, checks each child of a Folder against the same parent, and rejects
 * MediumLink children. A child is then accepted when one of a list of parent/child type pairs
 * matches with Folder levels ignored, or when a measuring point or supplier agreement has the
 * medium of the nearest non-Folder MediumLink above. A Costcenter under a Costcenter is also
 * limited to a total nesting of MAXCOSTCENTERDEPTH. IsAllowedMove reuses the add rules at the
 * destination.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    [Serializable]
    public class CostcenterTree : TreeModel
    {
        /// <summary>
        /// Upper bound for the Costcenter nodes on the path from the root through the parent plus
        /// the deepest Costcenter chain inside the added subtree.
        /// </summary>
        private readonly int MAXCOSTCENTERDEPTH = 5;

        public CostcenterTree(ConfigurableElement root) : base(root)
        {
            this.type = TreeTypeEnum.Costcenter;
        }

        /// <summary>
        /// True only when the node returned by parent.GetFirstAncestorNotOfType(Folder) holds
        /// exactly a MediumLink, and the child is a SupplyAgreementLink or SupplierAgreement whose
        /// medium equals that link's medium, compared with ==.
        /// </summary>
        private bool IsSaOverAllowedMediumLink(BaseNode parent, BaseNode child)
        {
            MediumLink parentMediumLink = null;
            BaseNode ancestorNode = null;
            if ((ancestorNode = parent.GetFirstAncestorNotOfType(typeof(Folder))) == null)
            {
                return false;
            };
            // This is an exact type comparison, so subclasses of MediumLink do not qualify.
            if (ancestorNode.Data.GetType() != typeof(MediumLink))
            {
                return false;
            }
            parentMediumLink = (MediumLink)ancestorNode.Data;
            if (child.Data.GetType() == typeof(SupplyAgreementLink))
            {
                SupplyAgreementLink sa = (SupplyAgreementLink)child.Data;
                if (sa.SupplierAgreement.Medium == parentMediumLink.Medium)
                {
                    return true;
                };
            }
            else if (child.Data.GetType() == typeof(SupplierAgreement))
            {
                SupplierAgreement sa = (SupplierAgreement)child.Data;
                if (sa.Medium == parentMediumLink.Medium)
                {
                    return true;
                };
            }
            return false;
        }

        /// <summary>
        /// Same shape as IsSaOverAllowedMediumLink, but for measuring points:
        /// MeasuringPointBaseLink is matched by exact type, while any MeasuringPointBase subclass
        /// is accepted through is.
        /// </summary>
        private bool IsMpOverAllowedMediumLink(BaseNode parent, BaseNode child)
        {
            MediumLink parentMediumLink = null;
            BaseNode ancestorNode = null;
            if ((ancestorNode = parent.GetFirstAncestorNotOfType(typeof(Folder))) == null)
            {
                return false;
            };
            if (ancestorNode.Data.GetType() != typeof(MediumLink))
            {
                return false;
            }
            parentMediumLink = (MediumLink)ancestorNode.Data;
            if (child.Data.GetType() == typeof(MeasuringPointBaseLink))
            {
                MeasuringPointBaseLink mp = (MeasuringPointBaseLink)child.Data;
                if (mp.MeasuringPointBase.Medium == parentMediumLink.Medium)
                {
                    return true;
                };
            }
            else if (child.Data is MeasuringPointBase)
            {
                MeasuringPointBase mp = (MeasuringPointBase)child.Data;
                if (mp.Medium == parentMediumLink.Medium)
                {
                    return true;
                };
            }
            return false;
        }

        /// <summary>
        /// Example: three Costcenters from the root down to parentNode, plus a child subtree whose
        /// deepest Costcenter chain is 2, gives 5 and is allowed; a chain of 3 gives 6 and is
        /// rejected.
        /// </summary>
        private bool IsAllowedToAddOneMoreCostCenter(BaseNode parentNode, BaseNode childNode)
        {
            int ancestorLevelDepth = 0,childLevelDepth = 0;
            GetMaxAncestorDepthLevel(parentNode, ref ancestorLevelDepth);
            GetMaxChildrenDepthLevel(childNode, 0, ref childLevelDepth);
            if ((ancestorLevelDepth + childLevelDepth) > MAXCOSTCENTERDEPTH)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Counts the nodes whose data is exactly Costcenter on the path from parentNode up to the
        /// root, parentNode included; a subclass of Costcenter is not counted here.
        /// </summary>
        private void GetMaxAncestorDepthLevel(BaseNode parentNode, ref int costCenterCount )
        {
            if (parentNode.Data.GetType() == typeof(Costcenter))
            {
                costCenterCount++;
            }
            if (!parentNode.IsRoot())
            {
                this.GetMaxAncestorDepthLevel(parentNode.Parent, ref costCenterCount);
            };
        }

        /// <summary>
        /// Depth-first walk that counts Costcenter nodes, subclasses included through is, along
        /// each downward path and keeps the largest count in maxDepth. levelDepth is passed by
        /// value, so each branch counts only its own ancestors.
        /// </summary>
        private void GetMaxChildrenDepthLevel(BaseNode parentNode, int levelDepth, ref int maxDepth)
        {
            if (parentNode.Data is Costcenter)
            {
                levelDepth++;
            }
            foreach (BaseNode cn in parentNode.Children)
            {
                GetMaxChildrenDepthLevel(cn, levelDepth, ref maxDepth);
            }
            if (levelDepth > maxDepth)
            {
                maxDepth = levelDepth;
            }
        }

        public override bool IsAllowedAdd(BaseNode parent, BaseNode child)
        {
            if (!base.IsAllowedAdd(parent, child))
            {
                return false;
            }
            // Every child of a Folder must itself be allowed under the same parent, and one
            // failure rejects the whole folder. A Folder that passes still goes through the checks
            // below.
            if (child.Data.GetType() == typeof(Folder))
            {
                foreach (BaseNode cn in child.Children)
                {
                    if (!this.IsAllowedAdd(parent, cn))
                    {
                        return false;
                    }
                }
            }
            // A MediumLink child is rejected here, before any type pair is checked.
            if (child.Data.GetType() == typeof(MediumLink))
            {
                return false;
            }
            if (child.Data.GetType() == typeof(Folder))
            {
                // The folder is accepted when either IsOfTypeOrHasAncestorOfTypeIgnoreType call
                // returns false; when both return true, it falls through to the pair checks.
                if (!parent.IsOfTypeOrHasAncestorOfTypeIgnoreType(typeof(CostcenterRoot), typeof(Folder)) || !parent.IsOfTypeOrHasAncestorOfTypeIgnoreType(typeof(MediumLink), typeof(Folder)))
                {
                    return true;
                }
            }
            // Each pair check below asks BaseNode.IsTypeOverTypeIgnoreType about one parent type
            // and one child type, with Folder as the ignored type; the first match accepts the
            // child.
            if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(Costcenter), child, typeof(Folder), typeof(Folder)))
            {
                return true;
            }

            if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(CostcenterRoot), child, typeof(Folder), typeof(Folder)))
            {
                return true;
            }
            if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(MediumLink), child, typeof(Folder), typeof(Folder)))
            {
                return true;
            }
            if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(SupplyAgreementLink), child, typeof(Folder), typeof(Folder)))
            {
                return true;
            }

            //CostCenter
            if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(Costcenter), child, typeof(MeasuringPointBaseLink), typeof(Folder)))
            {
                return true;
            }
            if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(Costcenter), child, typeof(CostCenterFormulaMeasuringPoint), typeof(Folder)))
            {
                return true;
            }
            if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(Costcenter), child, typeof(MeasuringPoint), typeof(Folder)))
            {
                return true;
            }
            if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(Costcenter), child, typeof(ManualMeasuringPoint), typeof(Folder)))
            {
                return true;
            }
            if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(Costcenter), child, typeof(VirtualMeasuringPoint), typeof(Folder)))
            {
                return true;
            }
            if (this.IsMpOverAllowedMediumLink(parent, child))
            {
                return true;
            }
            if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(Costcenter), child, typeof(SupplierAgreement), typeof(Folder)))
            {
                return true;
            }
            if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(Costcenter), child, typeof(SupplyAgreementLink), typeof(Folder)))
            {
                return true;
            }
            if (this.IsSaOverAllowedMediumLink(parent, child))
            {
                return true;
            }

            // A Costcenter under a Costcenter must also pass the depth limit; when it fails, the
            // remaining checks below are still tried.
            if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(Costcenter), child, typeof(Costcenter), typeof(Folder)))
            {
                if (this.IsAllowedToAddOneMoreCostCenter(parent, child))
                {
                    return true;
                }
            }
            if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(CostcenterRoot), child, typeof(Costcenter), typeof(Folder)))
            {
                return true;
            }
            if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(Costcenter), child, typeof(MediumLink), typeof(Folder)))
            {
                return true;
            }

            // A child that no rule above matched is rejected.
            return false;
        }

        public override bool IsAllowedMove(BaseNode entity, BaseNode source, BaseNode destination)
        {
            if (!base.IsAllowedMove(entity, source, destination))
            {
                return false;
            }
            // A move is judged as adding the moved node under the destination, once the base move
            // rules pass; the source node plays no part in this check.
            return this.IsAllowedAdd(destination, entity);
        }

        /// <summary>
        /// Empty: this tree does no extra work when a project is loaded.
        /// </summary>
        public override void OnLoad(ProjectBase prj)
        {
        }
    }
}
