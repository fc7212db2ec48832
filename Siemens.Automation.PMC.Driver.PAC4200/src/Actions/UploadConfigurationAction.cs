/*
 * Uploads the parameter set to the meter by creating a write request for each parameter that has a
 * device connector and processing it at once. If a compound parameter has a command address, its
 * command value is sent before its own write, and a failed command aborts with false. After the
 * write loop, each compound's crumbs are copied into its sub-parameters and the request states are
 * counted. The action then either stores a failure report in FeedbackInfoFail, or adjusts the
 * parameter set and sets the state to Finished.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Reflection;
using System.Text;

using log4net;

using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Properties;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions // namespace unchanged for reasons of compatibility
{
    // default action
    internal class UploadConfigurationAction : PAC4200DeviceAction
    {
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public UploadConfigurationAction(string name, 
                                         string localizedName, 
                                         string menuName, 
                                         DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        public UploadConfigurationAction(string name, 
                                         string localizedName, 
                                         string menuName, 
                                         DeviceActionTypeEnum type, 
                                         TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }

        // performs action execution, returns execution result
        public override bool Execute()
        {
            // Holds only the requests actually issued, so the later count is compared against
            // requests sent rather than against all parameters.
            List<IRequestInfo> requestInfos = new List<IRequestInfo>();
            CompoundProperty cmpprop;
            ushort[] value;
            
            // write password first, necessary to unlock device for write access
            // query of official PG programming software raises error if device is not unlocked accordingly
            foreach (Property property in ParameterSet.Parameters.Values)
            {
                // Parameters without a device connector are skipped entirely: no command is sent
                // and no write request is made for them.
                if (property.DeviceConnector != null)
                {
                    if (property is CompoundProperty)
                    {
                        cmpprop = property as CompoundProperty;
                        // UInt16.MaxValue means there is no command to send. Any other address
                        // gets the single CommandValue written before the property's own request.
                        if (cmpprop.CommandAddress != System.UInt16.MaxValue)
                        {
                            value = new ushort[] { cmpprop.CommandValue }; 

                            // A failed command ends the action at once with false. No failure
                            // report is built, and any writes sent earlier stay sent.
                            if (!SendToDevice(cmpprop.CommandAddress, value))
                            {
                                return false;
                            }
                        }
                    }

                    // A null request is neither sent nor counted, so it cannot cause a failure.
                    IRequestInfo requestInfo = property.DeviceConnector.RequestInfoProvider.CreateRequestInfo(
                                                    RequestTypeEnum.Write);

                    if (requestInfo != null)
                    {
                        requestInfos.Add(requestInfo);
                        ModbusRequestProcessor.ProcessSingleRequest(requestInfo);
                        // The loop stops at the first request that does not finish. At most one
                        // unfinished request therefore reaches the report, always the last one in
                        // requestInfos, and later parameters are never written.
                        if (requestInfo.RequestState != RequestStateEnum.Finished)
                        {
                            // This state is not changed again on the failure path, so it is still
                            // set when the method returns false.
                            CommunicationState = CallStateEnum.NetworkBroken;
                            break;
                        }
                    }
                }
            }

            // copy written properties of compound
            foreach (Property cmpProperty in ParameterSet.Parameters.Values)
            {
                // Runs even after the write loop broke off. Each non-compound parameter whose
                // Parameter equals a compound's Name gets that compound's crumbs at its CrumbPos
                // and CrumbCount, and all parameters are scanned for each compound.
                if (cmpProperty is CompoundProperty)
                {
                    foreach (Property subProperty in ParameterSet.Parameters.Values)
                    {
                        if ((subProperty.Parameter == cmpProperty.Name) && (!(subProperty is CompoundProperty)))
                        {
                            subProperty.Crumbs = (cmpProperty as CompoundProperty).GetCrumb(subProperty.CrumbPos, subProperty.CrumbCount);
                        }
                    }
                }
            }

            // count communication states to show them if request is not successfull
            Dictionary<RequestStateEnum, int> requestStateCount = new Dictionary<RequestStateEnum, int>();
            // Every enum value starts at zero, so the increment below never meets a missing key
            // and the report lists all states, including unused ones.
            foreach (RequestStateEnum state in Enum.GetValues(typeof(RequestStateEnum)))
            {
                requestStateCount.Add(state, 0);    
            }

            // Example: with three requests where the third did not finish, Finished counts 2,
            // which is below 3 and triggers the report. With no requests issued, 0 is not below 0
            // and the upload counts as successful.
            foreach (IRequestInfo requestInfo in requestInfos)
            {
                requestStateCount[requestInfo.RequestState] += 1;
            }

            // error handling if not all writings where successfull
            if (requestStateCount[RequestStateEnum.Finished] < requestInfos.Count)
            {
                // build comminication state report
                StringBuilder sb = new StringBuilder(@"Upload failed." + Environment.NewLine + Environment.NewLine);
                sb.Append(@"Communication states are..." + Environment.NewLine);
                foreach (RequestStateEnum state in requestStateCount.Keys)
                {
                    sb.Append(@"for state ");
                    sb.Append(Enum.GetName(typeof(RequestStateEnum), state));
                    sb.Append(@": ");
                    sb.Append(requestStateCount[state]);
                    sb.Append(Environment.NewLine);
                }

                sb.Append(Environment.NewLine);
                // After the per-state counts, only unfinished requests are appended, each through
                // its ToString.
                foreach (IRequestInfo requestInfo in requestInfos)
                {
                    if (requestInfo.RequestState != RequestStateEnum.Finished)
                    {
                        sb.Append(requestInfo.ToString());
                    }
                }

                // raise error
                parameters[@"FeedbackInfoFail"].Value = sb.ToString();
                // The report is returned only through the FeedbackInfoFail parameter, and the
                // parameter set is not adjusted on this path.
                return false;
            }

            // after valid writing all device parameters are set to valid state
            this.ParameterSet[@""].AdjustParameterSet();
            // Finished is set only here, after the parameter set has been adjusted.
            CommunicationState = CallStateEnum.Finished;
            return true;
        }
    }
}
