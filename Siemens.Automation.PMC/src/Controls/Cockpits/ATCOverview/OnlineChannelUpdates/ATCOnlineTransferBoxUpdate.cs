/*
 * Shows which of two load-transfer directions is active by swapping the image in a PictureBox. Two
 * bit elements live in compound channels, and change events on each compound drive one handler.
 * The first shows the Left picture when its bit is 1; the second shows the Right picture.
 * m_LastPicture records which picture is up. When a bit drops to 0, its handler clears the box
 * only if that handler's own picture is showing, so it never undoes the other one. Any non-valid
 * transfer state, or setting ForceOfflineValue to true, shows the offline picture, which is the
 * null entry.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates
{
  public class ATCOnlineTransferBoxUpdate : IATCOnlineChannelUpdate
  {
    private enum PicEnum
    {
      Offline,
      Left,
      Right
    }

    private readonly ATCOverviewDisplayControl m_Display;
    private readonly PictureBox m_PictureBox;
    private readonly ICompoundElement m_LoadTransfer21Crumb;
    private readonly ICompoundElement m_LoadTransfer12Crumb;
    /// <summary>
    /// Index 0 is null for PicEnum.Offline, and the enumerator's images follow at 1 for Left and 2
    /// for Right. The enumerator must therefore yield at least two images, or showing Right throws.
    /// </summary>
    private readonly IList<Image> m_ImageList;

    private PicEnum m_LastPicture;
    private bool m_ForceOfflineValue;

    public ATCOnlineTransferBoxUpdate(ATCOverviewDisplayControl display, PictureBox pictureBox, ICompoundElement loadTransfer21Crumb, ICompoundElement loadTransfer12Crumb, IEnumerator imageList)
    {
      m_Display = display;

      m_PictureBox = pictureBox;
      m_LoadTransfer21Crumb = loadTransfer21Crumb;
      m_LoadTransfer12Crumb = loadTransfer12Crumb;
      // The leading null lets PicEnum values serve directly as list indexes.
      m_ImageList = new List<Image> { null };

      // The enumerator is consumed here and not reset, and each item is cast to Image, so any
      // other type throws.
      while (imageList.MoveNext())
      {
        m_ImageList.Add((Image)imageList.Current);
      }

      m_LastPicture = PicEnum.Offline;
    }

    void IATCOnlineChannelUpdate.CheckIn()
    {
      ((Runtime.IRuntimeInfo)m_LoadTransfer21Crumb.Compound).CheckIn(OnValueChanged1, false);
      ((Runtime.IRuntimeInfo)m_LoadTransfer12Crumb.Compound).CheckIn(OnValueChanged2, false);
    }

    void IATCOnlineChannelUpdate.CheckOut()
    {
      ((Runtime.IRuntimeInfo)m_LoadTransfer21Crumb.Compound).CheckOut(OnValueChanged1);
      ((Runtime.IRuntimeInfo)m_LoadTransfer12Crumb.Compound).CheckOut(OnValueChanged2);
    }

    IEnumerable<Runtime.IRuntimeInfo> IATCOnlineChannelUpdate.GetCheckedInChannels()
    {
      // Uses as rather than a cast, so a compound that is not IRuntimeInfo yields null here, while
      // CheckIn would throw on it.
      yield return m_LoadTransfer21Crumb.Compound as Runtime.IRuntimeInfo;
      yield return m_LoadTransfer12Crumb.Compound as Runtime.IRuntimeInfo;
    }

    public bool ForceOfflineValue
    {
      get
      {
        return m_ForceOfflineValue;
      }
      set
      {
        m_ForceOfflineValue = value;
        if (value)
        {
          SetOfflinePicture();
        }
      }
    }

    private void SetOfflinePicture()
    {
      m_LastPicture = PicEnum.Offline;
      // A null image clears the box, and Refresh repaints it at once.
      m_PictureBox.Image = m_ImageList[(int)m_LastPicture];
      m_PictureBox.Refresh();
    }

    private void OnValueChanged1(object sender, ChannelValueEventArgs e)
    {
      if (!m_ForceOfflineValue)
      {
        m_Display.CheckCommunicationError();
        switch (e.DataTransfer)
        {
          case DataTransfer.ValidData:
            // The last handler to see a 1 wins: e.g. a 1 here while Right is showing replaces it
            // with Left.
            if (m_LoadTransfer21Crumb.GetBitCrumbValue(e.Value) == 1)
            {
              m_LastPicture = PicEnum.Left;
              m_PictureBox.Image = m_ImageList[(int)m_LastPicture];
            }
            else
            {
              // A 0 clears the box only if Left is showing, so a Right picture set by the other
              // handler stays.
              if (m_LastPicture == PicEnum.Left)
              {
                SetOfflinePicture();
              }
            }
            break;
          // Every state other than valid data shows the offline picture without throwing,
          // including any DataTransfer member not named elsewhere.
          default:
            SetOfflinePicture();
            break;
        }
      }
    }

    private void OnValueChanged2(object sender, ChannelValueEventArgs e)
    {
      if (m_ForceOfflineValue)
      {
        return;
      }
      m_Display.CheckCommunicationError();
      switch (e.DataTransfer)
      {
        case DataTransfer.ValidData:
          if (m_LoadTransfer12Crumb.GetBitCrumbValue(e.Value) == 1)
          {
            m_LastPicture = PicEnum.Right;
            m_PictureBox.Image = m_ImageList[(int)m_LastPicture];
          }
          else
          {
            // Mirrors the first handler: a 0 leaves a Left picture in place and clears only Right.
            if (m_LastPicture == PicEnum.Right)
            {
              SetOfflinePicture();
            }
          }
          break;
        default:
          SetOfflinePicture();
          break;
      }
    }
  }
}
