/*
 * Watches three start-time channels of a device, DIP1, Swell1 and VInter1, and reads message log
 * entries from the device when a start time moves forward. The handlers take turns in the fixed
 * order DIP, Swell, VInter, tracked by m_NextEventType; a handler whose turn it is not returns
 * after the communication check. The DIP handler starts a fresh batch in m_NewEntries, and each
 * handler reads its event type when a valid, newer timestamp arrives. The VInter handler raises
 * the event with that batch. ReadEvents checks the callbacks out for the length of the device
 * command and checks them back in afterwards.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using Siemens.Automation.PMC.Business.Devices;
  using Siemens.Automation.PMC.Business.Devices.PAC5100;
  using Siemens.Automation.PMC.Business.Devices.PAC5100.Action;
  using Siemens.Automation.PMC.Business.Properties;
  using Siemens.Automation.PMC.Runtime;

  internal class PAC5200MessageOnlineHandler : MessageOnlineHandlerBase
  {
    private readonly DisplayControl m_DisplayControl;
    /// <summary>
    /// Start time of the last successful read per event type; zero ticks means nothing has been
    /// read yet.
    /// </summary>
    private DateTime m_DIPStartTime;
    private DateTime m_SwellStartTime;
    private DateTime m_VInterStartTime;
    /// <summary>
    /// Created by the DIP handler; the rotation starting at DIP ensures it exists before the Swell
    /// and VInter handlers add to it or count it.
    /// </summary>
    private MessageLogEntries m_NewEntries;
    private MessageEventType m_NextEventType;

    internal PAC5200MessageOnlineHandler(DisplayControl displayControl, Device device)
    {
      m_DisplayControl = displayControl;
      m_Device = device;
      m_NextEventType = MessageEventType.DIP;
    }

    /// <summary>
    /// Lists the same three channels that RegisterChannels checks in.
    /// </summary>
    public override IEnumerable<IRuntimeInfo> GetCheckedInChannels()
    {
      yield return m_Device.ParameterSetChannels.Get<IRuntimeInfo>("DIP1/StarTime");
      yield return m_Device.ParameterSetChannels.Get<IRuntimeInfo>("Swell1/StarTime");
      yield return m_Device.ParameterSetChannels.Get<IRuntimeInfo>("VInter1/StarTime");
    }

    protected override void RegisterChannels()
    {
      m_Device.ParameterSetChannels.Get<IRuntimeInfo>("DIP1/StarTime").CheckIn(HandleDIPStartTimeChanged, false);
      m_Device.ParameterSetChannels.Get<IRuntimeInfo>("Swell1/StarTime").CheckIn(HandleSwellStartTimeChanged, false);
      m_Device.ParameterSetChannels.Get<IRuntimeInfo>("VInter1/StarTime").CheckIn(HandleVInterStartTimeChanged, false);
    }

    protected override void UnRegisterChannels()
    {
      m_Device.ParameterSetChannels.Get<IRuntimeInfo>("DIP1/StarTime").CheckOut(HandleDIPStartTimeChanged);
      m_Device.ParameterSetChannels.Get<IRuntimeInfo>("Swell1/StarTime").CheckOut(HandleSwellStartTimeChanged);
      m_Device.ParameterSetChannels.Get<IRuntimeInfo>("VInter1/StarTime").CheckOut(HandleVInterStartTimeChanged);
    }

    /// <summary>
    /// Left empty: new entries are found through the start-time channels instead of the message
    /// counter.
    /// </summary>
    protected override void HandleMessageCounterChanged(object sender, ChannelValueEventArgs e)
    {
    }

    public override void ReadAllEvents()
    {
      // A full read replaces the whole list, and the event is raised with Update false.
      ReadEvents(MessageEventType.All, false);
      m_EventHandler?.Invoke(new NewMessageEventArgs { AllMessages = MessageLogEntries, Update = false });
    }

    private void HandleDIPStartTimeChanged(object sender, ChannelValueEventArgs e)
    {
      m_DisplayControl.CheckCommunicationError();
      if (m_NextEventType != MessageEventType.DIP)
      {
        return;
      }

      m_NewEntries = new MessageLogEntries();

      if (e.DataTransfer == DataTransfer.ValidData)
      {
        if (e.Timestamp.Ticks != 0)
        {
          // A read happens only for a timestamp later than the stored one. Example: stored 10:00,
          // arriving 10:00 means no read; arriving 10:05 triggers one.
          if (m_DIPStartTime.Ticks == 0 || m_DIPStartTime < e.Timestamp)
          {
            ReadEvents(MessageEventType.DIP, true);
            if (m_Device.CmdDeviceActionSucceed)
            {
              // Stored only on success, so after a failed read the same timestamp still counts as
              // newer and triggers another read.
              m_DIPStartTime = e.Timestamp;
            }
          }
        }
      }

      // The turn passes on whether or not a read took place.
      m_NextEventType = MessageEventType.Swell;
    }

    private void HandleSwellStartTimeChanged(object sender, ChannelValueEventArgs e)
    {
      m_DisplayControl.CheckCommunicationError();
      if (m_NextEventType != MessageEventType.Swell)
      {
        return;
      }
      
      if (e.DataTransfer == DataTransfer.ValidData)
      {
        if (e.Timestamp.Ticks != 0)
        {
          if (m_SwellStartTime.Ticks == 0 || m_SwellStartTime < e.Timestamp)
          {
            ReadEvents(MessageEventType.Swell, true);
            if (m_Device.CmdDeviceActionSucceed)
            {
              m_SwellStartTime = e.Timestamp;
            }
          }
        }
      }

      m_NextEventType = MessageEventType.VInter;
    }

    private void HandleVInterStartTimeChanged(object sender, ChannelValueEventArgs e)
    {
      m_DisplayControl.CheckCommunicationError();
      if (m_NextEventType != MessageEventType.VInter)
      {
        return;
      }

      if (e.DataTransfer == DataTransfer.ValidData)
      {
        if (e.Timestamp.Ticks != 0)
        {
          if (m_VInterStartTime.Ticks == 0 || m_VInterStartTime < e.Timestamp)
          {
            ReadEvents(MessageEventType.VInter, true);
            if (m_Device.CmdDeviceActionSucceed)
            {
              m_VInterStartTime = e.Timestamp;
            }
          }
        }
      }

      // The event is raised only when this cycle found entries that were not already in the list.
      if (m_NewEntries.Count > 0)
      {
        m_EventHandler?.Invoke(new NewMessageEventArgs { AllMessages = MessageLogEntries, NewMessages = m_NewEntries, Update = true });
      }
      m_NextEventType = MessageEventType.DIP;
    }

    private void ReadEvents(MessageEventType eventType, bool update)
    {
      // The try/finally checks the channels back in even if the device command throws.
      UnRegisterChannels();
      try
      {
        ReadMessageLog readMessageLog = null;
        // The lambda configures the action before it runs and captures it, so its Messages can be
        // read afterwards.
        m_Device.CmdDeviceAction(m_Device.GetParameterSet().DictionaryCommands["ReadMessageLog"] as Command, (Action<DeviceAction>)(x =>
        {
          x.DisableProgressBar = true;
          readMessageLog = (ReadMessageLog)x;
          readMessageLog.RequestedMessageLogType = eventType;
        }));

        if (m_Device.CmdDeviceActionSucceed)
        {
          if (update)
          {
            var messages = readMessageLog.Messages;
            if (messages.Count > 0)
            {
              // Only the update path merges; an empty result leaves the list untouched.
              MergeEntries(messages, eventType);
            }
          }
          else
          {
            MessageLogEntries = readMessageLog.Messages;
          }
        }
      }
      finally
      {
        RegisterChannels();
      }
    }

    private void MergeEntries(IEnumerable<IMessageLogEntry> entires, MessageEventType eventType)
    {
      var entriesAdd = new MessageLogEntries();
      foreach (PAC5100Message messageLogEntry in entires)
      {
        // An entry counts as new when no existing PAC5100Message has the same DateTime together
        // with the event type being read.
        if (this.MessageLogEntries.OfType<PAC5100Message>().All(x => x.DateTime != messageLogEntry.DateTime || x.EventType != eventType))
        {
          m_NewEntries.Add(messageLogEntry);
          entriesAdd.Add(messageLogEntry);
        }
      }

      var mergedEntries = new MessageLogEntries();
      foreach (var messageLogEntry in MessageLogEntries)
      {
        mergedEntries.Add(messageLogEntry);
      }

      foreach (var messageLogEntry in entriesAdd)
      {
        mergedEntries.Add(messageLogEntry);
      }

      // The list is replaced by a new collection holding the existing entries first and then the
      // new ones in read order, instead of being changed in place.
      MessageLogEntries = mergedEntries;
    }
  }
}
