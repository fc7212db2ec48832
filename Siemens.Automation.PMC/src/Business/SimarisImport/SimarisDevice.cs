/*
 * Base node of the parsed device tree: a parameter set, the per-device feedback collection, and a
 * list of child devices filled by the parser. Name, DeviceUserName and ParentName are read from
 * the parameters and are null when absent. TypeId uses the stored order number's TypeId. It falls
 * back to Folder when there is no order number or its TypeId is Empty, as for distributions
 * without mrpdfull. Subclasses decide how parameters are written to a project item and whether
 * they are an accessory of it.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.SimarisImport
{
    internal abstract class SimarisDevice
    {
        private readonly SimarisParameters m_SimarisParameters;

        protected SimarisDevice(SimarisParameters parameters, ParseFeedbackCollection feedbackCollection)
        {
            m_SimarisParameters = parameters;
            Children = new List<SimarisDevice>();
            FeedBackCollection = feedbackCollection;
        }

        public abstract void AssignSimarisParameters(IProjectItemHandle handle);
        public ISimarisParameters Parameters { get { return m_SimarisParameters; } }
        public string Name
        {
            get
            {
                string value;
                Parameters.TryGet(SimarisParameterNames.DeviceName, out value);
                return value;
            }
        }

        public string DeviceUserName
        {
            get
            {
                string value;
                Parameters.TryGet(SimarisParameterNames.DeviceUserName, out value);
                return value;
            }
        }

        public ParseFeedbackCollection FeedBackCollection { get; private set; }

        public string ParentName
        {
            get
            {
                string value;
                Parameters.TryGet(SimarisParameterNames.ParentName, out value);
                return value;
            }
        }

        public List<SimarisDevice> Children { get; private set; }
        public TypeId TypeId
        {
            get
            {
                OrderNumber orderNumber;
                return Parameters.TryGet(SimarisParameterNames.OrderNumber, out orderNumber) && orderNumber.TypeId != TypeId.Empty
                    ? orderNumber.TypeId
                    : TypeId.Folder;
            }
        }

        /// <summary>
        /// Defaults to not being an accessory of anything; subclasses override this where relevant.
        /// </summary>
        internal virtual bool IsAccessoryOf(IProjectItemHandle targetHandle)
        {
            return false;
        }
    }
}
