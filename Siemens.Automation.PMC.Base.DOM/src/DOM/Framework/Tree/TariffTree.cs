/*
 * Holds the placement rules of the tariff tree and the element that sits at its root. IsAllowedAdd
 * first applies the base tree rules, then checks a folder's whole subtree against the same parent.
 * It then accepts folders outside any tariff and the RootData-over-SupplierAgreement and
 * SupplierAgreement-over-Tariff pairs, and refuses everything else. IsAllowedMove reuses the add
 * rules for the destination, so moves and adds follow one rule set. OnLoad reattaches the root
 * element to the project after loading.
 */
using log4net;
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.DOM.Framework;

using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Resources;


namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    [Serializable()]
    public class TariffTree : TreeModel
    {
        /// <summary>
        /// The root element is handed to the base model; this constructor only sets the tree kind.
        /// </summary>
        public TariffTree(ConfigurableElement root) : base(root)
        {
            type = TreeTypeEnum.Tariff;
        }
      [Serializable()]
        public class RootData : ConfigurableElement
        {
            /// <summary>
            /// Resource key for the root's display name, resolved again on every read of Name.
            /// </summary>
            private ResourceText typeName = new ResourceText("TariffTreeRootDataTypeName");

            /// <summary>
            /// The base name and description are left empty because Name is computed from the
            /// resource text instead of a stored string.
            /// </summary>
            public RootData(ProjectBase projectBase)
                : base("", "")
            {
                UpdateProjectRef(projectBase);
            }

            /// <summary>
            /// Cloning and updating both throw, so the root element can't be copied or overwritten
            /// through these calls.
            /// </summary>
            public override ConfigurableElement PMCClone()
            {
                throw new NotSupportedException();
            }
            /// <exception cref="System.NotSupportedException"></exception>
            public override void UpdateFrom(ConfigurableElement updateFrom)
            {
                throw new NotSupportedException("The method or operation is not supported for this class.");
            }

            public override string Name
            {
                get
                {
                    // The text is resolved in the culture held by the project factory instance at
                    // read time, so the name follows that culture rather than the one at
                    // construction.
                    return typeName.GetText(ProjectFactory.Instance(null).ActualCultureInfo);
                }
                set
                {
                    // The name comes only from the resource text, so assigning it throws.
                    throw new NotSupportedException();
                }
            }
            
            public override ResourceText TypeName
            {
                get
                {
                    return typeName;
                }
            }
            public override bool PMCEquals(ConfigurableElement obj)
            {
                return base.PMCEquals(obj);
            }

        }


        /// <exception cref="Siemens.Automation.PMC.Base.Datatypes.Exceptions.DatabaseInvalidException"></exception>
        /// <exception cref="System.Exception"></exception>
        /// <exception cref="Siemens.Automation.PMC.Base.Datatypes.Exceptions.AddException"></exception>
        public override bool IsAllowedAdd(BaseNode parent, BaseNode child)
        {
            //check the tree type's rules (tree.IsAllowdMove/IsAllowdAdd)
            if (!base.IsAllowedAdd(parent, child))
                return false;

            //check recursivly if allowed to add
            //false if child is Folder and at least one subchild doesn't match rules
            if (child.Data.GetType() == typeof(Folder))
            {
                // Each child of a folder is checked against the same parent, not against the
                // folder, so a folder is accepted only if all its contents could sit directly
                // under that parent. Nested folders recurse the same way, and the check matches
                // the exact Folder type, not subclasses.
                foreach (BaseNode subChild in child.Children)
                {
                    //this.IsAllowdAdd is called recursivly
                    if (!this.IsAllowedAdd(parent, subChild))
                    {
                        return false;
                    }
                }
            }
            //any folder is allowed except below a tariff
            if (child.Data.GetType() == typeof(Folder)
                && !parent.IsOfTypeOrHasAncestorOfTypeIgnoreType(typeof(Tariff), typeof(Folder)))
            {
                // An exact Folder passes here unless the parent is a Tariff or has a Tariff
                // ancestor, with Folder passed as the type to ignore.
                return true;
            }

            // Accepted pairing: RootData as parent over a SupplierAgreement child, again with
            // Folder passed as the type to ignore.
            if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(RootData), child,
                                                 typeof(SupplierAgreement), typeof(Folder)))
            {
                return true;
            }
            // Accepted pairing: SupplierAgreement as parent over a Tariff child, with Folder
            // passed as the type to ignore.
            if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(SupplierAgreement), child,
                               typeof(Tariff), typeof(Folder)))
            {
                return true;
            }

            // Every pairing not matched above is refused.
            return false;
        }

        public override bool IsAllowedMove(BaseNode entity, BaseNode source, BaseNode destination)
        {
            if (!base.IsAllowedMove(entity, source, destination))
                return false;

            // The source is seen only by the base check; the destination must accept the moved
            // node under the add rules, including the walk over its folder subtree.
            return IsAllowedAdd(destination, entity);
        }

        public override void OnLoad(ProjectBase prj)
        {
            // Loading restores the root element's project reference, which RootData otherwise gets
            // only in its constructor.
            Root.Data.UpdateProjectRef(prj);
        }
    }
}
