/*
 * Drives the Views submenu and the "Views" toolbar of a DevExpress bar manager for the selected
 * project item. Each bar item's Tag holds a cockpit CompareId, and the cockpits come from the
 * parameter set of the item's type. Update stores the handle, hides every link, then shows the
 * links whose cockpit applies to the device and sets their enabled, caption and checked states.
 * Later calls such as OnItemClick and UpdateCheckedState act on the stored handle. Clicking a
 * cockpit navigates to its topic; clicking a web entry opens the device's web page instead.
 */
using DevExpress.XtraBars;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.Communication;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using TypeId = Siemens.Automation.PMC.Business.TypeId;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    public class ViewsMenu
    {
        private readonly BarSubItem _barSubItemViews;
        private IProjectItemHandle _handle;
        /// <summary>
        /// Cache of image indices per topic, shared by all instances.
        /// </summary>
        private static readonly Dictionary<string, int> _topicToImageIndex = new Dictionary<string, int>(17);

        public ViewsMenu(BarSubItem barSubItemViews)
        {
            this._barSubItemViews = barSubItemViews;
        }

        public void Init()
        {
        }

        public void ApplyResources()
        {
            // Captions come from the cockpit text, and only submenu items whose Tag matches a
            // cockpit are touched.
            OnCockpits(this._handle, (item, cockpit) => item.Caption = cockpit.Text);
        }

        public void OnItemClick(string compareId)
        {
            var cockpit = GetCockpit(this._handle, compareId);
            if (cockpit != null)
            {
                // Navigation goes through the command processor with the current handle and the
                // cockpit topic; the check mark then moves to the clicked cockpit.
                CommandProcessor.Instance.Do(new CommandSetCurrentItem(
                    new NavigationContext
                    {
                        Handle = this._handle,
                        Topic = cockpit.Topic
                    },
                    NavigationCommand.Default));

                this.UpdateCheckedState(cockpit.Name);
            }
        }

        public void OnWebItemClick(string compareId)
        {
            // The URL starts from the device IP address. A UDC on a port other than 502 gets that
            // port appended, so port 8080 gives ":8080", and the listed PAC types append their
            // HttpPort parameter value.
            var url = $"http://{this._handle.Communication.Tcp.HostAddress.IpAddress}";
            if (this._handle.TypeId == TypeId.UDC && this._handle.Communication.Tcp.Port != 502)
            {
                url = $"{url}:{this._handle.Communication.Tcp.Port}";
            }
            else if (this._handle.TypeId == TypeId.PAC2200 || this._handle.TypeId == TypeId.PAC3200T ||
                     this._handle.TypeId == TypeId.PAC3220 || this._handle.TypeId == TypeId.PAC4200)
            {
                var gsdChannelBits = this._handle.GetBody().ParameterSetProperties.Get<IDeviceProperty>("HttpPort")
                    .Value;
                url = $"{url}:{gsdChannelBits}";
            }

            CommunicationDisplayControl.OpenWebAdministration(url);

            // Opening the page does not change the view, so the clicked entry is unchecked in both
            // the submenu and the Views bar.
            var rootViewBarItem = this._barSubItemViews.Manager.Bars["Views"];

            foreach (var barItemLink in this._barSubItemViews.ItemLinks.Cast<BarItemLink>().Where(x => x.Visible))
            {
                if (barItemLink.Item.Tag as string == compareId)
                {
                    ((BarCheckItem) barItemLink.Item).Checked = false;
                }
            }

            if (rootViewBarItem != null)
            {
                foreach (var barItemLink in rootViewBarItem.ItemLinks.Cast<BarItemLink>().Where(x => x.Visible))
                {
                    if (barItemLink.Item.Tag as string == compareId)
                    {
                        ((BarCheckItem) barItemLink.Item).Checked = false;
                    }
                }
            }
        }

        public int TopicToImageIndex(string topic)
        {
            int imageIndex;
            // Unknown topics fall back to image 0, and that fallback is cached too, so each topic
            // queries the image list only once.
            if (!_topicToImageIndex.TryGetValue(topic, out imageIndex))
            {
                imageIndex = StaticImageList.Instance.Views.Images.IndexOfKey(topic);
                if (imageIndex == -1)
                {
                    imageIndex = 0;
                }

                _topicToImageIndex[topic] = imageIndex;
            }

            return imageIndex;
        }

        public void Update(IProjectItemHandle handle)
        {
            // The handle is stored before the manager check, so later calls use it even when no
            // manager exists.
            this._handle = handle;
            var barManager = this._barSubItemViews.Manager;
            if (barManager == null)
            {
                return;
            }

            try
            {
                // BeginUpdate pairs with the EndUpdate calls in finally, so the bars redraw once
                // and are unlocked even if the update throws.
                barManager.BeginUpdate();
                this._barSubItemViews.BeginUpdate();

                // Every visible link is hidden and disabled first, because UpdateVisibilities only
                // shows links; links of cockpits that no longer apply therefore stay hidden.
                foreach (var barItemLink in this._barSubItemViews.ItemLinks.Cast<BarItemLink>()
                    .Where(x => x.Visible))
                {
                    // visible items of views tool strip menu item
                    barItemLink.Visible = false;
                    barItemLink.Item.Enabled = false;
                }

                var rootViewBarItem = barManager.Bars["Views"];

                if (rootViewBarItem != null)
                {
                    foreach (var barItemLink in rootViewBarItem.ItemLinks.Cast<BarItemLink>()
                        .Where(x => x.Visible))
                    {
                        barItemLink.Visible = false;
                        barItemLink.Item.Enabled = false;
                    }
                }

                // With a null handle, both menus stay empty.
                var isToolstripContentSetup = false;
                if (handle != null)
                {
                    var cockpits = handle.TypeId.GetParameterSet().GetCockpits().Values;
                    var device = handle.GetBody<Business.Devices.Device>();
                    UpdateVisibilities(this._barSubItemViews.ItemLinks, cockpits, device);

                    // show tabs in Views
                    if (rootViewBarItem != null)
                    {
                        UpdateVisibilities(rootViewBarItem.ItemLinks, cockpits, device);
                        rootViewBarItem.Visible = true;
                    }

                    // The submenu counts as set up only if at least one of its links became
                    // visible.
                    isToolstripContentSetup = this._barSubItemViews.ItemLinks.Cast<BarItemLink>().Any(x => x.Visible);
                }

                this._barSubItemViews.Enabled = isToolstripContentSetup;
                UpdateEnabledStates(handle);
                ApplyResources();
            }
            finally
            {
                this._barSubItemViews.EndUpdate();
                barManager.EndUpdate();
            }
        }

        private static Cockpit GetCockpit(IProjectItemHandle handle, string compareId)
        {
            if (handle == null)
            {
                return null;
            }

            // Returns null when no cockpit has this CompareId or when the match is not a Cockpit.
            return handle.TypeId.GetParameterSet().GetCockpits().Values
                .Cast<ParameterSetItem>()
                .FirstOrDefault(cockpit => cockpit.CompareId == compareId) as Cockpit;
        }

        public void UpdateCheckedState(string cockpitName)
        {
            this.OnCockpits(this._handle,
                (barItem, cockpit) => { barItem.Checked = cockpit.Name == cockpitName; });
        }

        public void UpdateEnabledStates(IProjectItemHandle handle)
        {
            this._barSubItemViews.Enabled = handle != null;

            if (handle == null)
            {
                return;
            }
            var device = handle.GetBody<Business.Devices.Device>();
            OnCockpits(handle,
                (item, cockpit) =>
                {
                    // An item is enabled only when the cockpit is filtered neither by the device's
                    // supported tags nor by its firmware.
                    item.Enabled = !cockpit.FilteredBySupportedTags(device) &&
                           !cockpit.FilteredBySupportedFirmware(device);
                });
        }

        private void OnCockpits(IProjectItemHandle handle,
            Action<BarCheckItem, Cockpit> action)
        {
            if (handle == null)
            {
                return;
            }

            // Only submenu links are visited, not those of the Views bar. Links whose Tag names no
            // cockpit are skipped, and matched items are cast to BarCheckItem.
            foreach (BarItemLink barItemLink in this._barSubItemViews.ItemLinks)
            {
                var cockpit = GetCockpit(handle, barItemLink.Item.Tag as string);
                if (cockpit != null)
                {
                    action((BarCheckItem) barItemLink.Item, cockpit);
                }
            }
        }

        private static void UpdateVisibilities(BarItemLinkCollection barItemLinks, IEnumerable<Cockpit> items,
            Business.Devices.Device device)
        {
            foreach (var cockpit in items)
            {
                // Hidden cockpits are never shown, and internal ones are shown only while the
                // internal feature toggle is active.
                if (!cockpit.Hidden)
                {
                    if (!cockpit.Internal || FeatureToggle.Internal.IsActive)
                    {
                        foreach (BarItemLink itemLink in barItemLinks)
                        {
                            var tabId = itemLink.Item.Tag as string;
                            // Only the first link with this CompareId is shown; the break stops
                            // the search for further links.
                            if (tabId.IsNotNullOrEmpty() && tabId == cockpit.CompareId)
                            {
                                {
                                    itemLink.Visible = true;
                                    itemLink.Item.Enabled = !cockpit.FilteredBySupportedTags(device) &&
                                                            !cockpit.FilteredBySupportedFirmware(device);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
