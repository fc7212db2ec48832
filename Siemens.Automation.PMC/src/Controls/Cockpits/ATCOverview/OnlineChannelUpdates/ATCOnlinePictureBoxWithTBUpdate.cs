/*
 * Shows one of five images for a two-line transfer device with a tie breaker, driven by five
 * subscribed channels. CheckIn registers handlers for the L1 and L2 voltage channels and for the
 * two line breakers and the tie breaker, and CheckOut removes them. Each handler decodes bits from
 * the delivered value into a boolean field. Only the voltage handlers call UpdatePitureBox, which
 * maps those booleans and the layout type to an image through SetPicture. ForceOfflineValue pins
 * the picture to offline and suppresses voltage-driven redraws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.ATC6500;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates
{
    public class ATCOnlinePictureBoxWithTBUpdate : IATCOnlineChannelUpdate
    {
        /// <summary>
        /// Used only to call CheckCommunicationError at the start of each channel update.
        /// </summary>
        private readonly ATCOverviewDisplayControl m_Display;

        // typesafe index into the image list (must stay in sync with the image order)
        private enum PicEnum
        {
            /// <summary>
            /// Offline doubles as the fallback index that SetPicture uses.
            /// </summary>
            Offline = 0,
            Load_01OCO = 1,
            Load_1xCOC = 2,
            Load_11CCO = 3,
            Load_01OCC = 4
        }

        private readonly PictureBox m_PictureBox;
        /// <summary>
        /// Selects which branches of UpdatePitureBox can apply; it is set once in the constructor.
        /// </summary>
        private Siemens.Automation.PMC.Business.Devices.ATC6500.ATC6500LayoutType m_LayoutType;
        private readonly ICompoundElement m_L1VoltageOKCrumb;
        private readonly ICompoundElement m_L2VoltageOKCrumb;
        /// <summary>
        /// The limit crumbs are never checked in; their bits are read from the value delivered on
        /// the matching voltage channel.
        /// </summary>
        private readonly ICompoundElement m_L1LimitOKCrumb;
        private readonly ICompoundElement m_L2LimitOKCrumb;
        private readonly ICompoundElement m_L1BreakerClosedCrumb;
        private readonly ICompoundElement m_L2BreakerClosedCrumb;
        private readonly ICompoundElement m_TieBreakerCrumb;

        /// <summary>
        /// Indexed by PicEnum values, so the images passed in must follow the enum order.
        /// </summary>
        private readonly IList<Image> m_ImageList;

        /// <summary>
        /// Starts as Offline, so a first request for Offline returns early and leaves the picture
        /// box image untouched.
        /// </summary>
        private PicEnum m_LastPicture;

        /// <summary>
        /// Breaker states are true after construction but are set to false by CheckIn.
        /// </summary>
        private bool m_BreakerClosed1;
        private bool m_BreakerClosed2;
        private bool m_TieBreakerClosed;
        private bool m_L1VoltageOK;
        private bool m_L2VoltageOK;
        private bool m_ForceOfflineValue;

        public ATCOnlinePictureBoxWithTBUpdate(
            ATCOverviewDisplayControl display,
            PictureBox pictureBox,
            System.Collections.IEnumerator imageList,
            ATC6500LayoutType layoutType,
            ICompoundElement l1VoltageOkCrumb,
            ICompoundElement l2VoltageOkCrumb,
            ICompoundElement l1LimitOkCrumb,
            ICompoundElement l2LimitOkCrumb,
            ICompoundElement l1BreakerClosedCrumb,
            ICompoundElement l2BreakerClosedCrumb,
            ICompoundElement tieBreakerCrumb)
        {
            m_Display = display;
            m_PictureBox = pictureBox;
            m_LayoutType = layoutType;
            m_L1VoltageOKCrumb = l1VoltageOkCrumb;
            m_L2VoltageOKCrumb = l2VoltageOkCrumb;
            m_L1LimitOKCrumb = l1LimitOkCrumb;
            m_L2LimitOKCrumb = l2LimitOkCrumb;
            m_L1BreakerClosedCrumb = l1BreakerClosedCrumb;
            m_L2BreakerClosedCrumb = l2BreakerClosedCrumb;
            m_TieBreakerCrumb = tieBreakerCrumb;
            m_ImageList = new List<Image>();
            // The enumerator is drained completely; an element that is not an Image makes the cast
            // throw.
            while (imageList.MoveNext())
            {
                m_ImageList.Add((Image)imageList.Current);
            }
            m_LastPicture = PicEnum.Offline;
            m_BreakerClosed1 = true;
            m_BreakerClosed2 = true;
            m_TieBreakerClosed = true;
            m_L1VoltageOK = false;
            m_L2VoltageOK = false;
        }

        /// <summary>
        /// The breaker flags are reset to open after their handlers are registered. Until a breaker
        /// channel delivers valid data, UpdatePitureBox treats that breaker as open.
        /// </summary>
        void IATCOnlineChannelUpdate.CheckIn()
        {
            ((IRuntimeInfo)m_L1VoltageOKCrumb.Compound).CheckIn(OnL1VoltageChanged, false);
            ((IRuntimeInfo)m_L2VoltageOKCrumb.Compound).CheckIn(OnL2VoltageChanged, false);
            ((IRuntimeInfo)m_L1BreakerClosedCrumb.Compound).CheckIn(OnL1BreakerClosedChanged, false);
            m_BreakerClosed1 = false;
            ((IRuntimeInfo)m_L2BreakerClosedCrumb.Compound).CheckIn(OnL2BreakerClosedChanged, false);
            m_BreakerClosed2 = false;
            ((IRuntimeInfo)m_TieBreakerCrumb.Compound).CheckIn(OnTieBreakerClosedChanged, false);
            m_TieBreakerClosed = false;
        }

        /// <summary>
        /// Removes the same five handlers that CheckIn adds; both lists must change together.
        /// </summary>
        void IATCOnlineChannelUpdate.CheckOut()
        {
            ((IRuntimeInfo)m_L1VoltageOKCrumb.Compound).CheckOut(OnL1VoltageChanged);
            ((IRuntimeInfo)m_L2VoltageOKCrumb.Compound).CheckOut(OnL2VoltageChanged);
            ((IRuntimeInfo)m_L1BreakerClosedCrumb.Compound).CheckOut(OnL1BreakerClosedChanged);
            ((IRuntimeInfo)m_L2BreakerClosedCrumb.Compound).CheckOut(OnL2BreakerClosedChanged);
            ((IRuntimeInfo)m_TieBreakerCrumb.Compound).CheckOut(OnTieBreakerClosedChanged);
        }

        /// <summary>
        /// Lists the same five channels in CheckIn order. The `as` cast yields null for a compound
        /// that is not IRuntimeInfo, where CheckIn's cast would throw.
        /// </summary>
        IEnumerable<Siemens.Automation.PMC.Runtime.IRuntimeInfo> IATCOnlineChannelUpdate.GetCheckedInChannels()
        {
            yield return m_L1VoltageOKCrumb.Compound as Siemens.Automation.PMC.Runtime.IRuntimeInfo;
            yield return m_L2VoltageOKCrumb.Compound as Siemens.Automation.PMC.Runtime.IRuntimeInfo;
            yield return m_L1BreakerClosedCrumb.Compound as Siemens.Automation.PMC.Runtime.IRuntimeInfo;
            yield return m_L2BreakerClosedCrumb.Compound as Siemens.Automation.PMC.Runtime.IRuntimeInfo;
            yield return m_TieBreakerCrumb.Compound as Siemens.Automation.PMC.Runtime.IRuntimeInfo;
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
                // Clearing the flag does not redraw; the offline image stays until the next
                // voltage update.
                if (value)
                    SetPicture(PicEnum.Offline);
            }
        }

        private void SetPicture(PicEnum pic)
        {
            // Skips reassigning and refreshing the picture box when the image would not change.
            if (m_LastPicture == pic)
            {
                return;
            }

            m_LastPicture = m_ImageList.Count > (int)m_LastPicture ? pic : 0;
            m_PictureBox.Image = m_ImageList[(int) m_LastPicture];
            m_PictureBox.Refresh();
        }

        /// <summary>
        /// The branches are tried in order, and the first match sets the picture and returns;
        /// anything unmatched falls to offline. Example: L2 OK, breaker 1 open, breaker 2 closed
        /// and tie breaker open gives Load_01OCO whatever the layout. The same inputs with the tie
        /// breaker closed give Load_01OCC only for TB_C; other layouts fall through.
        /// </summary>
        private void UpdatePitureBox()
        {
            // There are 5 pictures. 
            // first: Load_01OCO - L1 OFF CLOSED / L2 CLOSED OPEN BUS-LINKED - TB CLOSED
            // second: Load_1xCOC - L1 CLOSED / L2 OPEN OR LA device - TB CLOSED
            // third: Load_11CCO - L1 CLOSED / L2 CLOSED OPEN LINKED - TB OPEN
            // fourth: Load_01OCC - L1 OFF CLOSED / L2 CLOSED OPEN BUS-LINKED - TB OPEN
            // 5th: offline

            // first check, whether L2 is closed => only relevant to 6500 (otherwise this check is "vacuous")
            if (m_L2VoltageOK && !m_BreakerClosed1 && m_BreakerClosed2)
            {
                // check, if the Tie Breaker in open
                if (!m_TieBreakerClosed)
                {
                    SetPicture(PicEnum.Load_01OCO); // 1st pic
                    return;
                }
                // With the tie breaker closed, only TB_C is decided here; other layouts continue
                // to the later checks.
                if (m_LayoutType == ATC6500LayoutType.TB_C)
                {
                    SetPicture(PicEnum.Load_01OCC); // 4th pic
                    return;
                }
            }

            // here we are in the all other cases L1 must be checked
            if (m_L1VoltageOK && (m_L2VoltageOK || m_LayoutType == ATC6500LayoutType.TB_B || m_LayoutType == ATC6500LayoutType.NPL))
            {
                // Example: layout TB_B, L1 OK, L2 not OK, breaker 1 closed, breaker 2 open and tie
                // breaker closed gives Load_1xCOC, because TB_B and NPL do not need L2 voltage.
                if (m_BreakerClosed1 && !m_BreakerClosed2 && m_TieBreakerClosed)
                {
                    SetPicture(PicEnum.Load_1xCOC); // 2nd pic
                    return;
                }
            }

            // here we are in both other cases; first check if we should not look at L2
            if (m_LayoutType == ATC6500LayoutType.TB_C || m_LayoutType != ATC6500LayoutType.TB_D)
            {
                // Reached for every layout except TB_D. It needs both breakers closed, the tie
                // breaker open and both voltages OK.
                if (m_BreakerClosed1 && m_BreakerClosed2 && !m_TieBreakerClosed && m_L1VoltageOK && m_L2VoltageOK)
                {
                    SetPicture(PicEnum.Load_11CCO); // 3rd pic
                    return;
                }
            }
            // Any state not matched above, such as all breakers open, shows offline.
            SetPicture(PicEnum.Offline);
        }

        /// <summary>
        /// While offline is forced, L1 voltage updates are ignored entirely, including the
        /// communication check. The L2 voltage handler stores its value but skips the redraw; the
        /// breaker handlers do not test this flag.
        /// </summary>
        private void OnL1VoltageChanged(Object sender, ChannelValueEventArgs e)
        {
            if (!m_ForceOfflineValue)
            {
                m_Display.CheckCommunicationError();
                switch (e.DataTransfer)
                {
                    case DataTransfer.ValidData:
                        // Both bits must be 1. A voltage bit of 1 with a limit bit of 0 counts as
                        // not OK.
                        m_L1VoltageOK = m_L1VoltageOKCrumb.GetBitCrumbValue(e.Value) == 1 &&
                                        m_L1LimitOKCrumb.GetBitCrumbValue(e.Value) == 1;
                        UpdatePitureBox();
                        break;
                    default:
                        // Invalid data shows offline at once but leaves m_L1VoltageOK at its
                        // previous value.
                        SetPicture(PicEnum.Offline);
                        break;
                }
            }
        }

        private void OnL2VoltageChanged(Object sender, ChannelValueEventArgs e)
        {
            m_Display.CheckCommunicationError();
            switch (e.DataTransfer)
            {
                case DataTransfer.ValidData:
                    m_L2VoltageOK = m_L2VoltageOKCrumb.GetBitCrumbValue(e.Value) == 1 &&
                                    m_L2LimitOKCrumb.GetBitCrumbValue(e.Value) == 1;
                    // The value is still stored while offline is forced, so it is current when the
                    // next redraw happens after the force is cleared.
                    if (!m_ForceOfflineValue)
                        UpdatePitureBox();
                    break;
                default:
                    // Unlike the L1 handler, this path runs even while offline is forced.
                    SetPicture(PicEnum.Offline);
                    break;
            }
        }

        private void OnL1BreakerClosedChanged(Object sender, ChannelValueEventArgs e)
        {
            m_Display.CheckCommunicationError();
            switch (e.DataTransfer)
            {
                case DataTransfer.ValidData:
                    // Breaker handlers only store state; the picture reflects the change at the
                    // next voltage update.
                    m_BreakerClosed1 = m_L1BreakerClosedCrumb.GetBitCrumbValue(e.Value) == 1;
                    break;
                default:
                    // Data that is not valid counts as an open breaker.
                    m_BreakerClosed1 = false;
                    break;
            }
        }

        private void OnL2BreakerClosedChanged(Object sender, ChannelValueEventArgs e)
        {
            m_Display.CheckCommunicationError();
            switch (e.DataTransfer)
            {
                case DataTransfer.ValidData:
                    m_BreakerClosed2 = m_L2BreakerClosedCrumb.GetBitCrumbValue(e.Value) == 1;
                    break;
                default:
                    m_BreakerClosed2 = false;
                    break;
            }
        }

        private void OnTieBreakerClosedChanged(Object sender, ChannelValueEventArgs e)
        {
            m_Display.CheckCommunicationError();
            switch (e.DataTransfer)
            {
                case DataTransfer.ValidData:
                    // Stored only; the picture is redrawn from this value at the next voltage
                    // update.
                    m_TieBreakerClosed = m_TieBreakerCrumb.GetBitCrumbValue(e.Value) == 1;
                    break;
                default:
                    // Invalid tie-breaker data counts as open. With L2 OK, breaker 1 open and
                    // breaker 2 closed, the next redraw then picks Load_01OCO.
                    m_TieBreakerClosed = false;
                    break;
            }
        }
    }
}
