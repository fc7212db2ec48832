using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Base.DOM.CostCenters
{
    [Serializable]
    public class CostcenterRoot : ConfigurableElement
    {
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]   
        bool addTax;

        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        double tax;

        /// <summary>
        /// Initializes a new instance of the <see cref="CostcenterRoot"/> class.
        /// </summary>
        public CostcenterRoot() : this("", "") 
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CostcenterRoot"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        public CostcenterRoot(string name, string description) : base(name, description)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CostcenterRoot"/> class.
        /// </summary>
        /// <param name="from">From.</param>
        public CostcenterRoot(CostcenterRoot from) : base(from) 
        {
            addTax = from.addTax;
            tax = from.tax;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public override ConfigurableElement PMCClone()
        {
            // The copy constructor takes both fields across, so a clone compares equal to its
            // source under PMCEquals.
            return new CostcenterRoot(this);
        }

        /// <summary>
        /// Updates the state of the element from given element.
        /// </summary>
        /// <param name="updateFrom">The update element. The updateFrom represents the same instance of the ConfigurableElement as this instance.</param>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            // This element cannot be updated in place; callers get a NotSupportedException instead
            // of a partial update.
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        /// <summary>
        /// Gets the typename.
        /// </summary>
        /// <value>The name of the type.</value>
        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        /// <summary>
        /// The CostcenterRoot typename.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        static ResourceText typeName = new ResourceText("CostcenterRootTypeName");

        /// <summary>
        /// Gets or sets a value indicating whether [add tax].
        /// </summary>
        /// <value><c>true</c> if [add tax]; otherwise, <c>false</c>.</value>        
        public bool AddTax
        {
            get
            {
                return addTax;
            }
            set
            {
                // The old value is captured before assignment so the change event can report both
                // the previous and the new value.
                bool oldAddTax = addTax;
                addTax = value;
                // Modified is set even when the new value equals the old one.
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.AddTax.ToString(), oldAddTax, value);
            }
        }



        /// <summary>
        /// Gets or sets the percentage tax.
        /// </summary>
        /// <value>The percentage tax.</value>
        public double Tax
        {
            get
            {
                return tax;
            }
            set
            {
                // Only the range 0 to 100 is accepted and both ends are allowed, so 0 and 100 pass
                // while -0.5 or 100.5 throw. The check runs before any field changes, so a
                // rejected value leaves tax, Modified and listeners untouched.
                if (value < 0 || value > 100)
                {
                    throw new ArgumentOutOfRangeException("Tax value must be in the range 0-100");
                }
                double oldTax = tax;
                tax = value;
                Modified = true;
                FirePropertyChangeEvent(EntityPropertyEnum.Tax.ToString(), oldTax, value);
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            get
            {
                // The name always comes from the type's resource text in the project's current
                // culture rather than from a stored field, so every instance shows the same
                // localised name.
                return typeName.GetText(ProjectFactory.Instance(null).ActualCultureInfo);
            }
            set
            {
                // Setting the name is refused because the getter never reads a stored name.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Determines whether the specified object is pmc equal.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        /// 	<c>true</c> if the specified object is pmc equal; otherwise, <c>false</c>.
        /// </returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            CostcenterRoot objCostCenterRoot = obj as CostcenterRoot;

            //not of the same type
            if (objCostCenterRoot == null )
            {
                return false;
            }

            // The same instance is equal without any field comparison.
            if (object.ReferenceEquals(this, objCostCenterRoot))
            {
                return true;
            }

            
            if (this.addTax != objCostCenterRoot.addTax)
            {
                return false;
            }

            // Exact floating-point comparison: two tax values that differ only by rounding make
            // the elements unequal.
            if (this.tax != objCostCenterRoot.tax)
            {
                return false;
            }

           

            // Both local fields must match before the base comparison runs; any difference returns
            // false early.
            return base.PMCEquals(obj);
        }

        
    }
}
