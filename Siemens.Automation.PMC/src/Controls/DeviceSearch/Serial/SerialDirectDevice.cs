/*
 * Represents a device found by a serial search and links it to project items. SerialDeviceFactory
 * builds one from the event args of a finished search, copying the port parameters and
 * identification data. SetHandles matches the project index on cleaned serial numbers. It also
 * matches order numbers, except for the Sentron3WL and Sentron3WT types, and checks parent
 * identity for Sentron3VA. It then picks one of the matches as SelectedHandle. UpdateHandles
 * repeats that matching against a project's index after resetting the handles, while trying to
 * keep the earlier selection.
 */
using System.Linq;
using DevExpress.XtraPrinting.Native;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common;
using Siemens.Automation.PMC.Controls.DeviceSearch.Interfaces;


namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    internal class SerialDeviceFactory
    {
        /// <summary>
        /// fixedAddress becomes the device's FrontInterface flag; parent is kept for the parent
        /// checks in SetHandles.
        /// </summary>
        internal static SerialDirectDevice Create(FinishedEventArgs finishedEventArgs, Index index, SerialDirectDevice parent = null, bool fixedAddress = false)
        {
            return new SerialDirectDevice(finishedEventArgs.PortParameters.SerialPortParameters,
                                          finishedEventArgs.DeviceIdentificationData,
                                          index,
                                          parent,
                                          fixedAddress);
        }
    }

    public class SerialDirectDevice : SearchDevice, ISerialDeviceInfo 
    {
        public SerialPortParameters SerialPortParameters { get; private set; }

        public DeviceIdentificationData DeviceIdentificationData { get; private set; }

        private SerialDirectDevice Parent { get; set; }

        public bool FrontInterface { get; private set; }

        public SerialDirectDevice(SerialPortParameters portParameters, DeviceIdentificationData deviceIdentificationData, Index index, SerialDirectDevice parent, bool fixedAddress = false)
        {
            SerialPortParameters = portParameters;
            DeviceIdentificationData = deviceIdentificationData;
            // The constructor reads DeviceType here, so it needs non-null identification data.
            TypeId = deviceIdentificationData.DeviceType;
            Parent = parent;
            SetHandles(index);
            FrontInterface = fixedAddress;
        }

        /// <summary>
        /// Each SetHandles call rebuilds the matched set from the index; newHandle only affects the
        /// selection. The old selection is passed last so that, if it still matches, it wins over
        /// the old handles passed before it.
        /// </summary>
        public void UpdateHandles(Project project)
        {
            var oldHandles = Handles;
            var oldHandle = SelectedHandle;
            ResetHandles();
            oldHandles.ForEach(x => SetHandles(project.Index, x));
            SetHandles(project.Index, oldHandle);
        }

        /// <summary>
        /// Does nothing when identification data is missing, when the cleaned serial number is
        /// empty, or when the index or its items are null. In those cases the current handles stay
        /// as they are. Selection order: newHandle if it is among the matches, else the current
        /// selection if it still matches, else the first match, else null.
        /// </summary>
        public void SetHandles(Index index, IProjectItemHandle newHandle = null)
        {
            if (DeviceIdentificationData == null)
            {
                return;
            }
            var serialNumber = Clean(DeviceIdentificationData.SerialNumber);
            var orderNumber = Clean(DeviceIdentificationData.Mlfb);
            var parentSerialNumber = Parent != null ? Clean(Parent.DeviceIdentificationData.SerialNumber) : null;
            var parentOrderNumber = Parent != null ? Clean(Parent.DeviceIdentificationData.Mlfb) : null;
            if (string.IsNullOrEmpty(serialNumber) || index == null || index.Items == null)
            {
                return;
            }
            // This branch does not return. When an order number is present, the general matching
            // below also runs and replaces these serial-only results.
            if (TypeId == TypeId.Sentron3WL || TypeId == TypeId.Sentron3WT)
            {
                SetHandles(index.Items.Where(x => Clean(x.Communication.SerialNumber) == serialNumber).ToList());
                SelectedHandle = newHandle != null && Handles.Contains(newHandle)
                    ? newHandle
                    : Clean(SelectedHandle.Communication.SerialNumber) == serialNumber
                        ? SelectedHandle
                        : Handles.FirstOrDefault(x => Clean(x.Communication.SerialNumber) == serialNumber);
            }
            if (TypeId == TypeId.Sentron3VA)
            {
                // An item needs a matching serial and order number. It must also meet one of
                // these: the index holds no item with its parent id; this device has no parent
                // identification; or the parent item's cleaned serial and order numbers equal the
                // parent device's. For example, two items with the same serial and order numbers
                // under different parent items resolve to the one whose parent matches.
                SetHandles(index.Items.Where(x => Clean(x.Communication.SerialNumber) == serialNumber && Clean(x.Communication.OrderNumber) == orderNumber &&
                    (index.Items.Count(y => y.ObjectId == x.ParentId) <= 0 || parentSerialNumber == null || parentOrderNumber == null ||
                    Clean(index.Items.First(y => y.ObjectId == x.ParentId).Communication.SerialNumber) == parentSerialNumber &&
                    Clean(index.Items.First(y => y.ObjectId == x.ParentId).Communication.OrderNumber) == parentOrderNumber)).ToList());
                SelectedHandle = newHandle != null && Handles.Contains(newHandle)
                    ? newHandle
                    : Clean(SelectedHandle.Communication.SerialNumber) == serialNumber && Clean(SelectedHandle.Communication.OrderNumber) == orderNumber
                        ? SelectedHandle
                        : Handles.FirstOrDefault(x => Clean(x.Communication.SerialNumber) == serialNumber && Clean(x.Communication.OrderNumber) == orderNumber);
                return;
            }
            // Outside the special types, an empty order number leaves the handles unchanged.
            if (string.IsNullOrEmpty(orderNumber))
            {
                return;
            }
            SetHandles(index.Items.Where(x => Clean(x.Communication.SerialNumber) == serialNumber && Clean(x.Communication.OrderNumber) == orderNumber).ToList());
            SelectedHandle = newHandle != null && Handles.Contains(newHandle)
                ? newHandle
                : Clean(SelectedHandle.Communication.SerialNumber) == serialNumber && Clean(SelectedHandle.Communication.OrderNumber) == orderNumber
                    ? SelectedHandle
                    : Handles.FirstOrDefault(x => Clean(x.Communication.SerialNumber) == serialNumber && Clean(x.Communication.OrderNumber) == orderNumber);
        }

        /// <summary>
        /// Removes NUL characters at both ends, then whitespace. "  AB12\0\0" becomes "  AB12" and
        /// then "AB12". Because of this order, NULs left inside after trailing spaces are trimmed
        /// stay in place. Null gives null.
        /// </summary>
        string Clean(string text)
        {
            if (text == null)
            {
                return null;
            }
            return text.Trim(new[] { '\0' }).Trim();
        }
    }
}
