/*
 * Keeps the set of runtime channels that are in communication fault. CheckChannelError adds or
 * removes a channel based on its own last value or its compound's, and raises
 * ChannelErrorListChanged only when the set size changes. FaultyChannels, AnyErrors and
 * ClearErrors read or reset the set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;


namespace Siemens.Automation.PMC.Controls.Cockpits
{
  public class ChannelChecker
  {
    private readonly HashSet<IRuntimeInfo> m_FaultyChannels;

    public ChannelChecker()
    {
      m_FaultyChannels = new HashSet<IRuntimeInfo>();
    }

    public event EventHandler<EventArgs> ChannelErrorListChanged;

    public void CheckChannelError(IRuntimeInfo checkedInChannel)
    {
      if (checkedInChannel == null)
        return;

      // Comparing the counts before and after the update detects a real change: adding a channel
      // already present or removing one that is absent leaves the count the same and raises no
      // event.
      int errorCount = m_FaultyChannels.Count;

      //Checken Elemente auf Fehler und gegebenfalls entsprechend hinzufügen oder löschen.
      if (checkedInChannel.LastValueEventArgs.DataTransfer == DataTransfer.CommunicationFault ||
          (checkedInChannel is ICompoundElement &&
           ((IRuntimeInfo)((ICompoundElement)checkedInChannel).Compound).LastValueEventArgs.DataTransfer == DataTransfer.CommunicationFault
          ))
      {
        m_FaultyChannels.Add(checkedInChannel);
      }
      else
      {
        m_FaultyChannels.Remove(checkedInChannel);
      }

      if (errorCount != m_FaultyChannels.Count)
      {
        EventHandler<EventArgs> listChangedEventHandler = ChannelErrorListChanged;
        if (listChangedEventHandler != null) listChangedEventHandler(this, EventArgs.Empty);
      }
    }

    public IEnumerable<IRuntimeInfo> FaultyChannels
    {
      // Returns the live set itself, so later checks show through an enumeration held by the
      // caller.
      get { return m_FaultyChannels; }
    }

    public bool AnyErrors()
    {
      return m_FaultyChannels.Any();
    }

    /// <summary>
    /// Raises no ChannelErrorListChanged event.
    /// </summary>
    public void ClearErrors()
    {
      m_FaultyChannels.Clear();
    }
  }
}
