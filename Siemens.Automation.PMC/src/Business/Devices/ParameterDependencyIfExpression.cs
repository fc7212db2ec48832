/*
 * Builds and evaluates boolean condition trees read from XML. Create turns the direct If, And and
 * Or children of an element into expression nodes, or into a single ParameterDependencyTrue node
 * when there are none. And and Or containers build their own children the same way and combine the
 * results with short-circuiting. GetReferencedNames gathers the referenced names of all children.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Siemens.Automation.PMC.Business.Devices
{
    internal abstract class ParameterDependencyIfExpression : ParameterDependencyBase
    {
        protected ParameterDependencyIfExpression(IParameterDependencyItem item) : base(item)
        {

        }

        /// <summary>
        /// The result is produced lazily. A caller taking only First stops after the first
        /// recognised child, and the fallback node appears only after every child has been scanned
        /// without a match. Elements with other names are skipped.
        /// </summary>
        internal static IEnumerable<ParameterDependencyIfExpression> Create(IParameterDependencyItem item, XElement parentElement)
        {
            bool isAtLeastOne = false;
            foreach (var element in parentElement.Elements())
            {
                switch (element.Name.LocalName)
                {
                    case "If":
                        isAtLeastOne = true;
                        yield return new ParameterDependencyIf(item, element);
                        break;
                    case "And":
                        isAtLeastOne = true;
                        yield return new ParameterDependencyAnd(item, element);
                        break;
                    case "Or":
                        isAtLeastOne = true;
                        yield return new ParameterDependencyOr(item, element);
                        break;
                    default:
                        break;
                }
            }
            if (!isAtLeastOne)
            {
                yield return new ParameterDependencyTrue(item);
            }
        }
    }
    internal abstract class ParameterDependencyIfExpressionContainer : ParameterDependencyIfExpression
    {
        private readonly ParameterDependencyIfExpression[] m_Elements;
        protected IEnumerable<ParameterDependencyIfExpression> Elements { get { return m_Elements; } }

        internal ParameterDependencyIfExpressionContainer(IParameterDependencyItem item, XElement element) : base(item)
        {
            // Children are built once here. Because Create always yields something, this array is
            // never empty.
            m_Elements = Create(item, element).ToArray();
        }
        internal override IEnumerable<string> GetReferencedNames()
        {
            return m_Elements.SelectMany(x => x.GetReferencedNames());
        }
    }
    internal class ParameterDependencyAnd : ParameterDependencyIfExpressionContainer
    {
        internal ParameterDependencyAnd(IParameterDependencyItem item, XElement element) : base(item, element)
        {

        }

        internal override bool Evaluate(IDeviceParameterDependenciesFacade device)
        {
            foreach (var item in Elements)
            {
                // Stops at the first false child and returns true only when every child returns
                // true.
                if (!item.Evaluate(device)) return false;
            }
            return true;
        }
    }

    internal class ParameterDependencyOr : ParameterDependencyIfExpressionContainer
    {
        internal ParameterDependencyOr(IParameterDependencyItem item, XElement element) : base(item, element)
        {
        }

        internal override bool Evaluate(IDeviceParameterDependenciesFacade device)
        {
            foreach (var item in Elements)
            {
                // Stops at the first true child and returns false only when every child returns
                // false.
                if (item.Evaluate(device)) return true;
            }
            return false;
        }
    }
}
