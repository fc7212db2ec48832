using System;

namespace Siemens.Automation.PMC.Business.Devices
{
  /// <summary>
  /// This class provides data for the OnlineStatusEvent of Siemens.Automation.PMC.Business.Devices.Device and 
  /// Siemens.Automatoin.PMC.Business.Devices.CentralUnit.
  /// </summary>
  public class OnlineStatusChangedEventArgs : EventArgs
  {
    #region Members
    private OnlineStatus m_OnlineStatus;
    #endregion
    #region Properties
    public OnlineStatus OnlineStatus
    {
      get
      {
        return m_OnlineStatus;
      }
      set
      {
        m_OnlineStatus = value;
      }
    }
    #endregion
    #region Constructors
    /// <summary>
    /// This is the default constructor, that initializes a new instance of Siemens.Automation.PMC.Business.Devices.OnlineStatusChangedEventArgs without initializing any specific member.
    /// </summary>
    public OnlineStatusChangedEventArgs()
    {
    }

    /// <summary>
    /// This is an overloaded constructor, that initializes a new instance of Siemens.Automation.PMC.Business.Devices.OnlineStatusChangedEventArgs.
    /// </summary>
    /// <param name="OnlineStatus">New OnlineStatus.</param>
    public OnlineStatusChangedEventArgs(OnlineStatus OnlineStatus)
    {
      m_OnlineStatus = OnlineStatus;
    }
    #endregion
  }
}
