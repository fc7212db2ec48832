using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.SimarisImport.SimarisDevices
{
    /// <summary>
    /// Implements the methods handling the simaris parameters of devices in folders
    /// </summary>
    internal class SimarisDeviceFolder : SimarisDevice
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimarisDeviceFolder" /> class.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="feedbackCollection">The feedback collection.</param>
        public SimarisDeviceFolder(SimarisParameters parameters, ParseFeedbackCollection feedbackCollection) : base(parameters, feedbackCollection)
        {
        }

        /// <summary>
        /// Assigns the simaris parameters.
        /// </summary>
        /// <param name="handle">The project handle.</param>
        public override void AssignSimarisParameters(IProjectItemHandle handle)
        {
            ProjectItem projectItem = handle.GetRawBody();
            // Only the parts that are present are joined with ", ". Example: "<order text>:
            // 3WL..., <nominal text>: 630".
            List<string> list = new List<string>();
            // An order number whose MLFB is null or empty adds no part.
            if (Parameters.TryGet(SimarisParameterNames.OrderNumber, out OrderNumber orderNumber) && orderNumber.Mlfb.IsNotNullOrEmpty())
            {
                list.Add(Resource.ProjectDescriptionOrderNumberText + ": " + orderNumber.Mlfb);
            }

            if (Parameters.TryGet(SimarisParameterNames.I_Nominal, out double nominalCurrent))
            {
                // The number is formatted with the current culture, so 630.5 may appear as
                // "630,5".
                list.Add(Resource.ProjectDescriptionNominalCurrentText + ": " + nominalCurrent);
            }

            if (Parameters.TryGet(SimarisParameterNames.I_Rated, out double ratedCurrent))
            {
                list.Add(Resource.ProjectDescriptionRatedCurrentText + ": " + ratedCurrent);
            }

            // The description is always overwritten, even when none of the parts is present.
            projectItem.ParameterSetProperties.Get<IProperty>("Description").SetValueRaw(string.Join(", ", list));

            handle.IsAdjusted = false;
        }
    }
}
