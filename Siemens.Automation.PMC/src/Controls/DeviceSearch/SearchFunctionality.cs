/*
 * Turns device search results into project devices and brings them online. CreateDevices adds only
 * results without a project handle and returns those handles together with the ones already known.
 * DeviceValidation connects each device and can report failures through FailedToConnect; for
 * Ethernet devices it copies TCP settings into PROFINET slot properties. UploadDevices then runs
 * the upload command. PingDevice sets up a pooled anonymous device with the result's communication
 * values and sends SetBlinkingMode to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.DeviceSearch.Interfaces;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.DeviceSearch
{
    #region Helper Class
    /// <summary>
    /// Carries the handle of the device that failed to connect.
    /// </summary>
    public class HandleAsEventArg : EventArgs
    {
        public IProjectItemHandle Handle { get; set; }
    }
    #endregion

    public class SearchFunctionality
    {
        #region Fields
        /// <summary>
        /// Raised only from DeviceValidation, when errors are left to the caller and the connect
        /// status is problematic.
        /// </summary>
        public event EventHandler<HandleAsEventArg> FailedToConnect;
        protected readonly AnonymousDevices AnonymousDevices = new AnonymousDevices();
        protected readonly ProjectHandler m_ProjectHandler;
        #endregion

        #region Constructors
        public SearchFunctionality (ProjectHandler projectHandler)
        {
            m_ProjectHandler = projectHandler;
        }
        #endregion

        #region Methods
        public IEnumerable<IProjectItemHandle> CreateDevices(IEnumerable<IDeviceInfo> deviceInfosToCreate, InsertPosition insertPosition = InsertPosition.AsChild, IProjectItemHandle parent = null)
        {
            var createProgress = FeedbackHandler.CreateProgress(Resource.SearchDevices_CreateDevices, true);
            // Results whose selected handle has no index lack a project device, so only they are
            // passed to the create command.
            var searchDevices = deviceInfosToCreate.Where(x => x.SelectedHandle.Index == null).ToArray();
            var createCommand = new CommandCreateNewDeviceFromSearchDevice(m_ProjectHandler.Project, searchDevices,
                insertPosition, parent, createProgress);

            // The command runs inside the progress, sized to the number of devices to create.
            createProgress.Start(searchDevices.Length, 0, () =>
            {
                CommandProcessor.Instance.Do(createCommand);
            });

            // The result lists already known handles first, then each created handle not already
            // present.
            var alreadyKnownDevices = deviceInfosToCreate.Where(x => x.SelectedHandle.Index != null).Select(deviceInfo => deviceInfo.SelectedHandle).Cast<IProjectItemHandle>().ToList();
            foreach (var handle in createCommand.CreatedDevices.Where(x => !alreadyKnownDevices.Contains(x)))
            {
                alreadyKnownDevices.Add(handle);
            }

            // If the progress was stopped, an empty list is returned, whatever the command
            // produced.
            return createProgress.IsStopped ? new List<IProjectItemHandle>() : alreadyKnownDevices;
        }

        public void DeviceValidation(IEnumerable<IProjectItemHandle> newDevices, bool ignoreInternalErrorHandling = false)
        {
            foreach (var application in newDevices)
            {
                var device = application.GetBody<Device>();
                DeviceAction deviceAction = null;
                // The callback records the action so its status can be read once Connect has
                // returned.
                device.CommunicationChannel.Connect(Resource.DownloadMessageText_ReceiveOnlineData, x =>
                {
                    deviceAction = x;
                    x.CheckConfiguration = false;
                    x.DisableCommunicationError = ignoreInternalErrorHandling;
                });
                // The status is checked only when errors are left to the caller. A problematic
                // device is reported and skipped without Disconnect or any parameter copy.
                if (ignoreInternalErrorHandling && deviceAction.Status.IsProblematic)
                {
                    if (FailedToConnect != null)
                    {
                        FailedToConnect(this, new HandleAsEventArg
                        {
                            Handle = application
                        });
                    }
                    continue;     
                }

                device.CommunicationChannel.Disconnect();

                // Only Ethernet devices go on to the PROFINET copy.
                if (application.Communication.DeviceInterface != DeviceInterface.Ethernet)
                {
                    continue;
                }

                // Slot value 4 is paired with the PROFINET properties, which receive the handle's
                // TCP values for that slot.
                if (application.Communication.Slot1 == 4)
                {
                    SearchDeviceCommunicationParameters.CopyProfinetParametersFromHandle(application,"Slot1_PROFINET_IPAddress","Slot1_PROFINET_Subnet","Slot1_PROFINET_Gateway","Slot1_PROFINET_MACAddress_1");
                }

                if (application.Communication.Slot2 == 4)
                {
                    SearchDeviceCommunicationParameters.CopyProfinetParametersFromHandle(application,"Slot2_PROFINET_IPAddress","Slot2_PROFINET_Subnet","Slot2_PROFINET_Gateway","Slot2_PROFINET_MACAddress_1");
                }
            }
        }

        internal void UploadDevices(IEnumerable<IProjectItemHandle> newDevicesReadyToUpload)
        {
            // An empty list issues no upload command.
            if (!newDevicesReadyToUpload.Any())
            {
                return;
            }
            CommandProcessor.Instance.Do(new CommandActionUpload(newDevicesReadyToUpload, x => x.CheckConfiguration = false));
        }

        internal void PingDevice(IDeviceInfo deviceInfo)
        {
            if (deviceInfo == null || !IsBlinkingModeCapableDevice(deviceInfo.TypeId))
            {
                return;   
            }
            // The device comes from the anonymous pool through a virtual hook, so it is not added
            // to the user's project.
            var handle = GetADevice(deviceInfo);
            CommandCreateNewDeviceFromSearchDevice.SetCommunicationParameters(deviceInfo, handle);
            var device = handle.GetBody<Device>();
            var command = device.ParameterSet.DictionaryCommands["SetBlinkingMode"] as Siemens.Automation.PMC.Business.Properties.Command;
            // If the device's parameter set has no SetBlinkingMode command, nothing is sent.
            if (command != null)
                device.CmdDeviceAction(command, x =>
                {
                    x.CheckConfiguration = false;
                    x.ValidateDevice = false;
                });
        }

        internal virtual bool IsBlinkingModeCapableDevice(TypeId typeId)
        {
            // True only for a non-empty type whose parameter set offers SetBlinkingMode. The
            // upload check below works the same way with UploadConfiguration.
            return typeId != TypeId.Empty && typeId.GetParameterSet().DictionaryCommands.ContainsKey("SetBlinkingMode");
        }

        internal bool IsUploadCapableDevice(TypeId typeId)
        {
            return typeId != TypeId.Empty && typeId.GetParameterSet().DictionaryCommands.ContainsKey("UploadConfiguration");
        }

        protected virtual IProjectItemHandle GetADevice(IDeviceInfo deviceInfo)
        {
            return GetAnAnonymousDevice(deviceInfo);
        }

        protected virtual IProjectItemHandle GetAnAnonymousDevice(IDeviceInfo deviceInfo)
        {
            return AnonymousDevices.Get(deviceInfo.TypeId);
        }

        #endregion

        
    }
}
