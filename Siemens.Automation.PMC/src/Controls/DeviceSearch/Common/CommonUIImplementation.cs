/*
 * Fills a DevExpress image combo box editor with device types. It attaches the shared global image
 * list, then adds an empty TypeId entry followed by each supported device, using each TypeId's
 * default text and default image index.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Common
{
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;

    using Siemens.Automation.PMC.Business;
    using Siemens.Automation.PMC.Controls.Cockpits;
    using Siemens.Automation.PMC.Controls.DeviceSearch.Serial;

    internal class CommonUiImplementation
    {
        internal static void FillDeviceTypesToComboBox(RepositoryItemImageComboBox imageComboBox, ValueDescriptionPair<TypeId>[] supportedDevices)
        {
            imageComboBox.SmallImages = StaticImageList.Instance.GlobalImageList;
            // Clearing first lets the method run again on the same editor without duplicating
            // entries.
            imageComboBox.Items.Clear();

            // add empty item
            imageComboBox.Items.Add(new ImageComboBoxItem(TypeId.Empty.GetDefaultText(), TypeId.Empty, TypeId.Empty.GetDefaultImageIndex()));
            foreach (var descriptionPair in supportedDevices)
            {
                imageComboBox.Items.Add(new ImageComboBoxItem(descriptionPair.Value.GetDefaultText(), descriptionPair.Value, descriptionPair.Value.GetDefaultImageIndex()));
            }
        }
    }
}
