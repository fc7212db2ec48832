/*
 * Drives a PictureBox that shows one of three pictures from live channel values: offline, source 1
 * or source 2. Crumb1 and Crumb2 carry the source bits. Optional Crumb3 and Crumb4 add a second
 * bit that must also be 1. Optional Crumb5 and Crumb6 are breaker channels whose handlers only
 * update flags that gate the source pictures. CheckIn registers one handler per channel and
 * CheckOut removes the same handlers, so both must stay in step with GetCheckedInChannels.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates
{
    public class ATCOnlinePictureBoxUpdate : IATCOnlineChannelUpdate
    {
        private readonly ATCOverviewDisplayControl m_Display;
        private readonly PictureBox m_PictureBox;
        private readonly ICompoundElement m_Crumb1;
        private readonly ICompoundElement m_Crumb2;
        private readonly ICompoundElement m_Crumb3;
        private readonly ICompoundElement m_Crumb4;
        private readonly ICompoundElement m_Crumb5;
        private readonly ICompoundElement m_Crumb6;
        /// <summary>
        /// Filled from the enumerator in the constructor and indexed by PicEnum, so it needs at
        /// least three images, in the order offline, source 1, source 2.
        /// </summary>
        private readonly IList<Image> m_ImageList;
        /// <summary>
        /// Lets a source handler return to offline only when its own picture is showing, so a 0 on
        /// channel 2 does not clear a source 1 picture.
        /// </summary>
        private PicEnum m_LastPicture;
        /// <summary>
        /// Breaker gates for the two sources; they start true, so a source without a breaker
        /// channel is never blocked.
        /// </summary>
        private bool m_BreakerClosed1;
        private bool m_BreakerClosed2;
        private bool m_ForceOfflineValue;

        [UsedImplicitly]
        private enum PicEnum
        {
            Offline = 0,
            Src1 = 1,
            Src2 = 2,
        }

        /// <summary>
        /// This form has no condition or breaker crumbs, so Crumb3 to Crumb6 stay null, and every
        /// handler tests for that. The image enumerator is read once, and the PictureBox is not
        /// updated until a value arrives or ForceOfflineValue is set.
        /// </summary>
        public ATCOnlinePictureBoxUpdate(
            ATCOverviewDisplayControl display,
            PictureBox pictureBox,
            ICompoundElement crumb1,
            ICompoundElement crumb2,
            IEnumerator imageList)
        {
            m_Display = display;
            m_PictureBox = pictureBox;
            m_Crumb1 = crumb1;
            m_Crumb2 = crumb2;
            m_ImageList = new List<Image>();

            while (imageList.MoveNext())
            {
                m_ImageList.Add((Image)imageList.Current);
            }

            m_LastPicture = PicEnum.Offline;
            m_BreakerClosed1 = true;
            m_BreakerClosed2 = true;
        }

        /// <summary>
        /// Adds condition crumbs 3 and 4 for sources 1 and 2, and breaker crumbs 5 and 6 for the
        /// same sources.
        /// </summary>
        public ATCOnlinePictureBoxUpdate(
            [NotNull] ATCOverviewDisplayControl display,
            PictureBox pictureBox,
            [NotNull] ICompoundElement crumb1,
            [NotNull] ICompoundElement crumb2,
            [NotNull] IEnumerator imageList,
            [NotNull] ICompoundElement crumb3,
            [NotNull] ICompoundElement crumb4,
            [NotNull] ICompoundElement crumb5,
            [NotNull] ICompoundElement crumb6)
            : this(display, pictureBox, crumb1, crumb2, imageList)
        {
            m_Crumb3 = crumb3;
            m_Crumb4 = crumb4;
            m_Crumb5 = crumb5;
            m_Crumb6 = crumb6;
        }

        /// <summary>
        /// Each compound is cast to IRuntimeInfo, so a compound of another type throws here.
        /// </summary>
        void IATCOnlineChannelUpdate.CheckIn()
        {
            ((IRuntimeInfo)m_Crumb1.Compound).CheckIn(OnValueChanged1, false);
            ((IRuntimeInfo)m_Crumb2.Compound).CheckIn(OnValueChanged2, false);
            if (m_Crumb5 != null)
            {
                ((IRuntimeInfo)m_Crumb5.Compound).CheckIn(OnValueChanged3, false);
                // When a breaker channel exists, source 1 stays blocked until OnValueChanged3
                // reads a closed breaker (bit 1).
                m_BreakerClosed1 = false;
            }

            if (m_Crumb6 != null)
            {
                ((IRuntimeInfo)m_Crumb6.Compound).CheckIn(OnValueChanged4, false);
                m_BreakerClosed2 = false;
            }
        }

        /// <summary>
        /// Must pass the same handler methods as CheckIn so that each registration is removed.
        /// </summary>
        void IATCOnlineChannelUpdate.CheckOut()
        {
            ((IRuntimeInfo)m_Crumb1.Compound).CheckOut(OnValueChanged1);
            ((IRuntimeInfo)m_Crumb2.Compound).CheckOut(OnValueChanged2);
            if (m_Crumb5 != null)
            {
                ((IRuntimeInfo)m_Crumb5.Compound).CheckOut(OnValueChanged3);
            }

            if (m_Crumb6 != null)
            {
                ((IRuntimeInfo)m_Crumb6.Compound).CheckOut(OnValueChanged4);
            }
        }

        /// <summary>
        /// Yields the same channels, in the same order, that CheckIn registers.
        /// </summary>
        IEnumerable<IRuntimeInfo> IATCOnlineChannelUpdate.GetCheckedInChannels()
        {
            yield return m_Crumb1.Compound as IRuntimeInfo;
            yield return m_Crumb2.Compound as IRuntimeInfo;
            if (m_Crumb5 != null)
            {
                yield return m_Crumb5.Compound as IRuntimeInfo;
            }

            if (m_Crumb6 != null)
            {
                yield return m_Crumb6.Compound as IRuntimeInfo;
            }
        }

        public bool ForceOfflineValue
        {
            get { return m_ForceOfflineValue; }
            // Setting true shows offline at once and makes the source handlers ignore updates; setting
            // false shows nothing new until the next value.
            set
            {
                m_ForceOfflineValue = value;
                if (value)
                {
                    SetOfflinePicture();
                }
            }
        }

        /// <summary>
        /// Refresh forces an immediate repaint; the source branches in the handlers only assign the
        /// image.
        /// </summary>
        private void SetOfflinePicture()
        {
            m_LastPicture = PicEnum.Offline;
            m_PictureBox.Image = m_ImageList[(int)m_LastPicture];
            m_PictureBox.Refresh();
        }

        #region event handlers
        /// <summary>
        /// Both source handlers honour ForceOfflineValue; no source update changes the picture
        /// while it is set.
        /// </summary>
        private void OnValueChanged1(object sender, ChannelValueEventArgs e)
        {
            // Returns before CheckCommunicationError, so no communication check runs while offline
            // is forced.
            if (m_ForceOfflineValue)
            {
                return;
            }

            m_Display.CheckCommunicationError();
            // Invalid data shows offline even when source 2 was showing.
            if (e.DataTransfer != DataTransfer.ValidData)
            {
                SetOfflinePicture();
                return;
            }

            // Example: with bit 1, a closed breaker and Crumb3 absent or also 1, the handler shows
            // Src1 and returns. Otherwise it falls through and clears only a Src1 picture.
            if (m_Crumb1.GetBitCrumbValue(e.Value) == 1 && m_BreakerClosed1)
            {
                if (m_Crumb3 == null || 1 == m_Crumb3.GetBitCrumbValue(e.Value))
                {
                    m_LastPicture = PicEnum.Src1;
                    m_PictureBox.Image = m_ImageList[(int)m_LastPicture];
                    return;
                }
            }

            if (m_LastPicture == PicEnum.Src1)
            {
                SetOfflinePicture();
            }
        }

        private void OnValueChanged2(object sender, ChannelValueEventArgs e)
        {
            if (m_ForceOfflineValue)
            {
                return;
            }

            m_Display.CheckCommunicationError();
            if (e.DataTransfer != DataTransfer.ValidData)
            {
                SetOfflinePicture();
                return;
            }

            // The same rule applies to source 2, using Crumb4 and the second breaker flag.
            if (m_Crumb2.GetBitCrumbValue(e.Value) == 1 && m_BreakerClosed2)
            {
                if (m_Crumb4 == null || 1 == m_Crumb4.GetBitCrumbValue(e.Value))
                {
                    m_LastPicture = PicEnum.Src2;
                    m_PictureBox.Image = m_ImageList[(int)m_LastPicture];
                    return;
                }
            }

            if (m_LastPicture == PicEnum.Src2)
            {
                SetOfflinePicture();
            }
        }

        /// <summary>
        /// The breaker handlers only update flags and redraw nothing. A new breaker state takes
        /// effect on the next source value, and these handlers keep running while offline is
        /// forced.
        /// </summary>
        private void OnValueChanged3(object sender, ChannelValueEventArgs e)
        {
            m_Display.CheckCommunicationError();
            if (e.DataTransfer == DataTransfer.ValidData)
            {
                m_BreakerClosed1 = m_Crumb5.GetBitCrumbValue(e.Value) == 1;
            }
            else
            {
                // Invalid data counts as an open breaker and blocks source 1.
                m_BreakerClosed1 = false;
            }
        }

        private void OnValueChanged4(object sender, ChannelValueEventArgs e)
        {
            m_Display.CheckCommunicationError();
            if (e.DataTransfer == DataTransfer.ValidData)
            {
                m_BreakerClosed2 = m_Crumb6.GetBitCrumbValue(e.Value) == 1;
            }
            else
            {
                m_BreakerClosed2 = false;
            }
        }
        #endregion
    }
}
