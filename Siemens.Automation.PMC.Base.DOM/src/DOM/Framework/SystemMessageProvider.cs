/*
 * Builds a fixed set of predefined system raw messages, wraps each one in a configured
 * SystemMessage registered with the parent project, and exposes both sets through the
 * message-config members. The constructor fills the raw dictionary first and then creates one
 * configured message per raw entry, so the order of those two steps matters. A shared dirty flag
 * is raised whenever any configured message reports a property change, and that change is
 * forwarded to this object's own subscribers. The lifecycle members pass load, dirty-clearing,
 * download and version queries on to every configured message.
 */
namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
    using Siemens.Automation.PMC.Base.Datatypes.Events;
    using Siemens.Automation.PMC.Base.Interfaces;
    using Siemens.Automation.PMC.Base.DOM.Common.Entities;
    using Siemens.Automation.PMC.Base.DOM.Common.Entities.Messages;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Provides the configured system messages 
    /// </summary>
    [Serializable]
    public class SystemMessageProvider : IMessageConfigProvider, ILifecycle, IObservableObject
    {     
        /// <summary>Maps IDFromProvider to system raw messages</summary>
        private Dictionary<int, RawMessage> rawSystemMessages = new Dictionary<int, RawMessage>();

        /// <summary>The configured(saved in project) version of the raw system messages</summary>
        private Dictionary<int, Message> configuredSystemMessages = new Dictionary<int, Message>();

        /// <summary>
        /// Holds whether any system messages have been modified 
        /// </summary>
        private bool dirty = true;

        /// <summary>Reference to parent object</summary>
        private ProjectBase projectBase;

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemMessageProvider" /> class
        /// </summary>
        /// <param name="projectBase">The parent object</param>
        public SystemMessageProvider(ProjectBase projectBase)
        {
            // The parent must be set before the loop below, which registers each configured
            // message with it.
            this.projectBase = projectBase;

            // The raw set has to exist before configured messages can be created from it.
            this.FetchSystemRawMessagesFromPreferences();

            // The foreach casts each stored RawMessage to SystemRawMessage, which holds because
            // the fill method adds only SystemRawMessage instances.
            foreach (SystemRawMessage rawMessage in this.RawSystemMessages.Values)
            {
                var config = new SystemMessage(projectBase, rawMessage);
                // Each configured message is registered as an entity of the project, is watched
                // for changes so the provider can mark itself dirty, and has its broken rules
                // tracked by the project.
                projectBase.AddEntity(config);
                config.PropertyChanged += this.OnMessagePropertyChanged;
                projectBase.BrokenRules.AddMemberBrokenRules(config);
                // Dictionary.Add throws if two configured messages share an ID.
                this.configuredSystemMessages.Add(config.ID, config);
            }
        }

        /// <summary>
        /// Gets the configured system messages.
        /// </summary>
        public ReadOnlyDictionary<int, Message> Messages
        {
            get
            {
                // Wraps the live configured dictionary in a read-only type, so callers cannot add
                // or remove messages through this property.
                return ReadOnlyDictionary<int, Message>.ReadOnly(this.configuredSystemMessages);
            }
        }

        /// <summary>
        /// Returns the live mutable dictionary itself, so any caller can change the raw set
        /// directly.
        /// </summary>
        public IDictionary<int, RawMessage> RawSystemMessages
        {
            get { return this.rawSystemMessages; }
        }


        /// <summary>
        /// Fills the system raw messages with the predefined set
        /// </summary>
        private void FetchSystemRawMessagesFromPreferences()
        {
            // Clearing first means a repeated call rebuilds the set instead of failing on keys
            // that already exist.
            this.RawSystemMessages.Clear();

            // Each entry pairs a name and default text with a category and a system message type,
            // and is then keyed by its own IDFromProvider; fifteen entries are added in total.
            SystemRawMessage licensePointsAlarmRawMessage = new SystemRawMessage("LicensePointsAlarm", "not enough license points", MessageCategoryTypeEnum.Alarm, SystemMessageTypeEnum.LicensePointsAlarm);
            this.RawSystemMessages.Add(licensePointsAlarmRawMessage.IDFromProvider, licensePointsAlarmRawMessage);

            SystemRawMessage downloadStartedRawMessage = new SystemRawMessage("DownloadStarted", "Project download is started", MessageCategoryTypeEnum.Info, SystemMessageTypeEnum.DownloadStarted);
            this.RawSystemMessages.Add(downloadStartedRawMessage.IDFromProvider, downloadStartedRawMessage);

            SystemRawMessage downloadStoppedRawMessage = new SystemRawMessage("DownloadFinished", "Project download is finished", MessageCategoryTypeEnum.Event, SystemMessageTypeEnum.DownloadFinished);
            this.RawSystemMessages.Add(downloadStoppedRawMessage.IDFromProvider, downloadStoppedRawMessage);

            SystemRawMessage downloadFailedRawMessage = new SystemRawMessage("DownloadFailed", "Project download failed", MessageCategoryTypeEnum.Alarm, SystemMessageTypeEnum.DownloadFailed);
            this.RawSystemMessages.Add(downloadFailedRawMessage.IDFromProvider, downloadFailedRawMessage);

            SystemRawMessage archiveWarningRawMessage = new SystemRawMessage("ArchiveWarning", "Archive space fell below warning level", MessageCategoryTypeEnum.Info, SystemMessageTypeEnum.ArchiveWarning);
            this.RawSystemMessages.Add(archiveWarningRawMessage.IDFromProvider, archiveWarningRawMessage);

            SystemRawMessage archiveAlarmRawMessage = new SystemRawMessage("ArchiveAlarm", "Archive space fell below alarm level", MessageCategoryTypeEnum.Alarm, SystemMessageTypeEnum.ArchiveAlarm);
            this.RawSystemMessages.Add(archiveAlarmRawMessage.IDFromProvider, archiveAlarmRawMessage);

            SystemRawMessage ediSrvStartedMessageStrRawMessage = new SystemRawMessage("EDIServerStarted", "EDI Server started", MessageCategoryTypeEnum.Event, SystemMessageTypeEnum.EDIServerStartUp);
            this.RawSystemMessages.Add(ediSrvStartedMessageStrRawMessage.IDFromProvider, ediSrvStartedMessageStrRawMessage);

            SystemRawMessage ediSrvShutDownMessageStrRawMessage = new SystemRawMessage("EDIServerShutDown", "EDI Server shutdown", MessageCategoryTypeEnum.Event, SystemMessageTypeEnum.EDIServerShutDown);
            this.RawSystemMessages.Add(ediSrvShutDownMessageStrRawMessage.IDFromProvider, ediSrvShutDownMessageStrRawMessage);

            SystemRawMessage taskExecSuccMavMessageStrRawMessage = new SystemRawMessage("TaskExecutionSuccessful", "Task execution successful", MessageCategoryTypeEnum.Event, SystemMessageTypeEnum.TaskExecutionSuccessful);
            this.RawSystemMessages.Add(taskExecSuccMavMessageStrRawMessage.IDFromProvider, taskExecSuccMavMessageStrRawMessage);

            SystemRawMessage taskExecFailedMavMessageStrRawMessage = new SystemRawMessage("TaskExecutionFailed", "Task execution failed", MessageCategoryTypeEnum.Info, SystemMessageTypeEnum.TaskExecutionFailed);
            this.RawSystemMessages.Add(taskExecFailedMavMessageStrRawMessage.IDFromProvider, taskExecFailedMavMessageStrRawMessage);

            SystemRawMessage msgSupprOnMsgStrRawMessage = new SystemRawMessage("MessageSuppressionOn", "Message suppression on", MessageCategoryTypeEnum.Event, SystemMessageTypeEnum.MessageSuppressionOn);
            this.RawSystemMessages.Add(msgSupprOnMsgStrRawMessage.IDFromProvider, msgSupprOnMsgStrRawMessage);

            SystemRawMessage msgSupprOffMsgStrRawMessage = new SystemRawMessage("MessageSuppressionOff", "Message suppression off", MessageCategoryTypeEnum.Event, SystemMessageTypeEnum.MessageSuppressionOff);
            this.RawSystemMessages.Add(msgSupprOffMsgStrRawMessage.IDFromProvider, msgSupprOffMsgStrRawMessage);

            SystemRawMessage almAlarmMessageStrRawMessage = new SystemRawMessage("AlmAlarm", "Automation License Manager is not available.", MessageCategoryTypeEnum.Alarm, SystemMessageTypeEnum.AlmAlarm);
            this.RawSystemMessages.Add(almAlarmMessageStrRawMessage.IDFromProvider, almAlarmMessageStrRawMessage);

            SystemRawMessage licenseClientAlarmRawMessage = new SystemRawMessage("LicenseClientAlarm", "not enough client licenses", MessageCategoryTypeEnum.Alarm, SystemMessageTypeEnum.LicenseClientAlarm);
            this.RawSystemMessages.Add(licenseClientAlarmRawMessage.IDFromProvider, licenseClientAlarmRawMessage);

            SystemRawMessage licensePowercostAlarmRawMessage = new SystemRawMessage("LicensePowercostAlarm", "no powercost license", MessageCategoryTypeEnum.Alarm, SystemMessageTypeEnum.LicensePowercostAlarm);
            this.RawSystemMessages.Add(licensePowercostAlarmRawMessage.IDFromProvider, licensePowercostAlarmRawMessage);
        }
        #region IMessageConfigProvider interface
        /// <summary>
        /// Gets the raw message configuration
        /// </summary>
        public ReadOnlyDictionary<int, IRawMessageConfig> RawMessages
        {
            get
            {
                // A new dictionary is built on every read, so each caller receives a snapshot
                // typed as IRawMessageConfig rather than the provider's own storage.
                Dictionary<int, IRawMessageConfig> rawMessages = new Dictionary<int, IRawMessageConfig>();
                foreach (RawMessage r in this.RawSystemMessages.Values)
                {
                    rawMessages.Add(r.IDFromProvider, r);
                }
                return ReadOnlyDictionary<int, IRawMessageConfig>.ReadOnly(rawMessages);
            }
        }

        /// <summary>
        /// Gets the configured messages
        /// </summary>
        public IDictionary<int, IMessageConfig> ConfiguredMessages
        {
            get
            {
                // Also rebuilt on every read, and returned mutable: adding or removing entries
                // here leaves the provider's own dictionary unchanged.
                Dictionary<int, IMessageConfig> configuredMessages = new Dictionary<int,IMessageConfig>();
                // The foreach casts each Message to SystemMessage, which matches what the
                // constructor stores.
                foreach (SystemMessage s in this.configuredSystemMessages.Values)
                {
                    configuredMessages.Add(s.ID, s);
                }
                return configuredMessages;
            }
        }
      #endregion IMessageConfigProvider interface

        #region ILifecycle Interface
        /// <summary>
        /// Is used for being called when the project is loaded.
        /// </summary>
        /// <param name="prj">
        /// Parent of this object.
        /// </param>
        public void OnLoad(ProjectBase prj)
        {
            // Subscriptions and broken-rule registration are redone on load; this object's own
            // PropertyChanged field is not serialized, and the constructor does not run when an
            // instance is deserialized.
            foreach (var systemMessage in this.configuredSystemMessages.Values)
            {
                systemMessage.OnLoad(prj);
                systemMessage.PropertyChanged += this.OnMessagePropertyChanged;
                // Registers with the stored parent rather than with the prj argument.
                this.projectBase.BrokenRules.AddMemberBrokenRules(systemMessage);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the modified has been made to this config 
        /// </summary>
        public bool Dirty
        {
            get
            {
                return this.dirty;
            }

            set
            {
                // Only clearing cascades: setting false also clears every configured message,
                // while setting true leaves the messages unchanged.
                if (value == false)
                {
                    foreach (var systemMessage in this.configuredSystemMessages.Values)
                    {
                        systemMessage.Dirty = false;
                    }
                }

                // Assigned after the cascade, so the provider is marked clean only once its
                // messages have been cleared.
                this.dirty = value;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the version of the configuration has been modified.
        /// </summary>
        public bool VersionHasBeenModified
        {
            get
            {
                // Returns true as soon as any configured message reports a changed version; with
                // no configured messages the result is false.
                foreach (var systemMessage in this.configuredSystemMessages.Values)
                {
                    if (systemMessage.VersionHasBeenModified)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Sets that the system messages are downloaded
        /// </summary>
        public bool Downloaded
        {
            // Set-only: the value is pushed to every configured message and nothing is stored on
            // the provider itself.
            set
            {
                foreach (var systemMessage in this.configuredSystemMessages.Values)
                {
                    systemMessage.Downloaded = value;
                }
            }
        }
        #endregion

        #region PropertyChanged event
        /// <summary>
        /// PropertyChanged event definition.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<PropertyChangedEventArgs> PropertyChanged;

        /// <summary>
        /// OnPropertyChanged method is listening for all contained component changes. </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The parameter of the event.</param>
        private void OnMessagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change reported by a contained message marks the whole provider as modified,
            // whichever property changed.
            this.dirty = true;

            // The check avoids a null reference when nobody has subscribed, which includes the
            // time right after deserialization.
            if (this.PropertyChanged != null)
            {
                // The original sender and arguments are passed on, so subscribers see the changed
                // message as the sender rather than this provider.
                this.PropertyChanged(sender, e);
            }
        }
        #endregion
    }
}
