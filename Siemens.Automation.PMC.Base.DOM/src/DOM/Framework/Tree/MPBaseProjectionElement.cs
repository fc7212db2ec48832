/*
 * Projection element for measuring points that also records whether the point is a counter. The
 * flag is read once when the element is built, so later changes on the point are not reflected.
 * Copies carry the flag over, and PMCEquals compares it before deferring to the base comparison.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    [Serializable]
    public class MPBaseProjectionElement : ProjectionElement
    {
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private bool isCounter;

        public MPBaseProjectionElement(ConfigurableElement configElement)
            : base(configElement)
        {
            // The as-cast gives null for anything other than a MeasuringPointBase, which makes
            // this line throw. ProjectionElementFactory only passes measuring points here.
            this.isCounter = (configElement as MeasuringPointBase).IsCounter;
        }

        public MPBaseProjectionElement(MPBaseProjectionElement from)
            : base(from)
        {
            this.isCounter = from.IsCounter;
        }

        public override ConfigurableElement PMCClone()
        {
            return new MPBaseProjectionElement(this);
        }

        public bool IsCounter
        {
            get { return this.isCounter; }
        }

        public override bool PMCEquals(ConfigurableElement obj)
        {
            MPBaseProjectionElement mpObj = obj as MPBaseProjectionElement;
            if (mpObj == null)
            {
                return false;
            }
            if (Object.ReferenceEquals(this, mpObj))
            {
                return true;
            }
            if (this.isCounter != mpObj.isCounter)
            {
                return false;
            }
            return base.PMCEquals(obj);
        }
    }
}
