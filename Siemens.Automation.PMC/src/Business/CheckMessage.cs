/*
 * Base for messages produced by checks such as CheckDeviceFirmware.Check. The constructor stamps
 * the creation time. Subclasses supply Message, attach handles with SetHandles (Handles is null
 * until then) and may set m_DoubleClickAction, which OnDoubleClicked runs only when it is set.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business
{
  public abstract class CheckMessage
  {
    protected Action m_DoubleClickAction;

    private IEnumerable<IProjectItemHandle> m_Handles;

    protected CheckMessage()
    {
      Time = DateTime.Now;
    }

    [Annotations.UsedImplicitly]
    public abstract string Message { get; }

    public IEnumerable<IProjectItemHandle> Handles { get { return m_Handles; } }
    [Annotations.UsedImplicitly]
    public DateTime Time { get; private set; }

    protected void SetHandles(params IProjectItemHandle[] handles)
    {
      m_Handles = handles;
    }

    public void OnDoubleClicked()
    {
      if (m_DoubleClickAction != null)
      {
        m_DoubleClickAction();
      }
    }
  }
}
